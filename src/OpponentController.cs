/*
 * Tracks one opponent's health as a fraction of its gear score, passes tap and defeat animations
 * to its model, and once the defeat animation has had time to play, asks the shared opponents
 * controller to remove it.
 */
using UnityEngine;
using DG.Tweening;

public class OpponentController : MonoBehaviour
{
    public BigNumber hp;
    public float progress;
    public Opponent opponent;
    public float _timeLimit = 20f;
    public float loseSpeed = 20f;
    public float timeToDefeat;
    bool canTurn = false;
    float turnTimer = 0;

    public float speed = 0f;
    public OpponentModel model;
    public string poolName;

    public void ModifyHP(BigNumber delta)
    {
        hp += delta;
        if (hp < 0)
        {
            hp = 0;
        }
        // Health is floored at zero first, so progress is never negative; hp 50 with gearScore 200
        // gives 0.25.
        progress = (float)(hp / opponent.gearScore);
    }

    public void Tap()
    {
        model.PlayTappedAnim();
    }

    public void PlayDefeatAnim()
    {
        model.PlayDefeatAnim();
        gameObject.name += "_Defeated";
        // Removal waits defeatAnimDuration seconds so the animation can finish first.
        Invoke(nameof(DefeatAnimCompleted), model.defeatAnimDuration);
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public void DefeatAnimCompleted()
    {
        OpponentsController.Instance.RemoveOpponentAfterDefeatAnim(this);
    }
}
