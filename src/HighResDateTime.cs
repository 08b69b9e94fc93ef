/*
 * Returns the current UTC time from the Windows GetSystemTimePreciseAsFileTime call when that
 * entry point exists, and from DateTime.UtcNow otherwise, with the choice made once at startup.
 */
namespace FenvaTra
{
    using System;
    using System.Runtime.InteropServices;

    public static class HighResDateTime
    {
        public static bool IsAvailable { get; private set; }

        [DllImport("Kernel32.dll", CallingConvention = CallingConvention.Winapi)]
        private static extern void GetSystemTimePreciseAsFileTime(out long filetime);

        public static DateTime UtcNow
        {
            get
            {
                if (!IsAvailable)
                {
                    return DateTime.UtcNow;
                }

                long filetime;
                GetSystemTimePreciseAsFileTime(out filetime);

                // The call yields a Windows FILETIME count, which FromFileTimeUtc turns into a UTC
                // DateTime.
                return DateTime.FromFileTimeUtc(filetime);
            }
        }
        #region System specific
        /// <summary>
        /// The static constructor runs once before first use and probes the clock by calling it;
        /// only EntryPointNotFoundException is caught.
        /// </summary>
        static HighResDateTime()
        {
            try
            {
                long filetime;
                GetSystemTimePreciseAsFileTime(out filetime);

                // The probe's result is thrown away; reaching this line shows the entry point
                // exists.
                IsAvailable = true;
            }
            catch (EntryPointNotFoundException)
            {
                // Not running Windows 8 or higher.
                IsAvailable = false;
            }
        }
        #endregion

    }
}
