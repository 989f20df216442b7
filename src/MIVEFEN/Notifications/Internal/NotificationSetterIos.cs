/*
 * Satisfies INotificationSetter without scheduling anything. Every method other than the ID
 * getters has an empty body. The ID getters report -1 and an empty string, unlike the 0 and "0" of
 * NotificationSetterNull.
 */
using System;
using System.Collections.Generic;

namespace MIVEFEN.Notifications.Internal {
	public class NotificationSetterIos : INotificationSetter {
		public NotificationSetterIos() {
		}

		public void Init(bool logsEnabled) {
		}

		public void InitChannels(List<NotificationChannel> channels) {
		}

		public int GetCurrentStartNotifId() {
			return -1;
		}

		public string GetCurrentStartNotifIdString() {
			return string.Empty;
		}

		public void Remove(int[] id) {
		}

		public void RemoveAll(bool clearExisting = true) {
		}

		public void SetTileNotificationWP8(string id, DateTime dateTime) {
		}

		public void SetNotification(Notification notification) {
		}
	}
}
