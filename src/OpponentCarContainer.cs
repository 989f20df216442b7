/*
 * Supplies random opponent car colours, models and decals from fixed lists built in the
 * constructor. It parses no table: contentName is never set and LoadContent is not overridden, so
 * the lists are ready as soon as Instance is first read.
 */
using System.Collections.Generic;
using UnityEngine;

public class OpponentCarContainer : ContentContainer
{
    private static OpponentCarContainer instance;
    private List<Color> colors;
    private List<int> carModels;
    private List<int> carDecals;

    private OpponentCarContainer() : base()
	{
		colors = new List<Color>();
        carModels = new List<int>();
        carDecals = new List<int>();

        carModels.Add(0);
        carModels.Add(1);
        carModels.Add(2);
        carModels.Add(3);
        carModels.Add(4);
        carModels.Add(5);
        carModels.Add(6);

        colors.Add(Color.black);
        colors.Add(Color.blue);
        colors.Add(Color.cyan);
        colors.Add(Color.gray);
        colors.Add(Color.green);
        colors.Add(Color.magenta);
        colors.Add(Color.red);
        colors.Add(Color.white);
        colors.Add(Color.yellow);

        carDecals.Add(0);
    }

	public static OpponentCarContainer Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new OpponentCarContainer();
			}
			return instance;
		}
	}

	/// <summary>
	/// Unity's integer Random.Range excludes its upper bound, so the index always falls inside the
	/// list.
	/// </summary>
	public Color GetCarColor()
	{
		int index = Random.Range(0, colors.Count);
		return colors[index];
	}

    /// <summary>
    /// Only the upper bound is clamped, so 20 returns the last of the nine colours. A negative
    /// index reaches the list unchanged.
    /// </summary>
    public Color GetCarColor(int index)
    {
        if(index >= colors.Count)
        {
            index = colors.Count - 1;
        }
        return colors[index];
    }

    public int GetCarModelIndex()
	{
		int index = Random.Range(0, carModels.Count);
		return carModels[index];
	}
    /// <summary>
    /// The list holds the single value 0, so this returns 0 until more decals are added.
    /// </summary>
    public int GetCarDecalIndex()
    {
        int index = Random.Range(0, carDecals.Count);
        return carDecals[index];
    }
}
