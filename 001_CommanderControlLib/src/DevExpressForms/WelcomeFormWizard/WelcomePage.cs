/*
 * Builds a welcome screen, hosted inside a caller-supplied XtraForm, that offers four actions: add
 * evidence, export, open a case file and create a case. The constructor creates the layout, then
 * Init styles the panels, disables export in trial mode, fills the labels through
 * Common.GetHeaderFromResources, and finally InitButtons assigns button images and mouse handlers.
 * Each button shows one of three preloaded images (normal, hover, pushed), swapped by its
 * MouseMove, MouseDown and MouseLeave handlers. Each click handler delegates to
 * Common.ExplorerManager and closes the parent form only when the action succeeds; any exception
 * goes to OnProcessException instead.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

#endregion

namespace CommanderControlLib.DevExpressForms.WelcomeFormWizard
{
    /// <summary>
    /// User control sized 720x407, with one large panel on top and three smaller panels below; each
    /// panel holds a header label, a description label and an image button.
    /// </summary>
    public class WelcomePage : XtraUserControl
    {
        private IContainer components;
        /// <summary>
        /// The primary panel holds the add-evidence controls; the export, open-case and create-case
        /// panels each hold their own button and two labels.
        /// </summary>
        private PanelControl primaryBackground;
        private PanelControl exportBackground;
        private PanelControl openCaseBackground;
        private PanelControl createCaseBackground;
        private SimpleButton addEvidenceButton;
        private SimpleButton exportButton;
        private SimpleButton openCaseButton;
        private SimpleButton createCaseButton;
        private LabelControl addEvidenceLabel;
        private LabelControl addEvidenceDescriptionLabel;
        private LabelControl exportHeaderDescriptionLabel;
        private LabelControl exportHeaderLabel;
        private LabelControl openCaseHeaderDescriptionLabel;
        private LabelControl openCaseHeaderLabel;
        private LabelControl createCaseHeaderDescriptionLabel;
        private LabelControl createCaseHeaderLabel;

        // Buttons
        private Image addEvidenceButtonImage = Common.ImageKeeper.GetImage("WelcomeForm.addEvidencebuttonmain.png");
        /// <summary>
        /// The hover and push images are only assigned by the mouse handlers; the plain image is
        /// the resting state that MouseLeave restores.
        /// </summary>
        private Image addEvidenceButtonImageHover = Common.ImageKeeper.GetImage("WelcomeForm.addEvidencebuttonrollover.png");
        private Image addEvidenceButtonImagePush = Common.ImageKeeper.GetImage("WelcomeForm.addEvidencebuttonhit.png");

        private Image exportButtonImage = Common.ImageKeeper.GetImage("WelcomeForm.exportbuttonmain.png");
        private Image exportButtonImageHover = Common.ImageKeeper.GetImage("WelcomeForm.exportbuttonrollover.png");
        private Image exportButtonImagePush = Common.ImageKeeper.GetImage("WelcomeForm.exportbuttonhit.png");
        /// <summary>
        /// Used only when export is disabled; in that case no mouse handlers are attached to the
        /// export button, so this image stays in place.
        /// </summary>
        private Image exportButtonImageDisabled = Common.ImageKeeper.GetImage("WelcomeForm.exportbuttondisabled.png");

        private Image openCaseButtonImage = Common.ImageKeeper.GetImage("WelcomeForm.opencasebuttonmain.png");
        private Image openCaseButtonImageHover = Common.ImageKeeper.GetImage("WelcomeForm.opencasebuttonrollover.png");
        private Image openCaseButtonImagePush = Common.ImageKeeper.GetImage("WelcomeForm.opencasebuttonhit.png");

        private Image createCaseButtonImage = Common.ImageKeeper.GetImage("WelcomeForm.createcasebuttonmain.png");
        private Image createCaseButtonImageHover = Common.ImageKeeper.GetImage("WelcomeForm.createcasebuttonrollover.png");
        private Image createCaseButtonImagePush = Common.ImageKeeper.GetImage("WelcomeForm.createcasebuttonhit.png");


        /// <summary>
        /// Owner form that the page closes after a successful action; it also owns the open-file
        /// dialog and gets the application icon in the constructor.
        /// </summary>
        private XtraForm parentForm;

        /// <summary>
        /// The order matters: InitializeComponent creates the controls that Init and the border
        /// assignments use, so neither can run before it.
        /// </summary>
        public WelcomePage(XtraForm parent, bool isTrial)
        {
            parentForm = parent;
            parentForm.Icon = Common.ImageKeeper.GetIcon("emx_app_icon");
            InitializeComponent();
            Init(isTrial);
            // Panel borders are cleared only after InitializeComponent and Init have run, so all
            // four panels end up with no border.
            createCaseBackground.BorderStyle = BorderStyles.NoBorder;
            openCaseBackground.BorderStyle = BorderStyles.NoBorder;
            exportBackground.BorderStyle = BorderStyles.NoBorder;
            primaryBackground.BorderStyle = BorderStyles.NoBorder;
        }
        /// <summary>
        ///     Init body of the form.
        /// </summary>
        /// <param name="isTrial">Flag that defines if export availability.
        ///     If true then export is disabled.
        /// </param>
        void Init(bool isTrial)
        {
            // Each panel gets flat styling plus a background image; the three lower panels share
            // the same image resource, and the top panel uses its own.
            primaryBackground.LookAndFeel.SetFlatStyle();
            primaryBackground.Appearance.Image = Common.ImageKeeper.GetImage("WelcomeForm.welcomePrimaryField.png");
            exportBackground.LookAndFeel.SetFlatStyle();
            exportBackground.Appearance.Image = Common.ImageKeeper.GetImage("WelcomeForm.welcomeLowerFields.png");
            createCaseBackground.LookAndFeel.SetFlatStyle();
            createCaseBackground.Appearance.Image = Common.ImageKeeper.GetImage("WelcomeForm.welcomeLowerFields.png");
            openCaseBackground.LookAndFeel.SetFlatStyle();
            openCaseBackground.Appearance.Image = Common.ImageKeeper.GetImage("WelcomeForm.welcomeLowerFields.png");
            // A chained assignment gives all three controls the same value, !isTrial; InitButtons
            // later reads exportButton.Enabled to pick the export image and decide whether to
            // attach handlers.
            exportButton.Enabled =
                exportHeaderDescriptionLabel.Enabled =
                    exportHeaderLabel.Enabled = !isTrial;

            // The prefix and the eight labels (four descriptions, then four headers) are handed to
            // Common.GetHeaderFromResources; the designer texts set in InitializeComponent are
            // what the labels show before this call.
            string prefix = "EMX_WelcomeForm.";
            Common.GetHeaderFromResources(prefix,
                new System.Windows.Forms.Control[]
                {
                    this.addEvidenceDescriptionLabel, this.exportHeaderDescriptionLabel,
                    this.openCaseHeaderDescriptionLabel, this.createCaseHeaderDescriptionLabel,
                    this.addEvidenceLabel, this.exportHeaderLabel, this.openCaseHeaderLabel, this.createCaseHeaderLabel
                });
            // Must run after the Enabled assignment above, since the export branch in InitButtons
            // depends on it.
            InitButtons();
        }

        void InitButtons()
        {
            // All four buttons use the same named skin, and each starts with its resting image.
            addEvidenceButton.LookAndFeel.SkinName = "WelcomePage_Buttons";
            exportButton.LookAndFeel.SkinName = "WelcomePage_Buttons";
            openCaseButton.LookAndFeel.SkinName = "WelcomePage_Buttons";
            createCaseButton.LookAndFeel.SkinName = "WelcomePage_Buttons";
            addEvidenceButton.BackgroundImage = addEvidenceButtonImage;
            addEvidenceButton.MouseLeave += addEvidenceButton_MouseLeave;
            addEvidenceButton.MouseDown += addEvidenceButton_MouseDown;
            addEvidenceButton.MouseMove += addEvidenceButton_MouseMove;
            // When export is disabled, the button shows the disabled image with no hover or push
            // handlers, and both export labels turn gray; the header is grayed through
            // Appearance.ForeColor, the description through ForeColor.
            if (exportButton.Enabled)
            {
                exportButton.BackgroundImage = exportButtonImage;
                exportButton.MouseLeave += exportButton_MouseLeave;
                exportButton.MouseDown += exportButton_MouseDown;
                exportButton.MouseMove += exportButton_MouseMove;
            }
            else
            {
                exportButton.BackgroundImage = exportButtonImageDisabled;
                exportHeaderLabel.Appearance.ForeColor =
                    exportHeaderDescriptionLabel.ForeColor = Color.Gray;
            }
            openCaseButton.BackgroundImage = openCaseButtonImage;
            openCaseButton.MouseLeave += openCaseButton_MouseLeave;
            openCaseButton.MouseDown += openCaseButton_MouseDown;
            openCaseButton.MouseMove += openCaseButton_MouseMove;
            createCaseButton.BackgroundImage = createCaseButtonImage;
            createCaseButton.MouseLeave += createCaseButton_MouseLeave;
            createCaseButton.MouseDown += createCaseButton_MouseDown;
            createCaseButton.MouseMove += createCaseButton_MouseMove;
        }

        /// <summary>
        ///     Checks whether the mouse location lies within the button bounds.
        /// </summary>
        /// <param name="mouseRelativeLocation">Mouse location relative to the button.</param>
        /// <param name="button">Button to check.</param>
        private bool IsMouseOverButton(Point mouseRelativeLocation, SimpleButton button)
        {
            // Returns true when the point lies within 0..Width and 0..Height, edges included. For
            // an 83x83 button, X=83 counts as inside, while X=84 or X=-1 counts as outside.
            return
                (mouseRelativeLocation.X < 0
                 || mouseRelativeLocation.Y < 0
                 || mouseRelativeLocation.X > button.Width
                 || mouseRelativeLocation.Y > button.Height)
                    ? false
                    : true;
        }

        /// <summary>
        /// All four click handlers follow the same pattern: call an ExplorerManager action, close
        /// parentForm only on a true result, and pass any exception to OnProcessException so the
        /// welcome form stays open.
        /// </summary>
        void addEvidenceButton_Click(object sender, EventArgs e)
        {
            try
            {
                // If the result is false, the welcome form stays open and the user can pick
                // another action.
                if (Common.ExplorerManager.OnAddNewEvidence())
                    parentForm.Close();
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        void exportButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The export button starts the search wizard with a null argument.
                if (Common.ExplorerManager.OnSearchWizard(null))
                    parentForm.Close();
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        void openCaseButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The using block disposes the dialog on every path, including when an exception
                // is thrown.
                using (OpenFileDialog fileDlg = new OpenFileDialog())
                {
                    // The dialog starts in the configured cases folder, and its filter string
                    // comes from the "CaseFilterAll" message resource.
                    fileDlg.InitialDirectory = Common.Config.CasesFolder;
                    fileDlg.Filter = Common.ResourceManager.GetMessageExt("CaseFilterAll");
                    // ParentForm is the dialog owner; on Cancel nothing is piped and the form
                    // stays open.
                    if (fileDlg.ShowDialog(parentForm) == System.Windows.Forms.DialogResult.OK)
                    {
                        // Builds a command-line style string with the file name in quotes, so a
                        // path containing spaces stays one argument: a chosen file "…\My Case.x"
                        // becomes EMX.exe "…\My Case.x".
                        Common.ExplorerManager.OnPipeArguments(string.Format("{0} \"{1}\"", "EMX.exe",
                            fileDlg.FileName));
                        parentForm.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Create-case action: if OnAddNewCase returns true, parentForm closes; a false result
        /// keeps the welcome form open.
        /// </summary>
        void createCaseButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Closes the welcome form only when OnAddNewCase reports true.
                if (Common.ExplorerManager.OnAddNewCase())
                    parentForm.Close();
            }
            catch (Exception exc)
            {
                Common.ExplorerManager.OnProcessException(exc);
            }
        }

        /// <summary>
        /// Handler for CreateCaseButton MouseMove event.
        /// Uses to change button's background image when user mouses over button.
        /// </summary>
        /// <param name="sender">Event's source object.</param>
        /// <param name="e">Arguments of mouse-move event.</param>
        private void createCaseButton_MouseMove(object sender, MouseEventArgs e)
        {
            // There are three outcomes. With the left button held and the pointer dragged outside,
            // the button reverts to its normal image; with the left button held inside, it shows
            // the pushed image; in every other case, including no button or the right button held,
            // it shows the hover image.
            if (e.Button == MouseButtons.Left && !IsMouseOverButton(e.Location, sender as SimpleButton))
                createCaseButton.BackgroundImage = createCaseButtonImage;
            else if (e.Button == MouseButtons.Left)
                createCaseButton.BackgroundImage = createCaseButtonImagePush;
            else
                createCaseButton.BackgroundImage = createCaseButtonImageHover;
        }

        /// <summary>
        /// Handler for CreateCaseButton MouseDown event.
        /// Uses to change button's background image when user pushes mouse down.
        /// </summary>
        /// <param name="sender">Event's source object.</param>
        /// <param name="e">
        /// Arguments of mouse-down event.
        /// Unused.
        /// </param>
        private void createCaseButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Shows the pushed image for any mouse button, not only the left one; the next
            // MouseMove then corrects the image as described there.
            createCaseButton.BackgroundImage = createCaseButtonImagePush;
        }

        /// <summary>
        /// Handler for CreateCaseButton MouseLeave event.
        /// Uses to change button's background image when user unhovers
        /// button.
        /// </summary>
        /// <param name="sender">Event's source object.</param> 
        /// <param name="e">
        /// Arguments of mouse-leave event.
        /// Unused.
        /// </param>
        private void createCaseButton_MouseLeave(object sender, EventArgs e)
        {
            // Restores the resting image whenever the pointer leaves, regardless of the last hover
            // or push state.
            createCaseButton.BackgroundImage = createCaseButtonImage;
        }

        /// <summary>
        /// Handler for OpenCaseButton MouseMove event.
        /// Uses to change button's background image when user mouses over button.
        /// </summary>
        /// <param name="sender">Event's source object.</param>
        /// <param name="e">Arguments of mouse-move event.</param>
        private void openCaseButton_MouseMove(object sender, MouseEventArgs e)
        {
            // Same three-way image choice as createCaseButton_MouseMove, applied to the open-case
            // button.
            if (e.Button == MouseButtons.Left && !IsMouseOverButton(e.Location, sender as SimpleButton))
                openCaseButton.BackgroundImage = openCaseButtonImage;
            else if (e.Button == MouseButtons.Left)
                openCaseButton.BackgroundImage = openCaseButtonImagePush;
            else
                openCaseButton.BackgroundImage = openCaseButtonImageHover;
        }

        /// <summary>
        /// Handler for OpenCaseButton MouseDown event.
        /// Uses to change button's background image when user pushes mouse down.
        /// </summary>
        /// <param name="sender">Event's source object.</param>
        /// <param name="e">
        /// Arguments of mouse-down event.
        /// Unused.
        /// </param>
        private void openCaseButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Sets the pushed image on any mouse button press; a following MouseMove may replace
            // it with the normal or hover image.
            openCaseButton.BackgroundImage = openCaseButtonImagePush;
        }

        /// <summary>
        /// Handler for OpenCaseButton MouseLeave event.
        /// Uses to change button's background image when user unhovers
        /// button.
        /// </summary>
        /// <param name="sender">Event's source object.</param> 
        /// <param name="e">
        /// Arguments of mouse-leave event.
        /// Unused.
        /// </param>
        private void openCaseButton_MouseLeave(object sender, EventArgs e)
        {
            // Restores the resting open-case image when the pointer leaves the button.
            openCaseButton.BackgroundImage = openCaseButtonImage;
        }

        /// <summary>
        /// Handler for ExportButton MouseMove event.
        /// Uses to change button's background image when user mouses over button.
        /// </summary>
        /// <param name="sender">Event's source object.</param>
        /// <param name="e">Arguments of mouse-move event.</param>
        private void exportButton_MouseMove(object sender, MouseEventArgs e)
        {
            // Same three-way image choice as the other MouseMove handlers; it is attached only
            // when export is enabled.
            if (e.Button == MouseButtons.Left && !IsMouseOverButton(e.Location, sender as SimpleButton))
                exportButton.BackgroundImage = exportButtonImage;
            else if (e.Button == MouseButtons.Left)
                exportButton.BackgroundImage = exportButtonImagePush;
            else
                exportButton.BackgroundImage = exportButtonImageHover;
        }

        /// <summary>
        /// Handler for ExportButton MouseDown event.
        /// Uses to change button's background image when user pushes mouse down.
        /// </summary>
        /// <param name="sender">Event's source object.</param>
        /// <param name="e">
        /// Arguments of mouse-down event.
        /// Unused.
        /// </param>
        private void exportButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Sets the pushed export image on any mouse button press; attached only when export is
            // enabled.
            exportButton.BackgroundImage = exportButtonImagePush;
        }

        /// <summary>
        /// Handler for ExportButton MouseLeave event.
        /// Uses to change button's background image when user unhovers
        /// button.
        /// </summary>
        /// <param name="sender">Event's source object.</param> 
        /// <param name="e">
        /// Arguments of mouse-leave event.
        /// Unused.
        /// </param>
        private void exportButton_MouseLeave(object sender, EventArgs e)
        {
            // Restores the resting export image when the pointer leaves; never attached in trial
            // mode, so the disabled image is never replaced.
            exportButton.BackgroundImage = exportButtonImage;
        }

        /// <summary>
        /// Handler for AddEvidenceButton MouseMove event.
        /// Uses to change button's background image when user mouses over button.
        /// </summary>
        /// <param name="sender">Event's source object.</param>
        /// <param name="e">Arguments of mouse-move event.</param>
        private void addEvidenceButton_MouseMove(object sender, MouseEventArgs e)
        {
            // Same three-way image choice as the other MouseMove handlers, applied to the
            // add-evidence button.
            if (e.Button == MouseButtons.Left && !IsMouseOverButton(e.Location, sender as SimpleButton))
                addEvidenceButton.BackgroundImage = addEvidenceButtonImage;
            else if (e.Button == MouseButtons.Left)
                addEvidenceButton.BackgroundImage = addEvidenceButtonImagePush;
            else
                addEvidenceButton.BackgroundImage = addEvidenceButtonImageHover;
        }

        /// <summary>
        /// Handler for AddEvidenceButton MouseDown event.
        /// Uses to change button's background image when user pushes mouse down.
        /// </summary>
        /// <param name="sender">Event's source object.</param>
        /// <param name="e">
        /// Arguments of mouse-down event.
        /// Unused.
        /// </param>
        private void addEvidenceButton_MouseDown(object sender, MouseEventArgs e)
        {
            // Sets the pushed add-evidence image on any mouse button press.
            addEvidenceButton.BackgroundImage = addEvidenceButtonImagePush;
        }

        /// <summary>
        /// Handler for AddEvidenceButton MouseLeave event.
        /// Uses to change button's background image when user unhovers
        /// button.
        /// </summary>
        /// <param name="sender">Event's source object.</param> 
        /// <param name="e">
        /// Arguments of mouse-leave event.
        /// Unused.
        /// </param>
        private void addEvidenceButton_MouseLeave(object sender, EventArgs e)
        {
            // Restores the resting add-evidence image when the pointer leaves the button.
            addEvidenceButton.BackgroundImage = addEvidenceButtonImage;
        }

        /// <summary>
        /// Disposes the components container only when disposing explicitly and when it is
        /// non-null, then lets the base class release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout. The 720x254 top panel sits at y=0, and three lower panels sit
        /// at y=256 (254 plus a 2-pixel gap) at x=0, 240 and 480 with widths 238, 238 and 240, so
        /// they fill the 720-pixel width exactly. Click handlers are wired here; mouse handlers are
        /// wired in InitButtons.
        /// </summary>
        private void InitializeComponent()
        {
            this.primaryBackground = new PanelControl();
            this.addEvidenceLabel = new LabelControl();
            this.addEvidenceDescriptionLabel = new LabelControl();
            this.addEvidenceButton = new SimpleButton();
            this.exportBackground = new PanelControl();
            this.exportHeaderDescriptionLabel = new LabelControl();
            this.exportHeaderLabel = new LabelControl();
            this.exportButton = new SimpleButton();
            this.openCaseBackground = new PanelControl();
            this.openCaseHeaderDescriptionLabel = new LabelControl();
            this.openCaseHeaderLabel = new LabelControl();
            this.openCaseButton = new SimpleButton();
            this.createCaseBackground = new PanelControl();
            this.createCaseHeaderDescriptionLabel = new LabelControl();
            this.createCaseHeaderLabel = new LabelControl();
            this.createCaseButton = new SimpleButton();
            ((ISupportInitialize)this.primaryBackground).BeginInit();
            this.primaryBackground.SuspendLayout();
            ((ISupportInitialize)this.exportBackground).BeginInit();
            this.exportBackground.SuspendLayout();
            ((ISupportInitialize)this.openCaseBackground).BeginInit();
            this.openCaseBackground.SuspendLayout();
            ((ISupportInitialize)this.createCaseBackground).BeginInit();
            this.createCaseBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // primaryBackground
            // 
            this.primaryBackground.Controls.Add(this.addEvidenceLabel);
            this.primaryBackground.Controls.Add(this.addEvidenceDescriptionLabel);
            this.primaryBackground.Controls.Add(this.addEvidenceButton);
            this.primaryBackground.Location = new Point(0, 0);
            this.primaryBackground.LookAndFeel.UseDefaultLookAndFeel = false;
            this.primaryBackground.Name = "primaryBackground";
            this.primaryBackground.Size = new Size(720, 254);
            this.primaryBackground.TabIndex = 0;
            // 
            // addEvidenceLabel
            // 
            this.addEvidenceLabel.Appearance.Font = new Font("Meiryo", 32F);
            this.addEvidenceLabel.Appearance.ForeColor = Color.FromArgb(17, 75, 93);
            this.addEvidenceLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.addEvidenceLabel.Location = new Point(287, 38);
            this.addEvidenceLabel.Name = "addEvidenceLabel";
            this.addEvidenceLabel.Size = new Size(346, 64);
            this.addEvidenceLabel.TabIndex = 3;
            this.addEvidenceLabel.Text = "addEvidenceLabel";
            // 
            // addEvidenceDescriptionLabel
            // 
            this.addEvidenceDescriptionLabel.Appearance.Font = new Font("Tahoma", 13F);
            this.addEvidenceDescriptionLabel.Appearance.ForeColor = Color.FromArgb(32, 31, 53);
            this.addEvidenceDescriptionLabel.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.addEvidenceDescriptionLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.addEvidenceDescriptionLabel.BorderStyle = BorderStyles.NoBorder;
            this.addEvidenceDescriptionLabel.Location = new Point(287, 97);
            this.addEvidenceDescriptionLabel.Name = "addEvidenceDescriptionLabel";
            this.addEvidenceDescriptionLabel.Size = new Size(314, 45);
            this.addEvidenceDescriptionLabel.TabIndex = 4;
            this.addEvidenceDescriptionLabel.Text = "addEvidenceDescriptionLabel";
            // 
            // addEvidenceButton
            // 
            this.addEvidenceButton.Appearance.BackColor = Color.Transparent;
            this.addEvidenceButton.Appearance.BackColor2 = Color.Transparent;
            this.addEvidenceButton.Appearance.BorderColor = Color.Transparent;
            this.addEvidenceButton.Appearance.ForeColor = Color.Transparent;
            this.addEvidenceButton.Appearance.Options.UseBackColor = true;
            this.addEvidenceButton.Appearance.Options.UseBorderColor = true;
            this.addEvidenceButton.Appearance.Options.UseForeColor = true;
            this.addEvidenceButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.addEvidenceButton.ImageLocation = ImageLocation.TopLeft;
            this.addEvidenceButton.Location = new Point(126, 52);
            this.addEvidenceButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.addEvidenceButton.Name = "addEvidenceButton";
            this.addEvidenceButton.Size = new Size(146, 146);
            this.addEvidenceButton.TabIndex = 0;
            this.addEvidenceButton.Click += new EventHandler(this.addEvidenceButton_Click);
            // 
            // exportBackground
            // 
            this.exportBackground.Controls.Add(this.exportHeaderDescriptionLabel);
            this.exportBackground.Controls.Add(this.exportHeaderLabel);
            this.exportBackground.Controls.Add(this.exportButton);
            this.exportBackground.Location = new Point(0, 256);
            this.exportBackground.Name = "exportBackground";
            this.exportBackground.Size = new Size(238, 151);
            this.exportBackground.TabIndex = 1;
            // 
            // exportHeaderDescriptionLabel
            // 
            this.exportHeaderDescriptionLabel.Appearance.Font = new Font("Tahoma", 8F);
            this.exportHeaderDescriptionLabel.Appearance.ForeColor = Color.FromArgb(32, 31, 53);
            this.exportHeaderDescriptionLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.exportHeaderDescriptionLabel.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.exportHeaderDescriptionLabel.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.exportHeaderDescriptionLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.exportHeaderDescriptionLabel.Location = new Point(122, 50);
            this.exportHeaderDescriptionLabel.Margin = new Padding(0);
            this.exportHeaderDescriptionLabel.Name = "exportHeaderDescriptionLabel";
            this.exportHeaderDescriptionLabel.ShowToolTips = false;
            this.exportHeaderDescriptionLabel.Size = new Size(102, 83);
            this.exportHeaderDescriptionLabel.TabIndex = 4;
            this.exportHeaderDescriptionLabel.Text = "exportHeaderDescriptionLabel";
            // 
            // exportHeaderLabel
            // 
            this.exportHeaderLabel.Appearance.Font = new Font("Arial", 18F);
            this.exportHeaderLabel.Appearance.ForeColor = Color.FromArgb(17, 75, 93);
            this.exportHeaderLabel.Location = new Point(23, 9);
            this.exportHeaderLabel.Margin = new Padding(116, 3, 3, 3);
            this.exportHeaderLabel.Name = "exportHeaderLabel";
            this.exportHeaderLabel.Size = new Size(203, 27);
            this.exportHeaderLabel.TabIndex = 3;
            this.exportHeaderLabel.Text = "exportHeaderLabel";
            // 
            // exportButton
            // 
            this.exportButton.Appearance.BackColor = Color.Transparent;
            this.exportButton.Appearance.BackColor2 = Color.Transparent;
            this.exportButton.Appearance.BorderColor = Color.Transparent;
            this.exportButton.Appearance.ForeColor = Color.Transparent;
            this.exportButton.Appearance.Options.UseBackColor = true;
            this.exportButton.Appearance.Options.UseBorderColor = true;
            this.exportButton.Appearance.Options.UseForeColor = true;
            this.exportButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.exportButton.Location = new Point(24, 52);
            this.exportButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.exportButton.Name = "exportButton";
            this.exportButton.Size = new Size(83, 83);
            this.exportButton.TabIndex = 0;
            this.exportButton.Click += new EventHandler(this.exportButton_Click);
            // 
            // openCaseBackground
            // 
            this.openCaseBackground.Controls.Add(this.openCaseHeaderDescriptionLabel);
            this.openCaseBackground.Controls.Add(this.openCaseHeaderLabel);
            this.openCaseBackground.Controls.Add(this.openCaseButton);
            this.openCaseBackground.Location = new Point(240, 256);
            this.openCaseBackground.Size = new Size(238, 151);
            this.openCaseBackground.Name = "openCaseBackground";
            this.openCaseBackground.TabIndex = 1;
            // 
            // openCaseHeaderDescriptionLabel
            // 
            this.openCaseHeaderDescriptionLabel.Appearance.Font = new Font("Tahoma", 8F);
            this.openCaseHeaderDescriptionLabel.Appearance.ForeColor = Color.FromArgb(32, 31, 53);
            this.openCaseHeaderDescriptionLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.openCaseHeaderDescriptionLabel.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.openCaseHeaderDescriptionLabel.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.openCaseHeaderDescriptionLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.openCaseHeaderDescriptionLabel.Location = new Point(123, 50);
            this.openCaseHeaderDescriptionLabel.Margin = new Padding(0);
            this.openCaseHeaderDescriptionLabel.Name = "openCaseHeaderDescriptionLabel";
            this.openCaseHeaderDescriptionLabel.ShowToolTips = false;
            this.openCaseHeaderDescriptionLabel.Size = new Size(102, 83);
            this.openCaseHeaderDescriptionLabel.TabIndex = 7;
            this.openCaseHeaderDescriptionLabel.Text = "openCaseHeaderDescriptionLabel";
            // 
            // openCaseHeaderLabel
            // 
            this.openCaseHeaderLabel.Appearance.Font = new Font("Arial", 18F);
            this.openCaseHeaderLabel.Appearance.ForeColor = Color.FromArgb(17, 75, 93);
            this.openCaseHeaderLabel.Location = new Point(61, 9);
            this.openCaseHeaderLabel.Margin = new Padding(116, 3, 3, 3);
            this.openCaseHeaderLabel.Name = "openCaseHeaderLabel";
            this.openCaseHeaderLabel.Size = new Size(115, 27);
            this.openCaseHeaderLabel.TabIndex = 6;
            this.openCaseHeaderLabel.Text = "OpenCase";
            // 
            // openCaseButton
            // 
            this.openCaseButton.Appearance.BackColor = Color.Transparent;
            this.openCaseButton.Appearance.BackColor2 = Color.Transparent;
            this.openCaseButton.Appearance.BorderColor = Color.Transparent;
            this.openCaseButton.Appearance.ForeColor = Color.Transparent;
            this.openCaseButton.Appearance.Options.UseBackColor = true;
            this.openCaseButton.Appearance.Options.UseBorderColor = true;
            this.openCaseButton.Appearance.Options.UseForeColor = true;
            this.openCaseButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.openCaseButton.Location = new Point(25, 52);
            this.openCaseButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.openCaseButton.Name = "openCaseButton";
            this.openCaseButton.Size = new Size(83, 83);
            this.openCaseButton.TabIndex = 0;
            this.openCaseButton.Click += new EventHandler(this.openCaseButton_Click);
            // 
            // createCaseBackground
            // 
            this.createCaseBackground.Controls.Add(this.createCaseHeaderDescriptionLabel);
            this.createCaseBackground.Controls.Add(this.createCaseHeaderLabel);
            this.createCaseBackground.Controls.Add(this.createCaseButton);
            this.createCaseBackground.Location = new Point(480, 256);
            this.createCaseBackground.Size = new Size(240, 151);
            this.createCaseBackground.Name = "createCaseBackground";
            this.createCaseBackground.TabIndex = 1;
            // 
            // createCaseHeaderDescriptionLabel
            // 
            this.createCaseHeaderDescriptionLabel.Appearance.Font = new Font("Tahoma", 8F);
            this.createCaseHeaderDescriptionLabel.Appearance.ForeColor = Color.FromArgb(32, 31, 53);
            this.createCaseHeaderDescriptionLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.createCaseHeaderDescriptionLabel.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.createCaseHeaderDescriptionLabel.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            this.createCaseHeaderDescriptionLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.createCaseHeaderDescriptionLabel.Location = new Point(123, 50);
            this.createCaseHeaderDescriptionLabel.Margin = new Padding(0);
            this.createCaseHeaderDescriptionLabel.Name = "createCaseHeaderDescriptionLabel";
            this.createCaseHeaderDescriptionLabel.ShowToolTips = false;
            this.createCaseHeaderDescriptionLabel.Size = new Size(102, 83);
            this.createCaseHeaderDescriptionLabel.TabIndex = 8;
            this.createCaseHeaderDescriptionLabel.Text = "Create a blank case and begin working in P2C.";
            // 
            // createCaseHeaderLabel
            // 
            this.createCaseHeaderLabel.Appearance.Font = new Font("Arial", 18F);
            this.createCaseHeaderLabel.Appearance.ForeColor = Color.FromArgb(17, 75, 93);
            this.createCaseHeaderLabel.Location = new Point(32, 9);
            this.createCaseHeaderLabel.Margin = new Padding(116, 3, 3, 3);
            this.createCaseHeaderLabel.Name = "createCaseHeaderLabel";
            this.createCaseHeaderLabel.Size = new Size(173, 27);
            this.createCaseHeaderLabel.TabIndex = 7;
            this.createCaseHeaderLabel.Text = "CreateNewCase";
            // 
            // createCaseButton
            // 
            this.createCaseButton.Appearance.BackColor = Color.Transparent;
            this.createCaseButton.Appearance.BackColor2 = Color.Transparent;
            this.createCaseButton.Appearance.BorderColor = Color.Transparent;
            this.createCaseButton.Appearance.ForeColor = Color.Transparent;
            this.createCaseButton.Appearance.Options.UseBackColor = true;
            this.createCaseButton.Appearance.Options.UseBorderColor = true;
            this.createCaseButton.Appearance.Options.UseForeColor = true;
            this.createCaseButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.createCaseButton.Location = new Point(25, 52);
            this.createCaseButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.createCaseButton.Name = "createCaseButton";
            this.createCaseButton.Size = new Size(83, 83);
            this.createCaseButton.TabIndex = 0;
            this.createCaseButton.Click += new EventHandler(this.createCaseButton_Click);
            // 
            // WelcomePage
            // 
            this.Appearance.BackColor = Color.FromArgb(17, 75, 93);
            this.Appearance.ForeColor = Color.FromArgb(17, 75, 93);
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseForeColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.createCaseBackground);
            this.Controls.Add(this.exportBackground);
            this.Controls.Add(this.openCaseBackground);
            this.Controls.Add(this.primaryBackground);
            this.Name = "WelcomePage";
            this.Size = new Size(720, 407);
            ((ISupportInitialize)this.primaryBackground).EndInit();
            this.primaryBackground.ResumeLayout(false);
            ((ISupportInitialize)this.exportBackground).EndInit();
            this.exportBackground.ResumeLayout(false);
            this.exportBackground.PerformLayout();
            ((ISupportInitialize)this.openCaseBackground).EndInit();
            this.openCaseBackground.ResumeLayout(false);
            this.openCaseBackground.PerformLayout();
            ((ISupportInitialize)this.createCaseBackground).EndInit();
            this.createCaseBackground.ResumeLayout(false);
            this.createCaseBackground.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
