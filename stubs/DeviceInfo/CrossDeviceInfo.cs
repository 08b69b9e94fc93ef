// Stand-in for the CrossDeviceInfo device plug-in (no registry here serves it): describes the desktop machine the program runs on.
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
        System.Version VersionNumber { get; }
        string AppVersion { get; }
        string AppBuild { get; }
        PlatformID Platform { get; }
        Idiom Idiom { get; }
        bool IsDevice { get; }
        bool HasNotch { get; }
        int NotchSize { get; }
        bool HasStupidSwipeBar { get; }
        int SwipeBarSize { get; }
        int navButtonSize { get; }
        bool CanPinch { get; }
        bool CanSwipe { get; }
    }

    public class DesktopDeviceInfo : IDeviceInfo
    {
        static AssemblyName App => (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName();

        public string Id => Environment.MachineName;
        public string Model => Environment.Is64BitOperatingSystem ? "x64" : "x86";
        public string Manufacturer => Environment.OSVersion.Platform.ToString();
        public string DeviceName => Environment.MachineName;
        public string Version => Environment.OSVersion.VersionString;
        public System.Version VersionNumber => Environment.OSVersion.Version;
        public string AppVersion => App.Version?.ToString(3);
        public string AppBuild => App.Version?.Revision.ToString();
        public PlatformID Platform => Environment.OSVersion.Platform;
        public Idiom Idiom => Idiom.Desktop;
        public bool IsDevice => true;
        public bool HasNotch => false;
        public int NotchSize => 0;
        public bool HasStupidSwipeBar => false;
        public int SwipeBarSize => 0;
        public int navButtonSize => 0;
        public bool CanPinch => false;
        public bool CanSwipe => false;
    }

    public static class CrossDeviceInfo
    {
        static readonly IDeviceInfo current = new DesktopDeviceInfo();

        public static IDeviceInfo Current => current;
    }
}
