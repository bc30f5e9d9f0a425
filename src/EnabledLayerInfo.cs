/*
 * Holds one set of trace-layer settings: layer names, layer IDs, per-layer flags, a global enable
 * switch and a changed flag. Array setters store a private copy of the array they receive, but
 * getters return the stored array itself, so a caller who edits a returned array edits this
 * object.
 */
using System;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
    public class EnabledLayerInfo
    {
        private string[]    m_enabledLayers;
        private int[]         m_enabledLayerIDs;
        private bool[]      m_enableFlags;
        private bool        m_globalEnable;
        private bool		m_layersChanged;

        public EnabledLayerInfo()
        {
            // The arrays start empty, so the getters return zero-length arrays rather than null
            // before anything is assigned.
            m_enabledLayers    = new string[] {};
            m_enabledLayerIDs  = new int[] {};
            m_enableFlags	   = new bool[] {};
            m_globalEnable     = false;
            m_layersChanged	   = false;
        }

        public string[] EnabledLayers
        {
            get { return m_enabledLayers; }
            set 
            {
                // A null value throws here before the stored array is replaced. Because the array
                // is copied, later changes to the caller's array are not seen.
                int nCount = value.Length;
                m_enabledLayers = new string[nCount];
                value.CopyTo(m_enabledLayers,0);
            }
        }

        public int[] EnabledLayerIDs
        {
            get { return m_enabledLayerIDs; }
            set 
            {
                int nCount = value.Length;
                m_enabledLayerIDs = new int[nCount];
                value.CopyTo(m_enabledLayerIDs,0);
            }
        }

        public bool[] EnabledFlags
        {
            get { return m_enableFlags; }
            set 
            {
                int nCount = value.Length;
                m_enableFlags = new bool[nCount];
                value.CopyTo(m_enableFlags,0);
            }
        }

        public bool GlobalTraceEnable
        {
            get { return m_globalEnable; }
            set { m_globalEnable = value; }
        }
        
        public bool TraceLayersChanged
        {
            get	{ return m_layersChanged; }
            set	{ m_layersChanged = value; }
        }
    }
}
