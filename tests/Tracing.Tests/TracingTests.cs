/*
 * Drives a MainForm with no live event source. Events from the sample events file or an inline
 * document are fed straight to AddTraceEvent, and the monitor's list views are then read by
 * control name. The tests cover merging, time order, trimming to MaxDisplayItems, the details and
 * buffer panes, save and reopen, the shared-memory trace switch, settings that outlast a close,
 * and help lookup. Each test instance uses its own temporary directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Agilent.TMFramework.InstrumentIO.Tracing.Tests
{
	public class TracingTests : IDisposable
	{
		/// <summary>
		/// Path of the shared trace memory as a file; the tests read its bytes to check the trace
		/// switch.
		/// </summary>
		const string SharedName = "/dev/shm/Agilent_Shared_Trace_Memory_{924EF5BF-0D81-4b68-8814-362239404D5C}";
		string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		MainForm form;

		/// <summary>
		/// A null events file keeps OnLoad from starting a source; Show creates the window and runs
		/// OnLoad.
		/// </summary>
		MainForm Start()
		{
			form = new MainForm(Path.Combine(dir, "settings.xml"), null);
			form.Show();
			return form;
		}

		/// <summary>
		/// Closing runs OnFormClosed, which saves the settings and switches tracing off again.
		/// </summary>
		public void Dispose()
		{
			if (form != null && !form.IsDisposed)
				form.Close();
		}

		/// <summary>The events of the sample events file, fed as the trace-event source does.</summary>
		static void Feed(MainForm f, params int[] which)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/sample-events.xml"));
			Feed(f, doc, which);
		}

		static void Feed(MainForm f, XmlDocument doc, params int[] which)
		{
			XmlNodeList events = doc.DocumentElement.SelectNodes("Event");
			foreach (int i in which)
			{
				// Events are picked by position in the order given, so an exit can be fed before
				// its enter, or without it.
				XmlElement evt = (XmlElement)events[i];
				IviEventInfo info = new IviEventInfo();
				info.m_roleName = evt.GetAttribute("RoleName");
				info.m_eventCode = int.Parse(evt.GetAttribute("EventCode"));
				List<string> parms = new List<string>();
				foreach (XmlElement p in evt.SelectNodes("Parameter"))
					parms.Add(p.OuterXml);
				// Only Parameter children go in as parameters, with the first child as the
				// description.
				f.AddTraceEvent(evt.FirstChild.OuterXml, parms.ToArray(), info);
			}
		}

		static readonly int[] All = { 0, 1, 2, 3, 4, 5, 6, 7 };

		static T Find<T>(MainForm f, string name) where T : Control
		{
			// Searches the monitor's controls at any depth and takes the first match; a missing
			// name throws.
			return (T)f.monitor.Controls.Find(name, true)[0];
		}

		static List<string> Rows(MainForm f)
		{
			List<string> rows = new List<string>();
			foreach (ListViewItem item in Find<ListView>(f, "lvMessages").Items)
			{
				string row = "";
				foreach (ListViewItem.ListViewSubItem sub in item.SubItems)
					row += sub.Text + "|";
				// Each row is its subitem texts joined by '|', followed by its image index, so row
				// comparisons include the icon.
				rows.Add(row + item.ImageIndex);
			}
			return rows;
		}

		[Fact]
		public void LiveEventsShowMergedRowsInTimeOrder()
		{
			Feed(Start(), All);
			List<string> rows = Rows(form);
			// Eight events give four rows, because exit events merge into rows that are already
			// shown.
			Assert.Equal(4, rows.Count);
			Assert.Contains("viOpenDefaultRM", rows[0]);
			Assert.Contains("|1.830|", rows[1]);
			Assert.Contains("|viRead|", rows[2]);
			Assert.Contains("|4.120|", rows[2]);
			Assert.EndsWith("|3", rows[2]);
			Assert.Contains("|viClose|", rows[3]);
			Assert.EndsWith("|2", rows[3]);
		}

		[Fact]
		public void SelectedCallShowsTitleParametersAndBuffer()
		{
			Feed(Start(), All);
			ListViewItem row = Find<ListView>(form, "lvMessages").Items[2];
			// Focusing and selecting the row raises the selection event, and MainForm's handlers
			// then fill the title, parameters and buffers.
			row.Focused = true;
			row.Selected = true;
			Assert.Contains("viRead", Find<GroupBox>(form, "grpFunctionDetail").Text);
			Assert.Equal(5, Find<ListView>(form, "lvParameters").Items.Count);
			ListView outBuffer = Find<ListView>(form, "lvOutBuffer");
			Assert.NotEmpty(outBuffer.Items);
			Assert.StartsWith("41 43 4D 45", outBuffer.Items[0].SubItems[1].Text.Trim().ToUpper());
			Assert.Equal("ACME,DMM", outBuffer.Items[0].SubItems[2].Text);
		}

		[Fact]
		public void ParameterClickAfterTrimShowsItsOwnMessage()
		{
			IOMonitorSettings settings = new IOMonitorSettings();
			settings.MaxDisplayItems = 2;
			settings.Save(Path.Combine(dir, "settings.xml"));
			// With room for two rows, feeding 3 and 5 after the selection trims the list. Clicking
			// a parameter must still find the selected call's own record through its id.
			Feed(Start(), 0, 1, 2, 4);
			ListViewItem row = Find<ListView>(form, "lvMessages").Items[1];
			row.Focused = true;
			row.Selected = true;
			Feed(form, 3, 5);
			ListView parameters = Find<ListView>(form, "lvParameters");
			// Clearing the selection first makes setting it again raise a change.
			parameters.Items[1].Selected = false;
			parameters.Items[1].Focused = true;
			parameters.Items[1].Selected = true;
			ListView inBuffer = Find<ListView>(form, "lvInBuffer");
			Assert.NotEmpty(inBuffer.Items);
			Assert.StartsWith("2A 49 44 4E", inBuffer.Items[0].SubItems[1].Text.Trim().ToUpper());
		}

		/// <summary>
		/// One viQuery call whose enter and exit events share a timestamp, with buf and count
		/// passed in both directions and changed on the way out.
		/// </summary>
		const string InOutCall = @"<Events>
  <Event RoleName=""IOApp|Agilent VISA"" EventCode=""1"">
    <Method_Enter MethodName=""viQuery"" Timestamp=""134425800000060000"" AppName=""IOApp.exe"" ProcessID=""1200"" ThreadID=""7"" Address=""GPIB0::22::INSTR"" ParamCount=""3"" />
    <Parameter Name=""buf"" InParam=""true"" OutParam=""true"" RetVal=""false"" ParamType=""Array_ViByte""><Element BinHexValue=""2a4944"" /></Parameter>
    <Parameter Name=""count"" InParam=""true"" OutParam=""true"" RetVal=""false"" ParamType=""ViUInt32""><Element Value=""3"" /></Parameter>
    <Parameter Name=""return"" InParam=""false"" OutParam=""true"" RetVal=""true"" ParamType=""ViStatus"" />
  </Event>
  <Event RoleName=""IOApp|Agilent VISA"" EventCode=""2"">
    <Method_Exit MethodName=""viQuery"" Timestamp=""134425800000060000"" AppName=""IOApp.exe"" ProcessID=""1200"" ThreadID=""7"" Address=""GPIB0::22::INSTR"" ParamCount=""3"" ElapsedNS=""1000000"" />
    <Parameter Name=""buf"" InParam=""true"" OutParam=""true"" RetVal=""false"" ParamType=""Array_ViByte""><Element BinHexValue=""41434d45"" /></Parameter>
    <Parameter Name=""count"" InParam=""true"" OutParam=""true"" RetVal=""false"" ParamType=""ViUInt32""><Element Value=""4"" /></Parameter>
    <Parameter Name=""return"" InParam=""false"" OutParam=""true"" RetVal=""true"" ParamType=""ViStatus""><Element Value=""0"" /></Parameter>
  </Event>
</Events>";

		static void AssertInAndOutShown(MainForm f)
		{
			ListViewItem row = Find<ListView>(f, "lvMessages").Items[0];
			row.Focused = true;
			row.Selected = true;
			// The count column shows the enter and exit values together, 3 and 4 as "3/4".
			Assert.Equal("3/4", Find<ListView>(f, "lvParameters").Items[1].SubItems[3].Text);
			Assert.StartsWith("2A 49 44", Find<ListView>(f, "lvInBuffer").Items[0].SubItems[1].Text.Trim().ToUpper());
			Assert.StartsWith("41 43 4D 45", Find<ListView>(f, "lvOutBuffer").Items[0].SubItems[1].Text.Trim().ToUpper());
		}

		[Fact]
		public void InOutParameterKeepsBothValuesThroughSaveAndOpen()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(InOutCall);
			Feed(Start(), doc, 0, 1);
			AssertInAndOutShown(form);
			Directory.CreateDirectory(dir);
			string path = Path.Combine(dir, "trace.xml");
			form.SaveTrace(path);
			form.ClearTrace();
			form.OpenTrace(path);
			AssertInAndOutShown(form);
		}

		[Fact]
		public void SavedTraceOpensToSameRowsAndClearEmpties()
		{
			Feed(Start(), All);
			List<string> before = Rows(form);
			Directory.CreateDirectory(dir);
			string path = Path.Combine(dir, "trace.xml");
			form.SaveTrace(path);
			form.ClearTrace();
			Assert.Empty(Rows(form));
			Assert.Equal(0, form.traceEvents.Count);
			Assert.Equal(0, form.lookUpTable.Count);
			form.OpenTrace(path);
			Assert.Equal(before, Rows(form));
		}

		[Fact]
		public void TraceSwitchAndSettingsLastPastExit()
		{
			Start();
			byte[] mem = File.ReadAllBytes(SharedName);
			Assert.Equal(20020226, BitConverter.ToInt32(mem, 0));
			// GloballyEnableTrace(true, true) sets bytes 4 and 5 to 1.
			Assert.Equal(1, mem[4]);
			Assert.Equal(1, mem[5]);
			// A changed column width must be written back and saved on close, then applied again
			// by the next form.
			Find<ListView>(form, "lvMessages").Columns[4].Width = 333;
			int height = form.monitor.MessageListViewHeight;
			DropSharedMem();
			// A second SharedMem is dropped and finalized before the close; the switch bytes must
			// still read 0 once the form has closed.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			form.Close();
			mem = File.ReadAllBytes(SharedName);
			Assert.Equal(0, mem[4]);
			Assert.Equal(0, mem[5]);
			Assert.Equal(height, IOMonitorSettings.Load(Path.Combine(dir, "settings.xml")).MessageListViewHeight);
			Start();
			Assert.Equal(333, Find<ListView>(form, "lvMessages").Columns[4].Width);
		}

		/// <summary>
		/// NoInlining keeps the temporary SharedMem in its own frame, so nothing in the calling
		/// test keeps it reachable when GC.Collect runs.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static void DropSharedMem()
		{
			new SharedMem();
		}

		[Fact]
		public void SourceControlReleasesOnlyAHeldMutex()
		{
			// A fresh name keeps this object apart from those a form creates; the test passes when
			// Release after EnableEvent(false) does not throw.
			SourceControlObject sourceControl = new SourceControlObject("Agilent VISA", Guid.NewGuid().ToString());
			sourceControl.EnableEvent(false);
			sourceControl.Release();
		}

		[Fact]
		public void ListIsTrimmedToMaxDisplayItems()
		{
			IOMonitorSettings settings = new IOMonitorSettings();
			settings.MaxDisplayItems = 2;
			settings.Save(Path.Combine(dir, "settings.xml"));
			Feed(Start(), All);
			List<string> rows = Rows(form);
			Assert.Equal(2, rows.Count);
			// The last rows fed are the ones kept, so viClose is last.
			Assert.Contains("|viClose|", rows[1]);
		}

		[Fact]
		public void EnterEventsAreKeptInTimeOrder()
		{
			// Enter events fed out of order end up sorted by time, both in the collection and in
			// the list.
			Feed(Start(), 3, 2, 0);
			Assert.Contains("viWrite", form.traceEvents.Item(1).ApiName);
			Assert.Contains("viRead", form.traceEvents.Item(2).ApiName);
			Assert.Contains("|viWrite|", Rows(form)[1]);
		}

		[Fact]
		public void ExitWithoutEnterIsDropped()
		{
			// Exit events with no earlier enter add neither a record nor a row.
			Feed(Start(), 1, 5);
			Assert.Empty(Rows(form));
			Assert.Equal(0, form.traceEvents.Count);
		}

		[Fact]
		public void XmlWithoutTraceSourceIsIgnored()
		{
			TraceEventCollection events = new TraceEventCollection();
			int pos = -1;
			// Without a TraceSource attribute the element gives null and leaves pos at -1; with
			// one, it is added at position 0.
			Assert.Null(events.AddXmlData("<Method_Enter MethodName=\"viClear\" Timestamp=\"10:00:00.0000001\" />", ref pos));
			Assert.Equal(-1, pos);
			Assert.NotNull(events.AddXmlData("<Method_Enter TraceSource=\"Agilent VISA\" MethodName=\"viClear\" Timestamp=\"10:00:00.0000001\" />", ref pos));
			Assert.Equal(0, pos);
		}

		[Fact]
		public void HelpIsFoundOnlyForKnownLayers()
		{
			TraceEventCollection events = new TraceEventCollection();
			string prefix = "p", suffix = "s", file = "f";
			// For a layer without help, the result is false and file keeps its earlier value.
			Assert.False(events.HelpAvailableFor("Other", ref prefix, ref suffix, ref file));
			Assert.Equal("f", file);
			Assert.True(events.HelpAvailableFor("Agilent VISA", ref prefix, ref suffix, ref file));
			Assert.Equal("visa.chm", file);
			Assert.Equal(4, events.SupportedLayerInfos.Length);
		}
	}
}
