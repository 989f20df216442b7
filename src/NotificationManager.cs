using System;
using System.Collections.Generic;
using MIVEFEN.Notifications.Internal;
using UnityEngine;
using DeviceNotification = MIVEFEN.Notifications.Notification;

/// <summary>
/// The game's reminders. CreateNotification collects them, SetNotifications hands them to the
/// notification plug-in's setter for the platform (the null setter in the editor), and
/// DeleteAllNotifications cancels them. Scheduled lists what the device was last given.
/// </summary>
public class NotificationManager : MonoBehaviour
{
    private static NotificationManager instance;
    private const string ChannelId = "reminders";

#if UNITY_ANDROID && !UNITY_EDITOR
    private INotificationSetter setter = new NotificationSetterAndroid();
#elif UNITY_IOS && !UNITY_EDITOR
    private INotificationSetter setter = new NotificationSetterIos();
#else
    private INotificationSetter setter = new NotificationSetterNull();
#endif

    private NotificationChannel channel;
    private bool initDone;
    private List<DeviceNotification> pending = new List<DeviceNotification>();
    private List<DeviceNotification> scheduled = new List<DeviceNotification>();

    public List<DeviceNotification> Scheduled
    {
        get { return scheduled; }
    }

    /// <summary>
    /// Uses the one in the scene, or creates one that lives across scene loads.
    /// </summary>
    public static NotificationManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<NotificationManager>();
            }
            if (instance == null)
            {
                GameObject go = new GameObject("NotificationManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<NotificationManager>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Sets up the plug-in and its one channel; later calls, e.g. after a scene reload, do nothing.
    /// </summary>
    public void Init()
    {
        if (initDone)
            return;

        setter.Init(false);
        channel = new NotificationChannel(ChannelId);
        channel.DisplayName = "Reminders";
        channel.SoundEnabled = true;
        channel.VibrationEnabled = true;
        setter.InitChannels(new List<NotificationChannel> { channel });
        initDone = true;
    }

    /// <summary>
    /// Callers pass the same id for several reminders of one kind (2 daily reward, 5 offline cash),
    /// so it cannot tell them apart on the device; each reminder gets its own device id instead,
    /// counted on from the plug-in's start id.
    /// </summary>
    public void CreateNotification(DateTime time, string title, string text, int id = 0)
    {
        int deviceId = setter.GetCurrentStartNotifId() + scheduled.Count + pending.Count;
        DeviceNotification notification = new DeviceNotification(deviceId, channel);
        notification.TimeToFire = time;
        notification.Title = title;
        notification.Content = text;
        // Every reminder stays until it is cancelled, so one must not clear the others.
        notification.ClearPreviousNotifications = false;
        pending.Add(notification);
    }

    public void SetNotifications()
    {
        for (int i = 0; i < pending.Count; i++)
        {
            setter.SetNotification(pending[i]);
            scheduled.Add(pending[i]);
        }
        pending.Clear();
    }

    public void DeleteAllNotifications()
    {
        setter.RemoveAll();
        pending.Clear();
        scheduled.Clear();
    }
}
