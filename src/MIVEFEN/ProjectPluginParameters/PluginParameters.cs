/*
 * Loads string key/value parameters from Unity Resources for the current platform: a text asset
 * names the platform, that name is appended to a config prefix, and the matching JSON asset is
 * deserialized with LitJson into a ParameterConfig. For example, platform text "ios" loads
 * "project-plugin-params-config-ios". ParameterManager is a lazily created singleton whose
 * constructor runs LoadConfig, and its Get, Has, GetBool, GetInt and GetAll all read through
 * currentConfig.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using MIVEFEN.LitJson;

namespace MIVEFEN.ProjectPluginParameters
{
	[Serializable]
	public class ParameterConfig
	{
        /// <summary>
        /// LitJson fills this public field in FromJson and writes it back out in ToJson.
        /// </summary>
        public Dictionary<string, string> parameters = new Dictionary<string, string>();

        public string Get(string key)
        {
            if (!parameters.ContainsKey(key)) {
            }

			// An absent key makes the dictionary indexer throw KeyNotFoundException; Has or TryGet
			// avoid that.
			return parameters[key];
		}
		
		public bool Has( string key )
		{
			return parameters.ContainsKey( key );
		}

		public bool TryGet(string key, out string result)
		{
			return parameters.TryGetValue( key, out result );
		}

		public Dictionary<string, string> GetAll(Predicate<string> predicate)
		{
			var result = new Dictionary<string,string>();
			
			// A null predicate yields an empty dictionary rather than every entry.
			if( predicate != null )
			{
				foreach( var param in parameters )
				{
					if( predicate(param.Key) )
					{
						result[param.Key] = param.Value;
					}
				}
			}
		
			return result;
		}

		public void SetParams(Dictionary<string, string> parameters)
        {
			// Stores the caller's dictionary reference itself, so later changes to that dictionary
			// show up here.
			this.parameters = parameters;
		}
		
		public string GetDebugString()
		{
			StringBuilder sb = new StringBuilder();
			foreach( var param in parameters )
			{
				sb.Append("\t").Append(param.Key).Append(": ").Append(param.Value).AppendLine();
			}
			
			return sb.ToString();
		}

		public static ParameterConfig FromJson(string text)
		{
			return JsonMapper.ToObject<ParameterConfig>(text);
		}

		public string ToJson()
		{
			StringBuilder sb = new StringBuilder();
			JsonWriter jw = new JsonWriter(sb);
			jw.PrettyPrint = true;
			JsonMapper.ToJson(this, jw);
			return sb.ToString();
		}
	}

	public class ParameterManager
	{
		private static ParameterManager instance = null;
		public const string ResourceConfigPath = "project-plugin-params-config-";
		public const string ResourceCurrentPlatformPath = "project-plugin-params-current";

		public ParameterConfig currentConfig;

		public static ParameterManager Instance
		{
			get
			{
				EnsureInstance();
				return instance;
			}
		}

		public static void EnsureInstance()
		{
			if( instance == null )
			{
				instance = new ParameterManager();
			}
		}
		
		public ParameterManager ()
		{
			currentConfig = LoadConfig();
		}

		public string Get(string key)
		{
			return currentConfig.Get(key);
		}

		public bool Has(string key)
        {
			return currentConfig.Has(key);
		}

		public bool GetBool(string key)
		{
			string value = Get( key );

			// Only the exact strings YES and true count, so "True" or "1" give false.
			return ( value == "YES" || value == "true" );
		}

		public int GetInt(string key)
		{
			string value = Get( key );

			int result = 0;

			// When parsing fails TryParse leaves result at 0, so "abc" returns 0.
			if (!int.TryParse(value, out result)) {
			}

			return result;
		}

		public Dictionary<string, string> GetAll(System.Predicate<string> predicate)
        {
			return currentConfig.GetAll( predicate );
		}

		private static string GetCurrentPlatformString()
		{
			TextAsset currentPlatformAsset = Resources.Load<TextAsset>(ResourceCurrentPlatformPath);
			
			string res = string.Empty;
			// A missing platform asset leaves res empty, so LoadConfig then looks for the bare
			// ResourceConfigPath prefix.
			if( currentPlatformAsset )
			{
				res = currentPlatformAsset.text;
				Resources.UnloadAsset(currentPlatformAsset);
			}
			else
			{
			}
			
			return res;
		}
		
		public static ParameterConfig LoadConfig()
		{
			string currentPlatformString = GetCurrentPlatformString();
			
			string fileName = ResourceConfigPath + currentPlatformString;
			
			TextAsset jsonConfigAsset = Resources.Load<TextAsset>(fileName);
			
			if( ! jsonConfigAsset )
			{
				// With no matching asset this returns null, which the constructor stores as
				// currentConfig.
				return null;
			}
			
			ParameterConfig parameterConfig = ParameterConfig.FromJson(jsonConfigAsset.text);
			
			Resources.UnloadAsset(jsonConfigAsset);
			
			return parameterConfig;
		}
	}	
}
