/*
 * Serializable stage and opponent records as stored in the stages asset, with copy constructors
 * that let lookups hand out independent instances. A Stage keeps its opponents in slot order and
 * maps a global opponent ID to a slot by taking the ID modulo 20. Opponent copies create new
 * BigNumber values instead of sharing the source's.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class Stage
{
    public int stageNumber;
    public List<Opponent> opponents;
    public int opponentsInStage;
    public string mapVariant;

    public Stage() {}

    public Stage(Stage copy)
    {
        this.stageNumber = copy.stageNumber;
        this.opponentsInStage = copy.opponentsInStage;

        // Each opponent is copied too, so changes to the copy's opponents leave the source stage
        // untouched.
        this.opponents = new List<Opponent>(copy.opponents.Count);
        for (int i = 0; i < copy.opponents.Count; i++) {
            this.opponents.Add(new Opponent(copy.opponents[i]));
        }
        this.mapVariant = copy.mapVariant;
    }

    internal Opponent GetOpponent(int opponentID)
    {
        // ID 21 gives 1, which is index 0. ID 40 gives 0, which becomes 20, which is index 19.
        int opponentNumber = opponentID % 20;
        opponentNumber = (opponentNumber == 0) ? 20 : opponentNumber;
        return opponents[opponentNumber - 1];
    }

    public Color GetDebugColor() {

        // Stage number modulo 3 picks the channel that is set to full. Stage 4 gives 1, so green
        // is 1 and red and blue are 0.5.
        return new Color(
            stageNumber % 3 == 0 ? 1 : 0.5f,
            stageNumber % 3 == 1 ? 1 : 0.5f,
            stageNumber % 3 == 2 ? 1 : 0.5f);
    }
}

[Serializable]
public class Opponent
{
    public int id;
    public int numberInStage;
    public int stageNumber;
    [SerializeField] public BigNumber rewardSoft;
    [SerializeField] public BigNumber gearScore;

    public UnitType rewardType;
    public OpponentType type;
    public float timeLimit;

    public bool bonusOpponent;

    public Opponent() { }

    public Opponent(Opponent copy)
    {
        this.id = copy.id;
        this.numberInStage = copy.numberInStage;
        this.stageNumber = copy.stageNumber;
        this.type = copy.type;
        this.timeLimit = copy.timeLimit;
        this.bonusOpponent = copy.bonusOpponent;

        this.rewardSoft = new BigNumber(copy.rewardSoft);
        // Copies always get rewardType Soft, whatever the source holds.
        this.rewardType = UnitType.Soft;
        this.gearScore = new BigNumber(copy.gearScore);
    }

    public override string ToString()
    {
        return $"Id: {id}, NumberInStage: {numberInStage}, StageNumber: {stageNumber}, Type: {type}, BonusOpponent: {bonusOpponent}";
    }
}
