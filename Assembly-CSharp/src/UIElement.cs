/// <summary>
/// The other part of UIElement; its Draw is declared in UIElement.2.cs.
/// </summary>
public partial interface UIElement
{
}
