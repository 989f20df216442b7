/*
 * Static bridge to a Java notification plugin through Unity's AndroidJavaClass and
 * AndroidJavaObject. Init loads the plugin class and must run before any other method, because
 * pluginClass stays null until then. Scheduling copies a Notification and its channel into a Java
 * data object field by field, turning the fire time into milliseconds since the Unix epoch.
 * Channel creation does the same with a channel data object.
 */
using System;
using UnityEngine;

namespace MIVEFEN.Notifications.Internal {
	public class NotificationsAndroid {
		private const string NotifPluginClassPath = "com.tbegames.notifications.NotificationUnityPlugin";
		private const string NotifDataClassPath = "com.tbegames.notifications.NotifData";
		private const string ChannelNotifDataClassPath = "com.tbegames.notifications.NotifChannelData";

		private static AndroidJavaClass pluginClass;

		// local time 'jan 1, 1970'
		// i.e. the start of the epoch
		private static DateTime startTime;

		/// <summary>
		/// The local UTC offset is taken once, on first use of the class. Example: at an offset of
		/// +2 hours, startTime is the epoch plus 2 hours, and a local time 3 hours after the epoch
		/// converts to 3,600,000 ms.
		/// </summary>
		static NotificationsAndroid() {
			var epoch = new DateTime(1970, 1, 1);
			startTime = epoch.AddHours((DateTime.Now - DateTime.UtcNow).TotalHours);
		}

		public static void Init(bool logsEnabled) {
			pluginClass = new AndroidJavaClass(NotifPluginClassPath);
			pluginClass.CallStatic("_init", logsEnabled);
		}

		public static int GetCurrNum() {
			return pluginClass.CallStatic<int>("_getCurrNum");
		}

		public static void SetNotification(Notification notif) {
			AndroidJavaObject notifData = new AndroidJavaObject(NotifDataClassPath);
			// The string keys must match the Java data class's field names, since Set writes
			// fields by name.
			notifData.Set<int>("id", notif.Id);
			notifData.Set<long>("millisToFire", GetMillisFromDate(notif.TimeToFire));
			notifData.Set<long>("millisToRepeat", notif.MillisToRepeat);
			notifData.Set<string>("status", notif.Status);
			notifData.Set<string>("title", notif.Title);
			notifData.Set<string>("content", notif.Content);
			notifData.Set<string>("iconName", notif.IconName);
			// Channel must be non-null; its Id, vibration and sound settings are read here.
			notifData.Set<string>("channelId", notif.Channel.Id);
			notifData.Set<bool>("clearPreviousNotifications", notif.ClearPreviousNotifications);
			notifData.Set<bool>("vibration", notif.Channel.VibrationEnabled);
			// Sound is sent as on only when the channel enables it and its importance is Default
			// or High.
			notifData.Set<bool>("soundEnabled", notif.Channel.SoundEnabled && notif.Channel.DoesImportanceAllowSounds());
			notifData.Set<string>("customSoundName", notif.Channel.CustomSoundName);

			pluginClass.CallStatic("_scheduleNotification", notifData);
		}

		public static void CreateChannel(NotificationChannel channel) {
			AndroidJavaObject channelData = new AndroidJavaObject(ChannelNotifDataClassPath);
			channelData.Set<string>("id", channel.Id);
			channelData.Set<string>("displayName", channel.DisplayName);
			channelData.Set<string>("description", channel.Description);
			channelData.Set<int>("importance", (int) channel.Importance);
			channelData.Set<bool>("soundEnabled", channel.SoundEnabled);
			channelData.Set<string>("customSound", channel.CustomSoundName);
			channelData.Set<bool>("vibrating", channel.VibrationEnabled);

			pluginClass.CallStatic("_createChannel", channelData);
		}

		/// <summary>
		/// Both Remove overloads pass true as the second argument to _clear.
		/// </summary>
		public static void Remove(int id) {
			pluginClass.CallStatic("_clear", id, true);
		}

		public static void RemoveAll(bool clearExisting = true) {
			pluginClass.CallStatic("_clearAll", clearExisting);
		}

		/// <summary>
		/// Calls the plugin once per ID; a null array throws before any call.
		/// </summary>
		public static void Remove(int[] ids) {
			for( int i = 0; i < ids.Length; i++ ) {
				pluginClass.CallStatic("_clear", ids[i], true);
			}
		}

		/// <summary>
		/// DateTime subtraction ignores Kind, so date is treated as local time with the offset
		/// captured when the class was first used. Example: a time one day after startTime gives
		/// 86,400,000.
		/// </summary>
		private static long GetMillisFromDate(DateTime date) {
			return (long) (date - startTime).TotalMilliseconds;
		}
	}
}
