/*
 * Downloads a JSON switch configuration at start and sets Downloaded once the attempt ends,
 * whatever the outcome. The object persists across scene loads and sets itself as instance in
 * Start.
 */
using System;
using System.Collections;
using UnityEngine;

public class KillSwitchController : MonoBehaviour 
{
	public static KillSwitchController instance = null;
	public KillSwitchData data = null;

	bool downloaded = false;
	public bool Downloaded
	{
		get{ return downloaded; }
	}

	void Start () 
	{
		instance = this;

		DontDestroyOnLoad(gameObject);

		data = new KillSwitchData();
		StartCoroutine("Download");
	}

    IEnumerator Download()
    {
        var file = new WWW("https://cdn.example/config/anti_cheat_kill_switch.txt");

        yield return file;

        // Yielding on WWW waits until it finishes, so this is true even after a network error. In
        // that case the parse fails and the defaults remain.
        if(file.isDone)
        {
            ParseData(file.text);
        }

        downloaded = true;
    }

    void ParseData(string data)
    {
        try
        {
            // Any mapping exception is swallowed, so data keeps the constructor defaults.
            this.data = MIVEFEN.LitJson.JsonMapper.ToObject<KillSwitchData>(data);
        }
        catch(Exception)
        {
        }
    }
}
