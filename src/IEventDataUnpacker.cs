/*
 * Each unpacker claims layers by name and saved streams by type name, and lists its layers' help
 * settings. It builds records either from a saved XML element or from a live event's description
 * and data array.
 */
using System;
using System.Xml;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Turns the raw or saved data of the layers it handles into IEventData records.
    /// </summary>
    public interface IEventDataUnpacker
    {
        string TypeName { get; }
        bool HandleLayer( string layerName );
        bool HandleInputStreamType( string streamType );
        string[] SupportedLayers { get; }
        int[] SupportedLayerIDs { get; }
        ContextHelpInfo[] DynamicHelpInfoArray { get; }
        string[] HelpAvailableLayers { get; }
        string[] HelpTopicPrefixes { get; }
        string[] HelpTopicSuffixes { get; }
        string[] HelpFilePaths { get; }
        IEventData UnpackEventData( XmlElement method, XmlNodeList parms, string eventSource );
        IEventData UnpackEventData( string description, Array eventData, IviEventInfo ieInfo, string layer );
    }
}
