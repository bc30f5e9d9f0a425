using System;
using System.Globalization;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// The time of a live trace event as the trace-event source gives it: a count of 100 ns
    /// intervals since 1601-01-01 UTC, written in decimal. The exit event of a call carries the
    /// time of its enter event.
    /// </summary>
    public class TimeStamp
    {
        private long m_fileTime;

        public TimeStamp(string timeStamp)
        {
            m_fileTime = Int64.Parse(timeStamp.Trim(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Local time of day, fields split by ':' and '.', down to 100 ns.
        /// </summary>
        public string ShowTimeString
        {
            get { return DateTime.FromFileTime(m_fileTime).ToString("HH:mm:ss.fffffff", CultureInfo.InvariantCulture); }
        }

        public int CompareTime(TimeStamp other)
        {
            return m_fileTime.CompareTo(other.m_fileTime);
        }

        public bool SameTime(TimeStamp other)
        {
            return other != null && m_fileTime == other.m_fileTime;
        }

        public int ComputeHashNumber()
        {
            return m_fileTime.GetHashCode();
        }
    }
}
