namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    /// <summary>
    /// A trace layer that an unpacker supports.
    /// </summary>
    public class LayerInfo
    {
        public string m_layerName;
        public int    m_layerID;
        public string m_description;

        public LayerInfo(string layerName, int layerID, string description)
        {
            m_layerName   = layerName;
            m_layerID     = layerID;
            m_description = description;
        }
    }
}
