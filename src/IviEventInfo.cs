namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// What the trace-event source tells of an event besides its data: the role that sent it,
    /// as "source|layer", and its AgilentTraceEvent code.
    /// </summary>
    public struct IviEventInfo
    {
        public string m_roleName;
        public int    m_eventCode;
    }
}
