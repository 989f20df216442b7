/*
 * Concrete rater that gives the base class getters for the four SessionInfo counters, the window
 * readiness check and the show callback, plus an analytics callback routed to ReportToAnalytics.
 */
using UnityEngine;
using MIVEFEN.Rater.Controller;
using MIVEFEN.Rater.Standard;

namespace MIVEFEN.Rater.Example
{
	public class StandardRater : StandardRaterBase<StandardRater>
	{
		public override void Init ()
		{
			Init (() => SessionInfo.Session,
				  () => SessionInfo.GameCounter,
				  () => SessionInfo.GameBalance,
				  () => SessionInfo.WonInARow,
				  () => CanShowRaterWindow(),
				  () => ShowRaterWindow());

			SetAnalyticsAction(  //Callback raised to Analytics to log events related with rater
				(category, action) => ReportToAnalytics(category, action)
			);
		}
		
		bool CanShowRaterWindow()
		{
			// Unity's object truth test makes an unassigned or destroyed raterWindow count as not
			// ready.
			return RaterExample.instance != null && RaterExample.instance.raterWindow;
		}

		void ShowRaterWindow()
		{
			RaterExample.instance.raterWindow.SetActive(true);
		}

		void ReportToAnalytics(string category, string action)
		{
		}
	}
}
