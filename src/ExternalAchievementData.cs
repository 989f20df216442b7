/*
 * Holds the ordered Google achievement ids for one achievement type.
 */
using System.Collections.Generic;

public class ExternalAchievementData
{
	public List<string> googleIds;

	public ExternalAchievementData()
	{
		googleIds = new List<string>();
	}
}
