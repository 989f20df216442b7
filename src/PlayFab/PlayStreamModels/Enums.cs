using System;

namespace PlayFab.PlayStreamModels
{
    /// <summary>
    /// Members take values 0, 1, 2 and so on in declaration order, so AED is 0 and an unset field
    /// reads as AED. Inserting or removing a code shifts every later value, so add new codes at the
    /// end if values are ever stored as integers.
    /// </summary>
    public enum Currency
    {
        AED,
        AFN,
        ALL,
        AMD,
        ANG,
        AOA,
        ARS,
        AUD,
        AWG,
        AZN,
        BAM,
        BBD,
        BDT,
        BGN,
        BHD,
        BIF,
        BMD,
        BND,
        BOB,
        BRL,
        BSD,
        BTN,
        BWP,
        BYR,
        BZD,
        CAD,
        CDF,
        CHF,
        CLP,
        CNY,
        COP,
        CRC,
        CUC,
        CUP,
        CVE,
        CZK,
        DJF,
        DKK,
        DOP,
        DZD,
        EGP,
        ERN,
        ETB,
        EUR,
        FJD,
        FKP,
        GBP,
        GEL,
        GGP,
        GHS,
        GIP,
        GMD,
        GNF,
        GTQ,
        GYD,
        HKD,
        HNL,
        HRK,
        HTG,
        HUF,
        IDR,
        ILS,
        IMP,
        INR,
        IQD,
        IRR,
        ISK,
        JEP,
        JMD,
        JOD,
        JPY,
        KES,
        KGS,
        KHR,
        KMF,
        KPW,
        KRW,
        KWD,
        KYD,
        KZT,
        LAK,
        LBP,
        LKR,
        LRD,
        LSL,
        LYD,
        MAD,
        MDL,
        MGA,
        MKD,
        MMK,
        MNT,
        MOP,
        MRO,
        MUR,
        MVR,
        MWK,
        MXN,
        MYR,
        MZN,
        NAD,
        NGN,
        NIO,
        NOK,
        NPR,
        NZD,
        OMR,
        PAB,
        PEN,
        PGK,
        PHP,
        PKR,
        PLN,
        PYG,
        QAR,
        RON,
        RSD,
        RUB,
        RWF,
        SAR,
        SBD,
        SCR,
        SDG,
        SEK,
        SGD,
        SHP,
        SLL,
        SOS,
        SPL,
        SRD,
        STD,
        SVC,
        SYP,
        SZL,
        THB,
        TJS,
        TMT,
        TND,
        TOP,
        TRY,
        TTD,
        TVD,
        TWD,
        TZS,
        UAH,
        UGX,
        USD,
        UYU,
        UZS,
        VEF,
        VND,
        VUV,
        WST,
        XAF,
        XCD,
        XDR,
        XOF,
        XPF,
        YER,
        ZAR,
        ZMW,
        ZWD
    }

    /// <summary>
    /// EmailVerification is 0 and is the value of an unset field.
    /// </summary>
    public enum EmailTemplateType
    {
        EmailVerification,
        Custom,
        AccountRecovery
    }

    /// <summary>
    /// Flag indicating email verification state.
    /// </summary>
    public enum EmailVerificationStatus
    {
        /// <summary>
        /// Unverified is 0, so an unset status reads as Unverified.
        /// </summary>
        Unverified,
        Pending,
        Confirmed
    }

    /// <summary>
    /// Enum that specify why Multiplayer Server shutdown.
    /// </summary>
    public enum GameServerHostStopReason
    {
        Other,
        ExcessCapacity,
        LimitExceeded,
        BuildNotActiveInRegion,
        Unresponsive
    }

    /// <summary>
    /// Controls the update behavior if when a version is updated and leaderboards exist from the previous version
    /// </summary>
    public enum LeaderboardVersionChangeBehavior
    {
        /// <summary>
        /// ResetValues is the only member, so it is also the default value.
        /// </summary>
        ResetValues,
    }

    /// <summary>
    /// Login provider used
    /// </summary>
    public enum LoginIdentityProvider
    {
        /// <summary>
        /// Unknown is pinned to 0, so an unset field reads as Unknown. The rest count up from 1 in
        /// declaration order.
        /// </summary>
        Unknown = 0,
        PlayFab,
        Custom,
        GameCenter,
        GooglePlay,
        Steam,
        XBoxLive,
        PSN,
        Kongregate,
        Facebook,
        IOSDevice,
        AndroidDevice,
        Twitch,
        WindowsHello
    }
    
    /// <summary>
    /// Valid Metric Units for floats
    /// </summary>
    public enum MetricUnit
    {
        Value,
        Count,
        Percent,
        Milliseconds,
        Seconds,
        Hours,
        Days,
        Bits,
        Bytes,
        Kilobytes,
        Megabytes,
        Gigabytes,
        Terabytes,
        /// <summary>
        /// The underscores are part of the name, so ToString and Enum.Parse use Bytes_Per_Second
        /// exactly as written.
        /// </summary>
        Bytes_Per_Second,
        MonthlyActiveUsers,
        EnableDisable
    }

    public enum NewsStatus
    {
        /// <summary>
        /// None is 0, so an unset field reads as None.
        /// </summary>
        None,
        Unpublished,
        Published,
        Archived
    }

    /// <summary>
    /// Source of password reset initiation.
    /// </summary>
    public enum PasswordResetInitiationSource
    {
        /// <summary>
        /// The password reset was initiated by calling SendAccountRecoveryEmail in Client API.
        /// </summary>
        Self,
        /// <summary>
        /// The password reset was initiated by calling ResetPasswordTicket in Admin API.
        /// </summary>
        Admin
    }

    public enum PaymentType
    {
        Purchase,
        ReceiptValidation
    }

    /// <summary>
    /// Specifies the photon services the player wishes to connect to.
    /// </summary>
    public enum PhotonServicesEnum
    {
        Realtime,
        Turnbased,
        Chat
    }

    public enum PlayerProfileProperty
    {
        TotalValueToDateInUSD,
        PlayerValuesToDate
    }

    /// <summary>
    /// Platform a push notification should be sent to.
    /// </summary>
    public enum PushNotificationPlatform
    {
        ApplePushNotificationService,
        GoogleCloudMessaging
    }

    /// <summary>
    /// Supported data center regions
    /// </summary>
    public enum Region
    {
        USCentral,
        USEast,
        EUWest,
        Singapore,
        Japan,
        Brazil,
        Australia
    }

    /// <summary>
    /// The source type responsible for making changes
    /// </summary>
    public enum SourceType
    {
        Admin,
        BackEnd,
        GameClient,
        GameServer,
        Partner
    }

    public enum StatisticAggregationMethod
    {
        Last,
        Min,
        Max,
        Sum
    }

    /// <summary>
    /// Interval at which a statistic resets
    /// </summary>
    public enum StatisticResetIntervalOption
    {
        /// <summary>
        /// Never is 0, so an unset field means no reset interval.
        /// </summary>
        Never,
        Hour,
        Day,
        Week,
        Month
    }

    /// <summary>
    /// Values do not follow the task lifecycle. Succeeded is 0, so an unset field reads as
    /// Succeeded.
    /// </summary>
    public enum TaskInstanceStatus
    {
        Succeeded,
        Starting,
        InProgress,
        Failed,
        Aborted,
        Pending
    }
}
