/*
 * ScriptableObject asset that holds the ordered stage list and hands out deep copies of stages, so
 * callers can change a result without altering the asset.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "StagesSO", menuName = "ScriptableObject/StagesSO", order = 1)]
public class StagesSO : ScriptableObject
{
    [SerializeField]
    public List<Stage> stages;

    public Stage GetStage(int stageNumber)
    {
        return stageNumber >= 1 && stageNumber <= stages.Count ? new Stage(stages[stageNumber - 1]) : null;
    }


    internal Opponent GetOpponent(int stageID, int opponentID)
    {
        Stage stage = GetStage(stageID);
        return stage.GetOpponent(opponentID);
    }
}
