/*
 * Builds one EnvirnomentData per row of "envirnoment_groups". Each row names an inclusive row
 * range in the "envirnoment_modules" table, and that module's weights are then used to turn a
 * value into a module index. Groups are addressed by zero-based row position.
 */
using System.Collections.Generic;

public class EnvirnomentContainer : ContentContainer
{
	private static EnvirnomentContainer instance;
	private List<EnvirnomentData> envirnoments;

	private const string secoundContentName = "envirnoment_modules";

	EnvirnomentContainer() : base()
	{
		contentName = "envirnoment_groups";
		envirnoments = new List<EnvirnomentData>();
	}

	public static EnvirnomentContainer Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new EnvirnomentContainer();
			}
			return instance;
		}
	}

	protected override void LoadContent(string[] count, string[] lines)
	{
		// The modules table is fetched with the same remote-then-local fallback and split the same
		// way, so the ranges count its header as row 0.
		string content = ContentManager.LoadContentRemote(secoundContentName);
		if (content == null || content == string.Empty)
		{
			content = ContentManager.LoadContent(secoundContentName);
		}
		string[] onlyEnvirnoments = content.Split(new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);

		for(int i = 1; i < lines.Length; ++i)
		{
			string[] items = lines[i].Split('\t');

			// Column 1 holds "first;last", for example "1;4" covers module rows 1 through 4.
			string[] values = items[1].Split(';');

			int first = int.Parse(values[0]);
			int last = int.Parse(values[1]);

			EnvirnomentData env = new EnvirnomentData();
			env.Load(first, last, onlyEnvirnoments);
			
			envirnoments.Add(env);
		}
	}

	/// <summary>
	/// An unknown group index yields module 0.
	/// </summary>
	public int GetModule(int envirnomentType, float value)
	{
		if(envirnomentType < 0 || envirnomentType >= envirnoments.Count)
		{
			return 0;
		}
		return envirnoments[envirnomentType].GetModule(value);
	}
}
