using System;
using System.Collections.Generic;

namespace MIVEFEN.Notifications.Internal
{
    /// <summary>
    /// Ids are ints on Android and strings on iOS, so each platform has its own getter for the
    /// current start id.
    /// </summary>
    public interface INotificationSetter
    {
        void Init(bool logsEnabled);

        /// <summary>
        /// Returns an integer value: this value represents the local notification ID (Android-only).
        /// </summary>
        int GetCurrentStartNotifId();
        /// <summary>
        /// Returns the value as a string (iOS-only).
        /// </summary>
        string GetCurrentStartNotifIdString();

        void InitChannels(List<NotificationChannel> channels);

        /// <summary>
        /// Sets new notification.
        /// </summary>
        void SetNotification(Notification notification);

        /// <summary>
        /// Removes all notifications with ID's provided. Wont remove current notification and notifications already passed to OS (shown).
        /// </summary>
        void Remove(int[] id);

        /// <summary>
        /// Removes all notifications (new and shown). By default clears existing notifications from notification center related to this application.
        /// </summary>
        void RemoveAll(bool clearExisting = true);

        /// <summary>
        /// Takes a string id, unlike Remove, which takes int ids.
        /// </summary>
        void SetTileNotificationWP8(string id, DateTime dateTime);
    }
}
