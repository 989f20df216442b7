using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the opponents on the road. Each spawned opponent is an OpponentController carrying a model
/// from the pool of its variant; opponents[0] is the one being raced. Defeated opponents leave the
/// list at once and give their model back after the defeat animation.
/// </summary>
public class OpponentsController : MonoBehaviour
{
    private static OpponentsController instance;

    public List<OpponentController> opponents = new List<OpponentController>();
    public int opponentsInStage;

    private Dictionary<OpponentModelVariant, OpponentModelPool> pools = new Dictionary<OpponentModelVariant, OpponentModelPool>();

    /// <summary>
    /// Uses the one in the scene, or creates one when the scene holds none.
    /// </summary>
    public static OpponentsController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<OpponentsController>();
            }
            if (instance == null)
            {
                GameObject go = new GameObject("OpponentsController");
                instance = go.AddComponent<OpponentsController>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A boss starts with the health share saved for it (full when none is saved); other opponents
    /// start at full health.
    /// </summary>
    public void SpawnOpponent(Opponent opponent)
    {
        GameObject go = new GameObject("Opponent" + opponent.numberInStage);
        OpponentController controller = go.AddComponent<OpponentController>();
        controller.opponent = opponent;
        controller.progress = StagesManager.LoadOpponentProgress(opponent);
        controller.hp = opponent.gearScore * controller.progress;
        controller._timeLimit = opponent.timeLimit;

        OpponentModelPool pool = GetPool(GetVariant(opponent));
        controller.model = pool.GetRandomModel();
        controller.model.transform.SetParent(controller.transform, false);
        controller.model.SetActive(true);

        MapController.instance.SetOpponent(controller);
        opponents.Add(controller);
    }

    /// <summary>
    /// Takes the defeated opponent out of the race and plays its defeat animation, which calls
    /// RemoveOpponentAfterDefeatAnim when it ends.
    /// </summary>
    public void RemoveOpponent(OpponentController opponent)
    {
        opponents.Remove(opponent);
        opponent.PlayDefeatAnim();
    }

    public void RemoveOpponentAfterDefeatAnim(OpponentController opponent)
    {
        Despawn(opponent);
    }

    /// <summary>
    /// Removes every opponent still in the race at once, without a defeat animation.
    /// </summary>
    public void ClearOpponents()
    {
        for (int i = 0; i < opponents.Count; i++)
        {
            Despawn(opponents[i]);
        }
        opponents.Clear();
    }

    private void Despawn(OpponentController opponent)
    {
        // The model goes back under its pool first, so destroying the opponent leaves it intact.
        pools[opponent.model.variant].ReturnModel(opponent.model);
        Destroy(opponent.gameObject);
    }

    /// <summary>
    /// Bosses of every 50th stage close a league and those of every 5th stage a tournament; the
    /// rest are stage bosses. A bonus-gold opponent gets a special model.
    /// </summary>
    private OpponentModelVariant GetVariant(Opponent opponent)
    {
        if (opponent.type == OpponentType.Boss)
        {
            if (opponent.stageNumber % 50 == 0)
                return OpponentModelVariant.BossLeague;
            if (opponent.stageNumber % 5 == 0)
                return OpponentModelVariant.BossTournament;
            return OpponentModelVariant.BossStage;
        }

        return opponent.bonusOpponent ? OpponentModelVariant.Special : OpponentModelVariant.Normal;
    }

    /// <summary>
    /// A variant's pool is made on first use and filled with one model of each prefab that
    /// OpponentModelDataContainer names for it.
    /// </summary>
    private OpponentModelPool GetPool(OpponentModelVariant variant)
    {
        OpponentModelPool pool;
        if (!pools.TryGetValue(variant, out pool))
        {
            GameObject go = new GameObject(variant + "Models");
            go.transform.SetParent(transform, false);
            pool = go.AddComponent<OpponentModelPool>();
            pool.variant = variant;
            pool.Populate(GamePrefabHolder.instance.GetOpponents(GetModelNames(variant)));
            pools.Add(variant, pool);
        }
        return pool;
    }

    private string[] GetModelNames(OpponentModelVariant variant)
    {
        OpponentModelDataContainer data = OpponentModelDataContainer.Instance;
        switch (variant)
        {
            case OpponentModelVariant.Special:
                return data.specialOpponentModelNames;
            case OpponentModelVariant.BossStage:
                return data.stageBossModelNames;
            case OpponentModelVariant.BossLeague:
                return data.leagueBossModelNames;
            case OpponentModelVariant.BossTournament:
                return data.tournamentBossModelNames;
            default:
                return data.normalOpponentModelNames;
        }
    }
}
