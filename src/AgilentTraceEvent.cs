namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Event codes that the trace-event source reports in IviEventInfo.m_eventCode.
    /// </summary>
    public enum AgilentTraceEvent
    {
        MethodUnknown   = 0,
        MethodEntry     = 1,
        MethodExit      = 2,
        MethodError     = 3,
        MethodComplete  = 4
    }
}
