using System;

namespace ObleVan
{
    /// <summary>
    /// The running operating system.
    /// </summary>
    public static class OSInfo
    {
        public static string Name
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT ? "Windows" : Environment.OSVersion.Platform.ToString(); }
        }

        public static string Edition
        {
            get { return Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit"; }
        }

        public static string VersionString
        {
            get { return Environment.OSVersion.Version.ToString(); }
        }
    }
}
