/*
 * Wraps the Win32 SetConsoleCtrlHandler call so managed code can register a callback for console
 * control events such as Ctrl+C, close, logoff and shutdown.
 */
using System.Runtime.InteropServices;

namespace BrilaLix.renviNo.LogRotatorService
{
	public class ConsoleControl
	{
		public delegate bool Handler(CtrlType ctrlType);
		[DllImport("Kernel32", EntryPoint="SetConsoleCtrlHandler")]
		private static extern bool SetConsoleCtrlHandler(Handler handler, bool Add);
		public static void SetHandler(Handler handler)
		{
			// Passing true adds the handler rather than removing it.
			SetConsoleCtrlHandler(handler, true);
		}
		public enum CtrlType
		{
			CTRL_C_EVENT = 0,
			CTRL_BREAK_EVENT = 1,
			CTRL_CLOSE_EVENT = 2,
			CTRL_LOGOFF_EVENT = 5,
			CTRL_SHUTDOWN_EVENT = 6
		}
	}
}
