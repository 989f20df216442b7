/// <summary>
/// Badge on the shop when the cash multiplier has run out since the last session. It is raised
/// once at start and cleared when the player opens the shop.
/// </summary>
public class PerkNotificationController : IngameNotificationController
{
    public static PerkNotificationController instance;

    private bool show;

    private void Awake()
    {
        instance = this;
    }

    public void ShouldShowNotificationOnStart()
    {
        show = true;
    }

    protected override bool Condition()
    {
        if (MenuPanel.instance.isShow && MenuPanel.instance.menuPanelEnum == MenuPanelEnum.PremiumShop)
        {
            show = false;
        }
        return show;
    }
}
