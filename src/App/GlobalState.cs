/*
 * Keeps game-wide state in public static fields that any code can read or write: scores, flags,
 * counters, selections, timers and lists, with no locking here. Fields take their initialiser
 * values when the type is first used, and fields without one start at null, zero or false.
 * MyFormatTime reads none of these fields and only turns a seconds count into a clock string.
 */
using UnityEngine;
using System.Collections.Generic;

namespace App
{
    [AssemblyInfo(@"ProductChannel")]
    public sealed class GlobalState
    {
        public static int Score = 0;
        public static int SlotCount;
        public static bool IsPaused = false;
        public static bool IsMuted = false;
        public static Profile PrimaryProfile;
        public static bool IsLocked = false;
        public static Deck ActiveDeck;
        public static Map CurrentMap;
        public static Unit SelectedUnit;
        public static int Round;
        public static bool IsReady = false;
        public static int Attempts = 0;
        public static Timer FirstTimer;
        public static Timer SecondTimer;
        public static Timer ThirdTimer;
        public static Timer FourthTimer;
        public static SessionToken SessionId;
        public static int Level;
        public static string Title;
        /// <summary>
        /// Starts as an empty string rather than null, like the other initialised string fields, so
        /// length and comparison calls work before assignment.
        /// </summary>
        public static string Token = string.Empty;
        /// <summary>
        /// Each of these index fields starts at -1, a value no zero-based position takes, so
        /// checking for -1 tells an unset slot apart from index 0.
        /// </summary>
        public static int FirstIndex = -1;
        public static int SecondIndex = -1;
        public static int ThirdIndex = -1;
        public static int FourthIndex = -1;
        public static int FifthIndex = -1;
        public static int SixthIndex = -1;
        public static int SeventhIndex = -1;
        public static int EighthIndex = -1;
        public static int NinthIndex = -1;
        public static int TenthIndex = -1;
        public static int EleventhIndex = -1;
        public static int TwelfthIndex = -1;
        public static int ThirteenthIndex = -1;
        public static int FourteenthIndex = -1;
        public static int FifteenthIndex = -1;
        public static int SixteenthIndex = -1;
        public static int SeventeenthIndex = -1;
        public static int EighteenthIndex = -1;
        public static int NineteenthIndex = -1;
        public static int TwentiethIndex = -1;
        public static int TwentyFirstIndex = -1;
        public static Language UiLanguage = Language.Vietnamese;
        public static int ItemsPerPage = 50;
        public static SettingsStore Settings = new SettingsStore();
        public static bool IsEnabled = true;
        public static int PendingIndex = -1;
        public static int Hits = 0;
        public static int Misses = 0;
        public static int Retries = 0;
        public static int Failures = 0;
        public static int Multiplier = 1;
        /// <summary>
        /// Multiplier and Divisor start at 1, not 0, so scaling by them before assignment leaves a
        /// value unchanged and dividing by Divisor does not throw.
        /// </summary>
        public static int Divisor = 1;
        public static int Offset = 0;
        public static string Host = string.Empty;
        public static string Path = string.Empty;
        public static int Anchor = -1;
        public static int Cursor = -1;
        public static int Flags = 0;
        public static List<Listener> Listeners = new List<Listener>();
        public static List<int> Ids = new List<int>();
        public static bool initSGNSDK = false;
        public static int Generation = 0;
        public static bool IsDirty = false;
        public static bool IsVisible = true;
        public static string DefaultMode = "Editor";
        /// <summary>
        /// Unlike the lists above, these arrays and Entries have no initialiser and stay null until
        /// assigned, so indexing them first throws.
        /// </summary>
        public static string[] Names;
        public static string[] Labels;
        public static List<Entry> Entries;
        public static Slot[] Slots;
        public static string Prefix = string.Empty;
        public static string Suffix = string.Empty;
        public static string Culture = string.Empty;
        public static string Region = string.Empty;
        public static bool IsOnline = false;
        public static int Scale = 1;
        public static bool IsFrozen = false;
        public static List<Observer> Observers = new List<Observer>();
        public static bool IsActive = true;

        /// <summary>
        /// Whole seconds as minutes:seconds, each zero-padded to two digits, e.g. 75 gives "01:15";
        /// withHours adds the hours in front, and the minutes then stay under 60.
        /// </summary>
        public static string MyFormatTime(float seconds, bool withHours)
        {
            // The cast truncates toward zero, so 59.9 seconds counts as 59 and a fraction never
            // rounds up.
            int total = (int)seconds;
            if (withHours)
            {
                // For example, 3725 gives hours 3725/3600 = 1, minutes 62 % 60 = 2 and seconds 5,
                // which prints "01:02:05". Past 99 hours the hour field grows beyond two digits.
                return string.Format("{0:00}:{1:00}:{2:00}", total / 3600, total / 60 % 60, total % 60);
            }
            // Without hours the minutes are not wrapped, so 3725 gives 62 minutes and prints
            // "62:05".
            return string.Format("{0:00}:{1:00}", total / 60, total % 60);
        }
    }
}
