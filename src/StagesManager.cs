/*
 * Public static entry points for campaign progression, forwarding to the protected helpers of
 * StagesDataController. It reads the saved stage number and opponent ID to build the current stage
 * and opponent, falls back to other picks when no current opponent is found, and advances the
 * saved position when an opponent or stage is defeated. Reset rewrites the saved stage, slot and
 * global ID together and clears the progress of the opponent they point to. Init or
 * LoadCurrentStage must run before the other lookups, because only those two load the stage asset.
 */
using UnityEngine;

public class StagesManager : StagesDataController
{
    public static void Init()
    {
        StagesDataController.Instance.Load();
    }

    public static Stage LoadCurrentStage() 
    {   
        // Makes sure the asset is loaded, since this may be the first call made.
        StagesDataController.Instance.Load();
        int stageNumber = StagesDataController.LoadCurrentStageNumber();
        return StagesDataController.LoadStageData(stageNumber);
    }

    
    public static void SetStageNumber(int stageNumber)
    {
        StagesDataController.SaveCurrentStageNumber(stageNumber);
    }

    public static Stage LoadStage(int stageNumber)
    {
        // Relies on the asset already being loaded; unlike LoadCurrentStage it does not call Load.
        return StagesDataController.LoadStageData(stageNumber);
    }

    public static Stage[] GetNearbyStages(int stageNumber)
    {
        // Holds the previous, given and next stage, unclamped. For stage 1 this gives [null, stage
        // 1, stage 2], and at the last stage the third entry is null.
        Stage[] res = new Stage[3];
        for (int i = 0; i < res.Length; i++)
        {
            res[i] = StagesDataController.LoadStageData(stageNumber - 1 + i, false);
        }
        return res;
    }

    public static Opponent GetLastDefeatedOpponent()
    {
        // The saved ID points at the next opponent to fight, so one less is the last one beaten. A
        // saved ID of 1 means none has been beaten yet and gives null.
        int CurrentOpponentID = StagesDataController.LoadCurrentOpponentID() - 1;
        if (CurrentOpponentID == 0) return null;

        return StagesDataController.LoadOpponent(CurrentOpponentID);
    }

    public static Opponent LoadCurrentOpponent() 
    {   
        int CurrentOpponentID = StagesDataController.LoadCurrentOpponentID();
        return StagesDataController.LoadOpponent(CurrentOpponentID);
    }

    
    public static Opponent LoadMostRecentOpponent()
    {
        Opponent opponent = LoadCurrentOpponent();
        if (opponent == null) opponent = GetLastDefeatedOpponent();
        // Fallback order: the current opponent, then the last defeated one, then the first
        // opponent of the current stage.
        if (opponent == null) opponent = LoadCurrentStage().opponents[0];

        return opponent;
    }

    public static Opponent LoadMostRecentNormalOpponent()
    {
        Opponent opponent = LoadCurrentOpponent();
        // Bosses are skipped at each step, but the final fallback takes the first opponent of the
        // current stage without a type check.
        if (opponent == null || opponent.type == OpponentType.Boss) opponent = GetLastDefeatedOpponent();
        if (opponent == null || opponent.type == OpponentType.Boss) opponent = LoadCurrentStage().opponents[0];

        return opponent;
    }

    public static void OpponentDefeted(Opponent opponentDefeted)
    {
        StagesDataController.SaveCurrentOpponentID(opponentDefeted.id + 1);
        // The slot wraps within a stage. Defeating slot 5 stores 6, and defeating slot 20 stores
        // 20 % 20 + 1 = 1.
        StagesDataController.SaveCurrentOpponentNumber((opponentDefeted.numberInStage % StagesDataController.opponentsInStage) + 1);
        // Clears the saved boss progress so that a later fight starts again from the default of 1.
        StagesDataController.DeleteOpponentProgress(opponentDefeted);
    }

    public static void StageDefeted(Stage stageDefeted)
    {
        // Goes through SaveCurrentStageNumber, so the new stage number is also submitted to the
        // tournament.
        StagesDataController.SaveCurrentStageNumber(stageDefeted.stageNumber + 1);
    }

    public static void SaveOpponentProgress(Opponent opponent, float progress)
    {
        StagesDataController.SaveOpponentProgressData(opponent, progress);
    }

    public static float LoadOpponentProgress(Opponent opponent)
    {
        return StagesDataController.LoadOpponentProgressData(opponent);
    }

    public static int GetStageCount()
    {
        return StagesDataController.GetStagesCount();
    }

    public static void Reset()
    {
        // Resets to stage 1, slot 1 and ID 1. It then clears opponent 1's saved progress and
        // writes 1, which is stored only if that opponent is a boss.
        StagesDataController.SaveCurrentStageNumber(1);
        StagesDataController.SaveCurrentOpponentNumber(1);
        StagesDataController.SaveCurrentOpponentID(1);
        Opponent opponent = LoadCurrentOpponent();
        StagesDataController.DeleteOpponentProgress(opponent);
        SaveOpponentProgress(opponent, 1f);
    }

    public static void Reset(int stageNumber, int opponentNumber)
    {
        StagesDataController.SaveCurrentStageNumber(stageNumber);
        StagesDataController.SaveCurrentOpponentNumber(opponentNumber);

        // Rebuilds the global ID from stage and slot. Stage 3, slot 5 gives 20*2 + 5 = 45.
        int CurrentOpponentID = (20 * (stageNumber - 1)) + (opponentNumber);
        StagesDataController.SaveCurrentOpponentID(CurrentOpponentID);
        Opponent opponent = LoadCurrentOpponent();
        StagesDataController.DeleteOpponentProgress(opponent);
        SaveOpponentProgress(opponent, 1f);
    }
}
