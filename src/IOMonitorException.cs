using System;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Raised when the monitor cannot set up what tracing needs.
    /// </summary>
    public class IOMonitorException : ApplicationException
    {
        public IOMonitorException(string message) : base(message)
        {
        }
    }
}
