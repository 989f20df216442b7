/// <summary>
/// Ordered tutorial steps, grouped into runs by topic: basics and tapping, upgrades, skills, ads
/// and swiping, ascending, cards, cars and a boss loss, ending at Finish. Comments mark values 0 to
/// 53; later members continue the count, so CarStart is 54 and Finish is 68. Inserting a member
/// shifts every later value by one.
/// </summary>
public enum TutorialStep {
    Start,//0
    Nickname,//1
    LetsStart,//2
    PlayerPerformance,//3
    OpponentPreformance,//4
    PerformanceDifference,//5
    ProgressBar,//6
    PerformancePanel,//7
    PracticeTappingPopup,//8
    PracticeTapping,//9
    BeatFirstOpponentPopup,//10
    BeatFirstOpponent,//11
    ActiveNitoPopup,//12
    NitroInfo,//13
    BeatFirstOpponentEnd,//14
    MoneyForOpponent,//15
    MoneyToUpgrade,//16
    BeatMoreOpponentsPopup,//17
    BeatMoreOpponents,//18
    StartUpgrade,//19
    BuyFirstUpgradePopup,//20
    PartsPopup,//21
    BuyUpgrade,//22
    CloseParts,//23
    PartsEnd,//24
    StartSkill,//25
    UnlockSkillPopup,//26
    OpenSkillMenu,//27
    UnlockSkill,//28
    CloseSkill,//29
    SkillEnd,//30
    UseSkill,//31
    EndPopup,//32
    StartAds,//33
    WaitForTurn,//34
    Turn,//35
    WaitForSwipe,//36   
    AdsSwipe,//37
    StartAscending,//38    
    AscendInfo,//39
    OpenAscendPanel,//40
    AscendAction,//41
    AscendInfoPopup,//42
    AscendLeagueInfo,//43
    StartCards,//44
    CollectInfo,//45
    CardsPanel,//46
    CardPacks,//47
    IronPack,//48
    CardAnimation,//49   
    CardsAlbum,//50
    OpenAlbum,//51
    UpgradeCard,//52
    CloseAlbum,//53
    CarStart,
    OpenGarage,
    GaregeDescription,
    GetBlueprint,
    UnlockCar,
    CarAnimation,
    GetKey,
    ChangeCar,
    CloseGarage,
    BossLoseStart,
    OpenCarParts,
    BuyEngine,
    CloseCarParts,
    BossFight,
    Finish,    
}
