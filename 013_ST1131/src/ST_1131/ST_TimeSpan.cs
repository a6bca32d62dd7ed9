/*
 * Holds a duration as one long count of microsecond ticks. The constructors turn day, hour,
 * minute, second and millisecond parts into that count, and the properties split it back with
 * division and modulo. Comparison, equality and hashing all use the raw count. ToString scales the
 * count into a .NET TimeSpan and uses its formatting.
 */
using System;

namespace ST_1131
{
    /// <summary>
    /// The 1131 representation of the .NET TimeSpan (which is not recognized in IEC standards).
    /// The 1131 supports a d (day) specifer.
    /// </summary>
    public struct ST_TimeSpan
    {
        /// <summary>
        /// One tick here is one microsecond, not the 100-nanosecond tick of .NET TimeSpan.
        /// </summary>
        public const long TicksPerMillisecond = 1000L;
        public const long TicksPerSecond = TicksPerMillisecond * 1000; // 1,000,000
        public const long TicksPerMinute = TicksPerSecond * 60;         // 60,000,000
        public const long TicksPerHour = TicksPerMinute * 60;          // 3,600,000,000
        public const long TicksPerDay = TicksPerHour * 24;            // 86,400,000,000

        long ticks;

        public ST_TimeSpan(int days, int hours, int minutes, int seconds, double milliseconds)
        {
            // Whole seconds are scaled by 1000*1000 to microseconds, and milliseconds by 1000,
            // dropping any fraction below a microsecond; days=1, milliseconds=1.5 gives
            // 86,400,000,000 + 1,500 ticks.
            ticks = (days * 3600L * 24 + hours * 3600L + minutes * 60L + seconds) * TicksPerMillisecond *
                TicksPerMillisecond + (long)(milliseconds * 1000L);
        }

        public ST_TimeSpan(int hours, int minutes, double seconds)
        {
            ticks = (hours * 3600L + minutes * 60L) * TicksPerMillisecond *
                TicksPerMillisecond;
            // Seconds may be fractional: 1.25 adds 1,250,000 ticks.
            ticks += (long)(seconds * 1000L * 1000L);
        }

        public long Ticks
        {
            get { return ticks; }
        }

        public int Days
        {
            // Days is not wrapped, while the smaller units are: 90,000,000,000 ticks gives Days 1
            // and Hours 1 (25 % 24).
            get { return (int)(ticks / TicksPerDay); }
        }

        public int Hours
        {
            get { return (int)((ticks / TicksPerHour) % 24); }
        }

        public int Milliseconds
        {
            // Dividing by 1000 gives whole milliseconds, and % 1000 keeps 0..999 because a second
            // also holds 1000 milliseconds. Negative tick counts yield negative parts, since C# %
            // keeps the sign.
            get { return (int)((ticks / TicksPerMillisecond) % TicksPerMillisecond); }
        }

        public int Minutes
        {
            get { return (int)((ticks / TicksPerMinute) % 60); }
        }

        public int Seconds
        {
            get { return (int)((ticks / TicksPerSecond) % 60); }
        }

        public static int Compare(ST_TimeSpan t1, ST_TimeSpan t2)
        {
            if (t1.ticks > t2.ticks)
                return 1;
            if (t1.ticks < t2.ticks)
                return -1;
            return 0;
        }

        public int CompareTo(Object value)
        {
            // A null argument sorts below every value, and any other non-ST_TimeSpan argument
            // throws.
            if (value == null)
                return 1;
            if (!(value is ST_TimeSpan))
                throw new ArgumentException();
            long i = ((ST_TimeSpan)value).ticks;
            if (ticks > i)
                return 1;
            if (ticks < i)
                return -1;
            return 0;
        }

        public override bool Equals(Object value)
        {
            return value is ST_TimeSpan && ticks == ((ST_TimeSpan)value).ticks;
        }

        public bool Equals(ST_TimeSpan obj)
        {
            return ticks == obj.ticks;
        }

        public static bool Equals(ST_TimeSpan t1, ST_TimeSpan t2)
        {
            return t1.ticks == t2.ticks;
        }

        public static bool operator ==(ST_TimeSpan t1, ST_TimeSpan t2)
        {
            return t1.ticks == t2.ticks;
        }

        public static bool operator !=(ST_TimeSpan t1, ST_TimeSpan t2)
        {
            return t1.ticks != t2.ticks;
        }

        public override int GetHashCode()
        {
            // Folds the high 32 bits into the low 32 bits so both halves affect the hash.
            return (int)ticks ^ (int)(ticks >> 32);
        }

        public override string ToString()
        {
            // Multiplying by 10 turns microsecond ticks into .NET 100-nanosecond ticks.
            long millis = (ticks * 10);
            TimeSpan t = new TimeSpan(millis);
            string s = t.ToString();
            return s;
        }
    } // struct ST_TimeSpan
} // namespace ST_1131
