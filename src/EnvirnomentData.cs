/*
 * Keeps the weights of a contiguous run of module rows and maps a value to one of them by
 * cumulative weight.
 */
using System.Collections.Generic;

public class EnvirnomentData
{
	private List<ModuleData> modules;
	private int offset;

	public EnvirnomentData()
	{
		modules = new List<ModuleData>();
		offset = 0;
	}

	public void Load(int first, int last, string[] lines)
	{
		// Results are row numbers minus one, so with first 4 the third module (i 2) returns 2 + 3
		// = 5.
		offset = first - 1;
		for(int i = first; i <= last; ++i)
		{
			string[] values = lines[i].Split('\t');
			float probability = float.Parse(values[2], System.Globalization.CultureInfo.InvariantCulture);
			ModuleData data = new ModuleData();
			data.probability = probability;
			modules.Add(data);
		}
	}

	/// <summary>
	/// With weights 0.5, 0.3 and 0.2, a value of 0.6 fails [0, 0.5) and lands in [0.5, 0.8), giving
	/// i 1. A value outside [0, total) falls through to the first module.
	/// </summary>
	public int GetModule(float value)
	{
		int result = 0;
		float probabilty = 0;
		float sum = 0;
		for(int i = 0; i < modules.Count; ++i)
		{
			sum += modules[i].probability;
			if(value >= probabilty && value < sum)
			{
				result = i;
				break;
			}
			probabilty = sum;
		}
		return result + offset;
	}
}
