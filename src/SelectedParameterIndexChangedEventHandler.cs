/*
 * Callback signature for handlers that receive a sender and the arguments for a changed parameter
 * selection.
 */
namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	public delegate void SelectedParameterIndexChangedEventHandler(object source, SelectedParameterIndexChangedEventArgs args);
}
