/*
 * Contract for a logger with a settable IP address, port and URL, plus enable, disable and destroy
 * hooks in the Unity style.
 */
using System;
using System.Net;
using UnityEngine;

namespace PlayFab.Public
{
    public interface IPlayFabLogger
    {
        IPAddress ip { get; set; }
        Int32 port { get; set; }
        string url { get; set; }

        void OnEnable();
        void OnDisable();
        void OnDestroy();
    }
}
