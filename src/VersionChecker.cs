/*
 * Creates one AndroidJavaClass for a version plugin class on the first GetBundleVersionCode call
 * and returns the int from its static getVersionCode method.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VersionChecker : MonoBehaviour
{
	private static AndroidJavaClass javaClass;
	private static bool initialized;

	static void Init()
	{
		javaClass = new AndroidJavaClass("com.syrivex.versioncodechecker.UnityPlugin");
		initialized = true;
	}

	public static int GetBundleVersionCode()
	{
		if(!initialized)
		{
			Init();
		}
		return javaClass.CallStatic<int>("getVersionCode");
	}
}
