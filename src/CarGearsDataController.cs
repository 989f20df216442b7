/*
 * Loads a tab-separated gear table once and reads per-gear numbers from it by row; Initialize must
 * run before either getter, because lines is null until then.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class CarGearsDataController 
{
	private const string tag = "CarGearsDataController";

	private static bool Init = false;
	private static string[] lines;

	public CarGearsDataController ()
	{
	}

	public static void Initialize()
	{
		Initialize("car_gears");
	}

	/// <summary>
	/// Remote content is tried first and local content is used when that is null or empty; after
	/// the first call the Init flag makes later calls do nothing.
	/// </summary>
	private static void Initialize(string contentName)
	{
		if (!Init)
		{
			string text = ContentManager.LoadContentRemote(contentName);

			if (text == null || text == string.Empty)
			{
				text = ContentManager.LoadContent(contentName);
			}

			// Splitting on both CR and LF and dropping empty entries keeps CRLF endings from
			// making blank rows, so the getters can use the gear number directly as the row index.
			lines = text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
			Init = true;
		}
	}

	public static float GetGearPercentRequaire(int gear)
	{
		int index = gear;
		string[] parameters = lines[index].Split(new char[] { '\t' });

		float result = 0;
		// Commas become dots so that a value such as 1,5 parses as 1.5 under the invariant
		// culture; a failed parse leaves the result at 0.
		float.TryParse(parameters[3].Replace(",", "."), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result);
		return result;
	}

	public static float GetGearSpeedMultiplier(int gear)
	{
		int index = gear;
		string[] parameters = lines[index].Split(new char[] { '\t' });

		float result = 0;
		float.TryParse(parameters[2].Replace(",", "."), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result);
		return result;
	}
}
