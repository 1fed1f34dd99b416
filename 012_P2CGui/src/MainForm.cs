/*
 * Main ribbon window. The constructor starts a background thread that serves a named pipe: it
 * waits for a client, reads one length-prefixed text message, passes it to
 * ExplorerManager.OnPipeArguments and disconnects. It also resets the log folder and attaches a
 * trace listener, watches for drive removal, and builds the Constructor. On FormClosed, a shared
 * flag plus a manual-reset event stop the pipe thread, and handles are released only after it is
 * joined. MessageFilter forwards every key press to the explorer manager.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommanderControlLib.Views;
using CommanderControlLib;
using DevExpress.XtraBars.Ribbon;
using StickTools;
using UtilsLib.Utills;
using P2CGui;
using Elegant.Grid;
using P2CModel;
using P2CModel.Utils;

namespace P2CGui {
    public class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm {
        /// <summary>
        /// Win32 power broadcast message and its suspend and standby event codes, checked in
        /// WndProc.
        /// </summary>
        private const int WM_POWERBROADCAST = 0x0218;
        private const int PBT_APMSUSPEND = 0x0004;
        private const int PBT_APMSTANDBY = 0x0005;

        private Constructor.Constructor constructor;

        private Thread pipeThread = null;
        /// <summary>
        /// The stop request for the pipe thread, read and written only under syncPipe.
        /// </summary>
        private bool closePipeThread = false;
        private object syncPipe = new object();
        private int namedPipeHandle = 0;
        /// <summary>
        /// Event handle signalled on close to wake the pipe thread's Listen wait; 0 means none.
        /// </summary>
        private int closePipeEvent = 0;

        private DriveDetector driveDetector = null;
        private string appPath = null;

        private System.ComponentModel.IContainer components = null;

        public MainForm(string[] args) {
            InitializeComponent();

            appPath = Application.StartupPath;

            Text = CommonProjectDefinitions.GetApplicationTitle;

            using (BoundGridControl g = new BoundGridControl()) {
                g.Columns.Add(new Column());
            }

            try {
                // Manual reset with initial state off: once set, it stays signalled, so every
                // later Listen wait returns at once and the loop can see the stop flag.
                closePipeEvent = pipeAPI.CreateEvent((IntPtr)0, 1, 0, (IntPtr)0);
                pipeThread = new Thread(ThreadRun);
                pipeThread.Start();
            } catch (Exception e) {
                Trace.WriteLine(e);
            }

            // Stays null if log setup fails and is then passed to the Constructor as null.
            TextWriterTraceListener textTraceListener = null;

            try {
                // настраиваем вывод отладочной информации
                var logPath = NameChecker.PathCombine(ProjectsDefinition.LogFolder, "Logs");
                var logFile = logPath + "\\p2c.log";
                var prevFile = new FileInfo(logFile);
                // The previous log and every file in the log folder are deleted, with per-file
                // failures ignored, so each run starts with a fresh log.
                if (prevFile.Exists) prevFile.Delete();

                if (!Directory.Exists(logPath)) {
                    Directory.CreateDirectory(logPath);
                } else {
                    foreach (var f in Directory.GetFiles(logPath)) {
                        try {
                            File.Delete(f);
                        } catch (Exception ee) { }
                    }
                }

                var fs = new StreamWriter(logFile, false, Encoding.Unicode);
                textTraceListener = new CustomTextWriterTraceListener(fs);
                Trace.Listeners.Add(textTraceListener);
                // AutoFlush writes each trace line to the file at once, so the log is complete
                // even if the process ends abruptly.
                Trace.AutoFlush = true;
            } catch { }

            try {
                driveDetector = new DriveDetector(this);
                driveDetector.DeviceRemoved += OnDriveRemoved;
            } catch (Exception e) {
                Trace.WriteLine(e);
            }

            constructor = new Constructor.Constructor(this, textTraceListener);
            constructor.Build();
        }

        private void OnDriveRemoved(object sender, DriveDetectorEventArgs e) {
            try {
                // Runs only when the application's startup path begins with the removed drive's
                // string. Then only the first process found with each of the two names is killed.
                if (appPath.StartsWith(e.Drive)) {
                    var processes = Process.GetProcessesByName("TextConvertor");

                    if (processes.Length > 0) {
                        processes[0].Kill();
                    }

                    processes = Process.GetProcessesByName("FFVGui");

                    if (processes.Length > 0) {
                        processes[0].Kill();
                    }
                }
            } catch (Exception ee) {
                Trace.WriteLine(ee);
            }
        }

        private void ThreadRun() {
            try {
                // Server pipe with a 256-byte inbound and 0-byte outbound buffer. A 0 handle ends
                // the thread through the general catch below.
                namedPipeHandle = NamedPipeAPI.Create("p2c_runned_instance_pipe_server", 256, 0);
                if (namedPipeHandle == 0) {
                    throw new Exception("Failed to create pipe channel for commands");
                }

                while (true) {
                    lock (syncPipe) {
                        if (closePipeThread) {
                            return;
                        }
                    }

                    // Listen returns false when the close event fires; the loop then rechecks the
                    // flag and returns.
                    if (NamedPipeAPI.Listen(namedPipeHandle, closePipeEvent)) {
                        // Polls without sleeping until the connected client's message arrives or
                        // closing is requested.
                        while (!NamedPipeAPI.BytesWaitingOnPipe(namedPipeHandle)) {
                            lock (syncPipe) {
                                if (closePipeThread) {
                                    return;
                                }
                            }
                        }

                        string txt = NamedPipeAPI.ReadText(namedPipeHandle);
                        Common.ExplorerManager.OnPipeArguments(txt);

                        // Disconnecting frees the same pipe instance to accept the next client.
                        NamedPipeAPI.Disconnect(namedPipeHandle);
                    }
                }
            } catch (ThreadAbortException) {
                // Поток окончил свою работу
            } catch (Exception e) {
                Trace.WriteLine(e);
            }
        }

        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);

            if (m.Msg == WM_POWERBROADCAST) {
                // On suspend or standby, the Extended license build shows a warning and exits the
                // application. Other builds ignore the event.
                if (m.WParam == (IntPtr)PBT_APMSUSPEND || m.WParam == (IntPtr)PBT_APMSTANDBY) {
                    if (P2CModel.NativeWrappers.LicenseInfo.LicenseVersion == P2CModel.NativeWrappers.VersionType.Extended) {
                        MessageBox.Show(this, Common.ResourceManager.GetMessage("CloseOnStandbyWarning"),
                            Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Application.Exit();
                    }
                }
            }

            // Every message reaches the drive detector so it can raise DeviceRemoved.
            if (driveDetector != null) driveDetector.WndProc(ref m);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                if (constructor != null)
                    constructor.OnMainFormFormClosing(sender, e);
            } catch (Exception ex) {
                Trace.WriteLine(ex);
            }
        }

        /// <summary>
        /// Static, so IsClosed can be read without a form instance from any thread.
        /// </summary>
        private static object synClosed = new object();
        private static bool closed = false;

        /// <summary>
        /// The order matters: mark closed, set the stop flag, signal the event so Listen returns,
        /// then join. The event handle is closed only after the thread no longer waits on it. The
        /// finally block detaches all trace listeners so nothing writes to the log afterwards.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e) {
            try {
                lock (synClosed) {
                    closed = true;
                }

                lock (syncPipe) {
                    closePipeThread = true;
                }

                pipeAPI.SetEvent(closePipeEvent);

                // ждем пока завершится поток
                if ((pipeThread != null) && (pipeThread.IsAlive)) {
                    pipeThread.Join();
                    pipeAPI.CloseHandle(closePipeEvent);
                    closePipeEvent = 0;
                }

                if (namedPipeHandle != 0) {
                    NamedPipeAPI.Close(namedPipeHandle);
                }
            } catch (Exception ex) {
                Trace.WriteLine(ex);
            } finally {
                Trace.Flush();
                Trace.Close();
                Trace.Listeners.Clear();
            }
        }

        private void MainForm_Load(object sender, EventArgs e) {
            try {
                if (constructor != null)
                    constructor.OnMainFormLoad();
                else
                    this.Close();
            } catch (Exception ex) {
                Trace.WriteLine(ex);
            }
        }

        /// <summary>
        /// Reads the flag under synClosed so other threads see the value set in FormClosed.
        /// </summary>
        public static bool IsClosed {
            get {
                bool isClosed = false;
                lock (synClosed) {
                    isClosed = closed;
                }

                return isClosed;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the FormClosing, FormClosed and Load handlers that the lifecycle methods above
        /// depend on.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(877, 607);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "P2C";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Forwards each WM_KEYDOWN with its wParam cast to Keys and the current modifier keys.
    /// Returning false lets the message continue to its control as usual.
    /// </summary>
    internal class MessageFilter : IMessageFilter {
        private const int WM_KEYDOWN = 0x0100;

        public bool PreFilterMessage(ref Message m) {
            if (m.Msg == WM_KEYDOWN) {
                Common.ExplorerManager.OnHotKeyPressed((Keys)(int)m.WParam, Control.ModifierKeys);
            }
            return false;
        }
    }
}
