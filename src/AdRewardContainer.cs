/*
 * Loads two reward tables, trying the remote copy first and falling back to the bundled one, and
 * sorts their rows into three pools: normal rewards, ad rewards and per-session queues. A
 * RewardData is a reward kind plus an amount, and ParseReward reads both from columns 1 and 2 of a
 * row. Normal and ad rewards are drawn at random. A session's queue hands out its rewards in table
 * order and shrinks as it does, and an unknown session falls back to a random ad reward. Load must
 * run before any getter, since the pools start empty.
 */
using System.Collections.Generic;
using UnityEngine;

public struct RewardData
{
    static Dictionary<string, int> aon;

    public RewardType type;
    public float amount;

    /// <summary>
    /// An unrecognised name leaves type unchanged, which for a freshly created RewardData is the
    /// enum's default value.
    /// </summary>
    public void ParseType(string type)
    {
        switch (type)
        {
            case "soft":
                this.type = RewardType.Soft;
                break;
            case "hard":
                this.type = RewardType.Hard;
                break;
            case "randomCard":
                this.type = RewardType.RandomCard;
                break;
            case "collect":
                this.type = RewardType.Collect;
                break;
            case "cardPack":
                this.type = RewardType.CardPack;
                break;
            case "skill5":
                this.type = RewardType.Skill5;
                break;
            case "skill1":
                this.type = RewardType.Skill1;
                break;
            case "multipler":
                this.type = RewardType.CashMultipler;
                break;
        }
    }
}

public class SessionRewardData
{
    public int session;
    public List<RewardData> rewardsList = new List<RewardData>();    
}

public class AdRewardContainer
{
    private static AdRewardContainer instance;
    List<string> contentName;
    bool init;

    List<RewardData> forAd;
    List<RewardData> forNormal;
    List<SessionRewardData> forSession;

    private AdRewardContainer()
    {
        init = false;
        contentName = new List<string>();
        // The position in this list selects the parser in ParseData: index 0 goes to ParseRewards
        // and index 1 to ParseRewardsSession.
        contentName.Add("collect_item_rewards");
        contentName.Add("collect_item_rewards_session");
        forAd = new List<RewardData>();
        forNormal = new List<RewardData>();
        forSession = new List<SessionRewardData>();
    }

    public static AdRewardContainer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AdRewardContainer();
            }
            return instance;
        }
    }

    RewardData ParseReward(string[] data)
    {
        RewardData reward = new RewardData();

        reward.ParseType(data[1]);

        // An empty amount cell leaves amount at 0.
        if (!string.IsNullOrEmpty(data[2]))
        {
            reward.amount = float.Parse(data[2], System.Globalization.CultureInfo.InvariantCulture);
        }

        return reward;
    }

    void ParseRewards(string[] data)
    {
        // Row 0 is the header. Column 3 routes the reward: "0" sends it to the normal pool, "1" to
        // the ad pool, and any other value drops the row.
        for (int i = 1; i < data.Length; i++)
        {
            string[] line = data[i].Split('\t');
            RewardData reward = ParseReward(line);           

            if(line[3] == "0")
            {
                forNormal.Add(reward);
            }
            else if(line[3] == "1")
            {
                forAd.Add(reward);
            }      
        }
    }

    void ParseRewardsSession(string[] data)
    {
        for (int i = 1; i < data.Length; i++)
        {
            string[] line = data[i].Split('\t');
            RewardData reward = ParseReward(line);
            // Column 3 lists sessions separated by semicolons, so one row can feed several
            // sessions. For example, "2;5;" gives sessions 2 and 5, and the empty piece after the
            // last semicolon is skipped.
            string[] sessions = line[3].Split(';');

            for (int k = 0; k < sessions.Length; k++)
            {
                if (!string.IsNullOrEmpty(sessions[k]))
                {
                    int session = int.Parse(sessions[k]);

                    bool find = false;
                    // A session gets its entry the first time it appears and later rows append to
                    // it, so each session has one entry and its rewards keep table order.
                    for (int j = 0; j < forSession.Count; j++)
                    {
                        if (forSession[j].session == session)
                        {
                            forSession[j].rewardsList.Add(reward);
                            find = true;
                        }
                    }

                    if (!find)
                    {
                        SessionRewardData sessionData = new SessionRewardData();
                        sessionData.session = session;
                        sessionData.rewardsList.Add(reward);

                        forSession.Add(sessionData);
                    }
                }
            }            
        }
    }

    void ParseData(int type, string[] data)
    {
        switch (type)
        {
            case 0:
                ParseRewards(data);
                break;
            case 1:
                ParseRewardsSession(data);
                break;
        }
    }
    
    public void Load()
    {
        if (!init)
        {
            for(int i = 0;i < contentName.Count; i++)
            {
                string[] data = Load(contentName[i]);
                ParseData(i, data);
            }            
        }
    }

    string[] Load(string content)
    {
        string result = ContentManager.LoadContentRemote(content);

        if (result == null || result == string.Empty)
        {
            result = ContentManager.LoadContent(content);
        }

        // Splitting on both '\n' and '\r' with empty entries removed drops blank lines and handles
        // CRLF line endings the same way as LF.
        return result.Split(new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
    }

    int GetRewardIndex(int max)
    {
        // Unity's integer Random.Range excludes max, so this yields a value from 0 to max - 1.
        return Random.Range(0, max);
    }

    /// <summary>
    /// Returns false for an unknown session and for one whose queue GetReward has already emptied.
    /// </summary>
    public bool SessionRewardAvabile(int session)
    {
        for (int j = 0; j < forSession.Count; j++)
        {
            if (forSession[j].session == session)
            {
                return forSession[j].rewardsList.Count > 0;
            }
        }
        return false;
    }

    public RewardData GetRandomReward()
    {
        return forAd[GetRewardIndex(forAd.Count)];
    }

    public int GetSessions()
    {
        return forSession.Count;
    }

    /// <summary>
    /// Takes the first reward of the matching session and removes it, so successive calls walk
    /// through that session's rewards in table order. A session number with no entry gets a random
    /// ad reward instead.
    /// </summary>
    public RewardData GetReward(int session)
    {
        for (int j = 0; j < forSession.Count; j++)
        {
            if (forSession[j].session == session)
            {
                RewardData reward = forSession[j].rewardsList[0];
                forSession[j].rewardsList.RemoveAt(0);
                return reward;
            }
        }

        return forAd[GetRewardIndex(forAd.Count)];
    }

    public RewardData GetNormalReward()
    {
        return forNormal[GetRewardIndex(forNormal.Count)];
    }
}
