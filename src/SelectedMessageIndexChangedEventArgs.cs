using System;
using System.Windows.Forms;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// This class is used to maintain necessary values that describe
	/// a selected message's index has been changed.
	/// </summary>
	public class SelectedMessageIndexChangedEventArgs 
	{
		public string inputTimeStampString;
		public string apiDetailTitle;
		public ListViewItem[] parameters;
		public SelectedMessageIndexChangedEventArgs(string inputTimeStampString) 
		{
			this.inputTimeStampString = inputTimeStampString;

			this.apiDetailTitle = String.Empty;
			parameters = new ListViewItem[0];
		}
	}
}
