/*
 * Serves the VISA, VISA COM and SICL layers from index-aligned tables: position i of the names,
 * IDs, help files, topic prefixes and topic suffixes all describe one layer. Construction sets the
 * resource manager that VisaSiclData records share and builds one ContextHelpInfo per layer. Both
 * unpack methods build a VisaSiclData and turn any exception into null.
 */
using System;
using System.Resources;
using System.Xml;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Unpacks the VISA, VISA COM and SICL layers' events into VisaSiclData records.
    /// </summary>
    public class VisaSiclDataUnpacker : IEventDataUnpacker
    {
        /// <summary>
        /// These tables, together with HelpTopicPrefixes and HelpTopicSuffixes, must keep the same
        /// length and order; for example, index 0 is "Agilent VISA" with ID 4 and "visa.chm".
        /// </summary>
        private static readonly string[] s_layers    = new string[] { "Agilent VISA", "VisaCom", "Agilent SICL Top", "Agilent SICL Detail" };
        private static readonly int[]    s_layerIDs  = new int[]    { 4, 3, 2, 1 };
        private static readonly string[] s_helpFiles = new string[] { "visa.chm", "visacom.chm", "sicl.chm", "sicl.chm" };

        private ContextHelpInfo[] m_helpInfos;

        public VisaSiclDataUnpacker()
        {
            // Each new unpacker replaces this static resource manager, which every VisaSiclData
            // record reads.
            VisaSiclData.StringResource = new ResourceManager(typeof(VisaSiclData));
            m_helpInfos = new ContextHelpInfo[s_layers.Length];
            // For example, i = 0 gives "Agilent VISA", "", ".htm" and "visa.chm".
            for (int i = 0; i < s_layers.Length; i++)
                m_helpInfos[i] = new ContextHelpInfo(s_layers[i], HelpTopicPrefixes[i], HelpTopicSuffixes[i], s_helpFiles[i]);
        }

        public string TypeName
        {
            // Builds a throwaway record on every call just to read its type name.
            get { return new VisaSiclData().TypeName; }
        }

        public bool HandleLayer(string layerName)
        {
            // Matching ignores case, so "agilent visa" is handled like "Agilent VISA"; a name not
            // in the table gives false.
            return Array.FindIndex(s_layers, delegate(string layer) { return string.Compare(layer, layerName, true) == 0; }) >= 0;
        }

        public bool HandleInputStreamType(string streamType)
        {
            // A saved stream is accepted when its type name equals the record type's name,
            // ignoring case.
            return string.Compare(streamType, TypeName, true) == 0;
        }

        public string[] SupportedLayers
        {
            get { return s_layers; }
        }

        public int[] SupportedLayerIDs
        {
            get { return s_layerIDs; }
        }

        public ContextHelpInfo[] DynamicHelpInfoArray
        {
            get { return m_helpInfos; }
        }

        public string[] HelpAvailableLayers
        {
            get { return s_layers; }
        }

        public string[] HelpTopicPrefixes
        {
            // Returns fresh arrays on each call, four entries to line up with s_layers.
            get { return new string[] { "", "", "", "" }; }
        }

        public string[] HelpTopicSuffixes
        {
            get { return new string[] { ".htm", ".htm", ".htm", ".htm" }; }
        }

        public string[] HelpFilePaths
        {
            get { return s_helpFiles; }
        }

        /// <summary>
        /// A record that cannot be read gives null, which the collection skips.
        /// </summary>
        public IEventData UnpackEventData(XmlElement method, XmlNodeList parms, string eventSource)
        {
            try
            {
                return new VisaSiclData(method, parms, eventSource);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public IEventData UnpackEventData(string description, Array eventData, IviEventInfo ieInfo, string layer)
        {
            try
            {
                return new VisaSiclData(description, eventData, ieInfo, layer);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
