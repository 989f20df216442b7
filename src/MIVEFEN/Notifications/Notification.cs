/*
 * Plain data for one notification, read by NotificationsAndroid when scheduling it. The ID, its
 * string form and the channel are fixed at construction, and the rest are set through properties.
 * Sound and vibration settings come from the channel, not the notification itself.
 */
using System;
using MIVEFEN.Notifications.Internal;

namespace MIVEFEN.Notifications {
	public class Notification {
		private int id;
		private string idString;
		/// <summary>
		/// NotificationsAndroid turns this into milliseconds since the epoch, treating it as local
		/// time.
		/// </summary>
		private DateTime timeToFire;
		/// <summary>
		/// Passed to the plugin unchanged as millisToRepeat.
		/// </summary>
		private long millisToRepeat;
		private string status;
		private string title;
		private string content;
		private string iconName;
		private NotificationChannel channel;
		/// <summary>
		/// Defaults to true and is passed to the plugin as clearPreviousNotifications.
		/// </summary>
		private bool clearPreviousNotifications = true;

		public Notification(int id, NotificationChannel channel) {
			this.id = id;
			// Example: id 42 gives "42".
			this.idString = $"{id}";
			this.channel = channel;
		}
		
		public int Id {
			get => id;
			private set => id = value;
		}
		
		public string IdString {
			get => idString;
			private set => idString = value;
		}

		public DateTime TimeToFire {
			get => timeToFire;
			set => timeToFire = value;
		}

		public long MillisToRepeat {
			get => millisToRepeat;
			set => millisToRepeat = value;
		}

		public string Status {
			get => status;
			set => status = value;
		}

		public string Title {
			get => title;
			set => title = value;
		}

		public string Content {
			get => content;
			set => content = value;
		}

		public string IconName {
			get => iconName;
			set => iconName = value;
		}

		public bool ClearPreviousNotifications {
			get => clearPreviousNotifications;
			set => clearPreviousNotifications = value;
		}

		public NotificationChannel Channel {
			get => channel;
			private set => channel = value;
		}
	}
}
