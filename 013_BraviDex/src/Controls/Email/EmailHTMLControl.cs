/*
 * Hosts a native HTML window from the wxHTML library inside a WinForms user control. The
 * constructor creates that window as a child of this control's handle and receives three native
 * handles back, SetHTML pushes markup into it, the Resize handler stretches the child window over
 * the client area, and Dispose closes it. If creation throws, the exception is traced and the
 * handles stay zero, so SetHTML and resizing then do nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;

namespace BraviDex.Controls.Email
{
	public class EmailHTMLControl : UserControl
	{
		private dorlafen.Interfaces.Gui.IGuiManager guiManager;

        /// <summary>
        /// Handle returned by CreateHTMLWindow and passed to HTMLWindow_SetHTML and
        /// CloseHTMLWindow; zero means the window was not created.
        /// </summary>
        private IntPtr htmlWindow = IntPtr.Zero;
        /// <summary>
        /// Child window handle written by CreateHTMLWindow through its ref argument; MoveWindow
        /// sizes it and HtmlWnd exposes it.
        /// </summary>
        private IntPtr htmlWnd = IntPtr.Zero;
        /// <summary>
        /// Second handle written by CreateHTMLWindow through ref; it is handed back unchanged to
        /// CloseHTMLWindow.
        /// </summary>
        private IntPtr parent = IntPtr.Zero;

        public IntPtr HtmlWnd
        {
            get { return htmlWnd; }
        }

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        
        [DllImport("wxHTML", EntryPoint = "CreateHTMLWindow", 
            CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr CreateHTMLWindow(IntPtr instance, IntPtr parentWindow, 
            ref IntPtr htmlWnd, ref IntPtr parent);

        [DllImport("wxHTML", EntryPoint = "CloseHTMLWindow", 
            CallingConvention = CallingConvention.Cdecl)]
        static extern int CloseHTMLWindow(IntPtr htmlWindow, IntPtr parent);

        [DllImport("wxHTML", EntryPoint = "HTMLWindow_SetHTML", 
            CallingConvention = CallingConvention.Cdecl)]
        static extern int HTMLWindow_SetHTML(IntPtr htmlWindow,
            [MarshalAs(UnmanagedType.LPWStr)] string html);

        /// <summary>
        /// The last argument is nonzero, so the moved window is repainted.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MoveWindow")]
        static extern int MoveWindow(IntPtr handle, int x, int y, int width, int height, int repaint);

        public EmailHTMLControl(dorlafen.Interfaces.Gui.IGuiManager guiManager)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            this.guiManager = guiManager;

            // Init HTML control
            try
            {   
                // The instance handle of this assembly's first module is the instance argument
                // CreateHTMLWindow receives.
                Module module = Assembly.GetExecutingAssembly().GetModules()[0];
                // Reading this.Handle creates the control's own window if needed, so the native
                // window has a parent to attach to.
                htmlWindow = CreateHTMLWindow(Marshal.GetHINSTANCE(module),
                    this.Handle, ref htmlWnd, ref parent);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                htmlWindow = IntPtr.Zero;
                htmlWnd = IntPtr.Zero;
            }
        }

        public void SetHTML(string html)
        {
            try
            {
                if(htmlWindow != IntPtr.Zero)
                {
                    HTMLWindow_SetHTML(htmlWindow, html);
                }
            }
            catch (Exception ex)
            {
                guiManager.ProcessException(ex);
            }
            
        }

        private void EmailHTMLControl_Resize(object sender, EventArgs e)
        {
            try
            {
                if (htmlWnd != IntPtr.Zero)
                {
                    // Places the child at the client origin and gives it the full client width and
                    // height, so it follows every resize.
                    MoveWindow(htmlWnd, 0, 0, ClientSize.Width, ClientSize.Height, 1);
                }
            }
            catch (Exception ex)
            {
                guiManager.ProcessException(ex);
            }
            
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            try
            {
                // Any exception from the native close is only traced, so the components and
                // base.Dispose still run afterwards.
                CloseHTMLWindow(htmlWindow, parent);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }
			
			if( disposing )
			{
                if (components != null)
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
            this.SuspendLayout();
            // 
            // EmailHTMLControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "EmailHTMLControl";
            this.Resize += new System.EventHandler(this.EmailHTMLControl_Resize);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
