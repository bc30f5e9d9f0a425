using System;
using System.IO;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	internal static class Program
	{
		/// <summary>
		/// Starts the monitor. The events file of the trace-event source is the first argument,
		/// or else the TRACE_EVENTS_FILE environment variable.
		/// </summary>
		[STAThread]
		internal static void Main(string[] args)
		{
			string eventsFile = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("TRACE_EVENTS_FILE");
			string settingsPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IOMonitor"), "IOMonitorSettings.xml");
			Application.EnableVisualStyles();
			Application.Run(new MainForm(settingsPath, eventsFile));
		}
	}
}
