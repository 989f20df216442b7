/*
 * Singleton that reads the boss car table, one row per boss with model, decal and colour indices
 * in columns 1 to 3, and returns bosses by position.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossCarContainer : ContentContainer
{
    private static BossCarContainer instance;
    List<BossCarData> bosses;

    private BossCarContainer()
    {        
        contentName = "boss_car_data";
        bosses = new List<BossCarData>();
    }

    public static BossCarContainer GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new BossCarContainer();
            }
            return instance;
        }
    }

    protected override void LoadContent(string[] count, string[] lines)
    {
        for (int i = 1; i < lines.Length; i++)
        {
            string[] data = lines[i].Split('\t');
            BossCarData boss;

            boss.modelIndex = int.Parse(data[1]);
            boss.decalIndex = int.Parse(data[2]);
            boss.colorIndex = int.Parse(data[3]);
            
            bosses.Add(boss);
        }
    }

    public BossCarData GetBoss(int index)
    {
        // An out-of-range index returns the first boss instead of failing, which requires at least
        // one row to have been loaded.
        if(index < 0 || index >= bosses.Count)
        {
            return bosses[0];
        }
        return bosses[index];
    }
}
