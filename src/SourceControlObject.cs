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
			m_sourceControl		= new Mutex(false,globalEventName,out m_ownIt);
		}

		public void EnableEvent(bool enable)
		{
			m_sourceEnabled	= enable;
			if (enable) 
			{
				m_sourceControl.WaitOne(0,false);
			}	
			else 
			{
				m_sourceControl.ReleaseMutex();
			}	
		}

		public void EnableLayer(bool enable, string layerName) 
		{ 
			if (string.Compare(m_layerName,layerName,true)==0)
				EnableEvent(enable);  
		}

		public void Release() 
		{
			m_sourceControl.ReleaseMutex();
		}

		public void ReleaseLayer(string layerName)
		{
			if (string.Compare(m_layerName,layerName,true)==0)
				m_sourceControl.ReleaseMutex();	
		}
	}

}
