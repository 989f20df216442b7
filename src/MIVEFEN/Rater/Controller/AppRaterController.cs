using System;
using System.Collections.Generic;
using UnityEngine;
using MIVEFEN.LitJson;
using MIVEFEN.ProjectPluginParameters;

namespace MIVEFEN.Rater.Controller
{

	/// <summary>
	/// 1) download config from provided url
	/// 
	/// 2) when asked to show apprater, check conditions
	/// built from target values and game values
	/// 
	/// 3) do not display if any of the following conditions is satisfied
	/// * config still being downloaded
	/// * already shown in this session
	/// * rater not enabled in config
	/// * wrong trigger name
	/// * already rated
	/// * skipped too many times
	/// * rater window not ready
	/// * no internet connection
	/// * any condition not satisfied
	/// 
	/// 4) if all conditions are met, raise RaterWillOpen and show rater
	/// </summary>
	public class AppRaterController : MonoBehaviour
	{
		static string raterTrigger = string.Empty;
		static string jsonUrl = string.Empty;
		static string jsonUrlOverride = string.Empty;
		static bool raterEnabled = true;
		static string currentConfigName = string.Empty;

		static bool ShownInSession = false;
		
		static Dictionary<string, ICondition> conditions = new Dictionary<string, ICondition>();
		static Dictionary<string, IComparable> targetValues = new Dictionary<string, IComparable>();
		
		/// <summary>
		/// Every key listed here must be present and non-empty in a downloaded config or it is
		/// rejected. LoadValues appends each "_cond_" key it sees, so a condition seen once in any
		/// config becomes required from then on.
		/// </summary>
		static List<string> requiredKeys = new List<string>()
		{
			"apprater_config_id",
			"apprater_cond_gamesession",
			"apprater_cond_game_counter",
			"apprater_cond_minimum_game_balance",
			"apprater_cond_minimum_win_in_row",
			"apprater_trigger",
			"apprater_enabled",
			"apprater_config_url",
			"apprater_link"
		};
		
		public class AnalyticsEvent
		{
			public string category;
			public string action;
			
			/// <summary>
			/// Expects "category|action"; a string without '|' throws IndexOutOfRangeException, and
			/// text after a second '|' is dropped.
			/// </summary>
			public AnalyticsEvent (string joinedString)
			{
				var values = joinedString.Split('|');
				category = values [0];
				action = values [1];
			}
			
			public AnalyticsEvent (string category, string action)
			{
				this.category = category;
				this.action = action;
			}
		}
		
		const string Tag = "[AppRaterController] ";
		
		static AnalyticsEvent analyticsEventLater;
		static AnalyticsEvent analyticsEventLow;
		static AnalyticsEvent analyticsEventHigh;
		static AnalyticsEvent analyticsEventCameBackAfterHigh;
		
		static Func<bool> isRaterWindowReady;
		static Action launchRaterWindow;
		static Func<bool> alreadyRated;
		static Func<bool> skippedTooMuchTimes;
		static public int maxSkipsToDisable = 0;
		

		/// <summary>
		/// null means no answer yet (never attempted, or download pending), true means a response
		/// arrived even if invalid, false means the download failed.
		/// </summary>
		static bool? configReceived;

		/// <summary>
		/// For debug only
		/// </summary>
		static bool debugConfigDownloadAttempted;
		
		/// <summary>
		/// For debug only, whether the config is valid: yes, no, not checked
		/// </summary>
		public static bool? debugConfigValid;

		public static bool? ConfigReceived
		{
			get
			{
				return configReceived;
			}
		}

		/// <summary>
		/// this sets the UI variant (kind)
		/// </summary>
		static int raterWindowVariant;

		public static int RaterWindowVariant
		{
			get
			{
				return raterWindowVariant;
			}
		}

		public static event Action RaterWillOpen;
		public static string ReviewUrl { get; private set; }

		
		/// <summary>
		/// Defaults load first so that the jsonUrl they carry is the one DownloadConfig uses when
		/// no override is set. With alreadyRated set and returning true, no download is started.
		/// </summary>
		public static void Init ()
		{
			LoadInitialValues ();

			if (ShouldTryDownloading ())
			{
				DownloadConfig ();
			}

			ShownInSession = false;
		}

		static bool ShouldTryDownloading()
		{
			// Without a rated check set, a download is always attempted.
			return alreadyRated == null || !alreadyRated();
		}
		
		/// <summary>
		/// This action is used to launch the rater dialog
		/// </summary>
		/// <param name="raterLaunchAction">Rater launch action.</param>
		public static void SetRaterLaunchAction (Action raterLaunchAction)
		{
			launchRaterWindow = raterLaunchAction;
		}
		
		/// <summary>
		/// This function can be set to signal that the user has rated the game
		/// </summary>
		/// <param name="raterHasRatedFunc">Rater has rated func.</param>
		public static void SetRaterHasRatedFunc (Func<bool> raterHasRatedFunc)
		{
			alreadyRated = raterHasRatedFunc;
		}

		/// <summary>
		/// This function must be set if you want to disable
		/// rater window if it has been rejected/shown too many times.
		/// Do not set this function if the previous behaviour (annoy users forever)
		/// is required.
		/// </summary>
		/// <param name="skippedTooMuchFunc">Skipped too much func.</param>
		public static void SetRaterHasSkippedTooMuchTimes (Func<bool> skippedTooMuchFunc)
		{
			skippedTooMuchTimes = skippedTooMuchFunc;
		}
		
		/// <summary>
		/// Sets the rater window readiness getter
		/// </summary>
		/// <param name="readyFunc">Ready func.</param>
		public static void SetRaterWindowReadinessGetter (Func<bool> readyFunc)
		{
			isRaterWindowReady = readyFunc;
		}
		
		public static void SetConfigUrlOverride (string urlOverride)
		{
			jsonUrlOverride = urlOverride;
		}
		
		/// <summary>
		/// Bind a function to get target condition value
		/// e.g.: AppRaterController.SetCondition (AppRaterController.GamesBeforeAppRater, () => 5)
		/// </summary>
		/// <param name="conditionName">Condition name.</param>
		/// <param name="conditionValueGetter">Condition value getter.</param>
		public static void SetCondition (string conditionName, Func<bool> conditionValueGetter, ConditionOperator comparisonOperator = ConditionOperator.GEqualThan)
		{
			// A condition may be bound before its target is loaded; the target is read lazily at
			// evaluation, so a missing key throws KeyNotFoundException then, not here.
			if( ! targetValues.ContainsKey( conditionName ) )
			{
			}

			// The cast throws InvalidCastException if the config value for this name parsed as an
			// int or stayed a string.
			conditions[conditionName] = new Condition<bool>(() => (bool)targetValues[conditionName], conditionValueGetter, comparisonOperator);
		}
		
		public static void SetCondition(string conditionName, Func<int> conditionValueGetter, ConditionOperator comparisonOperator = ConditionOperator.GEqualThan)
		{
			if( ! targetValues.ContainsKey( conditionName ) )
			{
			}

			conditions[conditionName] = new Condition<int>(() => (int)targetValues[conditionName], conditionValueGetter, comparisonOperator);
		}
		
		public static AnalyticsEvent GetAnalyticsEventFor (RaterResult result)
		{
			switch (result)
			{
				case RaterResult.NotShown:
						return null;
				case RaterResult.Later:
					return analyticsEventLater;
					
				case RaterResult.Low:
					return analyticsEventLow;
					
				case RaterResult.High:
					return analyticsEventHigh;
					
				case RaterResult.CameBackAfterHigh:
					return analyticsEventCameBackAfterHigh;
				default:
					return analyticsEventLater;
			}
		}
		
		/// <summary>
		/// Resetting configReceived to null makes CanShowRaterForTrigger answer
		/// ConfigBeingDownloaded until success or failure is reported.
		/// </summary>
		static void DownloadConfig ()
		{
			configReceived = null;
			debugConfigValid = null;
			
			debugConfigDownloadAttempted = true;
			
			string url = string.IsNullOrEmpty (jsonUrlOverride) ? jsonUrl : jsonUrlOverride;
			
			if (!string.IsNullOrEmpty (url)) {
				WWW request = new WWW (url);
				DownloadManager.GetText (request, (json) => {
					SetConfig (json, "remote");
				}, ConfigDownloadFailure);
			} else {
				ConfigDownloadFailure ("Empty url");
			}
		}

		/// <summary>
		/// Loads default initial values from plugin config
		/// </summary>
		static void LoadInitialValues ()
		{
			var initialConfig = ParameterManager.Instance.GetAll (key => key.StartsWith ("apprater_"));
			
			LoadValues (initialConfig);
		}

		static void LoadValues (Dictionary<string, string> vals)
		{
			foreach (var row in vals) {
				// Only "_cond_" keys become targets: "true"/"false" become bool, integer text
				// becomes int, anything else stays a string that neither Condition type can cast.
				if (row.Key.Contains ("_cond_")) {
					if (!requiredKeys.Contains (row.Key)) {
						requiredKeys.Add (row.Key);
					}
					
					if (row.Value == "true" || row.Value == "false") {
						targetValues [row.Key] = row.Value == "true";
					} else {
						int parsed;
						if (int.TryParse (row.Value, out parsed)) {
							targetValues [row.Key] = parsed;
						} else {
							targetValues [row.Key] = row.Value;
						}
					}
				}
			}
			
			// These lookups throw KeyNotFoundException if a key is missing. For a remote config
			// requiredKeys has already checked them; the bundled defaults must contain them too.
			currentConfigName = vals ["apprater_config_id"];
			raterTrigger = vals ["apprater_trigger"];
			jsonUrl = vals ["apprater_config_url"];
			
			string enabledVal = vals ["apprater_enabled"];
			raterEnabled = enabledVal == "true" || enabledVal == "YES";
			ReviewUrl = GetReviewUrl (vals);
			
			// Missing or unparsable skip limit falls back to 0.
			if (!vals.ContainsKey ("apprater_not_now_never_show") || !int.TryParse (vals ["apprater_not_now_never_show"], out maxSkipsToDisable)) {
				maxSkipsToDisable = 0;
			}

			raterWindowVariant = 0;
			// TryParse sets the variant to 0 on failure, so the reset inside only restates that.
			if (vals.ContainsKey("apprater_kind") && !int.TryParse(vals["apprater_kind"], out raterWindowVariant))
			{
				raterWindowVariant = 0;
			}

			LoadAnalyticsValues (vals);
		}
		
		static string GetReviewUrl (Dictionary<string, string> vals)
		{
			string reviewUrl = string.Empty;
			
			reviewUrl = vals ["apprater_link"];
			
			return reviewUrl;
		}
		
		static void LoadAnalyticsValues (Dictionary<string, string> vals)
		{		
			analyticsEventLater = vals.ContainsKey ("apprater_analytics_later") ? new AnalyticsEvent (vals ["apprater_analytics_later"]) : null;
			analyticsEventLow = vals.ContainsKey ("apprater_analytics_1-3") ? new AnalyticsEvent (vals ["apprater_analytics_1-3"]) : null;
			analyticsEventHigh = vals.ContainsKey ("apprater_analytics_4-5") ? new AnalyticsEvent (vals ["apprater_analytics_4-5"]) : null;
			analyticsEventCameBackAfterHigh = vals.ContainsKey ("apprater_analytics_back-4-5") ? new AnalyticsEvent (vals ["apprater_analytics_back-4-5"]) : null;
		}
		
		public static bool ShowAppRater (string trigger)
		{
			
			// ShownInSession is set before RaterWillOpen so a handler calling ShowAppRater again
			// gets AlreadyShown.
			if (CanShowRaterForTrigger (trigger) == RaterShowResult.Ok) {
				ShownInSession = true;

				if (RaterWillOpen != null) {
					RaterWillOpen ();
				}
				LaunchRater ();
				return true;
			} else {
				return false;
			}
		}
		
		/// <summary>
		/// Checks run in a fixed order and the first failure is returned, so the reported reason is
		/// always the earliest one. No download ever attempted counts as ready.
		/// </summary>
		public static RaterShowResult CanShowRaterForTrigger (string trigger)
		{
			if (!configReceived.HasValue && debugConfigDownloadAttempted) {
				return RaterShowResult.ConfigBeingDownloaded;
			} else if (ShownInSession) {
				return RaterShowResult.AlreadyShown;
			} else if (!raterEnabled) {
				return RaterShowResult.IsNotEnabled;
			} else if (trigger != raterTrigger) {
				return RaterShowResult.InactiveTrigger;
			} else if (alreadyRated != null && alreadyRated ()) {
				return RaterShowResult.AlreadyRated;
			} else if (skippedTooMuchTimes != null && skippedTooMuchTimes()) {
				return RaterShowResult.SkippedTooManyTimes;
			} else if (isRaterWindowReady != null && !isRaterWindowReady ()) {
				return RaterShowResult.WindowNotReady;
			} else if (Application.internetReachability == NetworkReachability.NotReachable) {
				return RaterShowResult.NoConnection;
			} else {
				foreach (var cond in conditions) {
					if (!cond.Value.IsSatisfied()) {
						return RaterShowResult.ConditionsNotSatisfied;
					}
				}

				return RaterShowResult.Ok;
			}
		}
		
		static void SetConfig (string json, string configSource)
		{
			// Set before parsing, so an invalid response still ends the downloading state.
			configReceived = true;
			
			try {
				var dict = JsonMapper.ToObject<Dictionary<string, string>> (json);
				
				foreach (var key in requiredKeys) {					
					string value;
					if (!dict.TryGetValue (key, out value)) {
						throw (new Exception ("No required key in new config: " + key));
					}
					
					if (string.IsNullOrEmpty (value)) {
						throw (new Exception ("No value for required key in new config: " + key));
					}
				}
				LoadValues (dict);
				debugConfigValid = true;
			} catch (Exception e) {
				// On any failure, including a missing required key, the bundled defaults are
				// loaded again so a partial remote config is never left in use.
				if (e is JsonException) {
				}				
				LoadInitialValues ();
				debugConfigValid = false;
			}
		}
		
		static void ConfigDownloadFailure (string error)
		{
			configReceived = false;
		}
		
		static void LaunchRater ()
		{
			launchRaterWindow ();
		}
		
		public static string GetDebugString ()
		{
			string s = string.Empty;
			
			s += "Config download attempted: " + debugConfigDownloadAttempted + "\n";
			
			s += "Received config: " + (ConfigReceived.HasValue ? ConfigReceived.ToString () : "-") + "\n";
			s += "Config valid: " + (debugConfigValid.HasValue ? debugConfigValid.ToString () : "-") + "\n";
			
			s += "Config name: " + currentConfigName + "\n";
			
			s += "Review url: " + ReviewUrl + "\n";

			s+= "Condition count: " + conditions.Count+"\n";
			s += "Trigger: "+ raterTrigger + "\n";
			foreach( var condition in conditions )
			{
				s += condition.Key + " => " + condition.Value.GetDebugString()+"\n";
			}
			s += "Variant: "+ raterWindowVariant+"\n";
			
			return s;
		}
	}
}
