/// <summary>
/// Rarity codes 0 to 3, as BoxManager draws them.
/// </summary>
public enum CardType {
    Normal,
    Rare,
    Epic,
    Legendary
}
