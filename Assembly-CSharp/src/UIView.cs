/// <summary>
/// Declares loading, unloading and a boolean-driven UI update for views.
/// </summary>
public interface UIView
{
    void LoadView();

    void UnLoadView();

    void UpdateUI(bool tf);
}
