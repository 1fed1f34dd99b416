using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using dorlafen.Controls.Utils;

namespace mm.GUI
{
    /// <summary>
    /// Dialog for mounting a disk from a remote agent
    /// </summary>
    public class DiscMountForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbAgents;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.ListBox cbSource;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TextBox textBox_DiskInfo;
        private string _disk; 
		private System.Windows.Forms.RadioButton rbPhysical;
        private IRemoteMountManager _mountManager;
		private System.Windows.Forms.RadioButton rbLogical;
        private string _appIcon;
        #region CONSTR-N

        public DiscMountForm(string disk, IRemoteMountManager mountManager, string appIcon)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent(); 

            _disk = disk;
            _mountManager = mountManager;
            _appIcon = appIcon;

            Icon = dorlafen.Controls.Common.ControlManager.IconsKeeper.GetIcon(_appIcon);
#if !PocketPC
            Text = dorlafen.Controls.Common.ControlManager.LanguageManager.GetHeader("DiskMount.FormCaption");            
            cbSource.SelectedIndexChanged += new SafeEventHandler(cbSource_SelectedIndexChanged);
            cbAgents.SelectedIndexChanged += new SafeEventHandler(cbAgents_SelectedIndexChanged);
            rbLogical.CheckedChanged += new SafeEventHandler(rbLogical_CheckedChanged);
            rbPhysical.CheckedChanged += new SafeEventHandler(rbLogical_CheckedChanged);
            this.Load += new SafeEventHandler(DiscMountForm_Load);
#endif //!PocketPC
        }

        private void cbSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            SourceInfo info = cbSource.SelectedItem as SourceInfo;
            textBox_DiskInfo.Text = info != null ? info._desc : string.Empty;
        }

        private void rbLogical_CheckedChanged(object sender, System.EventArgs e)
        {       
            ReadDisk();
        } 


        #endregion CONSTR-N

        #region Windows Form Designer generated code
        #region INIT_SCHEMA
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbSource = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cbAgents = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.textBox_DiskInfo = new System.Windows.Forms.TextBox();
			this.rbLogical = new System.Windows.Forms.RadioButton();
			this.rbPhysical = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbPhysical);
			this.groupBox1.Controls.Add(this.rbLogical);
			this.groupBox1.Controls.Add(this.cbSource);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.cbAgents);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(7, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(281, 192);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Select source";
			// 
			// cbSource
			// 
			this.cbSource.Location = new System.Drawing.Point(8, 88);
			this.cbSource.Name = "cbSource";
			this.cbSource.Size = new System.Drawing.Size(264, 95);
			this.cbSource.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 70);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 21);
			this.label2.TabIndex = 3;
			this.label2.Text = "Source:";
			// 
			// cbAgents
			// 
			this.cbAgents.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAgents.Location = new System.Drawing.Point(56, 15);
			this.cbAgents.Name = "cbAgents";
			this.cbAgents.Size = new System.Drawing.Size(216, 21);
			this.cbAgents.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Agent:";
			// 
			// btOK
			// 
			this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btOK.Location = new System.Drawing.Point(392, 240);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(75, 23);
			this.btOK.TabIndex = 1;
			this.btOK.Text = "OK";
			this.btOK.Click += new SafeEventHandler(this.btOK_Click);
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btCancel.Location = new System.Drawing.Point(480, 240);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(75, 23);
			this.btCancel.TabIndex = 2;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Location = new System.Drawing.Point(8, 216);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(544, 8);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			// 
			// textBox_DiskInfo
			// 
			this.textBox_DiskInfo.Location = new System.Drawing.Point(304, 8);
			this.textBox_DiskInfo.Multiline = true;
			this.textBox_DiskInfo.Name = "textBox_DiskInfo";
			this.textBox_DiskInfo.ReadOnly = true;
			this.textBox_DiskInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox_DiskInfo.Size = new System.Drawing.Size(248, 192);
			this.textBox_DiskInfo.TabIndex = 5;
			// 
			// rbLogical
			// 
			this.rbLogical.AutoSize = true;
			this.rbLogical.Checked = true;
			this.rbLogical.Location = new System.Drawing.Point(11, 50);
			this.rbLogical.Name = "rbLogical";
			this.rbLogical.Size = new System.Drawing.Size(59, 17);
			this.rbLogical.TabIndex = 6;
			this.rbLogical.TabStop = true;
			this.rbLogical.Text = "Logical";
			this.rbLogical.UseVisualStyleBackColor = true;
			// 
			// rbPhysical
			// 
			this.rbPhysical.AutoSize = true;
			this.rbPhysical.Location = new System.Drawing.Point(155, 50);
			this.rbPhysical.Name = "rbPhysical";
			this.rbPhysical.Size = new System.Drawing.Size(64, 17);
			this.rbPhysical.TabIndex = 7;
			this.rbPhysical.Text = "Physical";
			this.rbPhysical.UseVisualStyleBackColor = true;
			// 
			// DiscMountForm
			// 
			this.AcceptButton = this.btOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(562, 272);
			this.Controls.Add(this.textBox_DiskInfo);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DiscMountForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion INIT_SCHEMA

        private void DiscMountForm_Load(object sender, EventArgs e)
        {
            cbAgents.Items.Clear();
            dorlafen.Controls.WaitFormHelper.Wait<HostFoundDelegate>(this, new dorlafen.Controls.Forms.DescriptionForm(_appIcon, "Read host..."),
                _mountManager.QueryHost, 
                new HostFoundDelegate(HostFoundDelegateFunc));
            if (cbAgents.Items.Count != 0)
            {
                this.cbAgents.SelectedItem = cbAgents.Items[0];
            }
        }
        private void HostFoundDelegateFunc(string name, int id, GetSessionIdDelegate sessionCallback)
        {
            HostFoundDelegate del = new HostFoundDelegate(HostFoundDelegateFuncInv);
            Invoke(del, new object[] { name, id, sessionCallback });
        }

        private void HostFoundDelegateFuncInv(string name, int id, GetSessionIdDelegate sessionCallback)
        {
            cbAgents.Items.Add(new HostInfo(name, id, sessionCallback));
        }

        private void cbAgents_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadDisk();
        }

        private void ReadDisk()
        {
            cbSource.Items.Clear();
            if (!(cbAgents.SelectedItem is HostInfo)) return;

            if (rbLogical.Checked){
                dorlafen.Controls.WaitFormHelper.Wait<int, FoundLogicalDriveDelegate>(this, new dorlafen.Controls.Forms.DescriptionForm(_appIcon, "Read source..."), 
                    _mountManager.QueryLogicalDrive, 
                    (cbAgents.SelectedItem as HostInfo)._id, 
                    new FoundLogicalDriveDelegate(FoundLogicalDriveDelegateFunc));
            }
            else
            {
                dorlafen.Controls.WaitFormHelper.Wait<int, FoundPhysicalDriveDelegate>(this, new dorlafen.Controls.Forms.DescriptionForm(_appIcon, "Read source..."), 
                    _mountManager.QueryPhysicalDrive, 
                    (cbAgents.SelectedItem as HostInfo)._id, 
                    new FoundPhysicalDriveDelegate(FoundLogicalDriveDelegateFunc));
            }
            
          
            if (cbSource.Items.Count != 0)
            {
                this.cbSource.SelectedItem = cbSource.Items[0];
            }
           }
        private void FoundLogicalDriveDelegateFunc(string name, string desc)
        {
            FoundPhysicalDriveDelegate del = new FoundPhysicalDriveDelegate(FoundLogicalDriveDelegateFuncInv);
            Invoke(del, new object[] { name, desc });
        }
        private void FoundLogicalDriveDelegateFuncInv(string name, string desc)
        {
            cbSource.Items.Add(new SourceInfo(name, desc));
        }


        #endregion


        private void btOK_Click(object sender, EventArgs e)
        {
            if (!(cbAgents.SelectedItem is HostInfo) || !(cbSource.SelectedItem is SourceInfo)) return;
            dorlafen.Controls.WaitFormHelper.Wait<int, string, string, bool, GetSessionIdDelegate>(
                this,
                new dorlafen.Controls.Forms.DescriptionForm(_appIcon, "Mount Disk..."),
                _mountManager.MountRemote,                
                (cbAgents.SelectedItem as HostInfo)._id, 
                (cbSource.SelectedItem as SourceInfo)._name, 
                _disk,
                this.rbPhysical.Checked, 
                (cbAgents.SelectedItem as HostInfo)._sessionCallback);

            Close();            
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region PRIVATE-HOSTINFO

        private class HostInfo
        {
            public string _name;
            public int _id;
            public GetSessionIdDelegate _sessionCallback = null;

            public override string ToString()
            {
                return _name;
            }

            public HostInfo(string name, int id, GetSessionIdDelegate sessionCallback)
            {
                _sessionCallback = sessionCallback;
                _name = name;
                _id = id;
            }

        }

        private class SourceInfo
        {
            public string _name;
            public string _desc;

            public override string ToString()
            {
                return _name;
            }

            public SourceInfo(string name, string desc)
            {
                _name = name;
                _desc = desc;
            }

        }
        #endregion 
    }
}
