/*
 * Demo scene for the rater. RaterExample registers itself in a static field on Start and
 * initialises StandardRater, then draws an immediate-mode GUI that edits SessionInfo counters,
 * fires each trigger and shows debug output. RaterWindow forwards the player's choice to
 * StandardRater and hides itself.
 */
using UnityEngine;
using MIVEFEN.Rater.Controller;
using MIVEFEN.Rater.Standard;

namespace MIVEFEN.Rater.Example
{
	public class RaterWindow: MonoBehaviour
	{
		public void RateAction (int i)
		{
			// 0, 1 and 2 map to NoAction, LowAction and HighAction; any other value does nothing
			// and leaves the window shown.
			switch (i) {
			case 0:
				StandardRater.Instance.NoAction ();
				gameObject.SetActive (false);
				break;
			case 1:
				StandardRater.Instance.LowAction ();
				gameObject.SetActive (false);
				break;
			case 2:
				StandardRater.Instance.HighAction ();
				gameObject.SetActive (false);
				break;
			}
		}
	}

	public class RaterExample : MonoBehaviour
	{
		
		public static RaterExample instance;
		public GameObject raterWindow;
		string[] triggers = new string[] {
			"show_apprater_1",
			"show_apprater_2"
		};
		
		void Start ()
		{
			// StandardRater.CanShowRaterWindow reads this field, so the window counts as not ready
			// until Start has run.
			instance = this;
			StandardRater.Instance.Init ();
		}
		
		void OnGUI ()
		{
			if (GUILayout.Button ("Reset")) {		
				int zero = 0;
				
				// Zeroes all four counters and wipes every PlayerPrefs key, not only the rater's.
				SessionInfo.WonInARow = SessionInfo.GameBalance = SessionInfo.GameCounter = SessionInfo.Session = zero;
				
				PlayerPrefs.DeleteAll ();
				PlayerPrefs.Save ();
			}
			
			GUILayout.BeginHorizontal ();
			
			GUILayout.Box ("session: " + SessionInfo.Session.ToString ());
			if (GUILayout.Button ("Add")) {
				SessionInfo.Session++;
			}
			
			GUILayout.EndHorizontal ();
			
			GUILayout.BeginHorizontal ();
			
			GUILayout.Box ("gameCounter: " + SessionInfo.GameCounter.ToString ());
			if (GUILayout.Button ("Add game win")) {
				SessionInfo.GameCounter++;
				SessionInfo.GameBalance++;
				SessionInfo.WonInARow++;
			}
			
			// A loss lowers the balance and restarts the win streak at 0.
			if (GUILayout.Button ("Add game lose")) {
				SessionInfo.GameCounter++;
				SessionInfo.GameBalance--;
				SessionInfo.WonInARow = 0;
			}
			
			GUILayout.EndHorizontal ();
			
			GUILayout.Box ("gameBalance: " + SessionInfo.GameBalance.ToString ());
			GUILayout.Box ("wonInARow: " + SessionInfo.WonInARow.ToString ());
			
			GUILayout.Space (30);
			
			foreach (var t in triggers) {
				if (GUILayout.Button ("rater trigger: " + t)) {
					StandardRater.Instance.Show (t);
				}
				GUILayout.Box ("trigger "+t+": "+StandardRater.Instance.GetDebugResultForTrigger (t));
			}
			
			
			GUILayout.Space (30);
			
			GUILayout.Box (StandardRater.Instance.GetDebugString ());
		}
	}
}
