/// <summary>
/// Keys naming sprite slots: starter packs, league badges and packs, rarity and battle labels,
/// offers and the swipe sprite.
/// </summary>
public enum LanguageSpriteType
{
    StarterPackCollect,
    StarterPackAscend,
    SwipeSprite,
    BronzeLeague,
    SilverLeague,
    GoldLeague,
    DiamondLeague,
    BronzePack,
    SilverPack,
    GoldPack,
    DiamondPack,
    CommonText,
    RareText,
    LegendaryText,
    EpicText,
    BossBattleText,
    NewText,
    SpecialOffer,
    SpecialOfferMask,
    CollectPack
}
