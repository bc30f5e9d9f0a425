namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// The kind of a traced record, independent of the layer that reported it.
    /// </summary>
    public enum TraceEventType
    {
        EnterEvent,
        ExitEvent,
        ErrorEvent,
        CompleteEvent,
        OtherEvent
    }
}
