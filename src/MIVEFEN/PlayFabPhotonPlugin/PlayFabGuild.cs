/*
 * Sends guild operations to server-side CloudScript and turns the replies into typed callbacks.
 * Each public method packs its arguments into a name-to-value dictionary and calls
 * ExecuteCloudScript with a script function name, a private success handler, a private failure
 * handler and a two-element object array holding the caller's OnSuccess at index 0 and OnFail at
 * index 1. When a handler runs, it casts that array back, checks its length, parses the JSON
 * result where there is one and calls the caller's delegate. CreateGuild is the only method that
 * checks access before sending; all the others always issue the request.
 */
using System.Collections.Generic;
using PlayFab;
using MIVEFEN.LitJson;

using UnityEngine;

namespace MIVEFEN.PlayFabPhotonPlugin
{
	public static class PlayFabGuild
	{

		#region CreateGuild


		private static CloudScriptResult CreateGuildOnSuccess;
		private static CustomDataError CreateGuildOnFail;
		#endregion

		#region JoinGuild

		private static CloudScriptResult JoinGuildOnSuccess;
		private static CustomDataError JoinGuildOnFail;
		#endregion

		#region LeaveGuild

		private static CloudScriptResult LeaveGuildOnSuccess;
		private static CustomDataError LeaveGuildOnFail;
		#endregion
		#region RemovePlayer
		private static CloudScriptResult RemovePlayerOnSuccess;
		private static CustomDataError RemovePlayerOnFail;
		#endregion
		#region GetGuildStatus

		private static CloudScriptResult GetGuildStatusOnSuccess;
		private static CustomDataError GetGuildStatusOnFail;
		#endregion
		#region GetJoinRequests


		private static CloudScriptResult GetJoinRequestOnSuccess;
		private static CustomDataError GetJoinRequestOnFail;
		#endregion
		#region AcceptRequest

		private static CloudScriptResult AcceptRequestOnSuccess;
		private static CustomDataError AcceptRequestOnFail;
		#endregion
		#region ChangeLeader
		private static CloudScriptResult ChangeLeaderOnSuccess;
		private static CustomDataError ChangeLeaderOnFail;
		#endregion

		#region SetIsOpen



		private static CloudScriptResult SetIsOpenOnSuccess;
		private static CustomDataError SetIsOpenOnFail;
		#endregion

		#region SetMessage
		private static CloudScriptResult SetMessageOnSuccess;
		private static CustomDataError SetMessageOnFail;
		#endregion
		#region RemoveMessage
		private static CloudScriptResult RemoveMessageOnSuccess;
		private static CustomDataError RemoveMessageOnFail;
		#endregion
		#region GetMessages


		private static CloudScriptResult GetMessagesOnSuccess;
		private static CustomDataError GetMessagesOnFail;
		#endregion
		#region UpdateExp

		private static CloudScriptResult UpdateExpOnSuccess;
		private static CustomDataError UpdateExpOnFail;
		#endregion
		#region GetGuildData


		private static CloudScriptResult GetGuildDataOnSuccess;
		private static CustomDataError GetGuildDataOnFail;
		#endregion
		#region Get Latest


		private static CloudScriptResult GetLatestGuildsOnSuccess;
		private static CustomDataError GetLatestGuildsOnFail;
		#endregion
		#region GetByPosition

		
		private static CloudScriptResult GetGuildsOnSuccess;
		private static CustomDataError GetGuildsOnFail;
		#endregion
		#region GetByName


		private static CloudScriptResult GetGuildsAroundOnSuccess;
		private static CustomDataError GetGuildsAroundOnFail;
		#endregion
		#region GetRandom

		private static CloudScriptResult GetRandomGuildsOnSuccess;
		private static CustomDataError GetRandomGuildsOnFail;
		#endregion

		#region Helpers


		/// <summary>
		/// Calls to this method are kept only in builds that define the DEBUG_LOGS symbol, and
		/// otherwise their argument expressions are not evaluated either; the body is empty.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG_LOGS")]
		static void Log(string text)
		{
		}
		/// <summary>
		/// Forwards to PlayFabHelper.ExecuteCloudScript and adds ScriptType.PlayFabGuild, so every
		/// request from this class is tagged the same way; the handlers below expect customData to
		/// be the object array built by each public method.
		/// </summary>
		static void ExecuteCloudScript(string functionName, Dictionary<string, object> parameters
			, CloudScriptResult OnSuccess, CustomDataError OnFail, object customData)
		{
			PlayFabHelper.ExecuteCloudScript(functionName, parameters, OnSuccess, OnFail, customData, ScriptType.PlayFabGuild);

		}
		#endregion
		#region methods
		public static void CreateGuild(string guildName, bool isOpen
			, EmptyResult OnSuccess, Error OnFail)
		{

			// On any result other than ErrorType.None, no request is sent and OnFail is called
			// before this method returns.
			ErrorType check = PlayFabHelper.CheckAccess();
			if (check == ErrorType.None)
			{


				Dictionary<string, object> parameters = new Dictionary<string, object>();
				parameters.Add("GuildName", guildName);
				parameters.Add("IsOpen", isOpen);

				// The array order is the contract with the handlers: index 0 must be the
				// EmptyResult success delegate and index 1 the Error delegate, to match the casts
				// in CreateGuildSuccess and CreateGuildFail.
				ExecuteCloudScript("CreateGuild"
					, parameters
					, CreateGuildSuccess, CreateGuildFail
					, new object[]
					{ OnSuccess, OnFail });


			}
			else if (OnFail != null)
			{
				// An access failure has no server message, so an empty string is passed; if OnFail
				// is null, the failure goes unreported.
				OnFail(check, string.Empty);
			}
		}
		/// <summary>
		/// Ignores the script's return value. A customData that is null, or not exactly two
		/// elements long, makes the call do nothing, while a customData that is not an object array
		/// throws on the cast.
		/// </summary>
		static void CreateGuildSuccess(object value, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				EmptyResult callback = (EmptyResult)args[0];
				if (callback != null)
				{
					callback();
				}
			}
		}
		/// <summary>
		/// Mirrors CreateGuildSuccess but reads the Error delegate at index 1 and passes the error
		/// type and message through unchanged.
		/// </summary>
		static void CreateGuildFail(ErrorType errorType, string msg, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				Error callback = (Error)args[1];
				if (callback != null)
				{

					callback(errorType, msg);
				}
			}
		}

		/// <summary>
		/// Unlike CreateGuild, this sends the request without calling CheckAccess first, and so
		/// does every other public method below.
		/// </summary>
		public static void JoinGuild(string guildName, EmptyResult OnSuccess, Error OnFail)
		{


			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("GuildName", guildName);

			ExecuteCloudScript("JoinGuild", parameters, JoinGuildSuccess, JoinGuildFail
				, new object[]
					{ OnSuccess, OnFail });

		}
		static void JoinGuildSuccess(object value, object customData)
		{

			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				EmptyResult callback = (EmptyResult)args[0];
				if (callback != null)
				{
					callback();
				}
			}
		}
		static void JoinGuildFail(ErrorType errorType, string msg, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				Error callback = (Error)args[1];
				if (callback != null)
				{
					callback(errorType, msg);
				}
			}
		}


		/// <summary>
		/// Sends an empty parameter dictionary, so the request names no guild or player explicitly.
		/// </summary>
		public static void LeaveGuild(EmptyResult OnSuccess, Error OnFail)
		{

			Dictionary<string, object> parameters = new Dictionary<string, object>();


			ExecuteCloudScript("LeaveGuild", parameters, LeaveGuildSuccess, LeaveGuildFail
				, new object[]
					{ OnSuccess, OnFail });
		}
		static void LeaveGuildSuccess(object value, object customData)
		{

			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				EmptyResult callback = (EmptyResult)args[0];
				if (callback != null)
				{
					callback();
				}
			}

		}
		static void LeaveGuildFail(ErrorType errorType, string msg, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				Error callback = (Error)args[1];
				if (callback != null)
				{
					callback(errorType, msg);
				}
			}
		}

		#region RemovePlayer


		/// <summary>
		/// playerID is sent under the key PlayerID exactly as given, with no null or empty check on
		/// this side.
		/// </summary>
		public static void RemovePlayer(string playerID, EmptyResult OnSuccess, Error OnFail)
		{

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("PlayerID", playerID);

			ExecuteCloudScript("RemovePlayer", parameters, RemovePlayerSuccess, RemovePlayerFail
				, new object[]
				{ OnSuccess, OnFail });

		}
		static void RemovePlayerSuccess(object value, object customData)
		{

			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				EmptyResult callback = (EmptyResult)args[0];
				if (callback != null)
				{
					callback();
				}
			}
		}
		static void RemovePlayerFail(ErrorType errorType, string msg, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				Error callback = (Error)args[1];
				if (callback != null)
				{
					callback(errorType, msg);
				}
			}
		}
		#endregion

		#region GetGuildStatus


		public static void GetGuildStatus(PlayerGuildResult OnSuccess, Error OnFail)
		{


			Dictionary<string, object> parameters = new Dictionary<string, object>();

			ExecuteCloudScript("GetGuildStatus", parameters, GetGuildStatusSuccess, GetGuildStatusFail
				, new object[]
				{ OnSuccess, OnFail });

		}
		/// <summary>
		/// value must not be null, because ToString is called on it before any check, and its text
		/// must be a JSON object.
		/// </summary>
		static void GetGuildStatusSuccess(object value, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				JsonData data = JsonMapper.ToObject(value.ToString());


				PlayerGuild playerGuild;

				playerGuild = new PlayerGuild();

				// Both keys are optional: a missing key leaves that member as new PlayerGuild()
				// set it. For example {"name":"Wolves","type":2} yields name Wolves and status
				// (GuildStatus)2.
				if (data.Keys.Contains("name"))
				{
					playerGuild.name = (string)data["name"];
				}
				if (data.Keys.Contains("type"))
				{
					// type must hold a JSON integer; it is converted to int and then cast to
					// GuildStatus, and nothing checks that the number matches a defined member.
					playerGuild.status = (GuildStatus)(int)data["type"];
				}

				// The reply is parsed before the callback null check, so a malformed reply throws
				// even when the caller passed no OnSuccess.
				PlayerGuildResult callback = (PlayerGuildResult)args[0];

				if (callback != null)
				{
					callback(playerGuild);
				}
			}

		}
		static void GetGuildStatusFail(ErrorType errorType, string msg, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				Error callback = (Error)args[1];
				if (callback != null)
				{
					callback(errorType, msg);
				}
			}
		}
		#endregion

		#region GetJoinRequest
		public static void GetJoinRequest(StringListResult OnSuccess, Error OnFail)
		{

			Dictionary<string, object> parameters = new Dictionary<string, object>();

			ExecuteCloudScript("GetJoinRequest", parameters, GetJoinRequestSuccess, GetJoinRequestFail
				, new object[]
				{ OnSuccess, OnFail });

		}
		static void GetJoinRequestSuccess(object value, object customData)
		{

			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				// The reply must be a JSON array of strings; for example ["p1","p2"] becomes a
				// two-item list. Parsing happens before the callback is checked for null.
				List<string> data = JsonMapper.ToObject<List<string>>(value.ToString());

				StringListResult callback = (StringListResult)args[0];
				if (callback != null)
				{
					callback(data);
				}
			}


		}
		static void GetJoinRequestFail(ErrorType errorType, string msg, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				Error callback = (Error)args[1];
				if (callback != null)
				{
					callback(errorType, msg);
				}
			}
		}
		#endregion

		#region AcceptRequest
		/// <summary>
		/// isAccepted travels under the key IsAccepted, alongside the PlayerID it applies to.
		/// </summary>
		public static void AcceptRequest(string playerID, bool isAccepted
			, EmptyResult OnSuccess, Error OnFail)
		{

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("PlayerID", playerID);
			parameters.Add("IsAccepted", isAccepted);

			ExecuteCloudScript("AcceptRequest"
				, parameters
				, AcceptRequestSuccess, AcceptRequestFail,
				new object[]
				{ OnSuccess, OnFail });

		}
		static void AcceptRequestSuccess(object value, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				EmptyResult callback = (EmptyResult)args[0];
				if (callback != null)
				{
					callback();
				}
			}
		}
		static void AcceptRequestFail(ErrorType errorType, string msg, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				Error callback = (Error)args[1];
				if (callback != null)
				{
					callback(errorType, msg);
				}
			}
		}
		#endregion

		#region ChangeLeader
		public static void ChangeLeader(string playerID
			, EmptyResult OnSuccess, Error OnFail)
		{




			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("PlayerID", playerID);

			ExecuteCloudScript("ChangeLeader"
				, parameters
				, ChangeLeaderSuccess, ChangeLeaderFail,
				new object[]
					{ OnSuccess, OnFail });




		}
		static void ChangeLeaderSuccess(object value, object customData)
		{

			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				EmptyResult callback = (EmptyResult)args[0];
				if (callback != null)
				{
					callback();
				}
			}
		}
		static void ChangeLeaderFail(ErrorType errorType, string msg, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				Error callback = (Error)args[1];
				if (callback != null)
				{
					callback(errorType, msg);
				}
			}
		}
		#endregion

		#region IsOpen

		public static void SetIsOpen(bool isOpen
			, EmptyResult OnSuccess, Error OnFail)
		{




			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("IsOpen", isOpen);

			ExecuteCloudScript("SetIsOpen"
				, parameters
				, SetIsOpenSuccess, SetIsOpenFail,
				new object[]
					{ OnSuccess, OnFail });




		}
		static void SetIsOpenSuccess(object value, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				EmptyResult callback = (EmptyResult)args[0];
				if (callback != null)
				{
					callback();
				}
			}
		}
		static void SetIsOpenFail(ErrorType errorType, string msg, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				Error callback = (Error)args[1];
				if (callback != null)
				{
					callback(errorType, msg);
				}
			}
		}
		#endregion

		#region Message

		public static void SetMessage(string message
			, EmptyResult OnSuccess, Error OnFail)
		{



			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("Message", message);

			ExecuteCloudScript("SetMessage"
				, parameters
				, SetMessageSuccess, SetMessageFail,
				new object[]
					{ OnSuccess, OnFail });



		}
		static void SetMessageSuccess(object value, object customData)
		{

			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				EmptyResult callback = (EmptyResult)args[0];
				if (callback != null)
				{
					callback();
				}
			}
		}
		static void SetMessageFail(ErrorType errorType, string msg, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				Error callback = (Error)args[1];
				if (callback != null)
				{
					callback(errorType, msg);
				}
			}
		}
		#endregion

		#region message
		/// <summary>
		/// index is sent as given, with no range check here, so negative or out-of-range values
		/// still reach the script.
		/// </summary>
		public static void RemoveMessage(int index
			, EmptyResult OnSuccess, Error OnFail)
		{



			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("Index", index);

			ExecuteCloudScript("RemoveMessage"
				, parameters
				, RemoveMessageSuccess, RemoveMessageFail,
				new object[]
					{ OnSuccess, OnFail });


		}
		static void RemoveMessageSuccess(object value, object customData)
		{

			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				EmptyResult callback = (EmptyResult)args[0];
				if (callback != null)
				{
					callback();
				}
			}
		}
		static void RemoveMessageFail(ErrorType errorType, string msg, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				Error callback = (Error)args[1];
				if (callback != null)
				{
					callback(errorType, msg);
				}
			}
		}
		#endregion
		#region GetMessages
		public static void GetMessages(StringListResult OnSuccess, Error OnFail)
		{


			Dictionary<string, object> parameters = new Dictionary<string, object>();

			ExecuteCloudScript("GetMessages", parameters, GetMessagesSuccess, GetMessagesFail
				, new object[]
				{ OnSuccess, OnFail });

		}
		/// <summary>
		/// Parses the reply as a JSON string array, the same shape that GetJoinRequestSuccess
		/// expects.
		/// </summary>
		static void GetMessagesSuccess(object value, object customData)
		{

			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{

				List<string> data = JsonMapper.ToObject<List<string>>(value.ToString());

				StringListResult callback = (StringListResult)args[0];
				if (callback != null)
				{
					callback(data);
				}
			}

		}
		static void GetMessagesFail(ErrorType errorType, string msg, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				Error callback = (Error)args[1];
				if (callback != null)
				{
					callback(errorType, msg);
				}
			}
		}
		#endregion
		#region exp

		/// <summary>
		/// value is sent under the key Value, with no range or sign check on this side.
		/// </summary>
		public static void UpdateExp(int value, EmptyResult OnSuccess, Error OnFail)
		{




			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("Value", value);

			ExecuteCloudScript("UpdateExp"
				, parameters
				, UpdateExpSuccess, UpdateExpFail,
				new object[]
				{ OnSuccess, OnFail });



		}

		static void UpdateExpSuccess(object value, object customData)
		{

			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				EmptyResult callback = (EmptyResult)args[0];
				if (callback != null)
				{
					callback();
				}
			}
		}
		static void UpdateExpFail(ErrorType errorType, string msg, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				Error callback = (Error)args[1];
				if (callback != null)
				{
					callback(errorType, msg);
				}
			}
		}

		#endregion

		#region GetGuildDataNew

		public static void GetGuildData(string guildName, GuildDataResult OnSuccess, Error OnFail)
		{


			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("GuildName", guildName);

			ExecuteCloudScript("GetGuildData", parameters, GetGuildDataSuccess, GetGuildDataFail
				, new object[]
				{ OnSuccess, OnFail });

		}
		static void GetGuildDataSuccess(object value, object customData)
		{

			
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				// JsonMapper fills GuildData by matching JSON member names to its members; a parse
				// failure throws before the callback null check.
				GuildData data = JsonMapper.ToObject<GuildData>(value.ToString());
				GuildDataResult callback = (GuildDataResult)args[0];
				if (callback != null)
				{
					callback(data);
				}
			}
		}
		static void GetGuildDataFail(ErrorType errorType, string msg, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				Error callback = (Error)args[1];
				if (callback != null)
				{
					callback(errorType, msg);
				}
			}
		}
		#endregion
		#region GetLatestGuilds
		/// <summary>
		/// Shares GetGuildsSuccess with the other list queries, so every one of them needs the
		/// script to return a JSON array of GuildShortdData objects.
		/// </summary>
		public static void GetLatestGuilds(GuilShortdDataListResult OnSuccess, Error OnFail)
		{


			Dictionary<string, object> parameters = new Dictionary<string, object>();


			ExecuteCloudScript("GetLatestGuilds", parameters, GetGuildsSuccess, GetGuildsFail
				, new object[]
				{ OnSuccess, OnFail });

		}
		#endregion
		#region GetGuilds
		public static void GetGuilds(int startIndex, int count, GuilShortdDataListResult OnSuccess, Error OnFail)
		{


			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("StartIndex", startIndex);
			parameters.Add("Count", count);
			// Failures go to GetGuildDataFail, which forwards to the Error at index 1 just as
			// GetGuildsFail does, so the caller sees no difference.
			ExecuteCloudScript("GetGuilds", parameters, GetGuildsSuccess, GetGuildDataFail
				, new object[]
				{ OnSuccess, OnFail });

		}
		/// <summary>
		/// This overload is chosen by a string first argument. It calls the GetGuildsAround script
		/// with a guild name instead of a start index.
		/// </summary>
		public static void GetGuilds(string guildName, int count, GuilShortdDataListResult OnSuccess, Error OnFail)
		{


			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("GuildName", guildName);
			parameters.Add("Count", count);
			ExecuteCloudScript("GetGuildsAround", parameters, GetGuildsSuccess, GetGuildDataFail
				, new object[]
				{ OnSuccess, OnFail });

		}
		#endregion
		#region GetGuidRandom
		public static void GetRandomGuilds(int count, RandomRange? membersCount, RandomRange? exp
			, bool? isOpen
			, GuilShortdDataListResult OnSuccess, Error OnFail)
		{

		


				Dictionary<string, object> parameters = new Dictionary<string, object>();
				parameters.Add("Count", count);

				// Each filter is added only when it has a value, so an absent filter sends no key
				// at all rather than a default. For example, count 5, exp null and isOpen true
				// send only Count 5 and IsOpen true.
				if (membersCount != null)
				{
					parameters.Add("MembersCount", membersCount.Value);
				}
				if (exp != null)
				{
					parameters.Add("Exp", exp.Value);
				}
				if (isOpen != null)
				{
					parameters.Add("IsOpen", isOpen.Value);
				}
				ExecuteCloudScript("GetRandomGuilds"
					, parameters
					, GetGuildsSuccess, GetGuildDataFail,
					new object[]
					{ OnSuccess, OnFail });



		}
		#endregion
		/// <summary>
		/// Common success handler for GetLatestGuilds, both GetGuilds overloads and
		/// GetRandomGuilds. It parses the reply into a list of GuildShortdData and then passes that
		/// list to the callback at index 0.
		/// </summary>
		static void GetGuildsSuccess(object value, object customData)
		{

			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{

				List<GuildShortdData> data = JsonMapper.ToObject<List<GuildShortdData>>(value.ToString());

				GuilShortdDataListResult callback = (GuilShortdDataListResult)args[0];
				if (callback != null)
				{
					callback(data);
				}
			}

		}
		/// <summary>
		/// Failure handler used by GetLatestGuilds; it behaves exactly like the other failure
		/// handlers here.
		/// </summary>
		static void GetGuildsFail(ErrorType errorType, string msg, object customData)
		{
			object[] args = (object[])customData;
			if (args != null && args.Length == 2)
			{
				Error callback = (Error)args[1];
				if (callback != null)
				{
					callback(errorType, msg);
				}
			}
		}
		#endregion
	}

	
}
