/*
 * Builds the window, loads the settings and switches tracing on, both globally in shared memory
 * and for each layer. It then turns each trace event into a record and a list row. Live events
 * arrive on a background thread and are handed to the UI thread. An exit or error event is merged
 * into its enter record and that row is refreshed, while any other event adds a record and a row.
 * Closing saves the settings and switches tracing off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// The main window: hosts the IOMonitorControl and joins it to the trace records, the trace
	/// switch in shared memory, the per-layer source controls and the settings file.
	/// </summary>
	internal class MainForm : Form
	{
		internal IOMonitorControl monitor;
		internal TraceEventCollection traceEvents;
		/// <summary>
		/// Maps each list item that was added to its record; FindRecord searches it through the id
		/// column.
		/// </summary>
		internal LookUpTable lookUpTable;
		private IOMonitorSettings settings;
		private string settingsPath;
		private string eventsFile;
		private SharedMem sharedMem;
		private List<SourceControlObject> sourceControls = new List<SourceControlObject>();
		/// <summary>
		/// Stays null when no events file is given; records then come only from AddTraceEvent calls
		/// or an opened trace.
		/// </summary>
		private TraceEventSource eventSource;

		internal MainForm(string settingsPath, string eventsFile)
		{
			this.settingsPath = settingsPath;
			this.eventsFile = eventsFile;
			this.Text = "I/O Monitor";
			this.Size = new System.Drawing.Size(900, 650);

			this.monitor = new IOMonitorControl();
			this.monitor.Dock = DockStyle.Fill;
			this.monitor.SelectedMessageIndexChanged += new SelectedMessageIndexChangedEventHandler(this.monitor_SelectedMessageIndexChanged);
			this.monitor.SelectedParameterIndexChanged += new SelectedParameterIndexChangedEventHandler(this.monitor_SelectedParameterIndexChanged);
			this.Controls.Add(this.monitor);

			MenuStrip menu = new MenuStrip();
			ToolStripMenuItem file = new ToolStripMenuItem("&File");
			file.DropDownItems.Add("&Open...", null, new EventHandler(this.menuOpen_Click));
			file.DropDownItems.Add("&Save...", null, new EventHandler(this.menuSave_Click));
			file.DropDownItems.Add("&Clear", null, new EventHandler(this.menuClear_Click));
			file.DropDownItems.Add("E&xit", null, new EventHandler(this.menuExit_Click));
			menu.Items.Add(file);
			this.Controls.Add(menu);
			this.MainMenuStrip = menu;

			// A missing settings file gives the defaults; this same object is filled by
			// WriteBackActualSettings and written on close.
			this.settings = IOMonitorSettings.Load(settingsPath);
			this.monitor.SetIOSettings(this.settings);
			this.monitor.ApplySettings();
			if (this.settings.OptimizeSpeed)
				this.monitor.OptimizeSpeed = true;

			this.traceEvents = new TraceEventCollection();
			this.lookUpTable = new LookUpTable();

			this.sharedMem = new SharedMem();
			// Switched off again in OnFormClosed; each layer's SourceControlObject enables its
			// events here and is released on close.
			this.sharedMem.GloballyEnableTrace(true, true);
			foreach (LayerInfo layer in this.traceEvents.SupportedLayerInfos)
			{
				SourceControlObject sourceControl = new SourceControlObject(layer.m_layerName, layer.m_layerName + "_SourceControl");
				sourceControl.EnableEvent(true);
				this.sourceControls.Add(sourceControl);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!string.IsNullOrEmpty(this.eventsFile))
			{
				this.eventSource = new TraceEventSource(this.eventsFile, new TraceEventCallback(this.eventSource_Event));
				this.eventSource.Start();
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (this.eventSource != null)
				this.eventSource.Stop();
			// The control's current sizes go into the settings before they are saved, so changed
			// widths and heights carry over to the next start.
			this.monitor.WriteBackActualSettings();
			this.settings.Save(this.settingsPath);
			this.sharedMem.GloballyDisableTrace();
			foreach (SourceControlObject sourceControl in this.sourceControls)
				sourceControl.Release();
			base.OnFormClosed(e);
		}

		/// <summary>
		/// Called on the trace-event source's thread; the event is handled on the UI thread.
		/// </summary>
		private void eventSource_Event(string description, Array eventData, IviEventInfo ieInfo)
		{
			// BeginInvoke queues the call for the UI thread without waiting, because the list
			// controls may only be touched there.
			this.BeginInvoke(new TraceEventCallback(this.AddTraceEvent), new object[] { description, eventData, ieInfo });
		}

		internal void AddTraceEvent(string description, Array eventData, IviEventInfo ieInfo)
		{
			int itemPos = -1;
			AgilentTraceEvent eventCode = (AgilentTraceEvent)ieInfo.m_eventCode;
			// AddMerge joins an exit or error event to its enter record and returns the result; it
			// returns null when no enter record exists, and then nothing is shown.
			if (eventCode == AgilentTraceEvent.MethodExit || eventCode == AgilentTraceEvent.MethodError)
			{
				IEventData ied = this.traceEvents.AddMerge(description, eventData, ieInfo, ref itemPos);
				if (ied != null)
					this.UpdateRow(ied);
			}
			else
			{
				// Add keeps records in time order and reports the new record's position, or a
				// negative one when nothing was added.
				this.traceEvents.Add(description, eventData, ieInfo, ref itemPos);
				if (itemPos >= 0)
					this.AddRow(this.traceEvents.Item(itemPos));
			}
		}

		private static bool IsError(IEventData ied)
		{
			return ied.ReturnStatus < 0 || ied.ErrorValue < 0;
		}

		private static MainListViewItem CreateRow(IEventData ied)
		{
			string[] row = ied.ListViewItem;
			// The row gets one extra slot, index 8, holding the digits of its first column. For
			// example, "12:34:56.0000001" gives "1234560000001". FindRecord matches this id
			// against the selected message.
			string[] items = new string[row.Length + 1];
			row.CopyTo(items, 0);
			StringBuilder id = new StringBuilder();
			foreach (char c in row[0])
			{
				if (Char.IsDigit(c))
					id.Append(c);
			}
			items[8] = id.ToString();
			return new MainListViewItem(items, 0);
		}

		private void AddRow(IEventData ied)
		{
			MainListViewItem lvItem = CreateRow(ied);
			this.lookUpTable.AddItem(lvItem, ied);
			this.monitor.InsertIntoListView(lvItem, IsError(ied), ied.IsMergedData);
			// Once the row is in, the list is cut back to at most the settings' MaxDisplayItems
			// rows.
			this.monitor.DeleteMessagesOverMax(0);
		}

		private void UpdateRow(IEventData ied)
		{
			// lookUpTable is left unchanged here; only the shown row is replaced by one built from
			// the merged record.
			this.monitor.UpdateListViewAt(CreateRow(ied), IsError(ied), true);
		}

		private IEventData FindRecord(string id)
		{
			// A linear search over the table. It gives null when the id is unknown, for example
			// after ClearTrace.
			foreach (DictionaryEntry entry in this.lookUpTable)
			{
				if (((MainListViewItem)entry.Key).SubItems[8].Text == id)
					return (IEventData)entry.Value;
			}
			return null;
		}

		private void monitor_SelectedMessageIndexChanged(object source, SelectedMessageIndexChangedEventArgs args)
		{
			IEventData ied = this.FindRecord(args.inputTimeStampString);
			if (ied == null)
				return;
			args.apiDetailTitle = ied.GetApiDetailTitleString();
			// GetParamEntries fills hasMoreData; a flagged parameter gets the "buffer" marker in
			// the first column.
			bool[] hasMoreData = new bool[0];
			string[][] entries = ied.GetParamEntries(ref hasMoreData);
			args.parameters = new ListViewItem[entries.Length];
			for (int i = 0; i < entries.Length; i++)
			{
				string marker = hasMoreData[i] ? "buffer" : "";
				args.parameters[i] = new ListViewItem(new string[] { marker, entries[i][0], entries[i][1], entries[i][2] });
			}
		}

		private void monitor_SelectedParameterIndexChanged(object source, SelectedParameterIndexChangedEventArgs args)
		{
			IEventData ied = this.FindRecord(args.inputTimeStampString);
			if (ied == null)
				return;
			bool[] hasMoreData = new bool[0];
			string[][] entries = ied.GetParamEntries(ref hasMoreData);
			// The clicked parameter is found by name; one without buffer data shows nothing more.
			int i = Array.FindIndex(entries, delegate(string[] entry) { return entry[0] == args.parameterName; });
			if (i < 0 || !hasMoreData[i])
				return;
			string[] columnHeaderText = new string[0];
			int map = ied.GetParamBufferCountMap(i);
			// Bit 1 fills the input buffer from the enter side and bit 2 the output buffer from
			// the exit side, so an in-out parameter with map 3 fills both.
			if ((map & 1) != 0)
				args.inBufferData = ied.GetParamValueList(i, ref columnHeaderText, VisaSiclData.ParmConst.EnterParmIndex);
			if ((map & 2) != 0)
				args.outBufferData = ied.GetParamValueList(i, ref columnHeaderText, VisaSiclData.ParmConst.ExitParmIndex);
			args.isInBuffer = args.inBufferData.Length > 0;
			args.isOutBuffer = args.outBufferData.Length > 0;
			VisaSiclData vsd = ied as VisaSiclData;
			// With no buffer on either side, a VisaSiclData record falls back to the parameter's
			// array data. It takes the exit side for an out parameter and the enter side
			// otherwise. Failing that, it uses the plain ArrayData, and then an empty array.
			if (!args.isInBuffer && !args.isOutBuffer && vsd != null)
			{
				VisaSiclData.VisaSiclParam param = vsd.m_params.Item(i);
				int which = param.IsOutParam ? VisaSiclData.ParmConst.ExitParmIndex : VisaSiclData.ParmConst.EnterParmIndex;
				args.arrayData = param.GetArrayData(which) ?? param.ArrayData ?? new string[0];
				args.isArrayData = true;
			}
		}

		internal void OpenTrace(string path)
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, the loader fetches no external resources named in the file.
			doc.XmlResolver = null;
			doc.Load(path);
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
			{
				if (!(node is XmlElement))
					continue;
				int itemPos = -1;
				// Each child element is parsed on its own; one that gives null or a negative
				// position is skipped.
				IEventData ied = this.traceEvents.AddXmlData(node.OuterXml, ref itemPos);
				if (ied == null || itemPos < 0)
					continue;
				// An exit element has already been merged into the record at itemPos, so that
				// record's row is refreshed instead of a new row being added.
				if (ied.IsExitEvent)
					this.UpdateRow(this.traceEvents.Item(itemPos));
				else
					this.AddRow(ied);
			}
		}

		internal void SaveTrace(string path)
		{
			XmlTextWriter writer = new XmlTextWriter(path, Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("IOTrace");
			for (int i = 0; i < this.traceEvents.Count; i++)
				this.traceEvents.Item(i).DumpToXml(writer);
			writer.WriteEndElement();
			writer.Close();
		}

		internal void ClearTrace()
		{
			// The list, the records and the lookup table are cleared together, so no row is left
			// pointing to a dropped record.
			this.monitor.ClearMainListView();
			this.traceEvents.Clear();
			this.lookUpTable.Clear();
		}

		private void menuOpen_Click(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "Trace files (*.xml)|*.xml|All files (*.*)|*.*";
			if (dialog.ShowDialog(this) == DialogResult.OK)
				this.OpenTrace(dialog.FileName);
		}

		private void menuSave_Click(object sender, EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = "Trace files (*.xml)|*.xml";
			if (dialog.ShowDialog(this) == DialogResult.OK)
				this.SaveTrace(dialog.FileName);
		}

		private void menuClear_Click(object sender, EventArgs e)
		{
			this.ClearTrace();
		}

		private void menuExit_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
