/*
 * Dialog that collects a source image path, a password and a source plugin, then mounts the image
 * on the given disk through IMountManager. On Load, the manager reports each plugin it finds under
 * the application's startup folder, and each one is added to the plugin combo. The OK button is
 * enabled only while the path has non-space text. When OK is pressed, the controller's calculator
 * may first produce image info. Mount then runs under a wait dialog with the path, password, disk,
 * plugin path, true and that image info, and the dialog closes afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using dorlafen.Controls;
using dorlafen.Controls.Controls;
using dorlafen.Controls.Forms;

using System.IO;

using dorlafen.Controls.Common;
using dorlafen.Controls.Utils;

namespace mm.GUI
{
    public class StrorageMountForm : ClosedFrom
    {
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Label lb_path;
        private System.Windows.Forms.Button bt_Browse;
        private System.Windows.Forms.TextBox text_path;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.TextBox textOldPassword;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Target disk, passed as the third argument to Mount.
        /// </summary>
        private string              disk;
        private System.Windows.Forms.ComboBox combo_PluginsList;

        private string _appIconName;
        private System.Windows.Forms.CheckBox checkBoxAutodetect;

        private IMountManager   _mountManager;
        /// <summary>
        /// Gives OK access to the calculator action that decides whether image info is computed
        /// before mounting.
        /// </summary>
        private MountControler _controler;

        public StrorageMountForm( string disk, IMountManager mountManager, string appIconName, MountControler controler )
        {
            _controler = controler;
            _appIconName = appIconName;
            _mountManager = mountManager;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.Icon = ControlManager.IconsKeeper.GetIcon(appIconName);

            text_path.TextChanged +=new EventHandler(text_path_TextChanged);

            this.disk                   = disk;

                
            // Without Full registration, auto-detect is hidden and unchecked and the combo is
            // enabled, so OK always sends the selected plugin's path.
            if(_mountManager.RegisterType != RegisterType.Full)
            {
                checkBoxAutodetect.Visible = false;
                combo_PluginsList.Enabled = true;
                checkBoxAutodetect.Checked = false;
            }

            btOK.Enabled                = false;

            // text_path has two TextChanged handlers; both set btOK.Enabled from whether the path
            // is blank.
            text_path.TextChanged       += new SafeEventHandler(this.editbox_TextChanged);
            textOldPassword.TextChanged += new SafeEventHandler(this.editbox_TextChanged);

            this.Load					+= new SafeEventHandler(this.StrorageMountForm_Load);
            checkBoxAutodetect.CheckedChanged +=new EventHandler(checkBoxAutodetect_CheckedChanged);

            // Sets the initial OK state, since no TextChanged event has fired yet.
            text_path_TextChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Trim() removes all whitespace, while editbox_TextChanged trims only spaces.
        /// </summary>
        private void text_path_TextChanged(object sender, EventArgs e)
        {
            btOK.Enabled = !(text_path.Text.Trim().Length == 0);
        }

        /// <summary>
        /// Prefills the path and then refreshes the OK button from the new text.
        /// </summary>
        public StrorageMountForm( string disk, IMountManager mountManager, string appIconName, MountControler controler, string imagePath): this(disk,mountManager,appIconName, controler)
        {
            text_path.Text = imagePath;
            text_path_TextChanged(this, EventArgs.Empty);
        }


        /// <summary>
        /// The plugin choice can be edited only while auto-detect is off; when auto-detect is on,
        /// OK passes an empty plugin path instead.
        /// </summary>
        private void checkBoxAutodetect_CheckedChanged(object sender, EventArgs e)
        {
            this.combo_PluginsList.Enabled = !checkBoxAutodetect.Checked;
        }


        /// <summary>
        /// The combo shows the description returned by ToString, and _path is what Mount receives.
        /// </summary>
        private class PluginInfo
        {
            public string _path;
            public string _desc;

            public PluginInfo(string path, string desc)
            {
                _path = path;
                _desc = desc;
            }

            public override string ToString()
            {
                return _desc;
            }
        }


        /// <summary>
        /// Called once for each plugin the manager reports. Setting SelectedIndex to 0 after each
        /// add keeps the first plugin selected.
        /// </summary>
        private void InternalPluginFoundFunc(string path, string desc)
        {
            this.combo_PluginsList.Items.Add(new PluginInfo(path, desc));
            this.combo_PluginsList.SelectedIndex = 0;    
        }

        private void StrorageMountForm_Load( object sender, EventArgs e )
        {
            this._mountManager.QueryPlugins(Application.StartupPath, new InternalPluginFoundDelegate(InternalPluginFoundFunc));
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.lb_path = new System.Windows.Forms.Label();
            this.bt_Browse = new System.Windows.Forms.Button();
            this.text_path = new System.Windows.Forms.TextBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.textOldPassword = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.combo_PluginsList = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxAutodetect = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Location = new System.Drawing.Point(8, 107);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(496, 8);
            this.groupBox3.TabIndex = 9;
            this.groupBox3.TabStop = false;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btCancel.Location = new System.Drawing.Point(432, 131);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btOK
            // 
            this.btOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btOK.Location = new System.Drawing.Point(336, 131);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 4;
            this.btOK.Text = "OK";
            this.btOK.Click += new SafeEventHandler(this.btOK_Click);
            // 
            // lb_path
            // 
            this.lb_path.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lb_path.Location = new System.Drawing.Point(14, 18);
            this.lb_path.Name = "lb_path";
            this.lb_path.Size = new System.Drawing.Size(120, 16);
            this.lb_path.TabIndex = 6;
            this.lb_path.Text = "Source file location:";
            // 
            // bt_Browse
            // 
            this.bt_Browse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bt_Browse.Location = new System.Drawing.Point(424, 11);
            this.bt_Browse.Name = "bt_Browse";
            this.bt_Browse.Size = new System.Drawing.Size(75, 23);
            this.bt_Browse.TabIndex = 1;
            this.bt_Browse.Text = "Browse...";
            this.bt_Browse.Click += new System.EventHandler(this.bt_Browse_Click);
            // 
            // text_path
            // 
            this.text_path.Location = new System.Drawing.Point(127, 14);
            this.text_path.Name = "text_path";
            this.text_path.Size = new System.Drawing.Size(288, 20);
            this.text_path.TabIndex = 0;
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "All Files(*.*)|*.*";
            // 
            // textOldPassword
            // 
            this.textOldPassword.Location = new System.Drawing.Point(127, 42);
            this.textOldPassword.Name = "textOldPassword";
            this.textOldPassword.PasswordChar = '*';
            this.textOldPassword.Size = new System.Drawing.Size(288, 20);
            this.textOldPassword.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(14, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 16);
            this.label1.TabIndex = 8;
            this.label1.Text = "Password:";
            // 
            // combo_PluginsList
            // 
            this.combo_PluginsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_PluginsList.Enabled = false;
            this.combo_PluginsList.ItemHeight = 13;
            this.combo_PluginsList.Location = new System.Drawing.Point(127, 70);
            this.combo_PluginsList.Name = "combo_PluginsList";
            this.combo_PluginsList.Size = new System.Drawing.Size(288, 21);
            this.combo_PluginsList.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(14, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 16);
            this.label2.TabIndex = 7;
            this.label2.Text = "Source type:";
            // 
            // checkBoxAutodetect
            // 
            this.checkBoxAutodetect.AutoSize = true;
            this.checkBoxAutodetect.Checked = true;
            this.checkBoxAutodetect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutodetect.Location = new System.Drawing.Point(424, 74);
            this.checkBoxAutodetect.Name = "checkBoxAutodetect";
            this.checkBoxAutodetect.Size = new System.Drawing.Size(81, 17);
            this.checkBoxAutodetect.TabIndex = 10;
            this.checkBoxAutodetect.Text = "Auto detect";
            this.checkBoxAutodetect.UseVisualStyleBackColor = true;
            // 
            // StrorageMountForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(514, 160);
            this.Controls.Add(this.checkBoxAutodetect);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.combo_PluginsList);
            this.Controls.Add(this.textOldPassword);
            this.Controls.Add(this.text_path);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.lb_path);
            this.Controls.Add(this.bt_Browse);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "StrorageMountForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Storage Mount";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The dialog opens in the process's current directory; a chosen file replaces the path
        /// text, which updates the OK button.
        /// </summary>
        private void bt_Browse_Click(object sender, System.EventArgs e)
        {
            openFileDialog.InitialDirectory = Directory.GetCurrentDirectory();
            if( openFileDialog.ShowDialog( this ) == DialogResult.OK )
                text_path.Text = openFileDialog.FileName;
        }

        private void btCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// If the calculator is enabled, StartWork runs first on the path, and its result is passed
        /// to Mount as the last argument; otherwise null is passed. Mount receives the path,
        /// password, disk, the selected plugin's path (or "" when auto-detect is checked) and true.
        /// The form closes once the wait returns.
        /// </summary>
        private void btOK_Click(object sender, System.EventArgs e)
        {
            Md5Calculator.ImageInfo imageInfo = null;
            if (_controler.m_CalculatorButtonAction.EnableCalculator)
            {
                imageInfo = _controler.m_CalculatorButtonAction.m_Md5Calculator.StartWork(text_path.Text, this);
            }


            WaitFormHelper.Wait(this,
				                new DescriptionForm( _appIconName, "Mounting..."),
				                new ThreadFuncDelegate6<string,string,string, string,bool,Md5Calculator.ImageInfo>(_mountManager.Mount),
                                text_path.Text, textOldPassword.Text, disk, checkBoxAutodetect.Checked? "": ((PluginInfo)combo_PluginsList.SelectedItem)._path, true, imageInfo);
            this.Close();
        }

        /// <summary>
        /// OK is enabled only when the path has text other than spaces; if the check throws, OK is
        /// disabled.
        /// </summary>
        private void editbox_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                btOK.Enabled =  ( ( text_path.Text.Trim(' ' ).Length == 0 ) ) ? false : true;
            }
            catch
            {
                btOK.Enabled = false;
            }
        }
    }
}
