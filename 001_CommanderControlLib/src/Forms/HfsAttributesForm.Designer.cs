namespace CommanderControlLib.Forms
{
    partial class HfsAttributesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Cancel = new System.Windows.Forms.Button();
			this.gbFileFormat = new System.Windows.Forms.GroupBox();
			this.fwhiteout = new System.Windows.Forms.CheckBox();
			this.fifo = new System.Windows.Forms.CheckBox();
			this.fchr = new System.Windows.Forms.CheckBox();
			this.fdir = new System.Windows.Forms.CheckBox();
			this.fblk = new System.Windows.Forms.CheckBox();
			this.freg = new System.Windows.Forms.CheckBox();
			this.flink = new System.Windows.Forms.CheckBox();
			this.fsock = new System.Windows.Forms.CheckBox();
			this.gbAccessRights = new System.Windows.Forms.GroupBox();
			this.xoth = new System.Windows.Forms.CheckBox();
			this.woth = new System.Windows.Forms.CheckBox();
			this.roth = new System.Windows.Forms.CheckBox();
			this.xgrp = new System.Windows.Forms.CheckBox();
			this.wgrp = new System.Windows.Forms.CheckBox();
			this.rgrp = new System.Windows.Forms.CheckBox();
			this.xusr = new System.Windows.Forms.CheckBox();
			this.wusr = new System.Windows.Forms.CheckBox();
			this.rusr = new System.Windows.Forms.CheckBox();
			this.gbFinderInfo = new System.Windows.Forms.GroupBox();
			this.invisible = new System.Windows.Forms.CheckBox();
			this.locked = new System.Windows.Forms.CheckBox();
			this.nameLocked = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbFileFormat.SuspendLayout();
			this.gbAccessRights.SuspendLayout();
			this.gbFinderInfo.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// button_OK
			// 
			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(434, 12);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.TabIndex = 0;
			this.button_OK.Text = "OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Cancel
			// 
			this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_Cancel.Location = new System.Drawing.Point(434, 41);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.Size = new System.Drawing.Size(75, 23);
			this.button_Cancel.TabIndex = 1;
			this.button_Cancel.Text = "Cancel";
			this.button_Cancel.UseVisualStyleBackColor = true;
			// 
			// gbFileFormat
			// 
			this.gbFileFormat.Controls.Add(this.fwhiteout);
			this.gbFileFormat.Controls.Add(this.fifo);
			this.gbFileFormat.Controls.Add(this.fchr);
			this.gbFileFormat.Controls.Add(this.fdir);
			this.gbFileFormat.Controls.Add(this.fblk);
			this.gbFileFormat.Controls.Add(this.freg);
			this.gbFileFormat.Controls.Add(this.flink);
			this.gbFileFormat.Controls.Add(this.fsock);
			this.gbFileFormat.Location = new System.Drawing.Point(10, 10);
			this.gbFileFormat.Name = "gbFileFormat";
			this.gbFileFormat.Size = new System.Drawing.Size(127, 233);
			this.gbFileFormat.TabIndex = 2;
			this.gbFileFormat.TabStop = false;
			this.gbFileFormat.Text = "gbFileFormat";
			// 
			// fwhiteout
			// 
			this.fwhiteout.AutoSize = true;
			this.fwhiteout.Checked = true;
			this.fwhiteout.CheckState = System.Windows.Forms.CheckState.Indeterminate;
			this.fwhiteout.Location = new System.Drawing.Point(7, 180);
			this.fwhiteout.Name = "fwhiteout";
			this.fwhiteout.Size = new System.Drawing.Size(69, 17);
			this.fwhiteout.TabIndex = 10;
			this.fwhiteout.Text = "fwhiteout";
			this.fwhiteout.ThreeState = true;
			this.fwhiteout.UseVisualStyleBackColor = true;
			// 
			// fifo
			// 
			this.fifo.AutoSize = true;
			this.fifo.Checked = true;
			this.fifo.CheckState = System.Windows.Forms.CheckState.Indeterminate;
			this.fifo.Location = new System.Drawing.Point(7, 157);
			this.fifo.Name = "fifo";
			this.fifo.Size = new System.Drawing.Size(40, 17);
			this.fifo.TabIndex = 9;
			this.fifo.Text = "fifo";
			this.fifo.ThreeState = true;
			this.fifo.UseVisualStyleBackColor = true;
			// 
			// fchr
			// 
			this.fchr.AutoSize = true;
			this.fchr.Checked = true;
			this.fchr.CheckState = System.Windows.Forms.CheckState.Indeterminate;
			this.fchr.Location = new System.Drawing.Point(7, 134);
			this.fchr.Name = "fchr";
			this.fchr.Size = new System.Drawing.Size(44, 17);
			this.fchr.TabIndex = 8;
			this.fchr.Text = "fchr";
			this.fchr.ThreeState = true;
			this.fchr.UseVisualStyleBackColor = true;
			// 
			// fdir
			// 
			this.fdir.AutoSize = true;
			this.fdir.Checked = true;
			this.fdir.CheckState = System.Windows.Forms.CheckState.Indeterminate;
			this.fdir.Location = new System.Drawing.Point(7, 111);
			this.fdir.Name = "fdir";
			this.fdir.Size = new System.Drawing.Size(40, 17);
			this.fdir.TabIndex = 7;
			this.fdir.Text = "fdir";
			this.fdir.ThreeState = true;
			this.fdir.UseVisualStyleBackColor = true;
			// 
			// fblk
			// 
			this.fblk.AutoSize = true;
			this.fblk.Checked = true;
			this.fblk.CheckState = System.Windows.Forms.CheckState.Indeterminate;
			this.fblk.Location = new System.Drawing.Point(7, 88);
			this.fblk.Name = "fblk";
			this.fblk.Size = new System.Drawing.Size(43, 17);
			this.fblk.TabIndex = 6;
			this.fblk.Text = "fblk";
			this.fblk.ThreeState = true;
			this.fblk.UseVisualStyleBackColor = true;
			// 
			// freg
			// 
			this.freg.AutoSize = true;
			this.freg.Checked = true;
			this.freg.CheckState = System.Windows.Forms.CheckState.Indeterminate;
			this.freg.Location = new System.Drawing.Point(7, 65);
			this.freg.Name = "freg";
			this.freg.Size = new System.Drawing.Size(44, 17);
			this.freg.TabIndex = 5;
			this.freg.Text = "freg";
			this.freg.ThreeState = true;
			this.freg.UseVisualStyleBackColor = true;
			// 
			// flink
			// 
			this.flink.AutoSize = true;
			this.flink.Checked = true;
			this.flink.CheckState = System.Windows.Forms.CheckState.Indeterminate;
			this.flink.Location = new System.Drawing.Point(7, 42);
			this.flink.Name = "flink";
			this.flink.Size = new System.Drawing.Size(45, 17);
			this.flink.TabIndex = 4;
			this.flink.Text = "flink";
			this.flink.ThreeState = true;
			this.flink.UseVisualStyleBackColor = true;
			// 
			// fsock
			// 
            this.fsock.AutoSize = true;
            this.fsock.Checked = true;
            this.fsock.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.fsock.Location = new System.Drawing.Point(7, 19);
			this.fsock.Name = "fsock";
			this.fsock.Size = new System.Drawing.Size(52, 17);
			this.fsock.TabIndex = 3;
			this.fsock.Text = "fsock";
			this.fsock.ThreeState = true;
			this.fsock.UseVisualStyleBackColor = true;
			// 
			// gbAccessRights
			// 
			this.gbAccessRights.Controls.Add(this.xoth);
			this.gbAccessRights.Controls.Add(this.woth);
			this.gbAccessRights.Controls.Add(this.roth);
			this.gbAccessRights.Controls.Add(this.xgrp);
			this.gbAccessRights.Controls.Add(this.wgrp);
			this.gbAccessRights.Controls.Add(this.rgrp);
			this.gbAccessRights.Controls.Add(this.xusr);
			this.gbAccessRights.Controls.Add(this.wusr);
			this.gbAccessRights.Controls.Add(this.rusr);
			this.gbAccessRights.Location = new System.Drawing.Point(143, 10);
			this.gbAccessRights.Name = "gbAccessRights";
			this.gbAccessRights.Size = new System.Drawing.Size(127, 233);
			this.gbAccessRights.TabIndex = 3;
			this.gbAccessRights.TabStop = false;
			this.gbAccessRights.Text = "gbAccessRights";
			// 
			// xoth
			// 
			this.xoth.AutoSize = true;
			this.xoth.Checked = true;
			this.xoth.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.xoth.Location = new System.Drawing.Point(7, 203);
			this.xoth.Name = "xoth";
			this.xoth.Size = new System.Drawing.Size(46, 17);
			this.xoth.TabIndex = 8;
			this.xoth.Text = "xoth";
			this.xoth.ThreeState = true;
			this.xoth.UseVisualStyleBackColor = true;
			// 
			// woth
			// 
			this.woth.AutoSize = true;
			this.woth.Checked = true;
			this.woth.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.woth.Location = new System.Drawing.Point(7, 180);
			this.woth.Name = "woth";
			this.woth.Size = new System.Drawing.Size(49, 17);
			this.woth.TabIndex = 7;
			this.woth.Text = "woth";
			this.woth.ThreeState = true;
			this.woth.UseVisualStyleBackColor = true;
			// 
			// roth
			// 
			this.roth.AutoSize = true;
			this.roth.Checked = true;
			this.roth.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.roth.Location = new System.Drawing.Point(7, 157);
			this.roth.Name = "roth";
			this.roth.Size = new System.Drawing.Size(44, 17);
			this.roth.TabIndex = 6;
			this.roth.Text = "roth";
			this.roth.ThreeState = true;
			this.roth.UseVisualStyleBackColor = true;
			// 
			// xgrp
			// 
			this.xgrp.AutoSize = true;
			this.xgrp.Checked = true;
			this.xgrp.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.xgrp.Location = new System.Drawing.Point(7, 134);
			this.xgrp.Name = "xgrp";
			this.xgrp.Size = new System.Drawing.Size(46, 17);
			this.xgrp.TabIndex = 5;
			this.xgrp.Text = "xgrp";
			this.xgrp.ThreeState = true;
			this.xgrp.UseVisualStyleBackColor = true;
			// 
			// wgrp
			// 
			this.wgrp.AutoSize = true;
			this.wgrp.Checked = true;
			this.wgrp.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.wgrp.Location = new System.Drawing.Point(7, 111);
			this.wgrp.Name = "wgrp";
			this.wgrp.Size = new System.Drawing.Size(49, 17);
			this.wgrp.TabIndex = 4;
			this.wgrp.Text = "wgrp";
			this.wgrp.ThreeState = true;
			this.wgrp.UseVisualStyleBackColor = true;
			// 
			// rgrp
			// 
			this.rgrp.AutoSize = true;
			this.rgrp.Checked = true;
			this.rgrp.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.rgrp.Location = new System.Drawing.Point(7, 88);
			this.rgrp.Name = "rgrp";
			this.rgrp.Size = new System.Drawing.Size(44, 17);
			this.rgrp.TabIndex = 3;
			this.rgrp.Text = "rgrp";
			this.rgrp.ThreeState = true;
			this.rgrp.UseVisualStyleBackColor = true;
			// 
			// xusr
			// 
			this.xusr.AutoSize = true;
			this.xusr.Checked = true;
			this.xusr.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.xusr.Location = new System.Drawing.Point(7, 65);
			this.xusr.Name = "xusr";
			this.xusr.Size = new System.Drawing.Size(45, 17);
			this.xusr.TabIndex = 2;
			this.xusr.Text = "xusr";
			this.xusr.ThreeState = true;
			this.xusr.UseVisualStyleBackColor = true;
			// 
			// wusr
			// 
			this.wusr.AutoSize = true;
			this.wusr.Checked = true;
			this.wusr.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.wusr.Location = new System.Drawing.Point(7, 42);
			this.wusr.Name = "wusr";
			this.wusr.Size = new System.Drawing.Size(48, 17);
			this.wusr.TabIndex = 1;
			this.wusr.Text = "wusr";
			this.wusr.ThreeState = true;
			this.wusr.UseVisualStyleBackColor = true;
			// 
			// rusr
			// 
			this.rusr.AutoSize = true;
			this.rusr.Checked = true;
			this.rusr.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.rusr.Location = new System.Drawing.Point(7, 19);
			this.rusr.Name = "rusr";
			this.rusr.Size = new System.Drawing.Size(43, 17);
			this.rusr.TabIndex = 0;
			this.rusr.Text = "rusr";
			this.rusr.ThreeState = true;
			this.rusr.UseVisualStyleBackColor = true;
			// 
			// gbFinderInfo
			// 
			this.gbFinderInfo.Controls.Add(this.invisible);
			this.gbFinderInfo.Controls.Add(this.locked);
			this.gbFinderInfo.Controls.Add(this.nameLocked);
			this.gbFinderInfo.Location = new System.Drawing.Point(276, 10);
			this.gbFinderInfo.Name = "gbFinderInfo";
			this.gbFinderInfo.Size = new System.Drawing.Size(127, 233);
			this.gbFinderInfo.TabIndex = 4;
			this.gbFinderInfo.TabStop = false;
			this.gbFinderInfo.Text = "gbFinderInfo";
			// 
			// invisible
			// 
			this.invisible.AutoSize = true;
			this.invisible.Checked = true;
			this.invisible.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.invisible.Location = new System.Drawing.Point(7, 67);
			this.invisible.Name = "invisible";
			this.invisible.Size = new System.Drawing.Size(63, 17);
			this.invisible.TabIndex = 2;
			this.invisible.Text = "invisible";
			this.invisible.ThreeState = true;
			this.invisible.UseVisualStyleBackColor = true;
			// 
			// locked
			// 
			this.locked.Checked = true;
			this.locked.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.locked.Location = new System.Drawing.Point(7, 43);
			this.locked.Name = "locked";
			this.locked.Size = new System.Drawing.Size(86, 17);
			this.locked.TabIndex = 1;
			this.locked.Text = "locked";
			this.locked.ThreeState = true;
			this.locked.UseVisualStyleBackColor = true;
			// 
			// nameLocked
			// 
			this.nameLocked.AutoSize = true;
			this.nameLocked.Checked = true;
			this.nameLocked.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.nameLocked.Location = new System.Drawing.Point(7, 19);
			this.nameLocked.Name = "nameLocked";
			this.nameLocked.Size = new System.Drawing.Size(88, 17);
			this.nameLocked.TabIndex = 0;
			this.nameLocked.Text = "nameLocked";
			this.nameLocked.ThreeState = true;
			this.nameLocked.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.gbFinderInfo);
			this.panel1.Controls.Add(this.gbAccessRights);
			this.panel1.Controls.Add(this.gbFileFormat);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(418, 256);
			this.panel1.TabIndex = 5;
			// 
			// HfsAttributesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(521, 256);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HfsAttributesForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "HfsAttributesForm";
			this.gbFileFormat.ResumeLayout(false);
			this.gbFileFormat.PerformLayout();
			this.gbAccessRights.ResumeLayout(false);
			this.gbAccessRights.PerformLayout();
			this.gbFinderInfo.ResumeLayout(false);
			this.gbFinderInfo.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.GroupBox gbFileFormat;
        private System.Windows.Forms.CheckBox fifo;
        private System.Windows.Forms.CheckBox fchr;
        private System.Windows.Forms.CheckBox fdir;
        private System.Windows.Forms.CheckBox fblk;
        private System.Windows.Forms.CheckBox freg;
        private System.Windows.Forms.CheckBox flink;
        private System.Windows.Forms.CheckBox fsock;
        private System.Windows.Forms.CheckBox fwhiteout;
        private System.Windows.Forms.GroupBox gbAccessRights;
        private System.Windows.Forms.CheckBox rgrp;
        private System.Windows.Forms.CheckBox xusr;
        private System.Windows.Forms.CheckBox wusr;
        private System.Windows.Forms.CheckBox rusr;
        private System.Windows.Forms.CheckBox xgrp;
        private System.Windows.Forms.CheckBox wgrp;
        private System.Windows.Forms.CheckBox xoth;
        private System.Windows.Forms.CheckBox woth;
        private System.Windows.Forms.CheckBox roth;
        private System.Windows.Forms.GroupBox gbFinderInfo;
        private System.Windows.Forms.CheckBox invisible;
        private System.Windows.Forms.CheckBox locked;
        private System.Windows.Forms.CheckBox nameLocked;
        private System.Windows.Forms.Panel panel1;
    }
}
