/*
 * Loads a tab-separated schedule for collectible appearances and answers which delay range and
 * display duration apply at the current session time. Each data row gives a session-time
 * threshold, a "min;max" delay pair and a duration. Lookups scan every row and keep the last one,
 * in file order, whose threshold Time.time has reached. Before any threshold is reached they
 * return zeros.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class TrophyController : ContentContainer {
    static TrophyController instance;
    private List<TrophyShowData> showData;
    private TrophyController()
    {
        contentName = "collect_item_periods";
        showData = new List<TrophyShowData>();
    }

    public static TrophyController Instance {
        get {
            if (instance == null) 
            {
                instance = new TrophyController();
            }
            return instance;
        }
    }

    protected override void LoadContent(string[] count, string[] lines)
    {
        // Starts at row 1 to skip the header. Column 1 is the threshold, column 2 the min;max pair
        // and column 3 the duration.
        for (int i = 1; i < lines.Length; i++)
        {
            string[] parts = lines[i].Split('\t');
            string[] timeParts = parts[2].Split(';');
            TrophyShowData data;
            // The invariant culture keeps "." as the decimal separator whatever the device locale
            // is.
            data.sessionTime = float.Parse(parts[1], CultureInfo.InvariantCulture);
            data.minTime = float.Parse(timeParts[0], CultureInfo.InvariantCulture);
            data.maxTime = float.Parse(timeParts[1], CultureInfo.InvariantCulture);
            data.duration = float.Parse(parts[3], CultureInfo.InvariantCulture);
            showData.Add(data);
        }
    }

    public Vector2 GetMinMaxTime()
    {
        Vector2 delayValues = new Vector2();
        float sessionTime = Time.time;
        for (int i = 0; i < showData.Count; i++)
        {
            // Later matching rows overwrite earlier ones. With thresholds of 0 and 300 and
            // Time.time at 400, the second row's values are returned.
            if (sessionTime >= showData[i].sessionTime)
            {
                delayValues.x = showData[i].minTime;
                delayValues.y = showData[i].maxTime;
            }
        }
        return delayValues;
    }

    public float GetDuration()
    {
        float duration = 0f;
        float sessionTime = Time.time;
        for (int i = 0; i < showData.Count; i++)
        {
            if (sessionTime >= showData[i].sessionTime)
            {
                duration = showData[i].duration;
            }
        }
        return duration;
    }
}
