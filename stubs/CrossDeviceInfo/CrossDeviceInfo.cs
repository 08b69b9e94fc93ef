// Stand-in for the Xamarin device-info plug-in (CrossDeviceInfo/IDeviceInfo): reports this desktop machine.
using System;
using System.Reflection;

namespace FenvaTra
{
    public interface IDeviceInfo
    {
        string Id { get; }
        string Model { get; }
        string Manufacturer { get; }
        string DeviceName { get; }
        string Version { get; }
        Version VersionNumber { get; }
        string AppVersion { get; }
        string AppBuild { get; }
        /// <summary>
        /// Gives System.PlatformID here, while the Xamarin plug-in reports its own Platform enum,
        /// with values such as Android, iOS and UWP.
        /// </summary>
        PlatformID Platform { get; }
        Idiom Idiom { get; }
        bool IsDevice { get; }
        bool HasNotch { get; }
        int NotchSize { get; }
        bool CanSwipe { get; }
        bool CanPinch { get; }
        bool HasStupidSwipeBar { get; }
        int SwipeBarSize { get; }
        int navButtonSize { get; }
    }

    public static class CrossDeviceInfo
    {
        static readonly IDeviceInfo current = new DesktopDeviceInfo();
        public static IDeviceInfo Current => current;

        class DesktopDeviceInfo : IDeviceInfo
        {
            static Version AppVer => (Assembly.GetEntryAssembly() ?? typeof(CrossDeviceInfo).Assembly).GetName().Version;

            public string Id => Environment.MachineName;
            public string Model => Environment.Is64BitOperatingSystem ? "PC (64-bit)" : "PC";
            public string Manufacturer => Environment.OSVersion.Platform.ToString();
            public string DeviceName => Environment.MachineName;
            public string Version => Environment.OSVersion.VersionString;
            public Version VersionNumber => Environment.OSVersion.Version;
            public string AppVersion => AppVer.ToString(3);
            public string AppBuild => AppVer.Build.ToString();
            public PlatformID Platform => Environment.OSVersion.Platform;
            public Idiom Idiom => Idiom.Desktop;
            /// <summary>
            /// Always true here, unlike the Xamarin plug-in, which reports false when running in an
            /// emulator or simulator.
            /// </summary>
            public bool IsDevice => true;
            public bool HasNotch => false;
            public int NotchSize => 0;
            public bool CanSwipe => false;
            public bool CanPinch => false;
            public bool HasStupidSwipeBar => false;
            public int SwipeBarSize => 0;
            public int navButtonSize => 0;
        }
    }
}
