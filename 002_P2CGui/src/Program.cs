/*
 * Starts the desktop application and decides whether it may run, in what mode, and how failures
 * are reported. Main runs these steps in order: optional self-elevation, a repair of the per-user
 * config file, skin registration, command-line parsing, the single-instance test, the license
 * check and resource loading. Any step can end startup early, which Main does by returning. Two
 * named mutexes are kept in static fields for the life of the process. Exceptions that escape the
 * UI go to a dialog, and a failure during startup goes to a log file or, failing that, to the
 * Windows event log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using CommanderControlLib;
using CommanderControlLib.Forms;
using CommanderControlLib.Managers;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using P2CDatabase;
using P2CModel;
using P2CModel.NativeWrappers;
using P2CModel.Utils;
using UtilsLib.Generic;
using UtilsLib.Utills;
using dorlafen.Controls;
using P2CModel.Model;
using System.Collections.Generic;
using UtilsLib;
using CommanderControlLib.Wizards.SearchWizard;
using System.Threading;
using System.Configuration;

namespace P2CGui
{
	static class Program
	{
		/// <summary>
		/// Holds the mutex from the single-instance test, so the mutex object stays referenced and
		/// owned while the process runs.
		/// </summary>
		private static Mutex namedTestMutex;
		private static Mutex appInstanceMutex;

		
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				// When this build variant is not Emx or NEMX and the process is not elevated, it
				// first tries to relaunch itself as administrator. If that relaunch starts, this
				// copy exits at once.
				if (!ConditionalCompilation.Emx() && !ConditionalCompilation.NEMX() && !UacLauncher.IsRunAsAdmin())
				{
					if (UacLauncher.TryRunSelfAsAdmin())
					{
						return;
					}

					if (Common.Config.CommonSettings.ShowNoAdminPrivilegesWarning)
					{
						CustomMessageBoxForm noAdminForm = new CustomMessageBoxForm(Common.ResourceManager.GetMessageExt("P2CStartedWithoutAdminPrivileges"));
						// Cancelling the warning ends startup. On OK, the dialog's "show again"
						// choice is saved so the warning can be turned off for later runs.
						if (noAdminForm.ShowDialog() != DialogResult.OK) { return; }

						var config = Common.Config.CommonSettings;
						config.ShowNoAdminPrivilegesWarning = noAdminForm.ShowThisMessageAgain;
						Common.Config.CommonSettings = config;
						Common.Config.Save();
					}
				}

				// Registered only after the elevation step, so exceptions thrown before this point
				// reach only the catch at the end of Main.
				AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Application_UnhandledException);

				CheckUserConfigFile();

				//
				// register skins
				//
				SkinManager.Default.RegisterAssembly(typeof(P2cSkins).Assembly);

				//
				// parse command line arguments
				//
				List<string> lstArguments = new List<string>(args);
				ParseArgumentList(lstArguments);


				//
				// handle single instance
				//
				bool res = TestSingleInstance(lstArguments);
				// True means another instance already handles this launch, so this process stops
				// here.
				if (res) { return; }

				//
				// check trial status and registration
				//
				ObjectRef<bool> isTrial = new ObjectRef<bool>(false);
				// ObjectRef is used because a ref parameter cannot be captured by the anonymous
				// callback inside CheckRegistration. The wrapper lets the callback set Main's
				// trial flag.
				bool restartRequested = CheckRegistration(isTrial);
				if (restartRequested) { return; }

				//
				// load subscription- and project-specific resources
				//
				LoadResources();
				// Created only after the license check and resource loading, so a launch that
				// exits early never takes the main app-instance mutex.
				appInstanceMutex = CreateMainAppInstance();

				Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

				res = WizardModeFromCommandLine(lstArguments, isTrial.Value);
				// In wizard mode the wizard has its own message loop, and Main returns without
				// opening MainForm.
				if (res) { return; }

				Application.AddMessageFilter(new MessageFilter());

				Application.Run(new MainForm(args));
			}
			catch (Exception e)
			{
				WriteException(e);
			}
		}

		private static void WriteException(Exception ex)
		{
			try
			{
				// A file listener is added only when fewer than two listeners exist, so one
				// already attached is reused. Any existing emx.log is deleted first, so the file
				// holds only this failure. An IOException while preparing it is swallowed, and the
				// trace then goes only to the listeners already present.
				if (Trace.Listeners.Count < 2)
				{
					string logDir = NameChecker.PathCombine(ProjectsDefinition.LogFolder, "Logs");
					string logFile = logDir + Path.DirectorySeparatorChar + "emx.log";
					try
					{

						FileInfo fi = new FileInfo(logFile);
						if (fi.Exists) { fi.Delete(); }

						if (!Directory.Exists(logDir))
						{
							Directory.CreateDirectory(logDir);
						}

						TextWriter tw = new StreamWriter(logFile, true, Encoding.Unicode);
						Trace.Listeners.Add(new CustomTextWriterTraceListener(tw));
					}
					catch (IOException) { }
				}

				Trace.WriteLine(ex);
				Trace.Flush();
				// Flushing, closing and clearing the listeners releases the log file, since this
				// is the last thing Main does.
				Trace.Close();
				Trace.Listeners.Clear();
			}
			catch (Exception ex2)
			{
				// Used if logging through Trace itself throws. The entry is written under a source
				// named after the entry assembly and records both the original exception and the
				// logging failure.
				string eventSourceName = Assembly.GetEntryAssembly().GetName().FullName;
				if (!EventLog.SourceExists(eventSourceName))
				{
					EventLog.CreateEventSource(eventSourceName, "Application");
				}

				StringBuilder message = new StringBuilder();
				message.Append("First exception :\r\n").Append(ex.Message).Append("\r\nFirst Exception StackTrace :\r\n").AppendLine(ex.StackTrace);
				message.Append("\r\nSecond exception :\r\n").Append(ex2.Message).Append("\r\nSecond Exception StackTrace :\r\n").Append(ex2.StackTrace);
				EventLog.WriteEntry(eventSourceName, message.ToString(), EventLogEntryType.Error);
			}
		}

		private static void Application_UnhandledException(object sender, UnhandledExceptionEventArgs args)
		{
			// Routes exceptions from any thread to the same handler as UI-thread exceptions, which
			// expects an Exception.
			Exception ex = (Exception)args.ExceptionObject;
			Application_ThreadException(sender, new ThreadExceptionEventArgs(ex));
		}

		private static Mutex CreateMainAppInstance()
		{
			bool created;
			Mutex appInstanceMutex = new Mutex(true, Common.AppInstanceMutexName, out created);
			// Asks for ownership at creation and then confirms it with a zero-timeout wait. If
			// ownership cannot be confirmed, the thrown exception reaches Main's catch and startup
			// ends.
			if (!appInstanceMutex.WaitOne(0, true))
			{
				throw new Exception("App instance mutex is not signed");
			}

			return appInstanceMutex;
		}

		private static void LoadResources()
		{
			if (ConditionalCompilation.P2CCompanion() || ConditionalCompilation.FFV() || ConditionalCompilation.P2C())
			{
				// Runs only for the P2CCompanion, FFV and P2C variants. It passes the
				// embedded-resource prefixes of this assembly and the "EMX_" string to
				// DefaultResourceManager, and keeps no reference to the instance.
				new DefaultResourceManager(Assembly.GetAssembly(typeof(Program)),
					"P2CGui.Resource.Icons.", "P2CGui.Resource.Images.",
					"P2CGui.Resource.Text.HeaderResources_EN", "P2CGui.Resource.Text.MessageResources_EN", "EMX_");
			}
		}

		private static bool TestSingleInstance(List<string> arguments)
		{
			if (!TestSingleAppInstance())
			{
				// Only a bare launch or one with "/wizard" (matched case-sensitively here) gets
				// the "cannot start" warning. Any other arguments are sent to the running instance
				// instead.
				if (arguments.Count == 0 || arguments.Contains("/wizard"))
				{
					MessageBox.Show(Common.ResourceManager.GetMessageExt("CannotStartTheSecondInstance"),
						Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					int hPipe = NamedPipeAPI.Connect("emx_runned_instance_pipe_server");
					// A handle of 0 means the pipe connection failed, and the command line is then
					// dropped. In every branch the method returns true, so this process exits.
					if (hPipe != 0)
					{
						NamedPipeAPI.WriteText(hPipe, Environment.CommandLine);
						NamedPipeAPI.Close(hPipe);
					}
				}
				return true;
			}

			return false;
		}

		private static bool WizardModeFromCommandLine(List<string> args, bool isTrial)
		{
			if (ConditionalCompilation.Emx() || ConditionalCompilation.NEMX() || ConditionalCompilation.P2C())
			{
				foreach (string arg in args)
				{
					// Matched case-insensitively, so "/Wizard" also enters wizard mode. Only the
					// first match counts.
					if (arg.ToLower() == "/wizard")
					{
						// A trial license gets the demo warning instead of the wizard. The method
						// still returns true, so the app exits without opening the main window.
						if (isTrial)
						{
							string appName = Common.ResourceManager.GetHeaderExt("P2Commander.Title");

							MessageBox.Show(string.Format(Common.ResourceManager.GetHeader("SearchWizard.Demo.Warning"), appName),
							  appName + " " + Common.ResourceManager.GetHeader("DemoVersion"),
							  MessageBoxButtons.OK, MessageBoxIcon.None);

							return true;
						}

						Application.Run(new SearchWizard(true));

						return true;
					}

				}
			}

			return false;
		}

		#region application single instance test

		private static bool TestSingleAppInstance()
		{
			bool created;
			namedTestMutex = new Mutex(true, "emx_testing_single_app_mutex", out created);

			// The wait succeeds when this process owns the named mutex. Holding Shift at launch
			// counts as success, which lets a second instance start on purpose.
			return namedTestMutex.WaitOne(0, true) || ((Control.ModifierKeys & Keys.Shift) != 0);
		}

		#endregion


		static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			DialogResult res = DialogResult.Ignore;

			// Once the main form has closed, exceptions are ignored so that no dialog appears
			// during shutdown.
			if (MainForm.IsClosed)
			{
				return;
			}

			try
			{
				Trace.WriteLine(e.Exception);
				if (e.Exception is COMException)
				{
					// A COMException is written to the trace but shows no dialog, and the app
					// keeps running.
					return;
				}

				res = ShowThreadExceptionDialog(e.Exception);
			}
			catch (Exception ex)
			{
				// If logging or showing the dialog fails, the app logs that failure as best it can
				// and then exits.
				try
				{
					Trace.WriteLine(new Exception("Fatal exception when trying to process exception", ex));
				}
				finally
				{
					Application.Exit();
				}
			}

			// Only Abort ends the application. Retry and Ignore both let it continue.
			if (res == DialogResult.Abort)
			{
				Application.Exit();
			}
		}

		private static DialogResult ShowThreadExceptionDialog(Exception e)
		{
			string errorMsg = "An error occurred please contact the developer with the following information:\n\n";
			errorMsg = errorMsg + e.Message + "\r\n\r\nStack Trace:\r\n" + e.StackTrace;

			return MessageBox.Show(errorMsg, "Application Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Stop);
		}

		/// <summary>
		/// check to see if the config file is corrupt, and if it is delete it
		/// </summary>
		private static void CheckUserConfigFile()
		{
			try
			{
				// Opening the per-user configuration throws ConfigurationErrorsException when the
				// file cannot be parsed. The exception's Filename names that file.
				ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
			}
			catch (ConfigurationErrorsException ex)
			{
				string config = ex.Filename;
				if (File.Exists(config))
				{
					// After the file is deleted, the configuration is opened again so it rebuilds
					// with defaults. A second failure here is not caught and reaches Main's catch.
					File.Delete(config);

					//reload config with defaults
					ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
				}
			}
		}

		private static void ParseArgumentList(List<string> arguments)
		{
			string paramName = "LimitPstSizeMb:";
			foreach (string arg in arguments)
			{
				// For example, "LimitPstSizeMb:512" sets the limit to 512. Only the first such
				// argument is used. A value that is not a number makes Convert throw, which Main's
				// catch logs, and startup ends.
				if (arg.StartsWith(paramName))
				{
					string sizeValue = arg.Substring(paramName.Length);
					int size = Convert.ToInt32(sizeValue);
					((IConfig)Common.Config).LimitPstSizeMb = size;
					break;
				}
			}

			// "/wait" blocks startup until the first other process with the same name exits. This
			// lets a new copy wait out an old one before the single-instance test runs.
			if (arguments.Contains("/wait"))
			{
				using (Process currentProcess = Process.GetCurrentProcess())
				{
					Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);
					try
					{
						Process otherInstance = null;
						foreach (Process process in processes)
						{
							if (process.Id != currentProcess.Id)
							{
								otherInstance = process;
								break;
							}
						}

						if (otherInstance != null)
						{
							otherInstance.WaitForExit();
						}
					}
					finally
					{
						// Every Process object returned by the lookup is disposed, including the
						// one that was waited on.
						foreach (Process process in processes)
						{
							process.Dispose();
						}
					}
				}
			}
		}

		private static bool CheckRegistration(ObjectRef<bool> isTrial)
		{
			int days = 0;
			int exec = 0;

			bool restartRequested = false;


			// The callback receives the license code and maps it to at most one message box, plus
			// any trial or subscription dialog. days and exec are passed to the trial forms.
			LicenseInfo.CheckRegistrationStatus(ref exec, ref days,
				delegate(int licenseCode, StringBuilder customData)
				{
					MessageBoxIcon boxIcon = MessageBoxIcon.Warning; ;
					string message = null;
					switch ((RegistrationStatus)licenseCode)
					{
						case RegistrationStatus.KeyCorrupted:
							message = Common.ResourceManager.GetMessage("Register.KeyCorrupted");
							break;
						case RegistrationStatus.HardwardChnaged:
							message = string.Format(Common.ResourceManager.GetMessage("Register.InvalidHardwareLicense"), LicenseInfo.GetHardwareId());
							break;
						case RegistrationStatus.NoMoreHwdChanges:
							message = Common.ResourceManager.GetMessage("Register.NoMoreHwdChanges");
							break;
						case RegistrationStatus.Trial:
							TrialWarningForm trialWarningForm = new TrialWarningForm(false, days, exec);
							trialWarningForm.ShowDialog();
							restartRequested = trialWarningForm.RestartRequested;
							// Only an active trial marks the run as trial, which later blocks
							// wizard mode. An expired trial shows its form without setting the
							// flag.
							isTrial.Value = true;
							break;
						case RegistrationStatus.TrialExpired:
							TrialWarningForm trialWarningForm2 = new TrialWarningForm(true, days, exec);
							trialWarningForm2.ShowDialog();
							restartRequested = trialWarningForm2.RestartRequested;
							break;
						case RegistrationStatus.TempLicense:
							// A temporary key shows a days-left notice, except in the School and
							// ITT variants or when the key is permanent. In those cases no message
							// appears.
							if (!ConditionalCompilation.School() && !ConditionalCompilation.ITT() && !LicenseInfo.IsPermanentKey())
							{
								int daysLeft = LicenseInfo.GetDaysLeft();
								message = string.Format(Common.ResourceManager.GetHeader("Register.TemporaryKey"), daysLeft);
								boxIcon = MessageBoxIcon.Information;
							}
							break;
						case RegistrationStatus.LucasScewed:
							message = Common.ResourceManager.GetMessage("Register.TrialManipulated");
							break;
						case RegistrationStatus.KeyDisabled:
							message = Common.ResourceManager.GetMessage("Register.KeyDisabled");
							boxIcon = MessageBoxIcon.Information;
							break;
						case RegistrationStatus.MissingIACISServices:
							message = Common.ResourceManager.GetMessageExt("Register.NoIACIS");
							boxIcon = MessageBoxIcon.Information;
							break;
						case RegistrationStatus.IACISServicesDisbaled:
							message = Common.ResourceManager.GetMessageExt("Register.IACISDisabled");
							boxIcon = MessageBoxIcon.Information;
							break;
						case RegistrationStatus.TempLicenseNotAllowed:
							message = Common.ResourceManager.GetMessage("Register.TemporaryKeyNotAllowed");
							boxIcon = MessageBoxIcon.Error;
							break;

						//subscription based liceses

						case RegistrationStatus.Subscription:
							message = Common.ResourceManager.GetMessage("Register.KeyDisabled");
							boxIcon = MessageBoxIcon.Information;

							if (!Common.Config.HideSubscriptionExpirationForm)
							{
								// The constructor argument is true for Subscription and
								// SubscriptionInGracePeriod, and false for the two trial
								// subscription states. A config setting can hide the form in all
								// four cases.
								using (SubscriptionExpiredForm subscriptionExpiredForm = new SubscriptionExpiredForm(true))
								{
									subscriptionExpiredForm.ShowDialog();
								}
							}

							break;
						case RegistrationStatus.SubscriptionTrial:
							message = Common.ResourceManager.GetMessage("Register.KeyDisabled");
							boxIcon = MessageBoxIcon.Information;

							if (!Common.Config.HideSubscriptionExpirationForm)
							{
								using (SubscriptionExpiredForm subscriptionExpiredForm = new SubscriptionExpiredForm(false))
								{
									subscriptionExpiredForm.ShowDialog();
								}
							}

							break;
						case RegistrationStatus.SubscriptionInGracePeriod:
							if (!Common.Config.HideSubscriptionExpirationForm)
							{
								using (SubscriptionExpiredForm subscriptionExpiredForm = new SubscriptionExpiredForm(true))
								{
									subscriptionExpiredForm.ShowDialog();
								}
							}

							break;
						case RegistrationStatus.SubscriptionTrialInGracePeriod:
							if (!Common.Config.HideSubscriptionExpirationForm)
							{
								using (SubscriptionExpiredForm subscriptionExpiredForm = new SubscriptionExpiredForm(false))
								{
									subscriptionExpiredForm.ShowDialog();
								}
							}
							break;
						case RegistrationStatus.MastersKey:
							bool serialIsValid = LicenseInfo.CheckSerial();
							if (!serialIsValid)
							{
								MessageBox.Show("Serial not valid", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
								// An invalid serial returns from the callback before the status is
								// recorded and the toolbar commands are initialised.
								return;
							}
							break;
					}


					CommanderControlLib.Common.CurrentRegistrationStatus = (RegistrationStatus)licenseCode;
					CommanderControlLib.Common.InitToolbarMenuCommand();

					if (message != null)
					{
						// Only the Warning icon gets the "Warning" header. Any other icon uses
						// "Information", so TempLicenseNotAllowed shows an Error icon under an
						// "Information" header.
						MessageBox.Show(message, Common.ResourceManager.GetHeader(
							boxIcon == MessageBoxIcon.Warning ? "Warning" : "Information"),
							MessageBoxButtons.OK, boxIcon);
					}
				});
			return restartRequested;
		}
	}
}
