using System.Runtime.InteropServices;

namespace Agilent.TMFramework.InstrumentIO.Tracing
{
	/// <summary>
	/// win32 APIs used to create and open named event objects.
	/// </summary>
	public sealed class EventCreateWIN32API
	{
		//  * Create a named event
		[DllImport("kernel32.dll", CharSet=CharSet.Ansi)]
		internal static extern int CreateEvent(
			int lpSecurityAttribute,		//	security attributes
			int bManualReset,				//	manual reset flag
			int bInitialState,				//	initial state flag
			string lpName					//	name of the event object
			);

		//  * Open a named event
		[DllImport("kernel32.dll", CharSet=CharSet.Ansi)]
		internal static extern int OpenEvent(
			uint dwDesiredAccess,			//	desired access
			int bInheritHandle,				//	inheritance option
			string lpName					//	name of the event object
			);

		private EventCreateWIN32API()
		{
		}
	}
}
