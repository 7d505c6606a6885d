/*
 * Runs as a Windows service that periodically launches an external log-rotator executable. With no
 * arguments, Main opens the log file and hands the service to the service control manager; with
 * "debug" it runs the same start and stop steps in the console until Ctrl+C. Starting reads the
 * interval in minutes and the install directory from HKLM, then starts a timer whose callback runs
 * the rotator; stopping disposes that timer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Threading;

using Microsoft.Win32;

namespace BrilaLix.renviNo.LogRotatorService
{
	class Service : ServiceBase
	{
		const string CONFIG_HOST_ROOT = @"Software\Xrplatform";
		const string CONFIG_ROOT = CONFIG_HOST_ROOT + @"\LogRotatorService";
		const string LOG_PATH = @"C:\BstHdLogRotatorSvc.log";
		const string SERVICE_NAME = "xpstHdLogRotatorSvc";

		string mLogRotatorPath;
		EventWaitHandle mConsoleModeEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
		Timer mTimer;
		static StreamWriter sLogWriter;

		Service()
		{
			this.AutoLog = true;
			this.ServiceName = SERVICE_NAME;
			this.CanShutdown = true;
			this.CanStop = true;
		}

		static void Log(string msg)
		{
			if (sLogWriter != null)
			{
				sLogWriter.WriteLine(msg);
				sLogWriter.Flush();
			}
			else
			{
				Console.WriteLine(msg);
			}
		}

		static void LogOpen(string path)
		{
			// Appends only to a file that already exists; if it is missing or cannot be opened,
			// Log falls back to the console.
			if (File.Exists(path))
			{
				try
				{
					sLogWriter = new StreamWriter(path, true);
				}
				catch (Exception) {}
			}
		}

		public static void Main(string[] args)
		{
			if (args.Length > 0)
			{
				string arg = args[0];
				if (arg == "debug")
				{
					(new Service()).RunDebug();
				}
				else
				{
					Usage();
				}
			}
			else
			{
				LogOpen(LOG_PATH);
				Service.Run(new Service());
			}
		}

		protected override void OnShutdown()
		{
			this.OnStop();
		}

		protected override void OnStart(string[] args)
		{
			try
			{
				this.OnStartInternal();
			}
			catch (Exception e)
			{
				ExitCode = 1064;
				throw e;
			}
		}

		void OnStartInternal()
		{
			Log("Starting...");

			/* Initialize configuration values from the registry */
			int rotateCheckInterval;
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CONFIG_ROOT))
			{
				rotateCheckInterval = (int) key.GetValue("RotateInterval");
			}
			Log("Using check interval of " + rotateCheckInterval + " minutes");

			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CONFIG_HOST_ROOT))
			{
				// InstallDir is joined by plain concatenation, so it must end with a path
				// separator for the executable path to resolve.
				this.mLogRotatorPath = (string) key.GetValue("InstallDir") + @"XP-LogRotator.exe";
			}
			Log("Using log rotator path '" + this.mLogRotatorPath + "'");

			// Converts minutes to milliseconds: an interval of 5 gives 5 * 60 * 1000 = 300000 ms,
			// and a due time of 0 fires the first run at once.
			int millsecs = (rotateCheckInterval * 60) * 1000;
			mTimer = new Timer(TryRotateLogs, null, 0, millsecs);
		}

		protected override void OnStop()
		{
			Log("Stopping...");

			mTimer.Dispose();
			mTimer = null;
		}

		void RunDebug()
		{
			ConsoleControl.SetHandler(
				delegate (ConsoleControl.CtrlType ctrl)
				{
					if (ctrl == ConsoleControl.CtrlType.CTRL_C_EVENT)
					{
						mConsoleModeEvent.Set();
						return true;
					}
					return false;
				}
			);
			OnStart(new string[0]);
			// Blocks until the Ctrl+C handler sets the manual-reset event, then stops as the
			// service manager would.
			mConsoleModeEvent.WaitOne();
			OnStop();
		}

		void TryRotateLogs(object obj)
		{
			try
			{
				Log("Running log rotator");
				var info = new ProcessStartInfo
				{
					FileName = mLogRotatorPath,
					UseShellExecute = false
				};
				var p = Process.Start(info);
				// Each timer callback stays busy until the rotator exits; failures to start or
				// wait are logged, not rethrown.
				p.WaitForExit();
				Log("Log rotator returned " + p.ExitCode);
				p.Dispose();
				p = null;
				info = null;
				GC.Collect();
			}
			catch (Exception e)
			{
				Log(e.ToString());
			}
		}

		static void Usage()
		{
			string exeName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
			System.Console.Error.WriteLine("Usage: {0}", exeName);
			System.Console.Error.WriteLine("       {0} debug", exeName);
			System.Environment.Exit(1);
		}
	}
}
