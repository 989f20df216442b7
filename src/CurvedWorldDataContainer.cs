/*
 * Reads curve settings from one row of the "curved_world" table and draws random start times,
 * intervals and track rotations from them. Load must run first, because every field starts at zero
 * until then. The left, right, up and down values are compared with uniform draws in RotateTrack,
 * and the min/max pairs bound the values drawn. Load has no init guard, so calling it again
 * fetches and overwrites every field.
 */
using System.Globalization;
using UnityEngine;

public class CurvedWorldDataContainer
{
    static CurvedWorldDataContainer instance;
    private const string contentName = "curved_world";

    private float left;
    private float right;

    private float up;
    private float down;

    private float upMin;
    private float upMax;

    private float downMin;
    private float downMax;

    private float rightMin;
    private float rightMax;

    private float leftMin;
    private float leftMax;

    private float minStartTime;
    private float maxStartTime;

    private float minRandTime;
    private float maxRandTime;

    CurvedWorldDataContainer() { }

    public static CurvedWorldDataContainer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CurvedWorldDataContainer();
            }
            return instance;
        }
    }

    /// <summary>
    /// Expects a "min;max" cell with dot decimals, so "0.5;2" sets min to 0.5 and max to 2.
    /// </summary>
    private void ParseMinMax(string data, ref float min, ref float max)
    {
        string[] values = data.Split(';');
        min = float.Parse(values[0], CultureInfo.InvariantCulture);
        max = float.Parse(values[1], CultureInfo.InvariantCulture);
    }

    public void Load()
    {
        string content = ContentManager.LoadContentRemote(contentName);
        if (content == null || content == string.Empty)
        {
            content = ContentManager.LoadContent(contentName);
        }
        // Blank lines are dropped here, so index 3 below is the fourth non-empty line.
        string[] lines = content.Split(new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);

        // Empty cells are removed by this split, so a blank cell shifts every later column left.
        // Columns 1, 2, 4 and 5 hold the probabilities and columns 9 to 14 hold the pairs.
        string[] values = lines[3].Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);

        left = float.Parse(values[1], CultureInfo.InvariantCulture);
        right = float.Parse(values[2], CultureInfo.InvariantCulture);

        up = float.Parse(values[4], CultureInfo.InvariantCulture);
        down = float.Parse(values[5], CultureInfo.InvariantCulture);

        ParseMinMax(values[9],ref minStartTime, ref maxStartTime);
        ParseMinMax(values[10],ref upMin, ref upMax);
        ParseMinMax(values[11],ref downMin, ref downMax);
        ParseMinMax(values[12],ref rightMin, ref rightMax);
        ParseMinMax(values[13],ref leftMin, ref leftMax);
        ParseMinMax(values[14],ref minRandTime, ref maxRandTime);
    }

    /// <summary>
    /// Unity's float Random.Range includes both ends.
    /// </summary>
    public float InitialTimeRand()
    {
        return Random.Range(minStartTime, maxStartTime);
    }

    public float RandTime()
    {
        return Random.Range(minRandTime, maxRandTime);
    }

    /// <summary>
    /// The horizontal draw sets y and the vertical draw sets x. Each axis gets its own uniform draw
    /// in [0, 1].
    /// </summary>
    public Vector2 RotateTrack()
    {
        Vector2 value = new Vector2();

        float probabilityHorizontal = left + right;
        float randRotateHorizontal = Random.Range(0f, 1f);

        // With left 0.2 and right 0.3, a draw of 0.1 picks the left range, 0.4 picks the right
        // range and 0.7 leaves the axis at 0.
        if (randRotateHorizontal <= left)
        {
            value.y = Random.Range(leftMin, leftMax);
        }
        else if(randRotateHorizontal > left &&  randRotateHorizontal <= probabilityHorizontal)
        {
            value.y = Random.Range(rightMin, rightMax);
        }
        else
        {
            value.y = 0f;
        }

        // Same scheme on the vertical axis, with the up range checked before the down range.
        float probabilityVertical = up + down;
        randRotateHorizontal = Random.Range(0f, 1f);
        if (randRotateHorizontal <= up)
        {
            value.x = Random.Range(upMin, upMax);
        }
        else if(randRotateHorizontal > up && randRotateHorizontal <= probabilityVertical)
        {
            value.x = Random.Range(downMin, downMax);
        }
        else
        {
            value.x = 0f;
        }

        return value;
    }
}
