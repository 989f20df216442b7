/*
 * Stores one gear row per data line of the "car_gears" table, filled by ContentContainer.Load, and
 * answers lookups by zero-based position in file order. The id and gear columns are parsed but are
 * not used for lookup, so the first data row is gear index 0.
 */
using System.Collections.Generic;
using System.Globalization;

public sealed class CarGearsContainer : ContentContainer {
	#region Fields
	private static CarGearsContainer instance = null;
	private List<CarGearsData> carGears;
	#endregion 
	#region Constructors
	private CarGearsContainer() : base()
	{
		contentName = "car_gears";
		carGears = new List<CarGearsData>();
	}
	#endregion
	#region Properties
	public static CarGearsContainer GetInstance {
		get {
			if(instance == null)
				instance = new CarGearsContainer();
			return instance;
		}
	}
	#endregion
	#region Methods
	/// <summary>
	/// Row 0 is the header, so parsing starts at 1. Each row needs four tab-separated cells, and
	/// the floats use the invariant culture, so decimals must be written with a dot.
	/// </summary>
	protected override void LoadContent(string[] count, string[] lines)
	{
		for(int i=1;i<lines.Length;i++)
		{
			string[] values= lines[i].Split('\t');
			CarGearsData item = new CarGearsData();
			item.id = int.Parse(values[0]); ;
			item.gear = int.Parse(values[1]);
			item.gearSpeedModifier = float.Parse(values[2], CultureInfo.InvariantCulture);
			item.gearPercentReq = float.Parse(values[3], CultureInfo.InvariantCulture);
			carGears.Add(item);
		}
    }
    /// <summary>
    /// An out-of-range index falls back to the first row instead of failing, so at least one row
    /// must be loaded.
    /// </summary>
    public CarGearsData GetCarGear(int index)
    {
        if(index < 0 || index >= carGears.Count)
        {
            return carGears[0];
        }
        return carGears[index];
    }
    /// <summary>
    /// Out-of-range gears yield 0, so a caller cannot tell a missing gear from a zero requirement.
    /// </summary>
    public float GetGearPercentRequaire(int gear)
	{
		if(gear<0 || gear >= carGears.Count)
		{
			return 0f;
		}
		return carGears[gear].gearPercentReq;
	}
	public float GetGearSpeedMultiplier(int gear)
	{
		if(gear < 0 || gear >= carGears.Count)
		{
			return 0f;
		}
		return carGears[gear].gearSpeedModifier;
	}
    /// <summary>
    /// Reads the final loaded row, so the table must hold at least one row or the list indexer
    /// throws.
    /// </summary>
    public float GetLastGearMultiplier()
    {
        return carGears[carGears.Count - 1].gearSpeedModifier;
    }
	#endregion
}
