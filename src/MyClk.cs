/*
 * Measures program run time and formats durations and clock times as text. Run time is counted in
 * DateTime ticks (100 ns) from a start instant captured on the first read of _start_utc;
 * CurrentRunTime subtracts from it, and the SinceLast and calcDeltaTime family keep a caller-owned
 * mark in a ref long that each call moves to the current run time. A second clock measures from a
 * fixed reference instant instead. The myFormatedTime family turns tick counts into
 * "seconds.millis sec" text and DateTimes into compact trace or file-name stamps.
 */
namespace FenvaTra
{
    using System;
    using System.Numerics;
    using System.Security.Policy;
    using static System.TimeZoneInfo;
    using static DebugStuff.Global;
    using static System.DateTime;
    using System.Collections.ObjectModel;

    public static class MyClk
    {
        /// <summary>
        /// start_dt and ___start_utc are set together only inside the _start_utc getter; start_dt
        /// stays default(DateTime) until that getter has run, so CurrentRunTime_ts and
        /// CurrentRunTime_millis give a span from the start only after some call has read
        /// _start_utc.
        /// </summary>
        private static DateTime start_dt;
        private static long ___start_utc = 0;

        #region Current Time

        public static long _start_utc
        {
            get
            {
                // Zero marks "not yet captured"; the first read fixes the start, and every later
                // read returns the same ticks.
                if (___start_utc == 0)
                {
                    start_dt = DateTime.UtcNow;
                    ___start_utc = start_dt.Ticks;
                }
                return ___start_utc;
            }
        }
        public static TimeSpan CurrentRunTime_ts()
        {
            var now = DateTime.UtcNow;
            return now - start_dt;
        }
        public static long CurrentRunTime()
        {
            var now = DateTime.UtcNow;
            // Ticks since the captured start; the very first call captures the start itself and so
            // returns about zero.
            return now.Ticks - _start_utc;
        }
        #endregion

        #region DebugRunTime Time

        /// <summary>
        /// Fixed reference instant for the Debug_RunTime pair; the two fields hold the same
        /// instant, one as a DateTime and one as ticks.
        /// </summary>
        public static DateTime _debug_dt = new DateTime(2024,2,15);
        public static long _debug_utc = new DateTime(2024,2,15).Ticks;

        public static long Debug_RunTime_ticks()
        {
            var now = DateTime.UtcNow;
            return now.Ticks - _debug_utc;

        }

        public static TimeSpan Debug_RunTime()
        {
            var now = DateTime.UtcNow;
            var msg = now - _debug_dt;
            return msg;
        }

        #endregion

        #region DateTime
        public static long CurrentRunTime_millis()
        {
            var now = DateTime.UtcNow;
            return toMillis(now - start_dt);
        }
        public static long CurrentRunTime_sec()
        {
            // Goes through a TimeSpan, then truncates: 2.7 s gives 2700 ms and then 2.
            var seconds = CurrentRunTime_ts();
            return toMillis(seconds) / 1000;
        }
        public static string CurrentRunTime_str()
        {
            // c# start time needs to be set when the first call occurs!!
            long time = CurrentRunTime();
            return myFormatedTime(time);
        }
        #endregion

        public static bool doZonesOnce = false;

        // Pacific Standard Time - zone                             PST (Pacific Standard Time)	UTC-08:00	
        // Pacific Standard Time (Mexico) - zone                                                UTC-08:00	Baja California
        // Pacific Daylight Time - zone                             PDT (Pacific Daylight Time)	UTC-07:00	
        // Alaskan Standard Time - zone                             AKST (Alaskan Time)         UTC-09:00	

        public static TimeZoneInfo estTimeZone
        {
            get   
            {
                // Listing every system zone to the debug console happens only after a caller sets
                // doZonesOnce; the flag is cleared right after, so the list prints once per
                // setting.
                if (doZonesOnce)
                {
                    ReadOnlyCollection<TimeZoneInfo> allzones;
                    allzones = TimeZoneInfo.GetSystemTimeZones();
                    foreach (var item in allzones)
                        DebugStuff.MyDebug.myConsoleWrite(item.Id + " - " + item.DisplayName);
                }
                doZonesOnce = false;
                // Windows names the zone "Pacific Standard Time"; Mono on Unix knows only the IANA id.
                var timezoneInfo = TimeZoneInfo.FindSystemTimeZoneById(Environment.OSVersion.Platform == PlatformID.Unix ? "America/Los_Angeles" : "Pacific Standard Time");
                return timezoneInfo;
            }
        }


        public static string Debug_RunTime_str()
        {
            TimeZoneInfo TimeZone = estTimeZone;
            // The current UTC instant is converted to Pacific time, then formatted as a trace
            // stamp with milliseconds.
            DateTime time = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow , TimeZone);
            return MyClk.myFormatedTime_trace(time);
        }


        public static string myFormatedTime_trace(DateTime time)
        {
            // hh is the 12-hour clock and tt adds AM or PM, lower-cased here to am or pm.
            var msg = time.ToString("dd_hh:mm:ss.fff tt").ToLower();
            return msg;
        }
        public static string myFormatedTime_trace_secs(DateTime time)
        {
            var msg = time.ToString("dd_hh:mm:ss tt").ToLower();
            return msg;
        }

        //=======================================================
        public static string SinceLast(ref long local_timer)
        {
            // Returns the time since local_timer and moves local_timer to now, so repeated calls
            // time successive intervals; with local_timer at 0 the first result is the whole run
            // time.
            var now = CurrentRunTime();
            long DeltaTime = now - local_timer;
                 local_timer = now;

            return myFormatedTime(DeltaTime);
        }
        public static string calcDeltaTime_ticks(ref long local_timer, out long delta)
        {
            // Same as SinceLast, but also hands back the raw delta and formats it below the
            // millisecond.
            var now = CurrentRunTime();
            delta = now - local_timer;
            local_timer = now;

            return myFormatedTime_ticks(delta);
        }

        public static string calcDeltaTime(DateTime first_time, DateTime second_time, out long delta_ticks)
        {
            // delta_ticks is negative when second_time is earlier than first_time.
            delta_ticks = second_time.Ticks - first_time.Ticks;
            return myFormatedTime_ticks(delta_ticks);
        }
        public static string calcDeltaTime_ticks(long timer)
        {
            // timer is not changed here, so every call measures from the same mark.
            long elapsed = CurrentRunTime();
            return myFormatedTime_ticks(elapsed - timer);
        }

        public static string calcDeltaTime(ref long local_timer)
        {
            // The delta is cut to whole milliseconds and scaled back to ticks, so the text shows
            // milliseconds and nothing below them.
            return myFormatedTime(calcDeltaTime_ms(ref local_timer) * TimeSpan.TicksPerMillisecond);
        }

        //======================
        //=======================================================   

        public static long calcDeltaTime_ms(long local_timer = 0)
        {
            // A zero timer means measure from start; CurrentRunTime is already relative to
            // the start, so its value is the elapsed time.
            if (local_timer == 0)
                return toMillis(CurrentRunTime());

            // Example: a mark of 20,000,000 and a now of 35,000,000 ticks give 15,000,000 ticks,
            // which is 1500 ms; the division truncates.
            var now = CurrentRunTime();
            long ticks = now - local_timer;
            return ticks / (10000);    // 10k ticks = 1 ms
        }
        public static long calcDeltaTime_ms(ref long local_timer)
        {
            // The mark moves to the now read here, before the inner call reads the clock again for
            // the delta.
            var now = CurrentRunTime();
            long ticks = calcDeltaTime_ms(local_timer);
            local_timer = now;
            return ticks;
        }

        public static int calcDeltaTime_sec(ref long local_timer)
        {
            var tick_count = calcDeltaTime_ms(ref local_timer);
            // Truncates: 2999 ms gives 2 s.
            return (int)(tick_count / 1000);
        }

        public static bool isValid(long ticks)
        {
            // 0 and long.MaxValue serve as "no time set" values, so only other tick counts pass.
            if (ticks == 0) return false;
            if (ticks == long.MaxValue) return false;
            return true;
        }

        //=======================================================
        #region formated time
        public static long toMillis(long ticks)
        {
            // Integer division truncates toward zero: 19,999 ticks give 1 ms.
            return ticks / (10000);    // 10k ticks = 1 ms
        }

        public static long toMillis(TimeSpan ts)
        {
            // TotalMilliseconds is a double; the cast drops the fraction.
            return (long)ts.TotalMilliseconds; 
        }

        public static int toSeconds(long ticks)
        {
            long millis = toMillis(ticks);
            return (int)(millis / 1000);
        }

        public static string myFormatedTime_ticks(long ticks = 0)
        {
            // Zero yields a blank field of spaces rather than a zero reading, so unset deltas
            // print as empty columns.
            if (ticks == 0)
                return "              ";

            var tick_count = ticks;
            // Example: 12,345,678 ticks split into 1 s and 2,345,678 ticks, which give 234 ms and
            // 5678 leftover ticks, printed as "1.234_5678 sec".
            var seconds = tick_count / TimeSpan.TicksPerSecond;
            var remainder = tick_count % TimeSpan.TicksPerSecond;

            var milliseconds = remainder / TimeSpan.TicksPerMillisecond;
            // This value counts the ticks left below one millisecond, padded to four digits.
            var microseconds = remainder % TimeSpan.TicksPerMillisecond;

            string secs = seconds.ToString();
            string msec = milliseconds.ToString().PadLeft(3, '0');
            string microSecs = microseconds.ToString().PadLeft(4, '0');

            string time_buff = secs + "." + msec + "_" + microSecs;
            return string.Format("{0} sec", time_buff);
        }

        public static string myFormatedTime(long ticks = 0)
        {
            var tick_count = ticks;
            // Example: 12,345,678 ticks print as "1.234 sec"; ticks below a millisecond are
            // dropped, and zero prints "0.000 sec".
            var seconds = tick_count / TimeSpan.TicksPerSecond;
            var remainder = tick_count % TimeSpan.TicksPerSecond;

            var milliseconds = remainder / TimeSpan.TicksPerMillisecond;

            string seconds_str = (tick_count / TimeSpan.TicksPerSecond).ToString();
            string milliseconds_str = milliseconds.ToString().PadLeft(3, '0');

            string time_buff = seconds_str + "." + milliseconds_str;
            return string.Format("{0} sec", time_buff);
        }
        public static string myFormatedTime_ms(long ticks)
        {
            // Truncates to whole milliseconds: 12,345,678 ticks give "1234 ms".
            ticks = ticks / (TimeSpan.TicksPerMillisecond);
            return string.Format("{0} ms", ticks.ToString());
        }
        public static string myFormatedTime(string time_str, long millis)
        {
            // Joins a ready seconds string with zero-padded millis: ("5", 7) gives "5.007 sec".
            var time_buff = time_str + "." + millis.ToString().PadLeft(3, '0');
            return string.Format("{0} sec", time_buff);
        }

        public static string myFormatedTime_forFileName(DateTime time)
        {
            // file name can't have ':' in it
            var msg = time.ToString("yyyy-MM-dd__hh-mm-ss");
            return msg;
        }

        public static string myFormatedTime_short(DateTime time = default(DateTime))
        {
            // With no argument the default DateTime, DateTime.MinValue, is formatted.
            var msg = time.ToString("dd__hh-mm-ss");
            return msg;
        }

        public static string myFormatedTime_now
        {
            get
            {
                // The current UTC time converted to this machine's local zone, then written as
                // month, day and a 12-hour time.
                DateTime localDate = DateTime.UtcNow;
                localDate = localDate.ToLocalTime();
                return localDate.ToString("MM/dd__hh:mm.ss");
            }
        }
        #endregion
    }
}
