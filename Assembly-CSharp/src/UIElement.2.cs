/// <summary>
/// Contract for anything on the screen that can render itself.
/// </summary>
public partial interface UIElement
{
    void Draw();
}
