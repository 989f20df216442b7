/*
 * Describes a notification channel: its ID, display text, importance, and sound and vibration
 * settings. NotificationsAndroid sends these to the plugin when creating the channel, and reads
 * them again when scheduling each notification. The constructor fixes the ID, and importance
 * starts at Default.
 */
namespace MIVEFEN.Notifications.Internal {
	public class NotificationChannel {
		private string id;
		private string displayName;
		private string description;
		private ChannelImportance importance;
		private bool soundEnabled;
		private string customSoundName;
		private bool vibrationEnabled;

		public NotificationChannel(string id) {
			importance = ChannelImportance.Default;

			this.id = id;
		}

		public string Id {
			get => id;
			private set => id = value;
		}

		public ChannelImportance Importance {
			get => importance;
			set => importance = value;
		}

		public string DisplayName {
			get => displayName;
			set => displayName = value;
		}

		public string Description {
			get => description;
			set => description = value;
		}

		public bool SoundEnabled {
			get => soundEnabled;
			set => soundEnabled = value;
		}

		public string CustomSoundName {
			get => customSoundName;
			set => customSoundName = value;
		}

		public bool VibrationEnabled {
			get => vibrationEnabled;
			set => vibrationEnabled = value;
		}

		/// <summary>
		/// True for Default (3) and High (4). For lower levels, NotificationsAndroid turns sound
		/// off even when SoundEnabled is set.
		/// </summary>
		public bool DoesImportanceAllowSounds() {
			return (int) importance >= (int) ChannelImportance.Default;
		}

		/// <summary>
		/// The numeric values are sent to the plugin as ints, so reordering members changes what it
		/// receives.
		/// </summary>
		public enum ChannelImportance {
			None = 0,
			Min,
			Low,
			Default,
			High,
		}
	}
}
