/// <summary>
/// Kinds of in-app purchase, with None (0) as the default.
/// </summary>
public enum IAPType {
    None,
    CurrencyPremium,
    MixedCar,
    CurrencyPremiumCollect,
    MixedCollect,
    MixedAscend,
    MixedGuild,
    DoublePack
}
