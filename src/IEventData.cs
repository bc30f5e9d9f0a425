/*
 * Describes one traced call as the viewer handles it. The main list shows ListViewItem, a later
 * exit event is joined to its enter record through Merge, and DumpToXml writes the record into a
 * saved trace. Parameters are reached by position, and that position means the same parameter in
 * GetParamEntries, GetParamBufferCountMap and GetParamValueList.
 */
using System;
using System.Xml;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// One traced call of an instrument I/O layer, as the viewer lists, merges and saves it.
    /// </summary>
    public interface IEventData
    {
        string TypeName { get; }
        string LayerName { get; }
        Int32 ReturnStatus { get; set; }
        TimeStamp EventTimeStamp { get; }
        string SupportedLayer { get; }
        int SupportedLayerID { get; }
        bool DumpToXml( XmlTextWriter writer );
        bool DumpToXml( XmlTextWriter writer, bool undoMerge );
        bool SupportsOneOfLayers( string[] layerNames );
        string[] ListViewItem { get; }
        TraceEventType TraceEventType { get; }
        bool IsEntryEvent { get; }
        bool IsExitEvent { get; }
        bool IsMergedData { get; set; }
        Int32 ErrorValue { get; }
        int WarningLevel { get; }
        bool IsEmpty { get; }
        string HelpPrefix { get; }
        bool SupportHelpFor( string layerName );
        bool SupportHelp { get; }
        string ApiName { get; }
        string GetApiDetailTitleString();
        /// <summary>
        /// MainForm reads each entry's first string as the parameter name and treats hasmoredata as
        /// parallel to the entries, one flag per parameter that has buffer data.
        /// </summary>
        string[][] GetParamEntries( ref bool[] hasmoredata );
        string GetParamValueText( int paramPos );
        /// <summary>
        /// MainForm reads bit 1 as an enter-side buffer and bit 2 as an exit-side one, so 3 means
        /// both.
        /// </summary>
        int GetParamBufferCountMap( int paramPos );
        string[][] GetParamValueList( int paramPos, ref string[] columnHeaderText );
        string[][] GetParamValueList( int paramPos, ref string[] columnHeaderText, int whichBuffer );
        bool FieldMatch( int fieldIndex, string searchString );
        string[] GetPrintData();
        bool IsEnterEventFor( IEventData ed );
        int CompareEventTime( IEventData ed );
        bool Merge( IEventData ed );
    }
}
