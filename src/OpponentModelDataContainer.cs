/*
 * Asset that lists opponent model names by category and is loaded lazily from Resources the first
 * time Instance is read.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "OpponentModelDataContainer", menuName = "ScriptableObject/OpponentModelDataContainer", order = 3)]
public class OpponentModelDataContainer : ScriptableObject
{
    private static OpponentModelDataContainer instance;
    private const string SpecialModelNamePrefix = "Toon Treasure Chest";

    public string[] normalOpponentModelNames;
    public string[] specialOpponentModelNames;
    public string[] stageBossModelNames;
    public string[] tournamentBossModelNames;
    public string[] leagueBossModelNames;

    public static OpponentModelDataContainer Instance
    {
        get
        {
            // Unity's object truth test also treats a destroyed asset as missing; if nothing loads
            // from that path, Instance stays null and the load is retried on the next read.
            if (!instance)
            {
                instance = Resources.Load<OpponentModelDataContainer>(
                    "ScriptableObjects/OpponentModelDataContainer");
            }

            return instance;
        }
    }
}
