/*
 * Ties one trace layer to a named Mutex. Enabling the layer tries to take that Mutex without
 * waiting, and disabling it releases the Mutex if this object holds it.
 */
using System.Threading;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// Summary description for SourceControlObject.
	/// </summary>
	public class SourceControlObject
	{
		private string m_layerName;
		private string m_globalEventName;
		private Mutex  m_sourceControl;
		private bool   m_sourceEnabled;
		private bool   m_ownIt;

		public SourceControlObject(string layerName, string globalEventName) 
		{
			m_layerName			= layerName;
			m_globalEventName	= globalEventName;
			m_sourceControl		= new Mutex(false,globalEventName);
		}

		public void EnableEvent(bool enable)
		{
			m_sourceEnabled	= enable;
			if (enable) 
			{
				// WaitOne(0) returns at once, so the layer is enabled only when no other holder
				// owns the named Mutex. The calling thread owns it, so Release must come from that
				// thread.
				m_sourceEnabled = m_ownIt = m_sourceControl.WaitOne(0,false);
			}	
			else 
			{
				Release();
			}	
		}

		public void EnableLayer(bool enable, string layerName) 
		{ 
			if (string.Compare(m_layerName,layerName,true)==0)
				EnableEvent(enable);  
		}

		public void Release() 
		{
			if (m_ownIt)
				m_sourceControl.ReleaseMutex();
			m_ownIt = false;
		}

		public void ReleaseLayer(string layerName)
		{
			if (string.Compare(m_layerName,layerName,true)==0)
				Release();	
		}
	}

}
