/*
 * Holds serializable session timing counters and their intervals, which default to 1, 60 and 60.
 * Refresh sets timeUnitsToIncrement to incrementTime rounded to the nearest whole number.
 */
using System;
using UnityEngine;

namespace MIVEFEN.Ads.Internal {
	[Serializable]
	class SessionDurationInfo {
		internal float duration;

		internal int timeUnitsToIncrement;
		internal float timeUntilIncrement;
		internal float timeUntilSave;
		internal float timeUntilRefresh;

		internal float incrementTime = 1;
		internal float saveTime = 60;
		internal float configRefreshTime = 60;

		internal void Refresh() {
			timeUnitsToIncrement = Mathf.RoundToInt(incrementTime);
		}

	}
}
