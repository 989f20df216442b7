/*
 * Reads the car parameter table into one CarData per row and serves it by car id. CarData.Load
 * maps a tab-separated row onto the car's prefab, localisation id, three typed bonuses, blueprint
 * requirement, cost and three chances. Car ids are 1-based: id N is the N-th data row, stored at
 * cars[N - 1].
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class CarData {
    public string localizationId;
    public string prefabName;
    public BonusData bonus1;
    public BonusData bonus2;
    public BonusData bonus3;
    public int blueprintAmount;
    public BigNumber cost;
    public float adChance;
    public float dailyChance;
    public float shopChance;

    public CarData() {}

    /// <summary>
    /// Bonus names must match exactly, including case. Any unrecognised name, including an empty
    /// cell, gives CarBonusType.None.
    /// </summary>
    private CarBonusType DecodeBonusType(string data)
    {
        CarBonusType type = CarBonusType.None;
        switch (data)
        {
            case "Performance":
                type = CarBonusType.Performance;
                break;
            case "idleGold":
                type = CarBonusType.IdleGold;
                break;
            case "longerSkillDuration":
                type = CarBonusType.LongerSkillDuration;
                break;
            case "bonusCollectCurrency":
                type = CarBonusType.BonusCollectCurrency;
                break;
            case "guildPoints":
                type = CarBonusType.GuildPoints;
                break;
            case "tournamentPerformance":
                type = CarBonusType.TournamentPerformance;
                break;
        }
        return type;
    }

    public void Load(string line)
    {
        // Column 0 is not read. Columns 1 and 2 hold the prefab and localisation id, and columns 3
        // to 8 hold the three bonuses as type and value pairs. Columns 9 to 13 then hold the
        // blueprint amount, cost, and the ad, daily and shop chances.
        string[] data = line.Split('\t');
        prefabName = data[1];
        localizationId = data[2];
        bonus1.type = DecodeBonusType(data[3]);
        bonus1.value = float.Parse(data[4], CultureInfo.InvariantCulture);
        bonus2.type = DecodeBonusType(data[5]);
        bonus2.value = float.Parse(data[6], CultureInfo.InvariantCulture);
        bonus3.type = DecodeBonusType(data[7]);
        bonus3.value = float.Parse(data[8], CultureInfo.InvariantCulture);
        blueprintAmount = int.Parse(data[9]);
        cost = new BigNumber(data[10]);
        // Chances are parsed with the invariant culture, so decimal points read the same on every
        // device locale.
        adChance = float.Parse(data[11], CultureInfo.InvariantCulture);
        dailyChance = float.Parse(data[12], CultureInfo.InvariantCulture);
        shopChance = float.Parse(data[13], CultureInfo.InvariantCulture);
    }
}

public class CarContainer : ContentContainer {

    private static CarContainer instance;
    private List<CarData> cars;
   
    private CarContainer()
    {
        contentName = "car_parameters";
        cars = new List<CarData>();
    }

    public static CarContainer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CarContainer();
            }
            return instance;
        }
    }

    protected override void LoadContent(string[] count, string[] lines)
    {
        for (int lineId = 1; lineId < lines.Length; lineId++)
        {
            CarData data = new CarData();
            data.Load(lines[lineId]);
            cars.Add(data);
        }
    }

    public int GetCount()
    {
        // Returns the same count as GetCarsCount.
        return cars.Count;
    }

    public CarData GetCar(int id)
    {
        // Ids start at 1, so valid ids run from 1 to the car count.
        return cars[id - 1];
    }

    public int GetCarsCount()
    {
        return cars.Count;
    }

    public BigNumber GetCost(int id)
    {
        return cars[id - 1].cost;
    }

    public BonusData GetBonus1(int id)
    {
        return cars[id - 1].bonus1;
    }

    public BonusData GetBonus2(int id)
    {
        return cars[id - 1].bonus2;
    }

    public BonusData GetBonus3(int id)
    {
        return cars[id - 1].bonus3;
    }

    public int GetBlueprint(int id)
    {
        return cars[id - 1].blueprintAmount;
    }

    public float GetShopChance(int id)
    {
        return cars[id - 1].shopChance;
    }
}
