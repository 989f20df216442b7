/*
 * Generic MonoBehaviour base for a notification manager that sends every request through an
 * INotificationSetter, created here as the Android setter. InitInternal fixes the order: the
 * setter initializes, then the subclass fills channels in InitChannels, then those channels are
 * registered. Channels added to the list after InitInternal are not registered by it.
 */
using System;
using System.Collections.Generic;
using MIVEFEN.Notifications;
using MIVEFEN.Notifications.Internal;
using UnityEngine;

namespace MIVEFEN.Notifications.Internal {
	public abstract class NotificationsBase<T> : MonoBehaviour where T : NotificationsBase<T> {
		private INotificationSetter notifSetter = new NotificationSetterAndroid();
		protected List<NotificationChannel> channels = new List<NotificationChannel>();

		protected void InitInternal(bool enableLogs) {
			notifSetter.Init(enableLogs);

			InitChannels();
			notifSetter.InitChannels(channels);
		}

		protected int GetCurrentStartNotifId() {
			return notifSetter.GetCurrentStartNotifId();
		}

		protected string GetCurrentStartNotifIdString() {
			return GetCurrentStartNotifId().ToString();
		}

		protected void SetNotification(Notification notification) {
			notifSetter.SetNotification(notification);
		}

		/// <summary>
		/// Returns the first channel with this ID, or null when none matches.
		/// </summary>
		protected NotificationChannel GetChannel(string id) {
			return channels.Find(c => c.Id == id);
		}

		protected void Remove(int[] id) {
			notifSetter.Remove(id);
		}

		protected void RemoveAll(bool clearExisting = true) {
			notifSetter.RemoveAll(clearExisting);
		}

		protected void SetTileNotificationWP8(string id, DateTime dateTime) {
			notifSetter.SetTileNotificationWP8(id, dateTime);
		}

		/// <summary>
		/// Prefix built from the GameObject's name, e.g. "[Notifications] ".
		/// </summary>
		protected string GetTag() {
			return $"[{gameObject.name}] ";
		}
		
		protected abstract void InitChannels();
	}
}
