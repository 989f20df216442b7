/*
 * No-op INotificationSetter: every method except the ID getters has an empty body. The two getters
 * agree with each other, reporting 0 and "0".
 */
using System;
using System.Collections.Generic;

namespace MIVEFEN.Notifications.Internal {
	public class NotificationSetterNull : INotificationSetter {
		public void Init(bool logsEnabled) {
		}

		public int GetCurrentStartNotifId() {
			return 0;
		}

		public string GetCurrentStartNotifIdString() {
			return "0";
		}

		public void InitChannels(List<NotificationChannel> channels) {
		}

		public void SetNotification(Notification notification) {
		}

		public void Remove(int[] id) {
		}

		public void RemoveAll(bool clearExisting = true) {
		}

		public void SetTileNotificationWP8(string id, DateTime dateTime) {
		}
	}
}
