/// <summary>
/// Declares a single parameterless Draw call for UI elements to implement.
/// </summary>
public interface UIElement
{
    void Draw();
}
