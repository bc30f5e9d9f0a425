/*
 * Holds, for one trace layer, the help file path and the prefix and suffix of its help topics;
 * VisaSiclDataUnpacker builds one per layer, for example "visa.chm" with "" and ".htm".
 */
namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// Where the help of a layer's calls is found.
    /// </summary>
    public class ContextHelpInfo
    {
        public string m_helpAvailableLayer;
        public string m_helpTopicPrefix;
        public string m_helpTopicSuffix;
        public string m_helpFilePath;

        public ContextHelpInfo(string layer, string topicPrefix, string topicSuffix, string filePath)
        {
            m_helpAvailableLayer = layer;
            m_helpTopicPrefix    = topicPrefix;
            m_helpTopicSuffix    = topicSuffix;
            m_helpFilePath       = filePath;
        }
    }
}
