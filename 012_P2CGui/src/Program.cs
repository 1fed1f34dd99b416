/*
 * Starts the Windows Forms application. It first seeks administrator rights, hooks the exception
 * handlers, repairs a broken per-user config and reads the command-line switches. It then enforces
 * a single instance, checks registration and loads resources, and finally runs either the search
 * wizard or the main form. The single-instance test comes before registration, so a second launch
 * forwards its command line through a named pipe and exits without showing any license dialog. The
 * two mutexes sit in static fields, so this process keeps them until it ends. Any exception that
 * escapes startup goes to WriteException, which writes a log file and falls back to the Windows
 * event log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using UtilsLib.Utills;
using UtilsLib;
using P2CGui.Properties;
using System.Configuration;
using P2CModel;
using UtilsLib.Generic;
using RennoVia.Controls;
using P2CModel.NativeWrappers;
using P2CModel.Utils;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using dorlafen.Controls;
using CommanderControlLib;
using CommanderControlLib.Managers;
using CommanderControlLib.Wizards.SearchWizard;
using P2CModel.Model;
using CommanderControlLib.Forms;
using DevExpress.Skins;
using DevExpress.UserSkins;

namespace P2CGui
{
	internal static class Program
	{
		/// <summary>
		/// Keeps the test mutex referenced for the life of the process, so the ownership taken in
		/// TestSingleAppInstance stays with this instance.
		/// </summary>
		private static Mutex namedTestMutex;
		private static Mutex appInstanceMutex;

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			try
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				// When not elevated, the process tries to relaunch itself elevated; if that launch
				// starts, this copy returns so only the elevated one continues.
				if (!UacLauncher.IsRunAsAdmin())
				{
					if (UacLauncher.TryRunSelfAsAdmin())
					{
						return;
					}

					// The optional warning lets the user go on without elevation; any result other
					// than OK ends startup, and the checkbox choice is written back and saved.
					if (Common.Config.CommonSettings.ShowNoAdminPrivilegesWarning)
					{
						CustomMessageBoxForm form = new CustomMessageBoxForm(Common.ResourceManager.GetMessageExt("P2CStartedWithoutAdminPrivileges"));
						if (form.ShowDialog() != DialogResult.OK)
						{
							return;
						}
						var settings = Common.Config.CommonSettings;
						settings.ShowNoAdminPrivilegesWarning = form.ShowThisMessageAgain;
						Common.Config.CommonSettings = settings;
						Common.Config.Save();
					}
				}

				// Hooked before the remaining startup steps, so later unhandled exceptions on any
				// thread reach Application_ThreadException.
				AppDomain.CurrentDomain.UnhandledException += Application_UnhandledException;

				CheckUserConfigFile();

				SkinManager.Default.RegisterAssembly(typeof(RenreRex).Assembly);

				var arguments = new List<string>(args);
				// May block on /wait until another copy exits, so it runs before the
				// single-instance test.
				ParseArgumentList(arguments);

				// True means another instance is running and this process has already warned the
				// user or forwarded its command line, so it stops here.
				bool runned = TestSingleInstance(arguments);
				if (runned)
				{
					return;
				}

				ObjectRef<bool> isTrial = new ObjectRef<bool>(false);
				bool restartRequested = CheckRegistration(isTrial);
				if (restartRequested)
				{
					return;
				}

				LoadResources();

				// Taken only after registration passed; throws if this process cannot own the
				// instance mutex.
				appInstanceMutex = CreateMainAppInstance();

				Application.ThreadException += Application_ThreadException;

				runned = WizardModeFromCommandLine(arguments, isTrial.Value);
				if (runned)
				{
					return;
				}

				Application.AddMessageFilter(new MessageFilter());
				// The main form receives the original args, which hold the same items as the
				// parsed list.
				Application.Run(new MainForm(args));
			}
			catch (Exception ex)
			{
				WriteException(ex);
			}
		}

		/// <summary>
		/// With at most one trace listener, it deletes any old p2c.log, creates the Logs folder and
		/// attaches a fresh Unicode writer, so each logged failure starts a new file. An
		/// IOException during that setup is ignored and the exception goes only to the listeners
		/// already present. After writing, the listeners are flushed, closed and cleared. If
		/// anything else throws, both exceptions go to the Windows event log.
		/// </summary>
		private static void WriteException(Exception ex)
		{
			try
			{
				if (Trace.Listeners.Count < 2)
				{
					string logFolder = NameChecker.PathCombine(ProjectsDefinition.LogFolder, "Logs");
					// For example, a LogFolder of C:\Data gives C:\Data\Logs\p2c.log.
					string logPath = logFolder + "\\p2c.log";

					try
					{
						FileInfo fileInfo = new FileInfo(logPath);
						if (fileInfo.Exists)
						{
							fileInfo.Delete();
						}
						if (!Directory.Exists(logFolder))
						{
							Directory.CreateDirectory(logFolder);
						}

						TextWriter writer = new StreamWriter(logPath, true, Encoding.Unicode);
						Trace.Listeners.Add(new CustomTextWriterTraceListener(writer));
					}
					catch (IOException)
					{
					}
				}

				Trace.WriteLine(ex);
				Trace.Flush();
				Trace.Close();
				Trace.Listeners.Clear();
			}
			catch (Exception exception)
			{
				// The entry assembly's full name serves as the event source, and it is registered
				// under the Application log if it does not yet exist.
				string logSource = Assembly.GetEntryAssembly().GetName().FullName;

				// Создаем источник EventLog-файла. Источник - есть ваше приложение.
				// Этим же именем сгенерированого источника будут именоваться и записи в EventLog.
				if (!EventLog.SourceExists(logSource))
				{
					EventLog.CreateEventSource(logSource, "Application");
				}

				StringBuilder builder = new StringBuilder();
				builder.Append("First exception :\r\n").Append(ex.Message)
					.Append("\r\nFirst Exception StackTrace :\r\n").AppendLine(ex.StackTrace);
				builder.Append("\r\nSecond exception :\r\n").Append(exception.Message)
					.Append("\r\nSecond Exception StackTrace :\r\n").Append(exception.StackTrace);
				EventLog.WriteEntry(logSource, builder.ToString(), EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// Passes non-UI-thread failures to the same handler as UI-thread ones; ExceptionObject is
		/// cast directly to Exception.
		/// </summary>
		private static void Application_UnhandledException(object sender, UnhandledExceptionEventArgs args)
		{
			Exception ex = (Exception)args.ExceptionObject;
			Application_ThreadException(sender, new System.Threading.ThreadExceptionEventArgs(ex));
		}

		private static Mutex CreateMainAppInstance()
		{
			bool tmp;
			// The created flag is ignored; WaitOne with a zero timeout succeeds at once when this
			// process already owns the mutex and fails when another process holds it.
			Mutex mutex = new Mutex(true, CommanderControlLib.Common.AppInstanceMutexName, out tmp);
			if (!mutex.WaitOne(0, true))
			{
				throw new Exception("App instance mutex is not signed");
			}
			return mutex;
		}

		private static void LoadResources()
		{
			// The resource manager is built only in these build configurations, and the new
			// instance is not stored here.
			if (ConditionalCompilation.P2CCompanion() || ConditionalCompilation.FFV() || ConditionalCompilation.P2C())
			{
				new DefaultResourceManager(Assembly.GetAssembly(typeof(Program)), "P2CGui.Resource.Icons.",
					"P2CGui.Resource.Images.", "P2CGui.Resource.Text.HeaderResources_EN",
					"P2CGui.Resource.Text.MessageResources_EN");
			}
		}

		private static bool TestSingleInstance(List<string> arguments)
		{
			if (!TestSingleAppInstance())
			{
				// A plain launch or /wizard gets the warning. Any other arguments go to the
				// running instance through the pipe, and a zero handle means the connection
				// failed, so nothing is sent. This match is exact, so "/Wizard" takes the pipe
				// path.
				if ((arguments.Count == 0) || arguments.Contains("/wizard"))
				{
					MessageBox.Show(Common.ResourceManager.GetMessageExt("CannotStartTheSecondInstance"),
						Common.ResourceManager.GetHeader("Warning"),
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					int handle = NamedPipeAPI.Connect("p2c_runned_instance_pipe_server");
					if (handle != 0)
					{
						NamedPipeAPI.WriteText(handle, Environment.CommandLine);
						NamedPipeAPI.Close(handle);
					}
				}
				// Returns true whether or not anything was sent, so the caller exits either way.
				return true;
			}
			return false;
		}

		private static bool WizardModeFromCommandLine(List<string> args, bool isTrial)
		{
			// Only these build configurations honour /wizard. The switch is compared after
			// ToLower, so "/WIZARD" also matches, and the wizard runs as the whole message loop
			// instead of MainForm.
			if (ConditionalCompilation.Emx() || ConditionalCompilation.NEMX() || ConditionalCompilation.P2C())
			{
				foreach (string s in args)
				{
					if (s.ToLower() == "/wizard")
					{
						Application.Run(new SearchWizard(true));

						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Succeeds when this process gets the mutex or when Shift is held at launch; Shift lets a
		/// second instance start anyway.
		/// </summary>
		private static bool TestSingleAppInstance()
		{
			bool tmp;
			namedTestMutex = new Mutex(true, "p2c_testing_single_app_mutex", out tmp);
			return namedTestMutex.WaitOne(0, true) || (Control.ModifierKeys & Keys.Shift) != 0;
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			DialogResult result = DialogResult.Ignore;
			// Once the main form has closed, exceptions are dropped without logging.
			if (MainForm.IsClosed)
			{
				return;
			}
			try
			{
				Trace.WriteLine(e.Exception);

				// COM exceptions are only traced and show no dialog. For other exceptions, Abort
				// exits the application, while Retry and Ignore both let it keep running.
				if (!(e.Exception is COMException))
				{
					result = ShowThreadExceptionDialog(e.Exception);
				}
			}
			catch (Exception ex)
			{
				try
				{
					Trace.WriteLine(new Exception("Fatal exception when trying to process exception", ex));
				}
				finally
				{
					Application.Exit();
				}
			}
			if (result == DialogResult.Abort)
			{
				Application.Exit();
			}
		}

		private static DialogResult ShowThreadExceptionDialog(Exception e)
		{
			string errorMsg = "An error occurred please contact the developer with the following information:\n\n";
			errorMsg = errorMsg + e.Message + "\r\n\r\nStack Trace:\r\n" + e.StackTrace;
			return MessageBox.Show(errorMsg, "Application Error",
				MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Stop);
		}

		private static void CheckUserConfigFile()
		{
			try
			{
				// Opening the per-user configuration makes it be parsed. A corrupt file raises
				// ConfigurationErrorsException naming that file, which is deleted so the reopen
				// starts from defaults. When no file is named, File.Exists returns false and the
				// error is dropped.
				ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
			}
			catch (ConfigurationErrorsException ex)
			{
				string message = ex.Filename;
				if (File.Exists(message))
				{
					File.Delete(message);
					ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
				}
			}
		}

		private static void ParseArgumentList(List<string> arguments)
		{
			string argumentValue;
			int tmp;
			// For example, LimitPstSizeMb:500 sets the limit to 500. Only the first matching
			// argument counts, the prefix is case-sensitive, and a non-numeric value throws
			// FormatException, which Main catches.
			string limitPstSizeArgument = "LimitPstSizeMb:";
			foreach (string argument in arguments)
			{
				if (argument.StartsWith(limitPstSizeArgument))
				{
					argumentValue = argument.Substring(limitPstSizeArgument.Length);
					tmp = Convert.ToInt32(argumentValue);
					((P2CModel.Model.IConfig)Common.Config).LimitPstSizeMb = tmp;
					break;
				}
			}

			// /wait blocks until the first other process with the same name exits. Every Process
			// object fetched is disposed in the finally block.
			if (arguments.Contains("/wait"))
			{
				using (Process currentProcess = Process.GetCurrentProcess())
				{
					Process[] processByName = Process.GetProcessesByName(currentProcess.ProcessName);
					try
					{
						Process theOtherProcess = null;
						foreach (Process process in processByName)
						{
							if (process.Id != currentProcess.Id)
							{
								theOtherProcess = process;
								break;
							}
						}
						if (theOtherProcess != null)
						{
							theOtherProcess.WaitForExit();
						}
					}
					finally
					{
						foreach (Process process in processByName)
						{
							process.Dispose();
						}
					}
				}
			}
		}

		/// <summary>
		/// The status callback writes into the captured restartRequested and into isTrial; the
		/// ObjectRef lets the caller see the trial flag. Only a live Trial sets isTrial, and either
		/// trial dialog can request a restart.
		/// </summary>
		static private bool CheckRegistration(ObjectRef<bool> isTrial)
		{
			int days = 0;
			int exec = 0;
			bool restartRequested = false;
			LicenseInfo.CheckRegistrationStatus(ref exec, ref days,
				(licenseCode, customData) =>
				{
					MessageBoxIcon mi = MessageBoxIcon.Warning;
					string message = null;
					switch ((RegistrationStatus)licenseCode)
					{
						case RegistrationStatus.KeyCorrupted:
							message = Common.ResourceManager.GetMessage("Register.KeyCorrupted");
							break;

						case RegistrationStatus.InvalidSeveralHardwareLicense:
							message = string.Format(Common.ResourceManager.GetMessage("Register.InvalidHardwareLicense"), LicenseInfo.GetHardwareId());
							break;

						case RegistrationStatus.HardwareLicenseMaxCount:
							message = Common.ResourceManager.GetMessage("Register.NoMoreHwdChanges");
							break;

						case RegistrationStatus.Trial:
							TrialWarningForm trialWarning1 = new TrialWarningForm(false, days, exec);
							trialWarning1.ShowDialog();
							restartRequested = trialWarning1.RestartRequested;
							isTrial.Value = true;
							break;

						case RegistrationStatus.TrialExpired:
							TrialWarningForm trialWarning2 = new TrialWarningForm(true, days, exec);
							trialWarning2.ShowDialog();
							restartRequested = trialWarning2.RestartRequested;
							break;

						case RegistrationStatus.TemporaryKeyUsed:
							// School and ITT builds, and permanent keys, skip the days-left
							// notice.
							if (!ConditionalCompilation.School() && !ConditionalCompilation.ITT() && !LicenseInfo.IsPermanentKey())
							{
								int temporaryKeyDaysLeft = LicenseInfo.GetDaysLeft();
								message = string.Format(Common.ResourceManager.GetHeader("Register.TemporaryKey"),
									temporaryKeyDaysLeft);
								mi = MessageBoxIcon.Information;
							}
							break;

						case RegistrationStatus.TrialManipulated:
							message = Common.ResourceManager.GetMessage("Register.TrialManipulated");
							break;

						case RegistrationStatus.USBMissing:
							message = Common.ResourceManager.GetMessage("Register.KeyDisabled");
							mi = MessageBoxIcon.Information;
							break;

						case RegistrationStatus.InvalidServerName:
							message = Common.ResourceManager.GetMessageExt("Register.NoIACIS");
							mi = MessageBoxIcon.Information;
							break;

						case RegistrationStatus.InvalidServerMAC:
							message = Common.ResourceManager.GetMessageExt("Register.IACISDisabled");
							mi = MessageBoxIcon.Information;
							break;

						case RegistrationStatus.TemporaryKeyNotAllowed:
							message = Common.ResourceManager.GetMessage("Register.TemporaryKeyNotAllowed");
							mi = MessageBoxIcon.Stop;
							break;

						case RegistrationStatus.CloudSubscriptionExpired:
							message = Common.ResourceManager.GetMessage("Register.KeyDisabled");
							mi = MessageBoxIcon.Information;
							if (!Common.Config.HideSubscriptionExpirationForm)
							{
								using (SubscriptionExpiredForm expiredForm = new SubscriptionExpiredForm(true))
								{
									expiredForm.ShowDialog();
								}
							}
							break;

						case RegistrationStatus.CloudSubscriptionDisabled:
							message = Common.ResourceManager.GetMessage("Register.KeyDisabled");
							mi = MessageBoxIcon.Information;
							if (!Common.Config.HideSubscriptionExpirationForm)
							{
								using (SubscriptionExpiredForm expiredForm = new SubscriptionExpiredForm(false))
								{
									expiredForm.ShowDialog();
								}
							}
							break;
						case RegistrationStatus.CloudSubscriptionExpiredButInitialized:
							if (!Common.Config.HideSubscriptionExpirationForm)
							{
								using (SubscriptionExpiredForm expiredForm = new SubscriptionExpiredForm(true))
								{
									expiredForm.ShowDialog();
								}
							}
							break;
						case RegistrationStatus.CloudSubscriptionDisabledButInitialized:
							if (!Common.Config.HideSubscriptionExpirationForm)
							{
								using (SubscriptionExpiredForm expiredForm = new SubscriptionExpiredForm(false))
								{
									expiredForm.ShowDialog();
								}
							}
							break;
						// An invalid development serial returns from the callback before the
						// status is recorded or the toolbar commands are set up.
						case RegistrationStatus.DevelopmentRegistered:
							bool serialChecked = LicenseInfo.CheckSerial();
							if (!serialChecked)
							{
								MessageBox.Show(@"Serial not valid", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
								return;
							}
							break;
					}
					CommanderControlLib.Common.CurrentRegistrationStatus = (RegistrationStatus)licenseCode;
					CommanderControlLib.Common.InitToolbarMenuCommand();
					// The header reads Warning only for the warning icon; Information and Stop
					// messages both use the Information header.
					if (message != null)
					{
						MessageBox.Show(message,
							Common.ResourceManager.GetHeader(mi == MessageBoxIcon.Warning ? "Warning" : "Information"),
							MessageBoxButtons.OK, mi);
					}
				});
			return restartRequested;
		}
	}
}
