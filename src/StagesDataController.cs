/*
 * Stores and reads campaign progress in player prefs, and serves stage and opponent data from a
 * StagesSO asset that Load pulls from Resources once per run. Stages are numbered from 1 and each
 * is treated as holding 20 opponents, so a global opponent ID maps to stage floor((id-1)/20)+1 and
 * to a slot inside that stage. Lookups work on copies of the asset data and then apply ascend
 * bonuses: fewer opponents per stage, longer time limits and higher soft rewards. Load must run
 * before any lookup, because the static asset reference stays null until then. StagesManager makes
 * these protected helpers public.
 */
using UnityEngine;

public class StagesDataController : BaseSOContainer
{
    const string tag = "StagesDataManager ";

    static readonly string folderPath = $"Assets/Res/Data/TSV/";

    /// <summary>
    /// Lazily created singleton. The constructor sets the content name that the base container
    /// uses.
    /// </summary>
    static StagesDataController instance;

    static StagesSO stagesData;

    static int valueRowOffset = 1;

    /// <summary>
    /// StagesManager uses this slot count to wrap the opponent number after a defeat, while the
    /// ID-to-stage mapping in this file uses a literal 20.
    /// </summary>
    protected static int opponentsInStage = 20;

    public StagesDataController() {
        contentName = "stages";
    }

    public static StagesDataController Instance {
        get {
            if (instance == null) 
            {
                instance = new StagesDataController();
            }
            return instance;
        }
    }

    public override void Load()
    {
        // Only the first call goes to Resources. Later calls keep the cached static asset but
        // still mark the container as initialised.
        if (stagesData == null)
            stagesData = Resources.Load<StagesSO>("ScriptableObjects/StagesSO");

        init = true;
    }

    public static int LoadCurrentStageNumber() 
    {   
        // Defaults to stage 1 when nothing has been saved yet.
        return PlayerPrefsController.GetInt("CurrentStageNumber", 1);
    }

    protected static void SaveCurrentStageNumber(int currentStage) 
    {
        // Submits the stage to the tournament under the stage key with Max submission type before
        // saving it locally.
        TournamentManager.SubmitTournamentValue(currentStage, TournamentManager.stageKey, TournamentManager.SubmitType.Max);
        PlayerPrefsController.SetInt("CurrentStageNumber", currentStage);
    }

    protected static int LoadCurrentOpponentNumber() 
    {
        return PlayerPrefsController.GetInt("CurrentOpponentNumber", 1);
    }

    protected static void SaveCurrentOpponentNumber(int currentOpponentNumber) 
    {
        PlayerPrefsController.SetInt("CurrentOpponentNumber", currentOpponentNumber);
    }

    protected static float LoadOpponentProgressData(Opponent opponent)
    {
        // Only boss opponents keep saved progress, keyed by opponent id. Null and non-boss
        // opponents always read as 1.
        if (opponent != null)
        {
            if (opponent.type == OpponentType.Boss)
                return PlayerPrefsController.GetFloat("OpponentProgress" + opponent.id, 1f);
            else
                return 1f;
        }

        return 1f;
    }

    protected static void SaveOpponentProgressData(Opponent opponent, float opponentProgress)
    {
        // Writes are ignored for null and non-boss opponents, which matches the read side.
        if (opponent != null && opponent.type == OpponentType.Boss)
            PlayerPrefsController.SetFloat("OpponentProgress" + opponent.id, opponentProgress);
    }

    protected static void DeleteOpponentProgress(Opponent opponent)
    {
        // Unlike the load and save helpers, this reads opponent.id with no null or type check.
        PlayerPrefsController.DeleteKey("OpponentProgress" + opponent.id);
    }

    protected static int LoadCurrentOpponentID() 
    {
        return PlayerPrefsController.GetInt("CurrentOpponentID", 1);
    }

    protected static void SaveCurrentOpponentID(int CurrentOpponentID) 
    {
        PlayerPrefsController.SetInt("CurrentOpponentID", CurrentOpponentID);
    }

    protected static Stage LoadStageData(int stageNumber, bool clamped = true) 
    {
        if (clamped)
        {
            // With clamped true, out-of-range numbers snap into 1..stage count. With false,
            // GetStage returns null for any number outside that range.
            stageNumber = Mathf.Clamp(stageNumber, 1, GetStagesCount());
        }

        // GetStage returns a fresh copy, so removing opponents below leaves the asset's list
        // intact.
        Stage stage = stagesData.GetStage(stageNumber);
        float ascendBonus = AscendManager.GetAscendBonus(AscendType.LessStages);

        if (stage != null && ascendBonus != 0)
        {
            // With a bonus of -2 on 20 opponents, the start index is 20-2-1=17 and the count is 2,
            // so entries 17 and 18 are removed and the final entry stays last.
            stage.opponents.RemoveRange((int)(stage.opponents.Count + ascendBonus - 1), (int)-ascendBonus);
        }

        return stage;
    }

    protected static Opponent LoadOpponent(int opponentID) 
    {
        // Only the upper bound is clamped. IDs above the total fall back to the very last
        // opponent.
        if (opponentID > GetOpponentsCount())
        {
            opponentID = GetOpponentsCount();
        }

        // ID 20 gives floor(19/20)+1 = stage 1, and ID 21 gives floor(20/20)+1 = stage 2.
        int stageNumber = (int)Mathf.Floor((opponentID - 1) / 20f) + 1;

        // The opponent comes from a copied stage, so the bonus adjustments below never touch the
        // asset's values.
        Opponent opponent = stagesData.GetOpponent(stageNumber, opponentID);
        opponent.bonusOpponent = false;
        // A non-zero time limit selects the boss-time and boss-soft bonuses. Every other opponent
        // gets the plain opponent soft bonus.
        if (opponent.timeLimit != 0)
        {
            opponent.timeLimit += AscendManager.GetAscendBonus(AscendType.BossTime);
            opponent.rewardSoft *= 1f + AscendManager.GetAscendBonus(AscendType.SoftForBoss);
        }
        else
        {
            opponent.rewardSoft *= 1f + AscendManager.GetAscendBonus(AscendType.SoftForOpponent);
        }
        return opponent;
    }

    protected static int GetOpponentsCount() 
    {
        // Assumes 20 opponents per stage, whatever each Stage's opponentsInStage field or the
        // ascend trimming says.
        return stagesData.stages.Count * 20;
    }

    protected static int GetStagesCount()
    {
        // Returns 0 before Load has run or when the asset has no stage list.
        if (stagesData != null && stagesData.stages != null)
            return stagesData.stages.Count;

        return 0;
    }
}
