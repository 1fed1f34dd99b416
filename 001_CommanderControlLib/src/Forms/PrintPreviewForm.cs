/*
 * Shows a print preview of a message collection and prints it, either from the preview or straight
 * away when the form is opened for direct print or printer setup. The constructor connects a
 * PrintDocument to a MailMessagePrinter. Each PrintPage event asks the printer for one more page
 * and counts it, and EndPrint resets the printer so the next rendering pass starts from the first
 * page again. Every zoom and paging action ends in RefreshControls, which syncs the zoom text,
 * zoom buttons, start page and page label with the preview control and the currentPage/pagesCount
 * fields. Window size, fit-page state and zoom are read from Common.Config.PrintPreview at
 * start-up and written back when the form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CommanderControlLib.Printing;
using P2CModel.NodesLogic;

namespace CommanderControlLib.Forms
{
	public class PrintPreviewForm : Form
	{
		#region ComboBoxItem

		/// <summary>
		/// Combo box entry pairing the percent text the user sees with the zoom factor it stands
		/// for.
		/// </summary>
		private class ComboBoxZoomItem
		{
			public string itemName;
			public double itemValue;
			
			public ComboBoxZoomItem(string name,double value)
			{
				itemName = name;
				itemValue = value;
			}
			
			/// <summary>
			/// The combo box displays items through ToString, so this returns the percent text
			/// rather than the type name.
			/// </summary>
			public override string ToString()
			{
				return itemName;
			}

		}

		#endregion

        #region PrintPreviewSettings
        /// <summary>
        /// Window and zoom state that is kept in Common.Config between openings of the preview.
        /// </summary>
        public class PrintPreviewSettings
        {
            public int windowWidth;
            public int windowHeight;
            public CheckState fitPage;
            /// <summary>
            /// Zoom factor as used by PrintPreviewControl, where 1.0 means 100%.
            /// </summary>
            public double zoom;

            public PrintPreviewSettings(int width, int height, CheckState state, double zoom)
            {
                this.windowWidth = width;
                this.windowHeight = height;
                this.fitPage = state;
                this.zoom = zoom;                               
            }
                   
        };
        #endregion

		#region Const
		/// <summary>
		/// Number of preset zoom entries; with a step of 0.25 the presets run from 25% to 200%.
		/// </summary>
		private const int multiplicityOfSize = 8;
		/// <summary>
		/// Serves both as the gap between preset zoom entries and as the step for the zoom in/out
		/// buttons.
		/// </summary>
		private const double stepOfZoom = 25.0/100.0;
		/// <summary>
		/// Converts a zoom factor to a percent and back, so 1.5 becomes 150 and 150 becomes 1.5.
		/// </summary>
		private const double coefNormPercent = 100;
		/// <summary>
		/// SetSize clamps every requested zoom factor to the range minSize to maxSize.
		/// </summary>
		private const double maxSize = 2.0;
		private const double minSize = 0.25;
		/// <summary>
		/// Number of decimal places shown for the zoom percent, so a factor of 0.33333 displays as
		/// "33.33%".
		/// </summary>
		private const int numberFractDigits = 2;
        #endregion

        #region Fields

        private INodeCollection messages;
        private PrintSettings settings;
        private System.Drawing.Printing.PrintDocument docToPrint = new System.Drawing.Printing.PrintDocument();
		private bool directPrint, pageSetup;
		/// <summary>
		/// currentPage is zero-based and goes to PrintPreviewControl.StartPage; pagesCount is
		/// raised once per rendered page in docToPrint_PrintPage.
		/// </summary>
		private int pagesCount, currentPage;
        private MailMessagePrinter printer;

        #endregion 
		
		#region Controls

		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonPrint;

		#endregion

		#region Controls

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PrintPreviewControl printPreviewControl;
		private System.Windows.Forms.Label labelPage;
		private System.Windows.Forms.Button buttonPrev;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Button buttonSetup;
		private System.Windows.Forms.Button buttonFirst;
		private System.Windows.Forms.Button buttonLast;
		private System.Windows.Forms.ComboBox comboBoxZoom;
		private System.Windows.Forms.Button buttonZoomOut;
		private System.Windows.Forms.Button buttonZoomIn;
		private System.Windows.Forms.CheckBox checkBoxFitPage;

		#endregion

		#region Designer

		private IContainer components = null;

		#endregion

		#region Ctor

		public PrintPreviewForm( INodeCollection _messages, PrintSettings _settings, bool _directPrint, bool _pageSetup)
		{
			// InitializeComponent must run first because InitializeControls sets text, icons and
			// zoom on the controls it creates.
			InitializeComponent();
			InitializeControls();

            messages = _messages;
            settings = _settings;
			directPrint = _directPrint;
			pageSetup = _pageSetup;
			
			// For direct print or printer setup the preview is kept hidden, and the Load handler
			// takes over.
			if ( _directPrint || _pageSetup )
				this.Visible = false;

			// Assigning the document makes the preview control render it, which fires the
			// PrintPage and EndPrint handlers below.
			printPreviewControl.Document = docToPrint;

            docToPrint.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(docToPrint_PrintPage);
            docToPrint.EndPrint += new System.Drawing.Printing.PrintEventHandler(docToPrint_EndPrint);

            printer = new MailMessagePrinter(_messages, _settings);

            Common.SetCommonFormOptions(this);
		}

        /// <summary>
        /// Resets the printer after each full pass, so a later preview render or real print starts
        /// from page one.
        /// </summary>
        private void docToPrint_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs ev)
        {
            try
            {
                printer.Reset();
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);         
            }  
        }

        /// <summary>
        /// A true result from OnNextPage means the last page is done, so HasMorePages is its
        /// negation. Each call adds one to pagesCount, the last page included.
        /// </summary>
        private void docToPrint_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
        {
            try
            {
                ev.HasMorePages = !printer.OnNextPage(ev);
                pagesCount++;
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }    
        }

		#endregion

        #region Handlers

        /// <summary>
        /// Wired to buttonPrint. Prints the document with its current printer settings and then
        /// closes the form with OK.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            try
            {
                docToPrint.Print();

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);    
            }   
        }

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
            try
            {
                currentPage++;
                RefreshControls();
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }   
		}

		private void buttonPrev_Click(object sender, System.EventArgs e)
		{
            try
            {
                currentPage--; 
                RefreshControls();
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }   
		}

		private void buttonFirst_Click(object sender, System.EventArgs e)
		{
            try
            {
                currentPage = 0;
                RefreshControls();
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }   	
		}

		/// <summary>
		/// The last page index is pagesCount - 1, so for 5 counted pages this shows StartPage 4.
		/// </summary>
		private void buttonLast_Click(object sender, System.EventArgs e)
		{
            try
            {
                currentPage = pagesCount - 1;
                RefreshControls();
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }   	
		}

		/// <summary>
		/// Disposes the printer and stores the current size, fit-page state and zoom, which
		/// InitializeControls reads back next time.
		/// </summary>
		private void PrintPreviewForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
            try
            {
                printer.Dispose();
                PrintPreviewSettings tmp = new PrintPreviewSettings(this.Width, this.Height,
							                checkBoxFitPage.CheckState,printPreviewControl.Zoom);
                Common.Config.PrintPreview = tmp;
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }      
		}

		/// <summary>
		/// In direct-print mode this prints at once; in page-setup mode it opens the print dialog.
		/// Otherwise the form stays a normal preview.
		/// </summary>
		private void PrintPreviewForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				if ( directPrint )
				{
					buttonOk_Click(this,null);
				}
				else if ( pageSetup )
				{
					buttonSetup_Click(this,null);
				}
			}
			catch ( Exception exc )
			{
				Common.ExplorerManager.OnProcessException(exc);
			}   
		}
		
		/// <summary>
		/// The dialog is bound to docToPrint, so the printer chosen there is used by the Print call
		/// that follows.
		/// </summary>
		private void buttonSetup_Click(object sender, System.EventArgs e)
		{
            try
            {
                System.Windows.Forms.PrintDialog printDialog = new PrintDialog();
                printDialog.Document = docToPrint; 

                DialogResult result = printDialog.ShowDialog(this);

                if (result == DialogResult.OK)
                {
                    docToPrint.Print();

                    DialogResult = DialogResult.OK;
                    Close();
                }
                else if (directPrint || pageSetup)
                {
                    Close();
                }
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }    
		}
		
		private void comboBoxZoom_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			try
			{
				SetSize(((ComboBoxZoomItem)comboBoxZoom.SelectedItem).itemValue);
			}
			catch ( Exception exc )
			{
				Common.ExplorerManager.OnProcessException(exc);
			}   
		}
		
		private void buttonZoomOut_Click(object sender, System.EventArgs e)
		{
			try
			{
				SetSize(printPreviewControl.Zoom - stepOfZoom);
			}
			catch ( Exception exc )
			{
				Common.ExplorerManager.OnProcessException(exc);
			}   
		}
		
		private void buttonZoomIn_Click(object sender, System.EventArgs e)
		{
			try
			{
				SetSize(printPreviewControl.Zoom + stepOfZoom);
			}
			catch ( Exception exc )
			{
				Common.ExplorerManager.OnProcessException(exc);
			}   
		}
		
		/// <summary>
		/// Applies typed text only on Enter. For "150%" the percent sign is removed, 150 / 100
		/// gives 1.5, and SetSize clamps and applies it. Text that does not parse is replaced by
		/// the current zoom through RefreshControls.
		/// </summary>
		private void comboBoxZoom_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if ( e.KeyCode == Keys.Return )
				{
					string expres = comboBoxZoom.Text;
					DeletePercentSymbol(ref expres);
					
					double tmp = 0;
					if ( Double.TryParse(expres,out tmp) )
					{
						tmp = tmp / coefNormPercent;
						SetSize(tmp);
					}
					else
					{
						RefreshControls();
					}
				}
			}
			catch ( Exception exc )
			{
				Common.ExplorerManager.OnProcessException(exc);
			}   
		}
		
		/// <summary>
		/// AutoZoom makes the preview control fit the whole page itself; clearing it leaves the
		/// Zoom value to the zoom controls.
		/// </summary>
		private void checkBoxFitPage_CheckStateChanged(object sender, System.EventArgs e)
		{
			if ( checkBoxFitPage.CheckState == CheckState.Checked )
			{
				printPreviewControl.AutoZoom = true;
			}
			else
			{
				printPreviewControl.AutoZoom = false;
			}
		}
		
		/// <summary>
		/// Refreshes on each paint of the preview, so the page label and buttons follow pagesCount
		/// as the rendering counts pages.
		/// </summary>
		private void printPreviewControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
            RefreshControls();
		}
		#endregion

		#region Service Subroutines
		/// <summary>
		/// For i from 0 to 7 the factor is (i + 1) * 0.25, giving entries from "25%" (0.25) to
		/// "200%" (2.0).
		/// </summary>
		private void FillComboBoxZoom()
		{
			for (int i = 0;i < multiplicityOfSize; ++i)
			{
				double size = (i+1) * stepOfZoom;
				string displaySize = string.Format("{0}%",size * coefNormPercent);
				comboBoxZoom.Items.Add(new ComboBoxZoomItem(displaySize,size));
			}
		}
		
		/// <summary>
		/// Removes only one trailing '%'. An empty string is left unchanged, so indexing the last
		/// character never happens on it.
		/// </summary>
		private void DeletePercentSymbol( ref string expres )
		{
			if ( expres.CompareTo("") != 0 )
			{
				if ( expres[expres.Length-1].CompareTo('%') == 0 )
				{
					expres = expres.Remove(expres.Length-1);
				}
			}
		}
		
		private void SetZoomControls()
		{
			double size = Math.Round(printPreviewControl.Zoom*coefNormPercent,numberFractDigits);
			comboBoxZoom.Text = string.Format("{0}%",size);	
		}
		
		/// <summary>
		/// Zoom out is disabled only at exactly minSize and zoom in only at exactly maxSize, which
		/// are the values SetSize clamps to.
		/// </summary>
		private void RefreshButtonsZoomEnable()
		{
			buttonZoomOut.Enabled = true;
			buttonZoomIn.Enabled = true;
			
			if ( printPreviewControl.Zoom == minSize )
			{
				buttonZoomOut.Enabled = false;
			}
			if ( printPreviewControl.Zoom == maxSize )
			{
				buttonZoomIn.Enabled = false;
			}
		}
		
		private void RefreshControls()
		{
			SetZoomControls();
			RefreshButtonsZoomEnable();
			SetPagingControls();
			RefreshButtonsPagingEnable();
		}
		
		/// <summary>
		/// The argument is a zoom factor, not a percent. For example 3.0 is clamped to 2.0 and 0.1
		/// to 0.25.
		/// </summary>
		private void SetSize( double percent )
		{
			if ( percent < minSize )
			{
				percent = minSize;
			}
			else if ( percent > maxSize )
			{
				percent = maxSize;
			}

			printPreviewControl.Zoom = percent;
			RefreshControls();
			
			// Setting a zoom by hand clears fit-page; the CheckStateChanged handler then turns
			// AutoZoom off, so the chosen zoom stays.
			checkBoxFitPage.CheckState = CheckState.Unchecked;
		}
		
		private void InitializeControls()
		{
			buttonClose.Text = Common.ResourceManager.GetHeader("Close");
			buttonPrint.Text = Common.ResourceManager.GetHeader("PrintOptionsForm.buttonPrint");
			buttonSetup.Text = Common.ResourceManager.GetHeader("PrintOptionsForm.buttonSetup");
			this.Text = Common.ResourceManager.GetHeader("PrintPreviewForm.Title");
			
			this.Icon = Common.ImageKeeper.GetIcon("print");
			
			checkBoxFitPage.Text = Common.ResourceManager.GetHeader("PrintOptionsForm.fitPage");
			
			buttonZoomOut.ImageList = Common.ImageKeeper.SmallIconsList;
			buttonZoomOut.ImageIndex = Common.ImageKeeper.GetIconIndex("zoomout");
			buttonZoomIn.ImageList = Common.ImageKeeper.SmallIconsList;
			buttonZoomIn.ImageIndex = Common.ImageKeeper.GetIconIndex("zoomin");
			buttonFirst.ImageList = Common.ImageKeeper.SmallIconsList;
			buttonFirst.ImageIndex = Common.ImageKeeper.GetIconIndex("button_first");
			buttonPrev.ImageList = Common.ImageKeeper.SmallIconsList; 
			buttonPrev.ImageIndex = Common.ImageKeeper.GetIconIndex("button_prev");
			buttonNext.ImageList = Common.ImageKeeper.SmallIconsList;
			buttonNext.ImageIndex = Common.ImageKeeper.GetIconIndex("button_next");
			buttonLast.ImageList = Common.ImageKeeper.SmallIconsList;
			buttonLast.ImageIndex = Common.ImageKeeper.GetIconIndex("button_last");

           
            // Restores the saved window size, fit-page state and, when fit-page is off, the saved
            // zoom.
            PrintPreviewSettings tmp = Common.Config.PrintPreview; 
            this.Width = tmp.windowWidth;
            this.Height = tmp.windowHeight;

            checkBoxFitPage.CheckState = tmp.fitPage;
			
			if ( checkBoxFitPage.CheckState == CheckState.Checked )
			{
				printPreviewControl.AutoZoom = true;
			}
			else
			{
				printPreviewControl.AutoZoom = false;
                printPreviewControl.Zoom = tmp.zoom;
            }

			printPreviewControl.UseAntiAlias = true;
			// The presets are added after the zoom is restored; RefreshControls then shows the
			// actual zoom as text, whatever preset is nearest.
			FillComboBoxZoom();			
			
			RefreshControls();
		}
		
		/// <summary>
		/// On the first page Prev and First are disabled; otherwise, on the last page, Next and
		/// Last are. With pagesCount 1 and currentPage 0, the first check and the single-page check
		/// together disable all four buttons.
		/// </summary>
		private void RefreshButtonsPagingEnable()
		{
			buttonFirst.Enabled = true;
			buttonPrev.Enabled = true;
			buttonNext.Enabled = true;
			buttonLast.Enabled = true;
			
			if ( currentPage == 0 )
			{
				buttonPrev.Enabled = false;
				buttonFirst.Enabled = false;
			}
			else if ( currentPage == pagesCount-1 )
			{
				buttonNext.Enabled = false;
				buttonLast.Enabled = false;
			}
			
			if ( pagesCount == 1 )
			{
				buttonNext.Enabled = false;
				buttonLast.Enabled = false;
			}
		}
		
		/// <summary>
		/// The label is one-based, so currentPage 2 of 5 pages reads "Page 3 of 5".
		/// </summary>
		private void SetPagingControls()
		{
			printPreviewControl.StartPage = currentPage;
			labelPage.Text = string.Format("Page {0} of {1}",currentPage+1,pagesCount);	
		}		
		
		#endregion 

        protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the layout. buttonClose has no Click handler; its DialogResult of Cancel closes
		/// the form when it is shown modally.
		/// </summary>
		private void InitializeComponent()
		{
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelPage = new System.Windows.Forms.Label();
            this.buttonPrev = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonFirst = new System.Windows.Forms.Button();
            this.buttonLast = new System.Windows.Forms.Button();
            this.comboBoxZoom = new System.Windows.Forms.ComboBox();
            this.buttonZoomOut = new System.Windows.Forms.Button();
            this.buttonZoomIn = new System.Windows.Forms.Button();
            this.printPreviewControl = new System.Windows.Forms.PrintPreviewControl();
            this.checkBoxFitPage = new System.Windows.Forms.CheckBox();
            this.buttonSetup = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonClose.Location = new System.Drawing.Point(547, 699);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 25);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonPrint
            // 
            this.buttonPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrint.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonPrint.Location = new System.Drawing.Point(466, 699);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(75, 25);
            this.buttonPrint.TabIndex = 1;
            this.buttonPrint.Text = "buttonPrint";
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.labelPage);
            this.panel1.Controls.Add(this.buttonPrev);
            this.panel1.Controls.Add(this.buttonNext);
            this.panel1.Controls.Add(this.buttonFirst);
            this.panel1.Controls.Add(this.buttonLast);
            this.panel1.Controls.Add(this.comboBoxZoom);
            this.panel1.Controls.Add(this.buttonZoomOut);
            this.panel1.Controls.Add(this.buttonZoomIn);
            this.panel1.Controls.Add(this.printPreviewControl);
            this.panel1.Controls.Add(this.checkBoxFitPage);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(634, 687);
            this.panel1.TabIndex = 0;
            // 
            // labelPage
            // 
            this.labelPage.AutoSize = true;
            this.labelPage.Location = new System.Drawing.Point(294, 9);
            this.labelPage.Name = "labelPage";
            this.labelPage.Size = new System.Drawing.Size(54, 13);
            this.labelPage.TabIndex = 0;
            this.labelPage.Text = "labelPage";
            // 
            // buttonPrev
            // 
            this.buttonPrev.Enabled = false;
            this.buttonPrev.Location = new System.Drawing.Point(265, 4);
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.Size = new System.Drawing.Size(24, 24);
            this.buttonPrev.TabIndex = 5;
            this.buttonPrev.UseVisualStyleBackColor = true;
            this.buttonPrev.Click += new System.EventHandler(this.buttonPrev_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(385, 4);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(24, 24);
            this.buttonNext.TabIndex = 6;
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonFirst
            // 
            this.buttonFirst.Enabled = false;
            this.buttonFirst.Location = new System.Drawing.Point(236, 4);
            this.buttonFirst.Name = "buttonFirst";
            this.buttonFirst.Size = new System.Drawing.Size(24, 24);
            this.buttonFirst.TabIndex = 4;
            this.buttonFirst.UseVisualStyleBackColor = true;
            this.buttonFirst.Click += new System.EventHandler(this.buttonFirst_Click);
            // 
            // buttonLast
            // 
            this.buttonLast.Location = new System.Drawing.Point(414, 4);
            this.buttonLast.Name = "buttonLast";
            this.buttonLast.Size = new System.Drawing.Size(24, 24);
            this.buttonLast.TabIndex = 7;
            this.buttonLast.UseVisualStyleBackColor = true;
            this.buttonLast.Click += new System.EventHandler(this.buttonLast_Click);
            // 
            // comboBoxZoom
            // 
            this.comboBoxZoom.FormattingEnabled = true;
            this.comboBoxZoom.Location = new System.Drawing.Point(41, 6);
            this.comboBoxZoom.Name = "comboBoxZoom";
            this.comboBoxZoom.Size = new System.Drawing.Size(74, 21);
            this.comboBoxZoom.TabIndex = 1;
            this.comboBoxZoom.SelectionChangeCommitted += new System.EventHandler(this.comboBoxZoom_SelectionChangeCommitted);
            this.comboBoxZoom.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBoxZoom_KeyUp);
            // 
            // buttonZoomOut
            // 
            this.buttonZoomOut.Location = new System.Drawing.Point(11, 4);
            this.buttonZoomOut.Name = "buttonZoomOut";
            this.buttonZoomOut.Size = new System.Drawing.Size(24, 24);
            this.buttonZoomOut.TabIndex = 0;
            this.buttonZoomOut.UseVisualStyleBackColor = true;
            this.buttonZoomOut.Click += new System.EventHandler(this.buttonZoomOut_Click);
            // 
            // buttonZoomIn
            // 
            this.buttonZoomIn.Location = new System.Drawing.Point(120, 4);
            this.buttonZoomIn.Name = "buttonZoomIn";
            this.buttonZoomIn.Size = new System.Drawing.Size(24, 24);
            this.buttonZoomIn.TabIndex = 2;
            this.buttonZoomIn.UseVisualStyleBackColor = true;
            this.buttonZoomIn.Click += new System.EventHandler(this.buttonZoomIn_Click);
            // 
            // printPreviewControl
            // 
            this.printPreviewControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.printPreviewControl.Location = new System.Drawing.Point(0, 32);
            this.printPreviewControl.Name = "printPreviewControl";
            this.printPreviewControl.Size = new System.Drawing.Size(633, 653);
            this.printPreviewControl.TabIndex = 7;
            this.printPreviewControl.Paint += new System.Windows.Forms.PaintEventHandler(this.printPreviewControl_Paint);
            // 
            // checkBoxFitPage
            // 
            this.checkBoxFitPage.Checked = true;
            this.checkBoxFitPage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxFitPage.Location = new System.Drawing.Point(163, 4);
            this.checkBoxFitPage.Name = "checkBoxFitPage";
            this.checkBoxFitPage.Size = new System.Drawing.Size(114, 24);
            this.checkBoxFitPage.TabIndex = 3;
            this.checkBoxFitPage.Text = "checkBoxFitPage";
            this.checkBoxFitPage.UseCompatibleTextRendering = true;
            this.checkBoxFitPage.CheckStateChanged += new System.EventHandler(this.checkBoxFitPage_CheckStateChanged);
            // 
            // buttonSetup
            // 
            this.buttonSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSetup.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSetup.Location = new System.Drawing.Point(385, 699);
            this.buttonSetup.Name = "buttonSetup";
            this.buttonSetup.Size = new System.Drawing.Size(75, 25);
            this.buttonSetup.TabIndex = 0;
            this.buttonSetup.Text = "buttonSetup";
            this.buttonSetup.UseVisualStyleBackColor = true;
            this.buttonSetup.Click += new System.EventHandler(this.buttonSetup_Click);
            // 
            // PrintPreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(634, 734);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonSetup);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.buttonClose);
            this.MinimumSize = new System.Drawing.Size(465, 500);
            this.Name = "PrintPreviewForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PrintPreviewForm";
            this.Load += new System.EventHandler(this.PrintPreviewForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrintPreviewForm_FormClosed);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

		#endregion
	}
}
