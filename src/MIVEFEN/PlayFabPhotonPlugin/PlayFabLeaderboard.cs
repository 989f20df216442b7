/*
 * Defines a comparer that orders leaderboard entries by value, highest first. It also defines
 * serializable classes for leaderboard snapshots: an archive per leaderboard holds iterations, and
 * each iteration holds its own entry list.
 */
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using System;
using UnityEngine;
using MIVEFEN.LitJson;


namespace MIVEFEN.PlayFabPhotonPlugin
{

	internal class UserLeaderboardDataComparer : IComparer<UserLeaderboardData>
	{

		public UserLeaderboardDataComparer() { }
		/// <summary>
		/// For x.value 10 and y.value 5 it returns -1, so x sorts first. A NaN value fails both
		/// tests, so it compares as equal to everything.
		/// </summary>
		public int Compare(UserLeaderboardData x, UserLeaderboardData y)
		{
			if (x.value > y.value)
				return -1;
			if (x.value < y.value)
				return 1;
			return 0;
		}
	}

	

	[Serializable]
	public class LeaderboardArchive
	{
		public string leaderboardId;
		public bool unique;
		public List<IterationArchive> iterationList = new List<IterationArchive>();
	}
	[Serializable]
	public class IterationArchive
	{
		public ErrorType errorType;

		public int leaderboardeIteration;


		public string playerID;

		public List<UserLeaderboardData> userList = new List<UserLeaderboardData>();

	}

	[Serializable]
	public struct UserLeaderboardData
	{
		public string playFabId;
		public string displayName;
		public double value;
		public int position;

		/// <summary>
		/// Builds a new value that has the same four fields as data.
		/// </summary>
		public static UserLeaderboardData Copy(UserLeaderboardData data)
		{
			UserLeaderboardData copy = new UserLeaderboardData();

			copy.playFabId = data.playFabId;
			copy.displayName = data.displayName;
			copy.value = data.value;
			copy.position = data.position;

			return copy;
		}
	}
}
