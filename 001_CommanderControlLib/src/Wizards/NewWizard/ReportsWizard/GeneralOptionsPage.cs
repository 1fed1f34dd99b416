/*
 * Builds the first page of the reports wizard. The constructor localizes the controls, points each
 * sample link at a file under the application folder, fills the destination box with a Reports
 * folder under the cases folder (creating it if needed) and maps each report radio button to a
 * ReportTypes value in buttonTypes. That map is the shared state: the CheckedChanged handler uses
 * it to push the chosen type to reportWizard as soon as a button is checked, and FillData reads it
 * again when copying the type, output path and option flags out. LoadSettings goes the other way,
 * from saved settings back to the controls.
 */
using System;
using System.Windows.Forms;
using P2CModel;
using UtilsLib.Utills;
using System.Collections.Generic;
using P2CModel.Reports;
using System.IO;
using System.Diagnostics;
using Model = P2CModel.Model;
using P2CTypes;

namespace CommanderControlLib.Wizards.NewWizard.ReportsWizard
{
    public partial class GeneralOptionsPage : ReportBasePage
    {
        /// <summary>
        /// Links each report radio button to the report type it selects. The CheckedChanged handler
        /// and FillData both find the chosen type through this map, so a button with no entry here
        /// never sets a report type.
        /// </summary>
        Dictionary<RadioButton, ReportTypes> buttonTypes =
            new Dictionary<RadioButton, ReportTypes>();

        public GeneralOptionsPage()
        {
            InitializeComponent();

            HeaderTitle = Common.ResourceManager.GetHeader( "ReportsWizard.GeneralOptionsPage.HeaderTitle" );
            HeaderText = Common.ResourceManager.GetHeader( "ReportsWizard.GeneralOptionsPage.HeaderText" );
            ListViewItemText = Common.ResourceManager.GetHeader( "ReportsWizard.GeneralOptionsPage.HeaderTitle" );

			// Add Sample report links (lnk...)
			string lnkText = Common.ResourceManager.GetHeader( "ReportsWizard.GeneralOptionsPage.linkLbViewExample" );

			// Every sample link gets the same localized caption and the same click handler. The
			// handler tells the links apart only by the relative path stored in each label's first
			// link's LinkData.
			lnkHTMLReport.Text = lnkText;
			lnkHTMLReport.Links[ 0 ].LinkData = sampleReportHTML;
			lnkHTMLReport.LinkClicked += new LinkLabelLinkClickedEventHandler( linkClicked );

			lnkSimpleReport.Text = lnkText;
			lnkSimpleReport.Links[ 0 ].LinkData = sampleReportTXT;
			lnkSimpleReport.LinkClicked += new LinkLabelLinkClickedEventHandler( linkClicked );

			lnkCSVReport.Text = lnkText;
			lnkCSVReport.Links[ 0 ].LinkData = sampleReportCSV;
			lnkCSVReport.LinkClicked += new LinkLabelLinkClickedEventHandler( linkClicked );

			lnkSummaryReport.Text = lnkText;
			lnkSummaryReport.Links[ 0 ].LinkData = sampleReportSummary;
			lnkSummaryReport.LinkClicked += new LinkLabelLinkClickedEventHandler( linkClicked );

			lnkRTFSimpleReport.Text = lnkText;
			lnkRTFSimpleReport.Links[ 0 ].LinkData = sampleRTFSimpleReport;
			lnkRTFSimpleReport.LinkClicked += new LinkLabelLinkClickedEventHandler( linkClicked );

			lnkEmailReport.Text = lnkText;
			lnkEmailReport.Links[ 0 ].LinkData = sampleReportHTMLEmail;
			lnkEmailReport.LinkClicked += new LinkLabelLinkClickedEventHandler( linkClicked );

            lnkMalwareScanResultsReport.Text = lnkText;
            lnkMalwareScanResultsReport.Links[0].LinkData = sampleReportMalwareScan;
            lnkMalwareScanResultsReport.LinkClicked += new LinkLabelLinkClickedEventHandler(linkClicked);

			 Common.GetHeaderFromResources(
                "ReportsWizard.GeneralOptionsPage.",
                labelTypes, 
                radioButtonHTMLReport,
                radioButtonCsvReport, radioButtonSimpleTextReport, 
                radioButtonSummaryReport, radioButtonRTFSimpleTextReport,
                radioButtonEmailReport, radioButtonMalwareScanResultsReport,
                checkBoxIncludeVfs, 
                labelDestinationFolder, buttonBrowse, 
                checkBoxOpenReportOnFinish,
                saveDefault );

            SetToolTips( );

            // A cases folder setting that names a .p2c file (matched case-insensitively) is cut
            // back to its parent folder, and the shortened value is written back into the
            // configuration. For example, C:\Cases\demo.p2c becomes C:\Cases.
            if ( Common.Config.CasesFolder.ToLower( ).Contains( ".p2c" ) )
            {
                Common.Config.CasesFolder = Common.Config.CasesFolder.Substring( 0, Common.Config.CasesFolder.LastIndexOf( "\\" ) );
            }

            string reportsPath = NameChecker.PathCombine(Common.Config.CasesFolder, "Reports" );

            // The trailing backslash keeps the box in the same folder-plus-separator form that
            // buttonBrowse_Click produces.
            textBoxDest.Text = reportsPath + "\\";

            // Creating the folder here means the default destination already exists before the
            // user moves on.
            if ( !Directory.Exists( reportsPath ) )
            {
                Directory.CreateDirectory( reportsPath );
            }

            // The VFS option is hidden and starts unchecked, so FillData sets IncludeVfs to false
            // unless LoadSettings has restored a saved true value.
            checkBoxIncludeVfs.Checked = false;
            checkBoxIncludeVfs.Visible = false;

			// These pairs must match the switch in LoadSettings, which maps report types back to
			// buttons; both need to change together.
			buttonTypes.Add( radioButtonSummaryReport, ReportTypes.HTMLSummary );
            buttonTypes.Add( radioButtonRTFSimpleTextReport, ReportTypes.RTF );
			buttonTypes.Add( radioButtonHTMLReport, ReportTypes.HTML );
			buttonTypes.Add( radioButtonSimpleTextReport, ReportTypes.Simple );
			buttonTypes.Add( radioButtonCsvReport, ReportTypes.Csv );
			buttonTypes.Add( radioButtonEmailReport, ReportTypes.EmailReport );
            buttonTypes.Add( radioButtonMalwareScanResultsReport, ReportTypes.MalwareScanResults );

			 radioButtonMalwareScanResultsReport.Visible = FeatureType.All.HasFlag(FeatureType.MalwareScan);
        }
		 /// <summary>
		 /// Builds an absolute path by appending the stored relative path to the application base
		 /// directory and refuses to start a file that does not exist. Otherwise it hands the path
		 /// to Process.Start, which opens it in the program associated with its extension. Any
		 /// failure, including the not-found case, goes to the shared exception handler instead of
		 /// escaping the event.
		 /// </summary>
		 private void linkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		 {
			 try
			 {
				 string file = e.Link.LinkData as string;
				 file = AppDomain.CurrentDomain.BaseDirectory + file;

				 var fi = new FileInfo( file );

				 if ( !fi.Exists )
				 {
					 throw new FileNotFoundException( "The requested file was not found: " + fi.FullName );
				 }

				 Process.Start( file );
			 }
			 catch( Exception ex )
			 {
				 Common.ExplorerManager.OnProcessException( ex );
			 }
		 }

        /// <summary>
        /// Gives each report button its own ToolTip, whose text comes from a resource key built
        /// from the button's name. Setting ReshowDelay to 0 shows the next tip at once when the
        /// pointer moves to another control.
        /// </summary>
        private void SetToolTips( )
        {
            var toolTip1 = new ToolTip( );

            toolTip1.SetToolTip( radioButtonCsvReport, Common.ResourceManager.GetHeader( "ReportsWizard.GeneralOptionsPage.radioButtonCsvReport.ToolTip" ) );
            toolTip1.ReshowDelay = 0;

            var toolTip2 = new ToolTip( );

            toolTip2.SetToolTip( radioButtonHTMLReport, Common.ResourceManager.GetHeader( "ReportsWizard.GeneralOptionsPage.radioButtonHTMLReport.ToolTip" ) );
            toolTip2.ReshowDelay = 0;

            var toolTip3 = new ToolTip( );

            toolTip3.SetToolTip( radioButtonSimpleTextReport, Common.ResourceManager.GetHeader( "ReportsWizard.GeneralOptionsPage.radioButtonSimpleTextReport.ToolTip" ) );
            toolTip3.ReshowDelay = 0;

            var toolTip4 = new ToolTip( );

            toolTip4.SetToolTip( radioButtonSummaryReport, Common.ResourceManager.GetHeader( "ReportsWizard.GeneralOptionsPage.radioButtonSummaryReport.ToolTip" ) );
            toolTip4.ReshowDelay = 0;

            var toolTip5 = new ToolTip( );

            toolTip5.SetToolTip( radioButtonRTFSimpleTextReport, Common.ResourceManager.GetHeader( "ReportsWizard.GeneralOptionsPage.radioButtonRTFSimpleTextReport.ToolTip" ) );
            toolTip5.ReshowDelay = 0;

            var toolTip6 = new ToolTip( );

            toolTip6.SetToolTip( radioButtonEmailReport, Common.ResourceManager.GetHeader( "ReportsWizard.GeneralOptionsPage.radioButtonEmailReport.ToolTip" ) );
            toolTip6.ReshowDelay = 0;

            var toolTip7 = new ToolTip();

            toolTip7.SetToolTip(radioButtonMalwareScanResultsReport, Common.ResourceManager.GetHeader("ReportsWizard.GeneralOptionsPage.radioButtonMalwareScanResultsReport.ToolTip"));
            toolTip7.ReshowDelay = 0;


        }

        /// <summary>
        /// Copies saved settings back into the controls only when the wizard has settings. Checking
        /// a radio button here raises the CheckedChanged handler, which also pushes the type to
        /// reportWizard. A type with no matching case leaves the designer default, the HTML button,
        /// checked.
        /// </summary>
        public override void LoadSettings()
        {
            if ( reportWizard.ReportSettings != null )
            {
                checkBoxIncludeVfs.Checked = reportWizard.ReportSettings.IncludeVfs;

                switch ( reportWizard.ReportSettings.ReportType )
                {
                    case ReportTypes.Csv:
                        {
                            radioButtonCsvReport.Checked = true;
                            break;
                        }
                    case ReportTypes.Simple:
                        {
                            radioButtonSimpleTextReport.Checked = true;
                            break;
                        }
                    case ReportTypes.HTMLSummary:
                        {
                            radioButtonSummaryReport.Checked = true;
                            break;
                        }
                    case ReportTypes.RTF:
                        {
                            radioButtonRTFSimpleTextReport.Checked = true;
                            break;
                        }
                    case ReportTypes.HTML:
                        {
                            radioButtonHTMLReport.Checked = true;
                            break;
                        }
					case ReportTypes.EmailReport:
						{
							radioButtonEmailReport.Checked = true;
							break;
						}
                    case ReportTypes.MalwareScanResults:
                        {
                            radioButtonMalwareScanResultsReport.Checked = true;
                            break;
                        }
                }

                checkBoxIncludeVfs.Checked = reportWizard.ReportSettings.IncludeVfs;
                checkBoxOpenReportOnFinish.Checked = reportWizard.ReportSettings.OpenReportOnFinish;
            }
        }

        /// <summary>
        /// Collects the page's choices. It fetches the active case info only when the wizard has
        /// none yet, takes the trimmed destination text as the output path, and stores the type of
        /// the first checked button found in buttonTypes. If no button is checked, ReportType keeps
        /// whatever value it already had.
        /// </summary>
        public override void FillData( )
        {
            if ( reportWizard.CaseInfo == null )
            {
                Model.Case caseItem = null;
                Common.Model.GetActiveCaseThrow( out caseItem );

                reportWizard.CaseInfo = caseItem.Info;
            }

            reportWizard.OutputPath = textBoxDest.Text.Trim( );

            foreach ( var button in buttonTypes.Keys )
            {
                if ( button.Checked )
                {
                    reportWizard.ReportType = buttonTypes[ button ];
                    break;
                }
            }

            // IncludeInvInfo is set to true on every call, whatever the controls show.
            IncludeInvInfo = true;
            IncludeVfs = checkBoxIncludeVfs.Checked;
            OpenReportOnFinish = checkBoxOpenReportOnFinish.Checked;
        }

        /// <summary>
        /// Only an OK result changes the destination box. A backslash is appended unless one is
        /// already present, so D:\Out becomes D:\Out\ while the drive root D:\ stays as it is.
        /// </summary>
        private void buttonBrowse_Click( object sender, EventArgs e )
        {
            try
            {
                var folderSelection = new FolderBrowserDialog();

                if ( folderSelection.ShowDialog( this ) == DialogResult.OK )
                {
                    textBoxDest.Text = folderSelection.SelectedPath;

                    if ( !textBoxDest.Text.EndsWith( "\\" ) )
                    {
                        textBoxDest.Text += "\\";
                    }

                }
            }
            catch ( Exception error )
            {
                Common.ExplorerManager.OnProcessException( error );
            }
        }

        /// <summary>
        /// All seven report radio buttons share this handler. It acts only for the button that
        /// became checked. Unchecking the other buttons raises this handler again for each of them,
        /// but those calls stop at the Checked test, so OnReportTypeChanged runs once per
        /// selection.
        /// </summary>
        private void radioButtonSummaryReport_CheckedChanged( object sender, EventArgs e )
        {
            try
            {
                var rb = sender as RadioButton;

                if ( rb != null && rb.Checked )
                {
                    if ( buttonTypes.ContainsKey( rb ) )
                    {
                        reportWizard.ReportType = buttonTypes[ rb ];
                    }

                    foreach ( var button in buttonTypes.Keys )
                    {
                        if ( button != rb )
                        {
                            button.Checked = false;
                        }
                    }

                    reportWizard.OnReportTypeChanged(  );
                }
            }
            catch ( Exception ex )
            {
                Common.ExplorerManager.OnProcessException( ex );
            }

        }

        /// <summary>
        /// Turning the option off also clears it, so a disabled box cannot leave IncludeVfs true in
        /// FillData. Turning it on only re-enables the box and leaves its check state alone.
        /// </summary>
        public void SetActiveVFSCheckBox( bool active )
        {
            try
            {
                if ( !active )
                {
                    checkBoxIncludeVfs.Checked = false;
                }

                checkBoxIncludeVfs.Enabled = active;
            }
            catch ( Exception ex )
            {
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        /// <summary>
        /// Enables or disables only the email report button.
        /// </summary>
        public void SetActiveHTMLReport( bool active )
        {
            try
            {
                radioButtonEmailReport.Enabled = active;
            }
            catch ( Exception ex )
            {
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        public void SetActiveMalwareScanResultsReport( bool active )
        {
            try
            {
                radioButtonMalwareScanResultsReport.Enabled = active;
            }
            catch (Exception ex)
            {
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        private void checkBoxIncludeVfs_CheckedChanged( object sender, EventArgs e )
        {
        }

        /// <summary>
        /// Reads the checkbox when called, so the value reflects its state at that moment rather
        /// than at page load.
        /// </summary>
        public bool SaveOptionsAsDefault
        {
            get
            {
                return saveDefault.Checked;
            }
        }
    }
}
