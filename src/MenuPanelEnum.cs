/// <summary>
/// Menu panels, with None last (5) rather than the default 0.
/// </summary>
public enum MenuPanelEnum {
    BasicUpgrades,
    AscendUpgrades,
    SkillsMenu,
    CardsMenu,
    PremiumShop,
    None
}
