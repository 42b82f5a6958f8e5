/*
 * Starts the program either through the AEC service in batch mode, calling Init, Load,
 * Calculation, Print and Save in that order, or through a job loop over config files. Each config
 * file becomes a Model and a batch core, and the loop waits for that core to complete before
 * logging its entries and taking the next. Messages go to VALDEZOLog.txt in the working directory,
 * deleted at each start.
 */
using System;
using System.Windows;
using System.IO;
using System.Reflection;

using VALDEZO.Contracts;
using VALDEZO.Services;

using SellaVia.Kernel;


namespace VALDEZO.Batch
{
	public class Program : Application, IMain
	{
		private static bool withWindow = true;

		private const string DefaultConfigFileName = "VALDEZOConfig.xml";

		void IMain.Main( string[] args)
		{
			if (ProgramProperties.ProgramMode == EProgramMode.Batch)
			{
				var aecService = ApplicationServices.getService<ImbAECService>();

				aecService.Init( args);
				aecService.Load();
				aecService.Calculation();
				aecService.Print();
				aecService.Save();
			}
			else
			{
				// All jobs run first; the application's message loop starts only afterwards, and
				// also after a job error, since Main catches and logs every exception.
				Program.Main(args);

				if (withWindow)
				{
					this.Run();
				}
			}
		}

		private static void Main( string[] args)
		{
			File.Delete("VALDEZOLog.txt");

			Log("Test");
			try
			{
                string[] jobs = null;
				// Matches any first argument containing "batch" in any case and drops it:
				// {"batch", "a.xml"} becomes {"a.xml"}.
				if (args.Length > 0 && args[0].ToUpper().Contains("BATCH"))
                {
                    // Remove 'batch' from args 
                    if (args.Length > 1)
                    {
                        var newArgs = new string[args.Length - 1];
                        for (int i = 1; i < args.Length; i++)
                        {
                            newArgs[i - 1] = args[i];
                        }
                        args = newArgs;
                    }
                    else
                    {
                        // Only 'batch' defined
                        args = new string[0];
                    }
                }


                // Look for the VALDEZOConfig file in the argument list, or in the application directory
				if (args.Length > 0)
                {
					// Each remaining argument is taken as a config file path, one job each.
					jobs = new string[args.Length];
					args.CopyTo(jobs, 0);
                }
				else
                {
					var configFile = searchConfigFile();
					if (configFile != "")
                    {
						jobs = new string[1];
						jobs[0] = configFile;
					}
				}

				// Jobs stays null only when no arguments remain and no config file was found; the
				// exception ends up in the log.
				if (jobs == null)
				{
					throw new Exception(string.Format("Error Main() : ConfigFile[{0}] not found", DefaultConfigFileName));
                }

				foreach (var job in jobs)
                {
					var batchCore = Factory.GetBatchCore(new Model(job), withWindow);
					// A null core, from an unknown source extension, ends all remaining jobs, not
					// just this one.
					if (batchCore == null)
                    {
						break;
					}

					ApplicationServices.getService<IViewController>().Enabled = true;

					// The next job starts only after this one completed; meanwhile the dispatcher
					// runs, so the core's messages and its completion reach this thread.
					var frame = new System.Windows.Threading.DispatcherFrame();
					batchCore.Completed += (sender, e) => frame.Continue = false;
					batchCore.Start();
					System.Windows.Threading.Dispatcher.PushFrame(frame);

					foreach (var log in batchCore.Logs)
					{
						// A log type outside the three cases is written with an empty prefix.
						string logType = string.Empty;

						switch (log.LogType)
						{
							case LogItemType.Error: logType = "Error"; break;
							case LogItemType.Info: logType = "Info"; break;
							case LogItemType.Warning: logType = "Warning"; break;
						}

						Log(string.Format("{0}: {1}", logType, log.Text));
					}
				}
			}
			catch (Exception ex)
			{
				Log(ex.Message);
			}
		}

		// Look for a config file in the application directory
		private static string searchConfigFile()
		{
			string configFile = "";
			// Searches the executable's folder and all subfolders; with several matches the first
			// returned path wins, and an empty string means none.
			var files = Directory.GetFiles(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), DefaultConfigFileName, SearchOption.AllDirectories);
			if (files.Length > 0)
			{
				configFile = files[0];
			}

			return configFile;
		}

		private static void Log( string logMessage)
		{
			// Appends one line per call, time then date, so a run's entries follow the deletion
			// made in Main.
			using (StreamWriter w = File.AppendText("VALDEZOLog.txt"))
			{
				w.Write("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToShortDateString());
				w.Write(": {0}\r\n", logMessage);
				w.Flush();
				w.Close();
			}
		}
	}
}
