/*
 * Keeps the player's currency balances (soft, premium, ascend, collect) in one lazily created
 * instance. Each balance loads from storage on first read, falling back to a start value from
 * StartParametersManager, and each setter saves the new value and raises that currency's Action.
 * Soft and ascend balances also raise a stored maximum. Soft notifications are throttled to one
 * per half second, and UpdateSoftC sends any that were held back. Premium and collect decreases
 * are logged with server time so the spend of the last 20 minutes can be summed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeAmount
{
    public DateTime time;
    public BigNumber cash;

    public TimeAmount(DateTime date, BigNumber cash)
    {
        time = date;
        this.cash = cash;
    }
}

public class PlayerAmountController
{
    private static PlayerAmountController instance;
    private BigNumber? softAmountMax = null;
    private BigNumber? ascendAmountMax = null;
    private BigNumber? softAmount = null;
    private BigNumber? premiumAmount = null;
    private BigNumber? ascendAmount = null;
    private BigNumber? collectAmount = null;

    public Action SoftAction;
    public Action CollectAction;
    public Action AscendAction;
    public Action PremiumAction;

    public bool forceUpdate;
    public float lastSoftUpdate;
    private const float minUpdateTime = 0.5f;
    private bool softDirty;

    /// <summary>
    /// Static, so these logs are shared by every caller and are emptied only by Clear.
    /// </summary>
    private static List<TimeAmount> premiumList = new List<TimeAmount>();
    private static List<TimeAmount> collectList = new List<TimeAmount>();

    private PlayerAmountController(){}

    /// <summary>
    /// Sets every cached balance back to null so the next read loads it again from storage; it
    /// reads the instance field directly rather than the Instance property.
    /// </summary>
    public static void Clear()
    {
        instance.softAmountMax = null;
        instance.ascendAmountMax = null;
        instance.softAmount = null;
        instance.premiumAmount = null;
        instance.ascendAmount = null;
        instance.collectAmount = null;

        premiumList.Clear();
        collectList.Clear();
    }

    public static PlayerAmountController Instance
    {
        get
        {
            if (instance == null)
                instance = new PlayerAmountController();

            return instance;
        }
    }

    public BigNumber AscendAmountMax
    {
        get
        {
            // Read from the "AscendMax" key on first use, with "0" when nothing is stored.
            if (this.ascendAmountMax == null)
                LoadAscendMax();
            return ascendAmountMax.Value;
        }
        set
        {
            this.ascendAmountMax = value;
            // SaveAscendMax reads the property back, which now returns the value just stored
            // instead of loading.
            SaveAscendMax();
        }
    }

    public void SaveAscendMax()
    {
        PlayerPrefsController.SetString("AscendMax", AscendAmountMax.GetSaveFormat());
    }

    public void LoadAscendMax()
    {
        string Balance = PlayerPrefsController.GetString("AscendMax", "0");
        this.ascendAmountMax = new BigNumber(Balance);
    }


    public BigNumber SoftAmountMax
    {
        get
        {
            if (this.softAmountMax == null)
                LoadSoftMax();
            return softAmountMax.Value;
        }
        set
        {
            this.softAmountMax = value;
            SaveSoftMax();
        }
    }

    public void SaveSoftMax()
    {
        PlayerPrefsController.SetString("SoftMax", SoftAmountMax.GetSaveFormat());
    }

    public void LoadSoftMax()
    {
        string Balance = PlayerPrefsController.GetString("SoftMax", "0");
        this.softAmountMax = new BigNumber(Balance);
    }

    public BigNumber SoftAmount
    {
        get
        {
            if (this.softAmount == null)
            {
                this.softAmount = UnitsDataController.LoadBigNumber(UnitType.Soft, GetSoftDefaultAmount().GetSaveFormat());
            }
            return softAmount.Value;
        }
        set
        {
            // Loads the stored value first if nothing is cached yet, though the assignment below
            // replaces it.
            if (this.softAmount == null)
            {
                this.softAmount = UnitsDataController.LoadBigNumber(UnitType.Soft, GetSoftDefaultAmount().GetSaveFormat());
            }

            softAmount = value;
            UnitsDataController.SaveBigNumber(softAmount.Value, UnitType.Soft);
            // The maximum only rises: a balance of 120 over a max of 100 makes the max 120, while
            // a drop to 50 leaves it at 120.
            if (softAmount > SoftAmountMax)
            {
                SoftAmountMax = softAmount.Value;
            }
            // Throttles SoftAction: with the last call at 10.0 s, a change at 10.2 s only marks
            // softDirty, and the next change at 10.5 s or later, or UpdateSoftC, sends it.
            // forceUpdate lets one change through at once and is then cleared.
            if (forceUpdate || Time.realtimeSinceStartup - lastSoftUpdate >= minUpdateTime)
            {
                forceUpdate = false;
                softDirty = false;
                lastSoftUpdate = Time.realtimeSinceStartup;
                if (SoftAction != null)
                    SoftAction();
            }
            else
            {
                softDirty = true;
            }
        }
    }

    /// <summary>
    /// Loops forever, checking once per yield (one frame when run as a Unity coroutine) whether a
    /// held-back soft change is half a second past the last notification.
    /// </summary>
    public IEnumerator UpdateSoftC()
    {
        while (true)
        {
            if (softDirty && Time.realtimeSinceStartup - lastSoftUpdate >= minUpdateTime)
            {
                forceUpdate = false;
                softDirty = false;
                lastSoftUpdate = Time.realtimeSinceStartup;
                if (SoftAction != null)
                    SoftAction();
            }
            yield return null;
        }
    }

    private BigNumber GetSoftDefaultAmount()
    {
        return StartParametersManager.GetStartSoftCurrency();
    }

    public void ResetSoftValue()
    {
        // Uses the start amount rounded down; SoftAction is invoked again below so listeners hear
        // of the reset even when the setter's throttle held it back.
        SoftAmount = GetSoftDefaultAmount().FloorRoundedValue();
        SoftAction?.Invoke();
    }

    /// <summary>
    /// Stores the change with the current server time and then drops at most one entry, the oldest,
    /// if it is more than 20 minutes old, so older entries can remain.
    /// </summary>
    private void AddPremiumList(BigNumber cash)
    {
        DateTime date = PlayfabManager.Instance.ServerTime;
        premiumList.Add(new TimeAmount(PlayfabManager.Instance.ServerTime, cash));
        date -= new TimeSpan(0, 20, 0);
        if (premiumList[0].time < date)
            premiumList.RemoveAt(0);
    }

    /// <summary>
    /// Sums logged entries stamped no earlier than 20 minutes before server time. Entries are
    /// negative changes, so the result is zero or negative: spending 5 and then 3 inside the window
    /// gives -8.
    /// </summary>
    public BigNumber GetLastMinutesPremiumCount()
    {
        DateTime date = PlayfabManager.Instance.ServerTime;
        date -= new TimeSpan(0, 20, 0);
        BigNumber cash = 0;
        for (int i = premiumList.Count - 1; i >= 0; i--)
        {
            if (date <= premiumList[i].time)
            {
                cash += premiumList[i].cash;
            }
        }
        return cash;
    }

    public BigNumber PremiumAmount
    {
        get
        {
            if (this.premiumAmount == null)
            {
                this.premiumAmount = UnitsDataController.LoadBigNumber(UnitType.Premium,
                    GetPremiumDefaultAmount().GetSaveFormat());
            }
            return premiumAmount.Value;
        }
        set
        {
            // Reading PremiumAmount here loads the stored value if needed; only decreases are
            // logged, so going from 100 to 70 logs -30 and a rise logs nothing.
            BigNumber difference = value - PremiumAmount;
            if (difference < 0)
            {
                AddPremiumList(difference);
            }

            this.premiumAmount = value;
            UnitsDataController.SaveBigNumber(premiumAmount.Value, UnitType.Premium);
            PremiumAction?.Invoke();
        }
    }

    private BigNumber GetPremiumDefaultAmount()
    {
        return StartParametersManager.GetStartPremiumCurrency();
    }


    public BigNumber AscendAmount
    {
        get
        {
            if (this.ascendAmount == null)
            {
                this.ascendAmount = UnitsDataController.LoadBigNumber(UnitType.Ascend,
                    GetAscendDefaultAmount().GetSaveFormat());
            }

            // The maximum is checked on reading as well, so a stored balance above the stored
            // maximum raises it on first read.
            if (ascendAmount > AscendAmountMax)
            {
                AscendAmountMax = ascendAmount.Value;
            }
            return ascendAmount.Value;
        }
        set
        {
            this.ascendAmount = value;
            UnitsDataController.SaveBigNumber(ascendAmount.Value, UnitType.Ascend);
            if (ascendAmount > AscendAmountMax)
            {
                AscendAmountMax = ascendAmount.Value;
            }
            AscendAction?.Invoke();

        }
    }

    private BigNumber GetAscendDefaultAmount()
    {
        return StartParametersManager.GetStartAscendCurrency();
    }

    /// <summary>
    /// Works like AddPremiumList: appends with server time and prunes at most one entry older than
    /// 20 minutes.
    /// </summary>
    private void AddCollectList(BigNumber cash)
    {
        DateTime date = PlayfabManager.Instance.ServerTime;
        collectList.Add(new TimeAmount(PlayfabManager.Instance.ServerTime, cash));
        date -= new TimeSpan(0, 20, 0);
        if (collectList[0].time < date)
            collectList.RemoveAt(0);
    }

    /// <summary>
    /// Returns the sum of collect decreases from the last 20 minutes, zero or negative, inclusive
    /// of the boundary.
    /// </summary>
    public BigNumber GetLastMinutesCollectCount()
    {
        DateTime date = PlayfabManager.Instance.ServerTime;
        date -= new TimeSpan(0, 20, 0);
        BigNumber cash = 0;
        for (int i = collectList.Count - 1; i >= 0; i--)
        {
            if (date <= collectList[i].time)
            {
                cash += collectList[i].cash;
            }
        }
        return cash;
    }

    public BigNumber CollectAmount
    {
        get
        {
            if (this.collectAmount == null)
            {
                this.collectAmount = UnitsDataController.LoadBigNumber(UnitType.Collect,
                    GetCollectDefaultAmount().GetSaveFormat());
            }
            return collectAmount.Value;
        }
        set
        {
            // As with premium, only a drop is logged, with the negative difference as its amount.
            BigNumber difference = value - CollectAmount;
            if (difference < 0)
            {
                AddCollectList(difference);
            }

            this.collectAmount = value;
            UnitsDataController.SaveBigNumber(collectAmount.Value, UnitType.Collect);
            CollectAction?.Invoke();
        }
    }

    private BigNumber GetCollectDefaultAmount()
    {
        return StartParametersManager.GetStartCollectCurrency();
    }
}
