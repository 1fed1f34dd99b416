/*
 * A modal dialog that edits two bit masks over ext file attributes, an accept mask and a deny
 * mask, with one three-state check box per attribute. The constructor turns the masks into box
 * states: Checked if the bit is in accept, Unchecked if it is in deny, Indeterminate otherwise.
 * Clicking OK turns the box states back into fresh masks. The caller reads them through the two
 * properties once the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using P2CModel.Nodes.Storage.EXT;

namespace CommanderControlLib.Forms
{
    public class ExtAttributesForm : Form
    {
        /// <summary>
        /// All nineteen attribute boxes; both the constructor loop and the OK handler walk this
        /// list, so a new box must be added here and given a Tag.
        /// </summary>
        List<CheckBox> m_attributesArray;
        private Button button_OK;
        private Button button_Cancel;
        private GroupBox gbFileFormat;
        private CheckBox fifo;
        private CheckBox fchr;
        private CheckBox fdir;
        private CheckBox fblk;
        private CheckBox freg;
        private CheckBox flink;
        private CheckBox fsock;
        private GroupBox gbAccessRights;
        private CheckBox rgrp;
        private CheckBox xusr;
        private CheckBox wusr;
        private CheckBox rusr;
        private CheckBox xgrp;
        private CheckBox wgrp;
        private CheckBox xoth;
        private CheckBox woth;
        private CheckBox roth;
        private GroupBox gbProcessExecution;
        private CheckBox vtx;
        private CheckBox gid;
        private CheckBox uid;
        private Panel panel1;
        /// <summary>
        /// Holds the mask passed to the constructor until OK replaces it.
        /// </summary>
        int m_attributesAccept;
        int m_attributesDeny;
        private System.ComponentModel.IContainer components;

        public ExtAttributesForm(int attributesAccept, int attributesDeny)
        {
            InitializeComponent();
            m_attributesAccept = attributesAccept;
            m_attributesDeny = attributesDeny;

            // Built after InitializeComponent, because the box fields are still null before it
            // runs.
            m_attributesArray = new List<CheckBox>(new CheckBox[] 
                {fsock, flink,  freg, fblk, fdir, fchr, fifo, 
                rusr, wusr, xusr, rgrp, wgrp, xgrp, roth, woth, xoth,
                uid, gid, vtx
                });

            Common.GetHeaderFromResources("ExtAttributesForm.", m_attributesArray.ToArray());
            Common.GetHeaderFromResources("ExtAttributesForm.",
                this, gbAccessRights, gbFileFormat, gbProcessExecution);
            button_OK.Text = Common.ResourceManager.GetHeader("OK");
            button_Cancel.Text = Common.ResourceManager.GetHeader("Cancel");

            // Each Tag carries the box's attribute bit; both loops cast Tag to int, so every
            // listed box needs one.
            fsock.Tag = ExtFileAttributes.fsock;
            flink.Tag = ExtFileAttributes.flink;
            freg.Tag = ExtFileAttributes.freg;
            fblk.Tag = ExtFileAttributes.fblk;
            fdir.Tag = ExtFileAttributes.fdir;
            fchr.Tag = ExtFileAttributes.fchr;
            fifo.Tag = ExtFileAttributes.fifo;

            rusr.Tag = ExtFileAttributes.rusr;
            wusr.Tag = ExtFileAttributes.wusr;
            xusr.Tag = ExtFileAttributes.xusr;
            rgrp.Tag = ExtFileAttributes.rgrp;
            wgrp.Tag = ExtFileAttributes.wgrp;
            xgrp.Tag = ExtFileAttributes.xgrp;
            roth.Tag = ExtFileAttributes.roth;
            woth.Tag = ExtFileAttributes.woth;
            xoth.Tag = ExtFileAttributes.xoth;

            uid.Tag = ExtFileAttributes.uid;
            gid.Tag = ExtFileAttributes.gid;
            vtx.Tag = ExtFileAttributes.vtx;

            foreach (var c in m_attributesArray)
            {
                // Accept is tested before deny, so a bit present in both masks shows as Checked;
                // for example, with Tag 4, accept 4 and deny 4, the box is Checked.
                if (((int)c.Tag & m_attributesAccept) > 0)
                    c.CheckState = CheckState.Checked;
                else if (((int)c.Tag & m_attributesDeny) > 0)
                {
                    c.CheckState = CheckState.Unchecked;
                }
                else
                    c.CheckState = CheckState.Indeterminate;
            }
            Common.SetCommonFormOptions(this);
        
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // Both masks are rebuilt from zero, and Indeterminate boxes add to neither; with rusr
            // Checked, wusr Unchecked and the rest Indeterminate, accept becomes rusr and deny
            // becomes wusr.
            m_attributesAccept = m_attributesDeny = 0;

            foreach (var c in m_attributesArray)
            {
                if (c.CheckState == CheckState.Checked)
                    m_attributesAccept |= (int)c.Tag;
                else if (c.CheckState == CheckState.Unchecked)
                    m_attributesDeny |= (int)c.Tag;
            }
        }

        /// <summary>
        /// After Cancel these still return the constructor's values, since only the OK click
        /// rewrites them.
        /// </summary>
        public int AttributesAccept { get { return m_attributesAccept; } }
        public int AttributesDeny { get { return m_attributesDeny; } }

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.gbFileFormat = new System.Windows.Forms.GroupBox();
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
            this.gbProcessExecution = new System.Windows.Forms.GroupBox();
            this.vtx = new System.Windows.Forms.CheckBox();
            this.gid = new System.Windows.Forms.CheckBox();
            this.uid = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbFileFormat.SuspendLayout();
            this.gbAccessRights.SuspendLayout();
            this.gbProcessExecution.SuspendLayout();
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
            // gbProcessExecution
            // 
            this.gbProcessExecution.Controls.Add(this.vtx);
            this.gbProcessExecution.Controls.Add(this.gid);
            this.gbProcessExecution.Controls.Add(this.uid);
            this.gbProcessExecution.Location = new System.Drawing.Point(276, 10);
            this.gbProcessExecution.Name = "gbProcessExecution";
            this.gbProcessExecution.Size = new System.Drawing.Size(127, 233);
            this.gbProcessExecution.TabIndex = 4;
            this.gbProcessExecution.TabStop = false;
            this.gbProcessExecution.Text = "gbProcessExecution";
            // 
            // vtx
            // 
            this.vtx.AutoSize = true;
            this.vtx.Checked = true;
            this.vtx.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.vtx.Location = new System.Drawing.Point(7, 67);
            this.vtx.Name = "vtx";
            this.vtx.Size = new System.Drawing.Size(40, 17);
            this.vtx.TabIndex = 2;
            this.vtx.Text = "vtx";
            this.vtx.ThreeState = true;
            this.vtx.UseVisualStyleBackColor = true;
            // 
            // gid
            // 
            this.gid.Checked = true;
            this.gid.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.gid.Location = new System.Drawing.Point(7, 43);
            this.gid.Name = "gid";
            this.gid.Size = new System.Drawing.Size(86, 17);
            this.gid.TabIndex = 1;
            this.gid.Text = "gid";
            this.gid.ThreeState = true;
            this.gid.UseVisualStyleBackColor = true;
            // 
            // uid
            // 
            this.uid.AutoSize = true;
            this.uid.Checked = true;
            this.uid.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.uid.Location = new System.Drawing.Point(7, 19);
            this.uid.Name = "uid";
            this.uid.Size = new System.Drawing.Size(40, 17);
            this.uid.TabIndex = 0;
            this.uid.Text = "uid";
            this.uid.ThreeState = true;
            this.uid.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.gbProcessExecution);
            this.panel1.Controls.Add(this.gbAccessRights);
            this.panel1.Controls.Add(this.gbFileFormat);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(418, 256);
            this.panel1.TabIndex = 5;
            // 
            // ExtAttributesForm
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
            this.Name = "ExtAttributesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ExtAttributesForm";
            this.gbFileFormat.ResumeLayout(false);
            this.gbFileFormat.PerformLayout();
            this.gbAccessRights.ResumeLayout(false);
            this.gbAccessRights.PerformLayout();
            this.gbProcessExecution.ResumeLayout(false);
            this.gbProcessExecution.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
