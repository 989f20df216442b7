/// <summary>
/// Hooks a GUI element implements to react when hidden or shown.
/// </summary>
public interface IGuiControl {
    void OnHide();
    void OnShow();
}
