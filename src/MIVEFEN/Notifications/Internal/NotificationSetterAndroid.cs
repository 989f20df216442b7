/*
 * Implements INotificationSetter on Android by passing each call to the static
 * NotificationsAndroid bridge. Init must come first, since it creates the plugin class that the
 * other calls use. InitChannels then registers each channel in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MIVEFEN.Notifications.Internal {
	public class NotificationSetterAndroid : INotificationSetter {
		public NotificationSetterAndroid() {
		}

		public void Init(bool logsEnabled) {
			NotificationsAndroid.Init(logsEnabled);
		}

		public int GetCurrentStartNotifId() {
			return NotificationsAndroid.GetCurrNum();
		}

		/// <summary>
		/// Converts the plugin's current number to its decimal string, e.g. 12 becomes "12".
		/// </summary>
		public string GetCurrentStartNotifIdString() {
			return GetCurrentStartNotifId().ToString();
		}

		public void InitChannels(List<NotificationChannel> channels) {
			foreach( var c in channels ) {
				NotificationsAndroid.CreateChannel(c);
			}
		}

		public void Remove(int[] id) {
			NotificationsAndroid.Remove(id);
		}

		public void RemoveAll(bool clearExisting = true) {
			NotificationsAndroid.RemoveAll(clearExisting);
		}

		public void SetTileNotificationWP8(string id, DateTime dateTime) {
		}

		public void SetNotification(Notification notification) {
			NotificationsAndroid.SetNotification(notification);
		}
	}
}
