/*
 * Hosts the trace monitor's panes. The message list is kept in order by a numeric id held in
 * hidden sub item 8, which the code uses both to place new rows and to find rows to replace. When
 * a message or parameter gains focus, the control raises an event whose handler fills the event
 * args with a title, parameters, buffer rows or array values, and the control then shows those in
 * the detail lists. With OptimizeSpeed on, list painting is held inside BeginUpdate and scrolling
 * is deferred; the timer ends the batch, scrolls to the last added row and starts a new batch.
 * Pane sizes and column widths are copied between the control and an IOMonitorSettings object by
 * ApplySettings and WriteBackActualSettings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// Reusable control to display i/o monitor information.
	/// </summary>
	internal class IOMonitorControl : UserControl
	{
		//fields
		public event SelectedMessageIndexChangedEventHandler SelectedMessageIndexChanged;
		public event SelectedParameterIndexChangedEventHandler SelectedParameterIndexChanged;
		/// <summary>
		/// Null until SetIOSettings is called; ApplySettings and WriteBackActualSettings do nothing
		/// while it is null, and EnsureVisible reads it, so it must be set before rows are inserted
		/// or updated.
		/// </summary>
		private IOMonitorSettings _settings = null;
		/// <summary>
		/// Row to scroll to at the next timer flush; -1 means no scroll is pending.
		/// </summary>
		private int _lastPos = -1;
		/// <summary>
		/// Number of rows inserted or updated since the last flush while OptimizeSpeed was on; a
		/// flush only scrolls when this is above zero.
		/// </summary>
		private int _optimizeSpeedItemsAdded = 0;
		/// <summary>
		/// True while a BeginUpdate on the message list is still open, so TimerDisplay ends each
		/// batch exactly once.
		/// </summary>
		private bool _updatingMessages = false;
		/// <summary>
		/// Id of the last focused message, kept so the parameter handlers can look up that
		/// message.
		/// </summary>
		private string _currentSelectionId = string.Empty;
		/// <summary>
		/// Set by inserts, updates and removals that change the message list; only the property
		/// setter clears it.
		/// </summary>
		private bool _listviewChanged = false;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView lvMessages;
		private System.Windows.Forms.ColumnHeader headerTimeStamp;
		private System.Windows.Forms.ColumnHeader headerProgramName;
		private System.Windows.Forms.ColumnHeader headerAddress;
		private System.Windows.Forms.ColumnHeader headerSource;
		private System.Windows.Forms.ColumnHeader headerFunction;
		private System.Windows.Forms.ColumnHeader headerBuffer;
		private System.Windows.Forms.ColumnHeader headerReturnValue;
		private System.Windows.Forms.ColumnHeader headerDuration;
		private System.Windows.Forms.GroupBox grpFunctionDetail;
		private System.Windows.Forms.Splitter splitMain;
		private System.Windows.Forms.ImageList imagesEventStatus;
		private System.Windows.Forms.Panel panelParameter;
		private System.Windows.Forms.Panel panelBuffers;
		private System.Windows.Forms.Panel panelParameterLabel;
		private System.Windows.Forms.Label lblParameter;
		private System.Windows.Forms.ListView lvParameters;
		private System.Windows.Forms.ColumnHeader headerParmName;
		private System.Windows.Forms.ColumnHeader headerParmType;
		private System.Windows.Forms.ColumnHeader headerParmValue;
		private System.Windows.Forms.Splitter splitParameterDetails;
		private System.Windows.Forms.Panel panelInBuffer;
		private System.Windows.Forms.Splitter splitBuffers;
		private System.Windows.Forms.Panel panelOutBuffer;
		private System.Windows.Forms.Panel panelInBufferLabel;
		private System.Windows.Forms.Panel panelOutBufferLabel;
		private System.Windows.Forms.ColumnHeader headerOutBufferOffset;
		private System.Windows.Forms.ColumnHeader headerOutBufferHex;
		private System.Windows.Forms.ColumnHeader headerOutBufferAscii;
		private System.Windows.Forms.Label lblInBuffer;
		private System.Windows.Forms.Label lblOutBuffer;
		private System.Windows.Forms.ListView lvOutBuffer;
		private System.Windows.Forms.ListView lvInBuffer;
		private System.Windows.Forms.ColumnHeader headerInBufferOffset;
		private System.Windows.Forms.ColumnHeader headerInBufferHex;
		private System.Windows.Forms.ColumnHeader headerInBufferAscii;
		private System.Windows.Forms.ImageList imagesParmXtraData;
		private System.Windows.Forms.ImageList imagesStartInfoLabel;
		private System.Windows.Forms.Timer timer;
		private System.Windows.Forms.ColumnHeader headerMoreData;
		private System.Windows.Forms.Panel panelArrayBuffer;
		private System.Windows.Forms.ListView lvArrayBuffer;
		private System.Windows.Forms.ColumnHeader headerArrayIndex;
		private System.Windows.Forms.ColumnHeader headerArrayValue;
		private System.Windows.Forms.Panel panelArrayBufferLabel;
		private System.Windows.Forms.Label lblArrayBuffer;

		//constructor
		internal IOMonitorControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.HideOutputBufferListView(true);
		}

		//properties
		/// <summary>
		/// Gets/Sets the height of the message list view.
		/// </summary>
		public int MessageListViewHeight
		{
			get { return this.lvMessages.Height; }
			set
			{
				// The splitter moves to the same y as the new height, so it stays directly under
				// the message list.
				System.Drawing.Point p = new System.Drawing.Point(0,value);
				this.splitMain.Location = p;
				this.lvMessages.Height = value;
			}
		}

		/// <summary>
		/// Gets/Sets the width of the parameter list view.
		/// </summary>
		public int ParameterListViewWidth
		{
			get { return this.panelParameter.Width; }
			set
			{
				this.panelParameter.Width = value;
			}
		}

		/// <summary>
		/// Gets if the message list view is blank.
		/// </summary>
		internal bool IsMainListViewBlank
		{
			get
			{
				if (lvMessages.Items.Count == 0)
					return true;

				return false;
			}
		}

		/// <summary>
		/// Gets/Sets whether or not the list view has changed.
		/// </summary>
		public bool ListViewChanged
		{
			get { return _listviewChanged; }
			set { _listviewChanged = value; }
		}

		/// <summary>
		/// Gets the indices of the selected messages in the message list.
		/// </summary>
		internal int[] SelectedMessageIndices
		{
			get
			{
				// Copies the live selection into a plain array, so later selection changes do not
				// alter the result.
				int[] indices = new int[lvMessages.SelectedIndices.Count];

				for (int i = 0; i < lvMessages.SelectedIndices.Count; i++)
				{
					indices[i] = lvMessages.SelectedIndices[i];
				}
				return indices;
			}
		}
		
		/// <summary>
		/// Property that puts the control in optimize mode which will cause real time diplay of messages to run more quickly.
		/// </summary>
		internal bool OptimizeSpeed
		{
			set 
			{
				// Turning on opens a painting batch and starts the 500 ms timer that flushes it.
				// Turning off flushes first, and only then ends the update. Example: with a batch
				// open and 3 rows pending, TimerDisplay ends it, scrolls, and opens a new one,
				// which the EndUpdate below closes, so begin and end calls stay paired.
				if (value)
				{
					this.lvMessages.BeginUpdate();
					this._updatingMessages = true;
				}
				else
				{
					this.TimerDisplay();
					this.lvMessages.EndUpdate();
					_updatingMessages = false;
				}
				this._optimizeSpeedItemsAdded = 0;
				this.timer.Enabled = value;				
			}
		}
	
		//methods
		internal void SetIOSettings(IOMonitorSettings settings)
		{
			this._settings = settings;
		}

		internal void ApplySettings()
		{
			if (_settings == null)
				return;
			try
			{
				this.MessageListViewHeight = this._settings.MessageListViewHeight;
				this.ParameterListViewWidth = this._settings.ParameterListViewWidth;
				int i = 0;
				// Widths are applied by position. The loop stops at the column count, so extra
				// stored widths are ignored, and columns without a stored width keep their current
				// width.
				foreach (int width in this._settings.MessageListColumnWidths)
				{
					this.lvMessages.Columns[i].Width = width;
					i++;
					if (i >= this.lvMessages.Columns.Count)
						break;
				}
				i = 0;
				foreach (int width in this._settings.ParameterListColumnWidths)
				{
					this.lvParameters.Columns[i].Width = width;
					i++;
					if (i >= this.lvParameters.Columns.Count)
						break;
				}
				i = 0;
				// The in and out buffer lists have the same three columns and share one set of
				// widths.
				foreach (int width in this._settings.BufferListColumnWidths)
				{
					this.lvInBuffer.Columns[i].Width = width;
					this.lvOutBuffer.Columns[i].Width = width;
					i++;
					if (i >= this.lvInBuffer.Columns.Count)
						break;
				}
			}
			catch
			{
				//ignore settings problem
			}
		}

		internal void WriteBackActualSettings()
		{
			if (this._settings == null)
				return;
			//record the actual settings in the settings object
			this._settings.MessageListViewHeight = this.MessageListViewHeight;
			this._settings.ParameterListViewWidth = this.ParameterListViewWidth;
			this._settings.MessageListColumnWidths.Clear();
			
			for (int x = 0; x<this.lvMessages.Columns.Count;x++)
			{
				this._settings.MessageListColumnWidths.Add(this.lvMessages.Columns[x].Width);
			}
			
			this._settings.ParameterListColumnWidths.Clear();
			for (int x = 0; x<this.lvParameters.Columns.Count;x++)
			{
				this._settings.ParameterListColumnWidths.Add(this.lvParameters.Columns[x].Width);
			}
			
			this._settings.BufferListColumnWidths.Clear();
			// Buffer widths are read from the in-buffer list alone, matching how ApplySettings
			// writes them to both lists.
			for (int x = 0; x<this.lvInBuffer.Columns.Count;x++)
			{
				this._settings.BufferListColumnWidths.Add(this.lvInBuffer.Columns[x].Width);
			}
		}

		internal void ClearMainListView()
		{
			// Clears the detail lists before the message rows and resets the group title to its
			// default text.
			this.lvParameters.Items.Clear();
			this.ClearParamBufferListViews();
			this.grpFunctionDetail.Text = IOMonitorStrings.IOMonDetailsHeader;
			this.lvMessages.Items.Clear();
		}

		/// <summary>
		/// Gets the first message in the log
		/// </summary>
		/// <returns></returns>
		internal int GetFirstIndexOfSelectedItems()
		{
			ListView.SelectedIndexCollection indices = this.lvMessages.SelectedIndices;
			if (indices.Count > 0)
			{
				return indices[0];
			}
			// -1 means no message is selected.
			return -1;
		}

		internal void InsertIntoListView(ListViewItem lvItem, bool isError, bool isMerged)
		{
			try
			{
				// The position is worked out before the item is added, so the new row is not
				// compared with itself.
				int insertPosition = FindListViewInsertLocation(lvItem);
				lvItem.ImageIndex = GetImageIndex(isError, isMerged);
				
				this.lvMessages.Items.Insert(insertPosition, lvItem);
				
				if (isError)
					lvItem.ForeColor = Color.Red;
				
				// Scrolls now, or in optimize mode records the row for the next timer flush.
				EnsureVisible(insertPosition);

				this._listviewChanged = true;
			}
			catch (Exception)
			{
			}
		}
		
		private int FindListViewInsertLocation(ListViewItem lvItem)
		{
			// Searches from the end for the last row whose id is not greater than the new id and
			// places the new row after it. Example: ids 3, 5, 9 and new id 7 give 2, so it lands
			// between 5 and 9. A duplicate id goes after its equals, and an id below every row
			// gives 0.
			if (this.lvMessages.Items.Count == 0)
				return 0;
			// Sub item 8 has no column among the eight message columns; it holds the numeric id
			// that orders the list.
			long newItemId = long.Parse(lvItem.SubItems[8].Text);
			for (int i = this.lvMessages.Items.Count - 1; i >= 0; i--)
			{
				ListViewItem lvItemCurPos = this.lvMessages.Items[i];
				long rowItemId = long.Parse(lvItemCurPos.SubItems[8].Text);
				if (newItemId >=  rowItemId)
				{
					return i+1;
				}
			}
			return 0;
		}
		
		private int GetImageIndex(bool isError, bool isMerged)
		{
			// Index 1 of the status image list is not used here. An error takes priority, so a row
			// that is both error and merged shows the error image.
			const int imageIndexDefault = 0;
			const int imageIndexMergedStatus = 3;
			const int imageIndexErrorStatus = 2;

			if (isError)
				return imageIndexErrorStatus;

			if (isMerged)
				return imageIndexMergedStatus;

			return imageIndexDefault;
		}
		
		internal void UpdateListViewAt(ListViewItem lvItem, bool isError, bool isMerged)
		{
			try
			{
				// An update with nothing listed is dropped rather than added.
				if (this.lvMessages.Items.Count == 0)
					return;

				int updateIndex = FindListViewItem(lvItem);
				
				if (updateIndex >= 0)
				{
					ListViewItem lvi = this.lvMessages.Items[updateIndex];
					lvi.ImageIndex = GetImageIndex(isError, isMerged);
					
					//set the subitem's contents without changing the select/focus of item or scrolling
					int i;
					// Replaces sub items in place, so the row keeps its selection, focus and
					// scroll position; the incoming item needs at least as many sub items as the
					// row.
					for (i = 0; i < lvi.SubItems.Count; i++)
					{
						lvi.SubItems[i] = lvItem.SubItems[i];
					}

					// Invalidate item
					Rectangle rc = this.lvMessages.GetItemRect(updateIndex);
					// Only this row's area is repainted, and Update below paints it at once.
					this.lvMessages.Invalidate(rc);
					
					if (isError)
						lvItem.ForeColor = Color.Red;

					// Scrolls toward the last row, not the updated one, so the view keeps
					// following the newest message.
					EnsureVisible(this.lvMessages.Items.Count - 1);
					this.lvMessages.Update();

					this._listviewChanged = true;
				}
			}
			catch (Exception)
			{
			}
		}
	
		private int FindListViewItem(ListViewItem lvItem)
		{
			// Matches the id as exact text, so equal numbers written differently do not match; the
			// search runs from the end, where recent rows are.
			string itemId = lvItem.SubItems[8].Text;
			for (int i = this.lvMessages.Items.Count - 1; i >= 0; i--)
			{
				ListViewItem lviTemp = this.lvMessages.Items[i];
				string rowItemId = lviTemp.SubItems[8].Text;
						if (itemId == rowItemId)
						{
							return i;
						}
					}
			return -1;
		}
	
		internal void RemoveFirstMessage()
		{
			this.lvMessages.BeginUpdate();
			if (this.lvMessages.Items.Count > 0)
			{
				this.lvMessages.Items.RemoveAt(0);
				this._listviewChanged = true;
			}
			this.lvMessages.EndUpdate();
		}

		/// <summary>
		/// Removes rows from the front, the lowest ids, until the count is at most MaxDisplayItems,
		/// and flags a change only if something was removed.
		/// </summary>
		internal void DeleteMessagesOverMax(int expectedCount)
		{
			int prev = lvMessages.Items.Count;
			this.lvMessages.BeginUpdate();
			
			while (this.lvMessages.Items.Count > _settings.MaxDisplayItems)
				this.lvMessages.Items.RemoveAt(0);
	
			this.lvMessages.EndUpdate();
			if (prev != lvMessages.Items.Count)
				this._listviewChanged = true;
		}
		
		private void lvMessages_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Uses the focused row rather than the selection, so with several rows selected the
			// details follow focus.
			if (lvMessages.FocusedItem != null)
			{
				if (lvMessages.FocusedItem.Index >= 0)
				{
					this._currentSelectionId = lvMessages.FocusedItem.SubItems[8].Text;
					SelectedMessageIndexChangedEventArgs evtArgs = new SelectedMessageIndexChangedEventArgs(_currentSelectionId);
					// The handler fills evtArgs with a title and the parameter items, and these
					// are read back after the call returns.
					this.SelectedMessageIndexChanged(this, evtArgs);
					
					//set the function's detail listview
					this.grpFunctionDetail.Text = evtArgs.apiDetailTitle;
					this.lvParameters.Items.Clear();
					this.ClearParamBufferListViews();
					this.lblInBuffer.Text = IOMonitorStrings.IOMonBufferContents;
					// Before the parameters are shown, the buffer area goes back to a single
					// in-buffer panel with the generic label.
					this.SuspendLayout();
					this.panelBuffers.Controls.Clear();
					this.panelBuffers.Controls.AddRange(new Control []{this.panelInBuffer});
					this.panelInBuffer.Dock = DockStyle.Fill;
					this.panelBuffers.PerformLayout();
					ResumeLayout(true);

					ShowParameterDetails(evtArgs.parameters);
				}
				else
				{
					ClearParamBufferListViews();
					this.lvParameters.Items.Clear();
					
				}
			}
		}
		
		private void lvParameters_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvParameters.FocusedItem != null)
			{
				ClearParamBufferListViews();

				// Column 0 of the parameter list is a marker column, so the name is read from sub
				// item 1.
				string parameterName = (lvParameters.FocusedItem.SubItems[1].Text);

				SelectedParameterIndexChangedEventArgs evtArgs = new SelectedParameterIndexChangedEventArgs(_currentSelectionId, parameterName);
				this.SelectedParameterIndexChanged(this, evtArgs);
				
				// Array data is shown on its own and stops the buffer handling.
				if (evtArgs.isArrayData)
				{
					this.UpdateArrayDetailListView(evtArgs.arrayData);
					return;
				}
				
				if (evtArgs.isInBuffer)
					this.UpdateBufferDetailListView(evtArgs.inBufferData, true);
				if (evtArgs.isOutBuffer)
					this.UpdateBufferDetailListView(evtArgs.outBufferData, false);

				// Each buffer update above fills its own list; this call then arranges the panels
				// for the flags.
				this.SelectBufferListView(evtArgs.isInBuffer, evtArgs.isOutBuffer);
			}
		}

		private void EnsureVisible(int itemPos)
		{
			if (itemPos >= 0)
			{
				// In optimize mode only the latest row is kept, so many inserts between ticks lead
				// to a single scroll.
				if (this._settings.OptimizeSpeed)
				{
					this._lastPos = itemPos;
					this._optimizeSpeedItemsAdded++;
				}
				else
				{
					this.lvMessages.EnsureVisible(itemPos);
					this._optimizeSpeedItemsAdded = 0;
					this._lastPos = -1;
				}
			}
		}
			
		private void timer_Tick(object sender, System.EventArgs e)
		{
			this.TimerDisplay();
		}

		private void TimerDisplay()
		{
			// Ends the open batch so rows added since the last tick are painted.
			if (this._updatingMessages)
			{
				this.lvMessages.EndUpdate();
				this._updatingMessages = false;
			}
			if ((this._optimizeSpeedItemsAdded > 0) && (this._lastPos != -1))
			{
				// Clamps the pending row because rows may have been removed since it was recorded.
				// Example: pending row 120 with 100 rows left scrolls to 99.
				this._lastPos = (this._lastPos > this.lvMessages.Items.Count - 1)
					? this.lvMessages.Items.Count - 1
					: this._lastPos;
				if (this._lastPos >= 0)
					this.lvMessages.EnsureVisible(this._lastPos);
				this._optimizeSpeedItemsAdded = 0;
				this._lastPos = -1;
				// A new batch opens only after a pending scroll; otherwise painting stays live
				// until OptimizeSpeed is set again.
				this.lvMessages.BeginUpdate();	
				this._updatingMessages = true;
			}
		}
			
		private void ClearParamBufferListViews()
		{
			this.lvInBuffer.Items.Clear();
			this.lvOutBuffer.Items.Clear();
			this.lvArrayBuffer.Items.Clear();		
		}

		private void ShowParameterDetails(ListViewItem[] parameters)
		{
			int i = 0;
			bool itemFound = false;
			this.lvParameters.Items.Clear();
			this.lvParameters.Items.AddRange(parameters);

			// Deselects every row and then selects and focuses the first whose column 0 text is
			// "buffer" or "array" in any case, so a message opens with its first data parameter
			// showing.
			for (i=0;i<lvParameters.Items.Count;i++)
			{
				lvParameters.Items[i].Selected = false;
				if ((lvParameters.Items[i].Text.ToLower() == "buffer") || (lvParameters.Items[i].Text.ToLower() == "array"))
				{
					if (itemFound == false)
					{
						lvParameters.Items[i].Selected = true;
						lvParameters.Items[i].Focused = true;
						itemFound = true;
					}
				}
			}

			// Repeats the parameter selection handling for the row chosen above.
			if (lvParameters.FocusedItem != null)
			{
				ClearParamBufferListViews();

				string parameterName = (lvParameters.FocusedItem.SubItems[1].Text);

				SelectedParameterIndexChangedEventArgs evtArgs = new SelectedParameterIndexChangedEventArgs(_currentSelectionId, parameterName);
				this.SelectedParameterIndexChanged(this, evtArgs);
				
				if (evtArgs.isArrayData)
				{
					this.UpdateArrayDetailListView(evtArgs.arrayData);
					return;
				}
				
				if (evtArgs.isInBuffer)
					this.UpdateBufferDetailListView(evtArgs.inBufferData, true);
				if (evtArgs.isOutBuffer)
					this.UpdateBufferDetailListView(evtArgs.outBufferData, false);

				this.SelectBufferListView(evtArgs.isInBuffer, evtArgs.isOutBuffer);
			}
		}

		private void UpdateArrayDetailListView(string[] arrayData)
		{
			ListView lv = this.lvArrayBuffer;
			this.ClearParamBufferListViews();

			// An empty array leaves the lists cleared and the panel layout unchanged.
			if (arrayData.Length < 1)
				return;
			
			// The same two-element array is reused for each row. Example: values "1.5" and "2.0"
			// give rows (0, 1.5) and (1, 2.0).
			string[] s = new string[2];
			for (int i = 0; i < arrayData.Length; i++)
			{
				s[0] = i.ToString();
				s[1] = arrayData[i];
				ListViewItem lvi = new ListViewItem(s, -1);
				lv.Items.AddRange(new ListViewItem[]{lvi});
			}
			this.ShowArrayBuffer();
		}
		
		private void UpdateBufferDetailListView(string[][] bufferData, bool isInBuffer)
		{
			ListView lv = this.lvInBuffer;
			if (!isInBuffer)
				lv = this.lvOutBuffer;

			lv.Items.Clear();
			int cnt = bufferData.Length;
			if (cnt < 1)
				return;

			// Each inner array becomes one row, filling the offset, hex and text columns in order.
			for (int i = 0; i <= bufferData.GetUpperBound(0); i++)
			{
				ListViewItem lvi = new ListViewItem(bufferData[i], -1);
				lv.Items.AddRange(new ListViewItem []{lvi});
			}
			// True leaves only the in-buffer panel; false places in and out panels side by side.
			this.HideOutputBufferListView(isInBuffer);
		}

		private void ShowArrayBuffer()
		{
			this.SuspendLayout();
			// Replaces whatever the buffer area held with the array panel filling it.
			this.panelBuffers.Controls.Clear();
			this.lblArrayBuffer.Text = "Array Data:";
			this.panelBuffers.Controls.AddRange(new Control []{this.panelArrayBuffer});
			this.panelArrayBuffer.Dock = DockStyle.Fill;
			this.panelBuffers.PerformLayout();
			ResumeLayout(true);
		}

		/// <summary>
		/// The constructor calls this with true, so the control starts with a single in-buffer
		/// panel under the generic label.
		/// </summary>
		private void HideOutputBufferListView(bool hideit)
		{
			this.SuspendLayout();
			this.panelBuffers.Controls.Clear();
			if (hideit)
			{
				this.lblInBuffer.Text = IOMonitorStrings.IOMonBufferContents;
				this.panelBuffers.Controls.AddRange(new Control []{this.panelInBuffer});
				this.panelInBuffer.Dock = DockStyle.Fill;
			}
			else
			{
				this.lblInBuffer.Text = IOMonitorStrings.IOMonInBufferContents;
				this.lblOutBuffer.Text = IOMonitorStrings.IOMonOutBufferContents;
				//dock left!!
				this.panelBuffers.Controls.AddRange(new Control []{this.panelOutBuffer,this.splitBuffers,this.panelInBuffer});
				this.panelInBuffer.Dock = DockStyle.Left;
				this.splitBuffers.Dock = DockStyle.Left;
				this.panelOutBuffer.Dock = DockStyle.Fill;
			}
			this.panelBuffers.PerformLayout();
			ResumeLayout(true);		
		}

		private void SelectBufferListView(bool isInBuffer, bool isOutBuffer)
		{
			this.lblInBuffer.Text = IOMonitorStrings.IOMonInBufferContents;
			this.lblOutBuffer.Text = IOMonitorStrings.IOMonOutBufferContents;
			this.SuspendLayout();
			this.panelBuffers.Controls.Clear();
			// Both buffers: the out panel docks first at the right, then the splitter, and the in
			// panel fills what is left.
			if (isInBuffer && isOutBuffer)
			{
				this.panelBuffers.Controls.AddRange(new Control []{this.panelInBuffer,this.splitBuffers,this.panelOutBuffer});
				this.splitBuffers.Dock = DockStyle.Right;
				this.panelOutBuffer.Dock = DockStyle.Right;
				this.panelInBuffer.Dock = DockStyle.Fill;
			}
			else 
			{
				if (isOutBuffer)
				{
					this.panelBuffers.Controls.AddRange(new Control []{this.panelOutBuffer});
					this.panelOutBuffer.Dock = DockStyle.Fill;
				}
				else if (isInBuffer)
				{
					this.panelBuffers.Controls.AddRange(new Control []{this.panelInBuffer});
					this.panelInBuffer.Dock = DockStyle.Fill;
				}
				else
				{
					// With neither flag set, an empty in panel is shown under the generic label
					// instead of the in or out label.
					this.lblInBuffer.Text = IOMonitorStrings.IOMonBufferContents;
					this.panelBuffers.Controls.AddRange(new Control []{this.panelInBuffer});
					this.panelInBuffer.Dock = DockStyle.Fill;
				}
			}
			this.panelBuffers.PerformLayout();
			ResumeLayout(true);
		}

		private void lvMessages_Resize(object sender, System.EventArgs e)
		{
		}

		private void lvMessages_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
		{
		}

		private void lvParameters_Resize(object sender, System.EventArgs e)
		{
		}

		private void lvParameters_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
		{	
		}

		private void lvInBuffer_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
		{
		}

		private void lvOutBuffer_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
		{
		}
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container owns the image lists and the timer, so disposing it stops
			// the timer and frees the images.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IOMonitorControl));
			this.headerProgramName = new System.Windows.Forms.ColumnHeader();
			this.headerReturnValue = new System.Windows.Forms.ColumnHeader();
			this.headerSource = new System.Windows.Forms.ColumnHeader();
			this.headerFunction = new System.Windows.Forms.ColumnHeader();
			this.headerAddress = new System.Windows.Forms.ColumnHeader();
			this.imagesParmXtraData = new System.Windows.Forms.ImageList(this.components);
			this.headerTimeStamp = new System.Windows.Forms.ColumnHeader();
			this.splitMain = new System.Windows.Forms.Splitter();
			this.headerDuration = new System.Windows.Forms.ColumnHeader();
			this.grpFunctionDetail = new System.Windows.Forms.GroupBox();
			this.panelBuffers = new System.Windows.Forms.Panel();
			this.panelArrayBuffer = new System.Windows.Forms.Panel();
			this.lvArrayBuffer = new System.Windows.Forms.ListView();
			this.headerArrayIndex = new System.Windows.Forms.ColumnHeader();
			this.headerArrayValue = new System.Windows.Forms.ColumnHeader();
			this.panelArrayBufferLabel = new System.Windows.Forms.Panel();
			this.lblArrayBuffer = new System.Windows.Forms.Label();
			this.panelOutBuffer = new System.Windows.Forms.Panel();
			this.lvOutBuffer = new System.Windows.Forms.ListView();
			this.headerOutBufferOffset = new System.Windows.Forms.ColumnHeader();
			this.headerOutBufferHex = new System.Windows.Forms.ColumnHeader();
			this.headerOutBufferAscii = new System.Windows.Forms.ColumnHeader();
			this.panelOutBufferLabel = new System.Windows.Forms.Panel();
			this.lblOutBuffer = new System.Windows.Forms.Label();
			this.splitBuffers = new System.Windows.Forms.Splitter();
			this.panelInBuffer = new System.Windows.Forms.Panel();
			this.lvInBuffer = new System.Windows.Forms.ListView();
			this.headerInBufferOffset = new System.Windows.Forms.ColumnHeader();
			this.headerInBufferHex = new System.Windows.Forms.ColumnHeader();
			this.headerInBufferAscii = new System.Windows.Forms.ColumnHeader();
			this.panelInBufferLabel = new System.Windows.Forms.Panel();
			this.lblInBuffer = new System.Windows.Forms.Label();
			this.splitParameterDetails = new System.Windows.Forms.Splitter();
			this.panelParameter = new System.Windows.Forms.Panel();
			this.lvParameters = new System.Windows.Forms.ListView();
			this.headerMoreData = new System.Windows.Forms.ColumnHeader();
			this.headerParmName = new System.Windows.Forms.ColumnHeader();
			this.headerParmType = new System.Windows.Forms.ColumnHeader();
			this.headerParmValue = new System.Windows.Forms.ColumnHeader();
			this.panelParameterLabel = new System.Windows.Forms.Panel();
			this.lblParameter = new System.Windows.Forms.Label();
			this.headerBuffer = new System.Windows.Forms.ColumnHeader();
			this.lvMessages = new System.Windows.Forms.ListView();
			this.imagesEventStatus = new System.Windows.Forms.ImageList(this.components);
			this.imagesStartInfoLabel = new System.Windows.Forms.ImageList(this.components);
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.grpFunctionDetail.SuspendLayout();
			this.panelBuffers.SuspendLayout();
			this.panelArrayBuffer.SuspendLayout();
			this.panelArrayBufferLabel.SuspendLayout();
			this.panelOutBuffer.SuspendLayout();
			this.panelOutBufferLabel.SuspendLayout();
			this.panelInBuffer.SuspendLayout();
			this.panelInBufferLabel.SuspendLayout();
			this.panelParameter.SuspendLayout();
			this.panelParameterLabel.SuspendLayout();
			this.SuspendLayout();
			// 
			// headerProgramName
			// 
			resources.ApplyResources(this.headerProgramName, "headerProgramName");
			// 
			// headerReturnValue
			// 
			resources.ApplyResources(this.headerReturnValue, "headerReturnValue");
			// 
			// headerSource
			// 
			resources.ApplyResources(this.headerSource, "headerSource");
			// 
			// headerFunction
			// 
			resources.ApplyResources(this.headerFunction, "headerFunction");
			// 
			// headerAddress
			// 
			resources.ApplyResources(this.headerAddress, "headerAddress");
			// 
			// imagesParmXtraData
			// 
			this.imagesParmXtraData.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagesParmXtraData.ImageStream")));
			this.imagesParmXtraData.TransparentColor = System.Drawing.Color.Transparent;
			this.imagesParmXtraData.Images.SetKeyName(0, "");
			this.imagesParmXtraData.Images.SetKeyName(1, "");
			// 
			// headerTimeStamp
			// 
			resources.ApplyResources(this.headerTimeStamp, "headerTimeStamp");
			// 
			// splitMain
			// 
			resources.ApplyResources(this.splitMain, "splitMain");
			this.splitMain.Name = "splitMain";
			this.splitMain.TabStop = false;
			// 
			// headerDuration
			// 
			resources.ApplyResources(this.headerDuration, "headerDuration");
			// 
			// grpFunctionDetail
			// 
			this.grpFunctionDetail.Controls.Add(this.panelBuffers);
			this.grpFunctionDetail.Controls.Add(this.splitParameterDetails);
			this.grpFunctionDetail.Controls.Add(this.panelParameter);
			resources.ApplyResources(this.grpFunctionDetail, "grpFunctionDetail");
			this.grpFunctionDetail.Name = "grpFunctionDetail";
			this.grpFunctionDetail.TabStop = false;
			// 
			// panelBuffers
			// 
			this.panelBuffers.Controls.Add(this.panelArrayBuffer);
			this.panelBuffers.Controls.Add(this.panelOutBuffer);
			this.panelBuffers.Controls.Add(this.splitBuffers);
			this.panelBuffers.Controls.Add(this.panelInBuffer);
			resources.ApplyResources(this.panelBuffers, "panelBuffers");
			this.panelBuffers.Name = "panelBuffers";
			// 
			// panelArrayBuffer
			// 
			this.panelArrayBuffer.Controls.Add(this.lvArrayBuffer);
			this.panelArrayBuffer.Controls.Add(this.panelArrayBufferLabel);
			resources.ApplyResources(this.panelArrayBuffer, "panelArrayBuffer");
			this.panelArrayBuffer.Name = "panelArrayBuffer";
			// 
			// lvArrayBuffer
			// 
			this.lvArrayBuffer.CausesValidation = false;
			this.lvArrayBuffer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.headerArrayIndex,
																						 this.headerArrayValue});
			resources.ApplyResources(this.lvArrayBuffer, "lvArrayBuffer");
			this.lvArrayBuffer.FullRowSelect = true;
			this.lvArrayBuffer.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvArrayBuffer.HideSelection = false;
			this.lvArrayBuffer.Name = "lvArrayBuffer";
			this.lvArrayBuffer.UseCompatibleStateImageBehavior = false;
			this.lvArrayBuffer.View = System.Windows.Forms.View.Details;
			// 
			// headerArrayIndex
			// 
			resources.ApplyResources(this.headerArrayIndex, "headerArrayIndex");
			// 
			// headerArrayValue
			// 
			resources.ApplyResources(this.headerArrayValue, "headerArrayValue");
			// 
			// panelArrayBufferLabel
			// 
			this.panelArrayBufferLabel.Controls.Add(this.lblArrayBuffer);
			resources.ApplyResources(this.panelArrayBufferLabel, "panelArrayBufferLabel");
			this.panelArrayBufferLabel.Name = "panelArrayBufferLabel";
			// 
			// lblArrayBuffer
			// 
			resources.ApplyResources(this.lblArrayBuffer, "lblArrayBuffer");
			this.lblArrayBuffer.Name = "lblArrayBuffer";
			// 
			// panelOutBuffer
			// 
			this.panelOutBuffer.Controls.Add(this.lvOutBuffer);
			this.panelOutBuffer.Controls.Add(this.panelOutBufferLabel);
			resources.ApplyResources(this.panelOutBuffer, "panelOutBuffer");
			this.panelOutBuffer.Name = "panelOutBuffer";
			// 
			// lvOutBuffer
			// 
			this.lvOutBuffer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.headerOutBufferOffset,
																						  this.headerOutBufferHex,
																						  this.headerOutBufferAscii});
			resources.ApplyResources(this.lvOutBuffer, "lvOutBuffer");
			this.lvOutBuffer.FullRowSelect = true;
			this.lvOutBuffer.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvOutBuffer.HideSelection = false;
			this.lvOutBuffer.Name = "lvOutBuffer";
			this.lvOutBuffer.UseCompatibleStateImageBehavior = false;
			this.lvOutBuffer.View = System.Windows.Forms.View.Details;
			// 
			// headerOutBufferOffset
			// 
			resources.ApplyResources(this.headerOutBufferOffset, "headerOutBufferOffset");
			// 
			// headerOutBufferHex
			// 
			resources.ApplyResources(this.headerOutBufferHex, "headerOutBufferHex");
			// 
			// headerOutBufferAscii
			// 
			resources.ApplyResources(this.headerOutBufferAscii, "headerOutBufferAscii");
			// 
			// panelOutBufferLabel
			// 
			this.panelOutBufferLabel.Controls.Add(this.lblOutBuffer);
			resources.ApplyResources(this.panelOutBufferLabel, "panelOutBufferLabel");
			this.panelOutBufferLabel.Name = "panelOutBufferLabel";
			// 
			// lblOutBuffer
			// 
			resources.ApplyResources(this.lblOutBuffer, "lblOutBuffer");
			this.lblOutBuffer.Name = "lblOutBuffer";
			// 
			// splitBuffers
			// 
			resources.ApplyResources(this.splitBuffers, "splitBuffers");
			this.splitBuffers.Name = "splitBuffers";
			this.splitBuffers.TabStop = false;
			// 
			// panelInBuffer
			// 
			this.panelInBuffer.Controls.Add(this.lvInBuffer);
			this.panelInBuffer.Controls.Add(this.panelInBufferLabel);
			resources.ApplyResources(this.panelInBuffer, "panelInBuffer");
			this.panelInBuffer.Name = "panelInBuffer";
			// 
			// lvInBuffer
			// 
			this.lvInBuffer.CausesValidation = false;
			this.lvInBuffer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.headerInBufferOffset,
																						 this.headerInBufferHex,
																						 this.headerInBufferAscii});
			resources.ApplyResources(this.lvInBuffer, "lvInBuffer");
			this.lvInBuffer.FullRowSelect = true;
			this.lvInBuffer.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvInBuffer.HideSelection = false;
			this.lvInBuffer.Name = "lvInBuffer";
			this.lvInBuffer.UseCompatibleStateImageBehavior = false;
			this.lvInBuffer.View = System.Windows.Forms.View.Details;
			// 
			// headerInBufferOffset
			// 
			resources.ApplyResources(this.headerInBufferOffset, "headerInBufferOffset");
			// 
			// headerInBufferHex
			// 
			resources.ApplyResources(this.headerInBufferHex, "headerInBufferHex");
			// 
			// headerInBufferAscii
			// 
			resources.ApplyResources(this.headerInBufferAscii, "headerInBufferAscii");
			// 
			// panelInBufferLabel
			// 
			this.panelInBufferLabel.Controls.Add(this.lblInBuffer);
			resources.ApplyResources(this.panelInBufferLabel, "panelInBufferLabel");
			this.panelInBufferLabel.Name = "panelInBufferLabel";
			// 
			// lblInBuffer
			// 
			resources.ApplyResources(this.lblInBuffer, "lblInBuffer");
			this.lblInBuffer.Name = "lblInBuffer";
			// 
			// splitParameterDetails
			// 
			this.splitParameterDetails.BackColor = System.Drawing.SystemColors.InactiveBorder;
			this.splitParameterDetails.Cursor = System.Windows.Forms.Cursors.VSplit;
			resources.ApplyResources(this.splitParameterDetails, "splitParameterDetails");
			this.splitParameterDetails.Name = "splitParameterDetails";
			this.splitParameterDetails.TabStop = false;
			// 
			// panelParameter
			// 
			this.panelParameter.Controls.Add(this.lvParameters);
			this.panelParameter.Controls.Add(this.panelParameterLabel);
			resources.ApplyResources(this.panelParameter, "panelParameter");
			this.panelParameter.Name = "panelParameter";
			// 
			// lvParameters
			// 
			this.lvParameters.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.lvParameters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.headerMoreData,
																						   this.headerParmName,
																						   this.headerParmType,
																						   this.headerParmValue});
			resources.ApplyResources(this.lvParameters, "lvParameters");
			this.lvParameters.FullRowSelect = true;
			this.lvParameters.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvParameters.HideSelection = false;
			this.lvParameters.Name = "lvParameters";
			this.lvParameters.UseCompatibleStateImageBehavior = false;
			this.lvParameters.View = System.Windows.Forms.View.Details;
			this.lvParameters.SelectedIndexChanged += new System.EventHandler(this.lvParameters_SelectedIndexChanged);
			// 
			// headerMoreData
			// 
			resources.ApplyResources(this.headerMoreData, "headerMoreData");
			// 
			// headerParmName
			// 
			resources.ApplyResources(this.headerParmName, "headerParmName");
			// 
			// headerParmType
			// 
			resources.ApplyResources(this.headerParmType, "headerParmType");
			// 
			// headerParmValue
			// 
			resources.ApplyResources(this.headerParmValue, "headerParmValue");
			// 
			// panelParameterLabel
			// 
			this.panelParameterLabel.AllowDrop = true;
			this.panelParameterLabel.Controls.Add(this.lblParameter);
			resources.ApplyResources(this.panelParameterLabel, "panelParameterLabel");
			this.panelParameterLabel.Name = "panelParameterLabel";
			// 
			// lblParameter
			// 
			resources.ApplyResources(this.lblParameter, "lblParameter");
			this.lblParameter.Name = "lblParameter";
			// 
			// headerBuffer
			// 
			resources.ApplyResources(this.headerBuffer, "headerBuffer");
			// 
			// lvMessages
			// 
			this.lvMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.headerTimeStamp,
																						 this.headerProgramName,
																						 this.headerAddress,
																						 this.headerSource,
																						 this.headerFunction,
																						 this.headerBuffer,
																						 this.headerReturnValue,
																						 this.headerDuration});
			resources.ApplyResources(this.lvMessages, "lvMessages");
			this.lvMessages.FullRowSelect = true;
			this.lvMessages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvMessages.HideSelection = false;
			this.lvMessages.Name = "lvMessages";
			this.lvMessages.SmallImageList = this.imagesEventStatus;
			this.lvMessages.UseCompatibleStateImageBehavior = false;
			this.lvMessages.View = System.Windows.Forms.View.Details;
			this.lvMessages.SelectedIndexChanged += new System.EventHandler(this.lvMessages_SelectedIndexChanged);
			// 
			// imagesEventStatus
			// 
			this.imagesEventStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagesEventStatus.ImageStream")));
			this.imagesEventStatus.TransparentColor = System.Drawing.Color.Transparent;
			this.imagesEventStatus.Images.SetKeyName(0, "");
			this.imagesEventStatus.Images.SetKeyName(1, "");
			this.imagesEventStatus.Images.SetKeyName(2, "");
			this.imagesEventStatus.Images.SetKeyName(3, "");
			// 
			// imagesStartInfoLabel
			// 
			this.imagesStartInfoLabel.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagesStartInfoLabel.ImageStream")));
			this.imagesStartInfoLabel.TransparentColor = System.Drawing.Color.Transparent;
			this.imagesStartInfoLabel.Images.SetKeyName(0, "Run.ico");
			// 
			// timer
			// 
			this.timer.Interval = 500;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// IOMonitorControl
			// 
			this.Controls.Add(this.lvMessages);
			this.Controls.Add(this.splitMain);
			this.Controls.Add(this.grpFunctionDetail);
			this.Name = "IOMonitorControl";
			resources.ApplyResources(this, "$this");
			this.grpFunctionDetail.ResumeLayout(false);
			this.panelBuffers.ResumeLayout(false);
			this.panelArrayBuffer.ResumeLayout(false);
			this.panelArrayBufferLabel.ResumeLayout(false);
			this.panelOutBuffer.ResumeLayout(false);
			this.panelOutBufferLabel.ResumeLayout(false);
			this.panelInBuffer.ResumeLayout(false);
			this.panelInBufferLabel.ResumeLayout(false);
			this.panelParameter.ResumeLayout(false);
			this.panelParameterLabel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
