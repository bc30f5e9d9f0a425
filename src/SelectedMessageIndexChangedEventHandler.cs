/*
 * Callback signature for handlers that receive a sender and the arguments for a changed message
 * selection.
 */
namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	public delegate void SelectedMessageIndexChangedEventHandler(object source, SelectedMessageIndexChangedEventArgs args);
}
