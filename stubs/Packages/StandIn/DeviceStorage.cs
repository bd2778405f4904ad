// Part of the stand-ins for the phone's own storage: the folder where the Plugin.Settings and Akavache
// replacements keep their files. The host points it at its data folder; tests at a folder of their own.
using System;
using System.IO;

namespace StandIn
{
    public static class DeviceStorage
    {
        public static string Folder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MemberMobileApp");

        public static string PathOf(string fileName)
        {
            Directory.CreateDirectory(Folder);
            return Path.Combine(Folder, fileName);
        }
    }
}
