using MIVEFEN.Connectivity.Internal;
using UnityEngine;

/// <summary>
/// Answers whether the device is online. The plug-in's Android side is used on an Android device;
/// elsewhere, the editor included, ConnectivitySetterIos answers from Application.internetReachability.
/// </summary>
public class ConnectivityManager : MonoBehaviour
{
    private static ConnectivityManager instance;

#if UNITY_ANDROID && !UNITY_EDITOR
    private IConnectivity connectivity = new ConnectivitySetterAndroid();
#else
    private IConnectivity connectivity = new ConnectivitySetterIos();
#endif

    /// <summary>
    /// Uses the one in the scene, or creates one that lives across scene loads.
    /// </summary>
    public static ConnectivityManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ConnectivityManager>();
            }
            if (instance == null)
            {
                GameObject go = new GameObject("ConnectivityManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<ConnectivityManager>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
        connectivity.Init();
    }

    public bool IsInternetConnected()
    {
        return connectivity.IsConnected();
    }
}
