/*
 * Collects a container type, a target path, a password typed twice and, for the mountable kind, a
 * size in megabytes and a drive letter, then creates either a dynamic container (.p2d) or a
 * mountable storage (.p2s). The constructor fills the drive-letter list from the mount manager's
 * mount points, lets InitDefaultType lock or choose the type, and only then builds the default
 * path so that it matches the final type. Type index 0 means the dynamic container throughout,
 * through IsForensicContainer. On OK, the passwords are checked first, then IsPathCorrect
 * normalises the path and may delete existing files, and finally one of the two create methods
 * runs before the form closes.
 */
using System;
using System.Windows.Forms;
using P2CModel.NativeWrappers;
using UtilsLib.Utills;
using mm.GUI;
using Common = CommanderControlLib.Common;

namespace CommanderControlLib.Forms
{
    public class CreateForensicStorageForm : Form
    {
        #region Private Members
        private GroupBox groupBox3;
        private Button btCancel;
        private Button btOK;
        private Label lb_type;
        private ComboBox cmb_type;
        private Label lb_path;
        private Button bt_Browse;
        private TextBox text_path;
        private TextBox textOldPassword;
        private Label label1;
        private Label label2;
        private TextBox textBox_confirm;
        private Label label_storage_size;
        private TextBox text_storage_size;
        private Label label_mount_point;
        private ComboBox cmb_mount_point;
        private SaveFileDialog saveFileDialog;
        /// <summary>
        /// May be null. In that case the drive-letter list stays empty and InitDefaultType locks
        /// the form to the dynamic container type.
        /// </summary>
        private MountManagerLoader _mountMangerLoader;
        /// <summary>
        /// The drive letter passed in. If it is non-null, it preselects that letter, and it forces
        /// the storage type when the mount driver is present and the process runs as admin.
        /// btOK_Click overwrites it with the letter the user finally picked.
        /// </summary>
        private String _mountPoint;
        #endregion
        public CreateForensicStorageForm( String mountPoint, MountManagerLoader mountManagerLoader )
        {
            _mountPoint = mountPoint;
            _mountMangerLoader = mountManagerLoader;

            // The mount-point list is filled before InitDefaultType so that the list already holds
            // its drive letters when that method enables the combo. The default path is built
            // after the type is settled so that its extension matches that type.
            InitializeComponent();
            InitComboBoxMountPointComponent();
            InitDefaultType();

            UpdateDefaultPath();

            Icon = Common.ImageKeeper.GetIcon( "forensic_container" );

            // These handlers are attached after the default path is written, so that first
            // assignment does not run editbox_TextChanged, and OK stays enabled as
            // InitializeComponent left it.
            text_path.TextChanged += editbox_TextChanged;
            text_storage_size.TextChanged += editbox_TextChanged;
        }
        #region Init commponents
        /// <summary>
        /// cmb_type gets SelectedIndex 0 before its SelectedIndexChanged handler is attached, so
        /// building the form does not run that handler. The size box takes at most 7 characters,
        /// which caps it at 9999999 MB, and it starts at 100.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.lb_type = new System.Windows.Forms.Label();
            this.cmb_type = new System.Windows.Forms.ComboBox();
            this.lb_path = new System.Windows.Forms.Label();
            this.bt_Browse = new System.Windows.Forms.Button();
            this.text_path = new System.Windows.Forms.TextBox();
            this.textOldPassword = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_confirm = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label_storage_size = new System.Windows.Forms.Label();
            this.text_storage_size = new System.Windows.Forms.TextBox();
            this.label_mount_point = new System.Windows.Forms.Label();
            this.cmb_mount_point = new System.Windows.Forms.ComboBox();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();

            this.groupBox3.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.groupBox3.Location = new System.Drawing.Point( 8, 176 );
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size( 496, 8 );
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;

            this.btCancel.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btCancel.Location = new System.Drawing.Point( 432, 192 );
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size( 75, 23 );
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += ( System.EventHandler )new dorlafen.Controls.Utils.SafeEventHandler( new System.EventHandler( btCancel_Click ) );

            this.btOK.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btOK.Location = new System.Drawing.Point( 336, 192 );
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size( 75, 23 );
            this.btOK.TabIndex = 3;
            this.btOK.Text = "OK";
            this.btOK.Click += ( System.EventHandler )new dorlafen.Controls.Utils.SafeEventHandler( new System.EventHandler( btOK_Click ) );
            this.btOK.Enabled = true;

            this.lb_type.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lb_type.Location = new System.Drawing.Point( 16, 18 );
            this.lb_type.Name = "lb_type";
            this.lb_type.Size = new System.Drawing.Size( 120, 16 );
            this.lb_type.TabIndex = 4;
            this.lb_type.Text = "Forensic Container type:";

            this.cmb_type.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.cmb_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_type.FormattingEnabled = true;
            this.cmb_type.Location = new System.Drawing.Point( 136, 16 );
            this.cmb_type.Name = "cmb_type";
            this.cmb_type.Size = new System.Drawing.Size( 288, 20 );
            this.cmb_type.TabIndex = 5;
            this.cmb_type.Items.Add( "Zenvador dynamic forensic container (*.p2d)" );
            this.cmb_type.Items.Add( "Mountable forensic storage (*.p2s)" );
            this.cmb_type.SelectedIndex = 0;
            this.cmb_type.SelectedIndexChanged += new System.EventHandler( this.cmb_type_SelectedIndexChanged );

            this.lb_path.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lb_path.Location = new System.Drawing.Point( 16, 50 );
            this.lb_path.Name = "lb_path";
            this.lb_path.Size = new System.Drawing.Size( 120, 16 );
            this.lb_path.TabIndex = 6;
            this.lb_path.Text = "Storage location:";

            this.bt_Browse.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bt_Browse.Location = new System.Drawing.Point( 432, 48 );
            this.bt_Browse.Name = "bt_Browse";
            this.bt_Browse.Size = new System.Drawing.Size( 75, 23 );
            this.bt_Browse.TabIndex = 7;
            this.bt_Browse.Text = "Browse...";
            this.bt_Browse.Click += new System.EventHandler( this.bt_Browse_Click );

            this.text_path.Location = new System.Drawing.Point( 136, 48 );
            this.text_path.Name = "text_path";
            this.text_path.Size = new System.Drawing.Size( 288, 20 );
            this.text_path.TabIndex = 8;

            this.textOldPassword.Location = new System.Drawing.Point( 136, 80 );
            this.textOldPassword.Name = "textOldPassword";
            this.textOldPassword.PasswordChar = '*';
            this.textOldPassword.Size = new System.Drawing.Size( 288, 20 );
            this.textOldPassword.TabIndex = 9;

            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point( 14, 82 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 83, 16 );
            this.label1.TabIndex = 10;
            this.label1.Text = " Password:";

            this.textBox_confirm.Location = new System.Drawing.Point( 136, 112 );
            this.textBox_confirm.Name = "textBox_confirm";
            this.textBox_confirm.PasswordChar = '*';
            this.textBox_confirm.Size = new System.Drawing.Size( 288, 20 );
            this.textBox_confirm.TabIndex = 11;

            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point( 16, 114 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 112, 16 );
            this.label2.TabIndex = 12;
            this.label2.Text = "Confirm password:";

            this.label_storage_size.Location = new System.Drawing.Point( 13, 146 );
            this.label_storage_size.Name = "label_storage_size";
            this.label_storage_size.Size = new System.Drawing.Size( 112, 16 );
            this.label_storage_size.TabIndex = 13;
            this.label_storage_size.Text = "Storage size (in Mb):";

            this.text_storage_size.Location = new System.Drawing.Point( 136, 144 );
            this.text_storage_size.MaxLength = 7;
            this.text_storage_size.Name = "text_storage_size";
            this.text_storage_size.Size = new System.Drawing.Size( 60, 20 );
            this.text_storage_size.TabIndex = 14;
            this.text_storage_size.Text = "100";
            this.text_storage_size.Enabled = false;

            this.label_mount_point.Location = new System.Drawing.Point( 300, 146 );
            this.label_mount_point.Name = "label_mount_point";
            this.label_mount_point.Size = new System.Drawing.Size( 70, 16 );
            this.label_mount_point.TabIndex = 15;
            this.label_mount_point.Text = "Mount point:";

            this.cmb_mount_point.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.cmb_mount_point.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_mount_point.FormattingEnabled = true;
            this.cmb_mount_point.Location = new System.Drawing.Point( 374, 144 );
            this.cmb_mount_point.Name = "cmb_type";
            this.cmb_mount_point.Size = new System.Drawing.Size( 50, 20 );
            this.cmb_mount_point.TabIndex = 16;
            this.cmb_mount_point.Enabled = false;

            this.saveFileDialog.Filter = "Zenvador Storage(*.p2d)|*.p2d";

            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
            this.ClientSize = new System.Drawing.Size( 514, 224 );
            this.Controls.Add( this.text_storage_size );
            this.Controls.Add( this.textBox_confirm );
            this.Controls.Add( this.textOldPassword );
            this.Controls.Add( this.text_path );
            this.Controls.Add( this.label_storage_size );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.groupBox3 );
            this.Controls.Add( this.btCancel );
            this.Controls.Add( this.btOK );
            this.Controls.Add( this.lb_path );
            this.Controls.Add( this.bt_Browse );
            this.Controls.Add( this.lb_type );
            this.Controls.Add( this.cmb_type );
            this.Controls.Add( this.label_mount_point );
            this.Controls.Add( this.cmb_mount_point );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "CreateForensicStorageForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Common.ResourceManager.GetHeader( "CreateNewForensicContainer.Title" );
            this.ResumeLayout( false );
            this.PerformLayout();
        }
        #endregion
        #region Buttons event handlers
        /// <summary>
        /// For a container, the chosen file is put inside a folder named after it. For example,
        /// picking D:\cases\ev.p2d yields D:\cases\ev\ev.p2d. A storage path is used exactly as
        /// chosen.
        /// </summary>
        private void bt_Browse_Click( object sender, EventArgs e )
        {
            try
            {
                saveFileDialog.FileName = System.IO.Path.GetFileName( text_path.Text );
                if( saveFileDialog.ShowDialog( this ) == DialogResult.OK )
                {
                    if( IsForensicContainer )
                    {
                        string folderName = System.IO.Path.GetFileNameWithoutExtension( saveFileDialog.FileName );
                        string fileName = System.IO.Path.GetFileName( saveFileDialog.FileName );
                        string dir = System.IO.Path.GetDirectoryName( saveFileDialog.FileName );
                        text_path.Text = String.Format( "{0}\\{1}\\{2}", dir, folderName, fileName );
                    }
                    else
                    {
                        text_path.Text = saveFileDialog.FileName;
                    }
                }
            }
            catch( Exception ex )
            {
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        /// <summary>
        /// btCancel also carries DialogResult.Cancel, so the form closes with that result.
        /// </summary>
        private void btCancel_Click( object sender, EventArgs e )
        {
            try
            {
                Close();
            }
            catch( Exception ex )
            {
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        private void btOK_Click( object sender, EventArgs e )
        {
            try
            {
                // A mismatch only warns. The form stays open so the user can retype.
                if( textOldPassword.Text != textBox_confirm.Text )
                {
                    System.Windows.Forms.MessageBox.Show( this,Common.Model.ResourceManager.GetMessage( "PasswordsDoNotMatch"), Common.ResourceManager.GetHeader( "Warning" ), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );
                    return;
                }

                // A password shorter than 10 characters needs explicit consent. No is the default
                // button, and answering No leaves the form open.
                if( textOldPassword.Text.Length < 10 )
                {
                    lock( this )
                    {
                        if( System.Windows.Forms.DialogResult.No == System.Windows.Forms.MessageBox.Show( this, Common.Model.ResourceManager.GetMessage( "ShortPasswordsWarningForensicContainer" ),
                            Common.ResourceManager.GetHeader( "Warning" ), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2 ) )
                        {
                            return;
                        }
                    }
                }

                // IsPathCorrect may rewrite text_path and delete an existing file the user agreed
                // to overwrite, so it runs once the passwords are accepted and the later steps work
                // on the corrected path.
                if( !IsPathCorrect() )
                {
                    // IsPathCorrect has already shown its own warning, so this returns without one
                    // and keeps the form open.
                    return;	
}

                if( IsForensicContainer )
                {
                    CreateForensicContainer();
                }
                else
                {
                    // If the drive-letter list is empty, SelectedIndex is -1 and the indexer
                    // throws. That lands in the catch below, which closes the form and reports the
                    // exception.
                    _mountPoint = cmb_mount_point.Items[cmb_mount_point.SelectedIndex].ToString();
                    CreateForensicStorage();
                }
                // The form closes after either create call returns. Both create methods catch and
                // report their own errors, so a failed creation also closes the form.
                Close();
            }
            catch( Exception ex )
            {
                // Closes the form first, then reports the exception.
                Close();
                Common.ExplorerManager.OnProcessException( ex );
            }
        }
        #endregion

        #region Controls event handlers
        /// <summary>
        /// The size only matters for the storage type. Int64.Parse throws on empty or non-numeric
        /// text such as "" or "12a", which disables OK through the catch. A value of "0" parses but
        /// also leaves OK disabled.
        /// </summary>
        void editbox_TextChanged( object sender, EventArgs e )
        {
            try
            {
                if( IsForensicContainer )
                {
                    btOK.Enabled = text_path.Text.Trim().Length != 0;
                }
                else
                {
                    btOK.Enabled = text_path.Text.Trim().Length != 0 && Int64.Parse( text_storage_size.Text ) > 0;
                }
            }
            catch( Exception ex )
            {
                btOK.Enabled = false;
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        /// <summary>
        /// Besides switching which inputs are enabled and the dialog filter, this resets the path
        /// to the default for the new type, which discards any path the user typed.
        /// </summary>
        private void cmb_type_SelectedIndexChanged( object sender, EventArgs e )
        {
            try
            {
                if( IsForensicContainer )
                {
                    text_storage_size.Enabled = false;
                    cmb_mount_point.Enabled = false;
                    saveFileDialog.Filter = "Zenvador Storage(*.p2d)|*.p2d";
                }
                else
                {
                    text_storage_size.Enabled = true;
                    cmb_mount_point.Enabled = true;
                    saveFileDialog.Filter = "Zenvador Storage(*.p2s)|*.p2s";
                }
                UpdateDefaultPath();
            }
            catch( Exception ex )
            {
                Common.ExplorerManager.OnProcessException( ex );
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The default folder comes from the configured cases folder. A trailing backslash is
        /// removed, and a value ending in .p2c is cut back to its parent, so D:\cases\a.p2c becomes
        /// D:\cases. That folder is created if it is missing. A container then defaults to
        /// &lt;folder&gt;\new_container\new_container.p2d, and a storage defaults to
        /// &lt;folder&gt;\new_storage.p2s.
        /// </summary>
        private void UpdateDefaultPath()
        {
            try
            {
                string casePath = Common.Config.CasesFolder;
                if( casePath.EndsWith( "\\" ) )
                {
                    casePath = casePath.Remove( casePath.Length - 1 );
                }
                else if( casePath.EndsWith( ".p2c" ) )
                {
                    int pos = casePath.LastIndexOf( "\\" );
                    if( pos != -1 )
                    {
                        casePath = casePath.Remove( pos );
                    }
                }
                saveFileDialog.InitialDirectory = casePath;
                if( !System.IO.Directory.Exists( saveFileDialog.InitialDirectory ) )
                {
                    System.IO.Directory.CreateDirectory( saveFileDialog.InitialDirectory );
                }

                text_path.Text = saveFileDialog.InitialDirectory;
                if( IsForensicContainer )
                {
                    text_path.Text += "\\new_container\\new_container.p2d";
                    saveFileDialog.FileName = "new_container";
                }
                else
                {
                    text_path.Text += "\\new_storage.p2s";
                    saveFileDialog.FileName = "new_storage";
                }
            }
            catch( Exception ex )
            {
                // On any failure, both the path and the dialog's starting folder are cleared. An
                // empty path is later rejected by IsPathCorrect.
                text_path.Text = saveFileDialog.InitialDirectory = string.Empty;
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        /// <summary>
        /// The storage type is offered only if a loader exists, its mount driver is present and the
        /// process runs as admin. Otherwise the form is locked to the container type. If all three
        /// hold and a drive letter was passed in, the form is locked to the storage type. If they
        /// hold and no letter was passed, the user may choose, starting at index 0.
        /// </summary>
        private void InitDefaultType()
        {
            try
            {
                if( _mountMangerLoader == null || !_mountMangerLoader.MountManager.MountDriverIsPresent || !UacLauncher.IsRunAsAdmin() )
                {
                    cmb_type.Enabled = false;
                    text_storage_size.Enabled = false;
                    cmb_mount_point.Enabled = false;
                    saveFileDialog.Filter = "Zenvador Storage(*.p2d)|*.p2d";
                }
                else if( _mountPoint != null )
                {
                    // Changing the index here runs cmb_type_SelectedIndexChanged, which already
                    // rebuilds the default path for the storage type.
                    cmb_type.SelectedIndex = 1;
                    cmb_type.Enabled = false;
                    text_storage_size.Enabled = true;
                    cmb_mount_point.Enabled = true;
                    saveFileDialog.Filter = "Zenvador Storage(*.p2s)|*.p2s";
                }
            }
            catch( Exception ex )
            {
                // Any failure falls back to the locked container setup, the same as when the
                // driver or rights are missing.
                cmb_type.SelectedIndex = 0;
                cmb_type.Enabled = false;
                text_storage_size.Enabled = false;
                cmb_mount_point.Enabled = false;
                saveFileDialog.Filter = "Zenvador Storage(*.p2d)|*.p2d";
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        /// <summary>
        /// Scans A: to Z: in order. It keeps only entries that are a Disk with sourceType Storage
        /// and lists their mount points.
        /// </summary>
        private void InitComboBoxMountPointComponent()
        {
            try
            {
                if( _mountMangerLoader == null )
                    return;

                for( char c = 'A'; c <= 'Z'; c++ )
                {
                    string mount = c.ToString() + ":";
                    if( _mountMangerLoader.ListMountPoints.ContainsKey( mount ) )
                    {
                        mm.GUI.MountControler.DiskColection.Disk d = _mountMangerLoader.ListMountPoints[mount] as mm.GUI.MountControler.DiskColection.Disk;
                        if( d != null && d.sourceType == SourceType.Storage )
                        {
                            cmb_mount_point.Items.Add( d.mountPoint );
                        }
                    }
                }

                // Selects the entry equal to the drive letter passed in, if it is listed.
                if( _mountPoint != null )
                {
                    for( int i = 0; i < cmb_mount_point.Items.Count; i++ )
                    {
                        if( _mountPoint == cmb_mount_point.Items[i].ToString() )
                        {
                            cmb_mount_point.SelectedIndex = i;
                        }
                    }
                }

                // If no entry was matched, the first listed drive letter is used. With an empty
                // list, the selection stays at -1.
                if( cmb_mount_point.SelectedIndex == -1 && cmb_mount_point.Items.Count != 0 )
                {
                    cmb_mount_point.SelectedIndex = 0;
                }
            }
            catch( Exception ex )
            {
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        /// <summary>
        /// Returns false after showing a warning whenever the path cannot be used. Otherwise it
        /// leaves text_path holding the final path with the right extension.
        /// </summary>
        private Boolean IsPathCorrect()
        {
            try
            {
                if( text_path.Text == string.Empty )
                {
                    System.Windows.Forms.MessageBox.Show( Common.Model.ResourceManager.GetMessage( "PathNotCorrectWarningForensicContainer" ),
                        Common.ResourceManager.GetHeader( "Warning" ), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );
                    return false;
                }

                string ext = ".p2d";

                if( !IsForensicContainer )
                {
                    ext = ".p2s";
                }

                string fileName = System.IO.Path.GetFileNameWithoutExtension( text_path.Text );
                string dirPath = System.IO.Path.GetDirectoryName( text_path.Text );
                
                // A wrong or missing extension is replaced with the one for the current type. For
                // example, D:\x\ev.txt becomes D:\x\ev.p2d when the container type is selected.
                if( System.IO.Path.GetExtension( text_path.Text ) != ext )
                {
                    text_path.Text = NameChecker.PathCombine( dirPath, fileName + ext );
                }

                if( System.IO.File.Exists( text_path.Text ) )
                {
                    // Any existing file is removed only after the user answers Yes and the
                    // file-availability check passes.
                    if( System.Windows.Forms.DialogResult.Yes != System.Windows.Forms.MessageBox.Show( String.Format( Common.Model.ResourceManager.GetMessage( "FileAlreadyExistWarningForensicContainer" ), System.IO.Path.GetFileName( text_path.Text ) ),
                            Common.ResourceManager.GetHeader( "Warning" ), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning ) )
                    {
                        return false;
                    }

                    Boolean ok = ForensicContainerProcessor.CheckIsFileAvailable( text_path.Text );
                    if( !ok )
                    {
                        System.Windows.Forms.MessageBox.Show( Common.ResourceManager.GetMessage( "RecursiveForm.FileAvailable" ),
                            Common.ResourceManager.GetHeader( "Warning" ), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );
                        return false;
                    }

                    if( IsForensicContainer )
                    {
                        // For a container every file in its folder whose name starts with the
                        // container's file name, in any case, is deleted: for "ev.p2d" that is
                        // "ev.p2d" itself and "ev.p2d.*" but not "ev.txt" or "evidence.txt".
                        RemoveFilesInDirectory(dirPath,fileName.ToLower() + ext);
                    }
                    else
                    {
                        // A storage is a single file, so only the file itself is deleted.
                        System.IO.File.Delete( text_path.Text );
                    }
                }
                // Creating and at once deleting a directory at the target path tests that it is
                // valid and writable; a denied write ends in the UnauthorizedAccessException
                // branch, a folder with content already there is kept and reported as a wrong path.
                System.IO.DirectoryInfo dir = System.IO.Directory.CreateDirectory( text_path.Text );
                dir.Delete();
            }
            catch( System.UnauthorizedAccessException )
            {
                System.Windows.Forms.MessageBox.Show( Common.Model.ResourceManager.GetMessage( "PermissionsWarningForensicContainer" ),
                        Common.ResourceManager.GetHeader( "Warning" ), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );
                return false;
            }
            catch( System.Exception )
            {
                System.Windows.Forms.MessageBox.Show( Common.Model.ResourceManager.GetMessage( "PathNotCorrectWarningForensicContainer" ),
                        Common.ResourceManager.GetHeader( "Warning" ), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );
                return false;
            }
            return true;
        }

        /// <summary>
        /// The prefix test compares lower-cased names. The caller lower-cases the prefix too, so
        /// matching ignores case.
        /// </summary>
        private void RemoveFilesInDirectory( String dirPath, String fileName )
        {
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo( dirPath );
            foreach( System.IO.FileInfo fi in dir.GetFiles() )
            {
                if( fi.Name.ToLower().StartsWith( fileName ) )
                {
                    fi.Delete();
                }
            }
        }

        /// <summary>
        /// The megabyte count becomes bytes, so 100 gives 104857600. The largest value the box
        /// allows, 9999999, gives about 1.05e13, which is within Int64. If the size exceeds the
        /// free space of the drive built from the target path, a warning is shown and nothing is
        /// created.
        /// </summary>
        public void CreateForensicStorage()
        {
            try
            {
                System.IO.DriveInfo drive = new System.IO.DriveInfo( text_path.Text );
                Int64 size = Int64.Parse( text_storage_size.Text ) * 1024 * 1024;

                if( size > drive.TotalFreeSpace )
                {
                    System.Windows.Forms.MessageBox.Show( this, Common.Model.ResourceManager.GetMessage( "NotEnoughFreeSpaceWarningForensicContainer" ), Common.ResourceManager.GetHeader( "Warning" ), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning );
                    return;
                }

                // The mount manager's Create runs behind a wait form. It receives this form, the
                // path, the chosen drive letter, the password and the size in bytes.
                dorlafen.Controls.WaitFormHelper.Wait( this ,new dorlafen.Controls.Forms.DescriptionForm( "p2c", Common.Model.ResourceManager.GetHeader( "MountStorageForm.Creating" ) ) ,
                    new dorlafen.Controls.Utils.ThreadFuncDelegate5<CreateForensicStorageForm, string, string, string, long>( _mountMangerLoader.MountManager.Create ), this, text_path.Text, _mountPoint, textOldPassword.Text, size );
            }
            catch( Exception e )
            {
                Common.ExplorerManager.OnProcessException( e );
            }
        }

        public void CreateForensicContainer()
        {
            try
            {
                // The completion message is shown only if creation returns without throwing.
                ForensicContainerProcessor.CreateForensicContainer( text_path.Text, textOldPassword.Text );
                System.Windows.Forms.MessageBox.Show( this, Common.ResourceManager.GetMessage( "CreationCompletedForensicContainer" ), Common.ResourceManager.GetHeader( "Information" ), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information );
            }
            catch( Exception e )
            {
                Common.ExplorerManager.OnProcessException( e );
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Index 0 is the .p2d container item and index 1 is the .p2s storage item, in the order
        /// InitializeComponent adds them.
        /// </summary>
        private Boolean IsForensicContainer
        {
            get
            {
                return cmb_type.SelectedIndex == 0;
            }
        }
        #endregion
    }
}
