using System;
using UnityEngine;
using MIVEFEN.Rater.Controller;

namespace MIVEFEN.Rater.Standard
{
	/// <summary>
	/// Singleton base of a game's rater. Init wires the game's counters and window into
	/// AppRaterController; Show asks the controller whether the trigger may open the window. The
	/// player's answers are kept in PlayerPrefs: a rating ends the rater, each "not now" counts a skip.
	/// </summary>
	public abstract class StandardRaterBase<T> where T : StandardRaterBase<T>, new()
	{
		const string RatedKey = "apprater_rated";
		const string SkipsKey = "apprater_skips";

		static T instance;

		Action<string, string> analyticsAction;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
				}
				return instance;
			}
		}

		protected int RaterWindowVariant
		{
			get
			{
				return AppRaterController.RaterWindowVariant;
			}
		}

		public abstract void Init();

		/// <summary>
		/// The four counters are compared with the config's targets of the same meaning.
		/// </summary>
		protected void Init(Func<int> session, Func<int> gameCount, Func<int> balance, Func<int> winsInRow,
			Func<bool> canShowWindow, Action showWindow)
		{
			AppRaterController.SetCondition("apprater_cond_gamesession", session);
			AppRaterController.SetCondition("apprater_cond_game_counter", gameCount);
			AppRaterController.SetCondition("apprater_cond_minimum_game_balance", balance);
			AppRaterController.SetCondition("apprater_cond_minimum_win_in_row", winsInRow);
			AppRaterController.SetRaterWindowReadinessGetter(canShowWindow);
			AppRaterController.SetRaterLaunchAction(showWindow);
			AppRaterController.SetRaterHasRatedFunc(() => PlayerPrefs.GetInt(RatedKey, 0) == 1);
			AppRaterController.SetRaterHasSkippedTooMuchTimes(() =>
				AppRaterController.maxSkipsToDisable > 0 && PlayerPrefs.GetInt(SkipsKey, 0) >= AppRaterController.maxSkipsToDisable);
			AppRaterController.Init();
		}

		protected void SetAnalyticsAction(Action<string, string> report)
		{
			analyticsAction = report;
		}

		public void Show(string trigger)
		{
			AppRaterController.ShowAppRater(trigger);
		}

		public void NoAction()
		{
			PlayerPrefs.SetInt(SkipsKey, PlayerPrefs.GetInt(SkipsKey, 0) + 1);
			Report(RaterResult.Later);
		}

		public void LowAction()
		{
			PlayerPrefs.SetInt(RatedKey, 1);
			Report(RaterResult.Low);
		}

		/// <summary>
		/// A high rating also opens the store review page from the config.
		/// </summary>
		public void HighAction()
		{
			PlayerPrefs.SetInt(RatedKey, 1);
			Report(RaterResult.High);
			Application.OpenURL(AppRaterController.ReviewUrl);
		}

		public string GetDebugResultForTrigger(string trigger)
		{
			return AppRaterController.CanShowRaterForTrigger(trigger).ToString();
		}

		public string GetDebugString()
		{
			return AppRaterController.GetDebugString();
		}

		void Report(RaterResult result)
		{
			var analyticsEvent = AppRaterController.GetAnalyticsEventFor(result);
			if (analyticsAction != null && analyticsEvent != null)
			{
				analyticsAction(analyticsEvent.category, analyticsEvent.action);
			}
		}
	}
}
