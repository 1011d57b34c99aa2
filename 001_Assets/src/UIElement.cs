/// <summary>
/// Marker interface with no members, so Draw cannot be called through it.
/// </summary>
public interface UIElement
{
}
