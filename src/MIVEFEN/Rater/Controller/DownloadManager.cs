/*
 * Fetches a URL's text through a WWW request and fails at once when the device reports no
 * reachability. Otherwise a new GameObject that survives scene loads hosts a DownloadManager,
 * whose coroutine polls the request, reports success or failure, disposes the request and destroys
 * its own GameObject.
 */
using UnityEngine; 
using System.Collections;
using System; 

namespace MIVEFEN.Rater.Controller
{
	public class DownloadManager : MonoBehaviour
	{ 
		static string Tag = "[DownloadManager] ";

		public static void GetText (WWW request, Action<string> onSuccess, Action<string> onFailure)
		{ 
			if (Application.internetReachability == NetworkReachability.NotReachable) { 
				onFailure ("No internet");
				return;
			} 
			
			GameObject g = new GameObject ("DownloadManagerInstance"); 
			GameObject.DontDestroyOnLoad (g); 
			var _dm = g.AddComponent<DownloadManager> (); 
			_dm.StartCoroutine (_dm.GetTextFromUrl (request, onSuccess, onFailure)); 
		}

		IEnumerator GetTextFromUrl (WWW request, Action<string> onSuccess, Action<string> onFailure)
		{ 
			yield return null; 
			
			float waitTime = 5f;
			float lastTime = Time.realtimeSinceStartup;
			
			using (request) { 
				while (!request.isDone && waitTime >= 0f) {
					
					// Counts down real elapsed time, so the 5 second budget ignores
					// Time.timeScale; once it drops below zero the loop ends and the timeout
					// branch runs.
					waitTime -= Time.realtimeSinceStartup - lastTime;
					lastTime = Time.realtimeSinceStartup;
					
					yield return new WaitForSeconds (.1f); 
				}
				
				if (waitTime < 0f) {
					Error ("TimeOutError");
					onFailure ("Timed out");
				} else if (string.IsNullOrEmpty (request.error)) { 
					onSuccess (request.text); 
				} else { 
					Error (request.error); 
					onFailure (request.error);
				} 
			}
			
			Destroy (gameObject);
		}

		void Error (string msg)
		{
		} 
	}
}
