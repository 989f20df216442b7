/*
 * Declares small value types that carry account data in three groups: credentials for signing in
 * (LoginData), details of an account already tied to a player (AccountInfo) and credentials for
 * attaching another account (LinkData). Each struct implements one of those interfaces and reports
 * its kind through a read-only Type property that returns a fixed AccountType, so code holding
 * only the interface can branch on Type and then cast to the matching struct. Type is computed
 * rather than stored, so it stays correct even for a default value whose string fields are all
 * null. Passing one of these structs as its interface type boxes it, so later changes to the
 * original variable are not seen through that interface reference.
 */
using System;

namespace MIVEFEN.PlayFabPhotonPlugin
{

	#region IAccountLoginData

	/// <summary>
	/// Login payloads: each struct holds only the fields one sign-in method needs, and nothing here
	/// checks whether those strings are null or empty, so the caller must fill them.
	/// </summary>
	public struct AndroidDeviceLoginData : LoginData
	{
		public AccountType Type
		{
			get { return AccountType.AndroidDeviceID; }
		}


		public string deviceID;

	}
	public struct CustomIDLoginData : LoginData
	{
		public AccountType Type
		{
			get { return AccountType.CustomID; }
		}


		public string customID;

	}
	/// <summary>
	/// Along with PlayFabLoginData, this is one of only two login payloads that pair an identifier
	/// with a password.
	/// </summary>
	public struct EmailAddressLoginData : LoginData
    {
		public AccountType Type
		{
			get { return AccountType.EmailAddress; }
		}


		//email
		public string email;

		//password
		public string password;

	}
	public struct FacebookLoginData : LoginData
    {
		public AccountType Type
		{
			get { return AccountType.Facebook; }
		}

		//accessToken
		public string accessToken;

	}
	public struct GameCenterLoginData : LoginData
    {
		public AccountType Type
		{
			get { return AccountType.GameCenter; }
		}

		public string playerID;
	}
	public struct GoogleAccountLoginData : LoginData
    {
		public AccountType Type
		{
			get { return AccountType.GoogleAccount; }
		}

		public string accessToken;

	}
	public struct IOSDeviceLoginData : LoginData
	{
		public AccountType Type
		{
			get { return AccountType.IOSDeviceID; }
		}


		public string deviceID;

	}
	/// <summary>
	/// Kongregate sign-in needs two values, an ID and an auth ticket, where most other login
	/// payloads here carry a single value.
	/// </summary>
	public struct KongregateLoginData : LoginData
	{
		public AccountType Type
		{
			get { return AccountType.Kongregate; }
		}


		public string kongregateID;
		public string authTicket;

	}
	public struct PlayFabLoginData : LoginData
	{
		public AccountType Type
		{
			get { return AccountType.PlayFab; }
		}


		public string userName;

		public string password;

	}
	public struct SteamLoginData : LoginData
	{
		public AccountType Type
		{
			get { return AccountType.Steam; }
		}


		public string steamTicket;

	}
	public struct TwitchLoginData : LoginData
	{
		public AccountType Type
		{
			get { return AccountType.Twitch; }
		}



		public string accessToken;


	}

	#endregion

	#region IAccountInfo

	/// <summary>
	/// Account descriptions: these carry identifiers and display data such as names or mail, and
	/// none of them holds a password or token.
	/// </summary>
	public struct AndroidDeviceInfo : AccountInfo
	{
		public AccountType Type
		{
			get { return AccountType.AndroidDeviceID; }
		}

		public string deviceID;
	}

	public struct CustomIdInfo : AccountInfo
	{
		public AccountType Type
		{
			get { return AccountType.CustomID; }
		}

		public string customID;
	}


	public struct FacebookInfo : AccountInfo
	{
		public AccountType Type
		{
			get { return AccountType.Facebook; }
		}

		//facebookId
		public string facebookID;
		public string facebookFullName;
	}

	public struct GameCenterInfo : AccountInfo
	{
		public AccountType Type
		{
			get { return AccountType.GameCenter; }
		}

		//gameCenterId
		public string gameCenterID;
	}

	public struct GoogleInfo : AccountInfo
	{
		public AccountType Type
		{
			get { return AccountType.GoogleAccount; }
		}

		//googleId;
		public string googleID;
		//email
		public string mail;
	}
	public struct IosDeviceInfo : AccountInfo
	{
		public AccountType Type
		{
			get { return AccountType.IOSDeviceID; }
		}

		public string iosDeviceInfoID;
	}


	public struct KongregateInfo : AccountInfo
	{
		public AccountType Type
		{
			get { return AccountType.Kongregate; }
		}

		public string iosDeviceInfoID;
		public string name;
	}


	public struct PlayfabInfo : AccountInfo
	{
		public AccountType Type
		{
			get { return AccountType.PlayFab; }
		}

		//username
		public string username;
	}

	public struct EmailInfo : AccountInfo
	{
		public AccountType Type
		{
			get { return AccountType.EmailAddress; }
		}

		//email
		public string email;
	}


	public struct SteamInfo : AccountInfo
	{
		public AccountType Type
		{
			get { return AccountType.Steam; }
		}

		//steamId
		public string steamId;
	}
	#endregion

	#region ILinkData
	/// <summary>
	/// Link payloads hold the data sent when attaching another sign-in method to the current
	/// account; PlayFabLinkData needs user name, email and password together.
	/// </summary>
	public struct PlayFabLinkData : LinkData
	{
		public AccountType Type
		{
			get { return AccountType.PlayFab; }
		}

		public string userName;
		public string email;
		public string password;
	}
	public struct AndroidDeviceLinkData : LinkData
	{
		public AccountType Type
		{
			get { return AccountType.AndroidDeviceID; }
		}


		public string deviceId;

	}
	public struct FacebookLinkData : LinkData
	{
		public AccountType Type
		{
			get { return AccountType.Facebook; }
		}

		public string accessToken;
	}


	public struct GameCenterLinkData : LinkData
	{
		public AccountType Type
		{
			get { return AccountType.GameCenter; }
		}

		public string gameCenterId;
	}


	public struct GoogleAccountLinkData : LinkData
	{
		public AccountType Type
		{
			get { return AccountType.GoogleAccount; }
		}

		public string accessToken;
	}
	public struct IOSDeviceLinkData : LinkData
	{
		public AccountType Type
		{
			get { return AccountType.IOSDeviceID; }
		}


		public string deviceId;

	}
	public struct KongregateLinkData : LinkData
	{
		public AccountType Type
		{
			get { return AccountType.Kongregate; }
		}


		public string kongregateID;
		public string authTicket;
	}



	public struct SteamLinkData : LinkData
	{
		public AccountType Type
		{
			get { return AccountType.Steam; }
		}

		public string steamTicket;
	}



	public struct TwitchLinkData : LinkData
	{
		public AccountType Type
		{
			get { return AccountType.Twitch; }
		}

		public string accessToken;
	}

	#endregion
}
