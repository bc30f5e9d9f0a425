// Stand-in for the trace-event server that the instrument I/O libraries report their calls to.
// This machine has no such server: this class reads a user-made events file and hands each event
// to the callback, on its own thread, as the server's callback would. It carries only the file's
// events. The file format is described in README.md; stubs/sample-events.xml is an example.
using System;
using System.Collections;
using System.Threading;
using System.Xml;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	public delegate void TraceEventCallback(string description, Array eventData, IviEventInfo ieInfo);

	public class TraceEventSource
	{
		private string m_path;
		private TraceEventCallback m_callback;
		private Thread m_thread;
		private volatile bool m_stopped;

		public TraceEventSource(string path, TraceEventCallback callback)
		{
			m_path = path;
			m_callback = callback;
		}

		public void Start()
		{
			m_thread = new Thread(new ThreadStart(Run));
			m_thread.IsBackground = true;
			m_thread.Start();
		}

		public void Stop()
		{
			m_stopped = true;
		}

		/// <summary>
		/// Each Event element gives one event: its RoleName and EventCode attributes, its first
		/// child element as the description and the following child elements as the parameters.
		/// An optional Delay attribute waits that many milliseconds before the event is sent.
		/// </summary>
		private void Run()
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(m_path);
			foreach (XmlElement evt in doc.DocumentElement.SelectNodes("Event"))
			{
				if (evt.HasAttribute("Delay"))
					Thread.Sleep(int.Parse(evt.GetAttribute("Delay")));
				if (m_stopped)
					return;
				IviEventInfo ieInfo = new IviEventInfo();
				ieInfo.m_roleName = evt.GetAttribute("RoleName");
				ieInfo.m_eventCode = int.Parse(evt.GetAttribute("EventCode"));
				string description = null;
				ArrayList parameters = new ArrayList();
				foreach (XmlNode node in evt.ChildNodes)
				{
					if (!(node is XmlElement))
						continue;
					if (description == null)
						description = node.OuterXml;
					else
						parameters.Add(node.OuterXml);
				}
				m_callback(description, parameters.ToArray(typeof(string)), ieInfo);
			}
		}
	}
}
