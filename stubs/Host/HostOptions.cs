// Part of the phone stand-in: how the phone is started (the console program's start options, and what tests set).
using System;
using System.IO;

namespace PhoneStandIn
{
    public sealed class HostOptions
    {
        /// <summary>The server stand-in to use (e.g. http://127.0.0.1:5080); null starts one in-process on a free port.</summary>
        public string ServerUrl { get; set; }

        /// <summary>The phone's storage (StandIn.DeviceStorage.Folder); null leaves DeviceStorage's default.</summary>
        public string DataFolder { get; set; }

        /// <summary>Where printed and shared files go; null: a folder under the temp dir.</summary>
        public string OutputFolder { get; set; }

        /// <summary>The GPS position.</summary>
        public (double Latitude, double Longitude) Position { get; set; } = (39.5296, -119.8138);

        /// <summary>The fingerprint reader: null none, true accepts the finger, false rejects it.</summary>
        public bool? Fingerprint { get; set; }

        /// <summary>Tell the app the device is rooted (App.CheckForRootedDevice(true)).</summary>
        public bool Rooted { get; set; }

        /// <summary>Answers each alert, action sheet or prompt as it opens (a button's text or number). The default
        /// answers the first button. null: the dialog stays open on the screen until Answer is called (the console).</summary>
        public Func<Dialog, string> AnswerDialog { get; set; } = Dialog.AnswerFirst;

        /// <summary>Where the screens and the host's lines are written as they happen; null: nowhere.</summary>
        public TextWriter Out { get; set; }

        /// <summary>How long nothing may happen before the app counts as idle.</summary>
        public TimeSpan QuietPeriod { get; set; } = TimeSpan.FromMilliseconds(300);

        /// <summary>The longest wait for the app to become idle after a step.</summary>
        public TimeSpan IdleLimit { get; set; } = TimeSpan.FromSeconds(30);

        internal string OutputFolderOrDefault => OutputFolder ?? Path.Combine(Path.GetTempPath(), "MemberMobileApp-output");
    }
}
