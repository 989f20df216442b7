/*
 * Picks a random car to receive a blueprint, weighting each car by its shop chance from
 * CarContainer, and credits the blueprint through CarManager. It also keeps its own list of ad and
 * daily chances read from the car table.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class CarBlueprintsController : ContentContainer
{
    private static CarBlueprintsController instance;
    private List<BlueprintData> data;
    public bool blueprintsEnabled;

    private CarBlueprintsController()
    {
        contentName = "car_parameters";
        data = new List<BlueprintData>();
    }

    public static CarBlueprintsController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CarBlueprintsController();
            }
            return instance;
        }
    }

    protected override void LoadContent(string[] count, string[] lines)
    {
        for (int lineId = 1; lineId < lines.Length; lineId++)
        {
            string[] line = lines[lineId].Split('\t');

            BlueprintData newData = new BlueprintData();
            newData.adChance = float.Parse(line[11], CultureInfo.InvariantCulture);
            newData.dailyChance = float.Parse(line[12], CultureInfo.InvariantCulture);

            data.Add(newData);
        }
    }

    public int RandomBlueprintReward()
    {
        List<float> chanses = new List<float>();
        CalculateBlueprintChances(chanses);
        // Indices from the roll are 0-based while car ids are 1-based, hence the + 1.
        int res = RandomiseBlueprint(chanses) + 1;

        CarManager.Instance.AddBlueprints(id: res, value: 1);
        return res;
    }

    private int RandomiseBlueprint(List<float> chanses)
    {
        // Cars are tried in order, and the first whose cumulative bound exceeds val wins. With
        // cumulative chances 0.5, 0.8 and 1.0, a val of 0.65 gives index 1. A val at or past the
        // last bound matches nothing and falls back to index 0.
        float val = Random.Range(0f, 1f);
        for (int i = 0; i < chanses.Count; i++)
        {
            if (i == 0)
            {
                if (val >= 0f && val < chanses[i])
                    return i;
            }
            else
            {
                if (val >= chanses[i - 1] && val < chanses[i])
                {
                    return i;
                }
            }
        }
        return 0;
    }

    private void CalculateBlueprintChances(List<float> chanses)
    {
        int dataSize = CarContainer.Instance.GetCount();
        for (int i = 0; i < dataSize; i++)
        {
            float chance = CarContainer.Instance.GetShopChance((i + 1));
            // Each entry is the running total of shop chances so far, and because the list then
            // holds exactly i entries, chanses[i - 1] is always the previous one.
            if (chanses.Count > 0)
                chanses.Add(chance + chanses[i - 1]);
            else
                chanses.Add(chance);
        }
    }
}
