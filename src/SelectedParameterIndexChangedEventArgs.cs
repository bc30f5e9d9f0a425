namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// This class is used to maintain necessary values that describe
	/// a selected parameter's index has been changed.
	/// </summary>
	public class SelectedParameterIndexChangedEventArgs 
	{
		public string inputTimeStampString;
		public string parameterName;

		public string [][] inBufferData;
		public string [][] outBufferData;
		public string [] arrayData;

		public bool isInBuffer;
		public bool isOutBuffer;
		public bool isArrayData;

		public SelectedParameterIndexChangedEventArgs(string inputTimeStampString, string parameterName) 
		{
			this.inputTimeStampString = inputTimeStampString;
			this.parameterName = parameterName;

			inBufferData = new string[0][];
			outBufferData = new string[0][];
			arrayData = new string[0];

 			isInBuffer = false;
			isOutBuffer = false;
			isArrayData = false;
		}
	}
}
