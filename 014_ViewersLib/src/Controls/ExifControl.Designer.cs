namespace ViewersLib.Controls
{
    partial class ExifControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.propGrid = new System.Windows.Forms.PropertyGrid();
            this.labSplitterLeft = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // propGrid
            // 
            this.propGrid.Dock = System.Windows.Forms.DockStyle.Right;
            this.propGrid.HelpVisible = false;
            this.propGrid.Location = new System.Drawing.Point(59, 0);
            this.propGrid.Name = "propGrid";
            this.propGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propGrid.Size = new System.Drawing.Size(130, 281);
            this.propGrid.TabIndex = 0;
            this.propGrid.ToolbarVisible = false;
            this.propGrid.ViewForeColor = System.Drawing.Color.Black;
            // 
            // labSplitterLeft
            // 
            this.labSplitterLeft.BackColor = System.Drawing.SystemColors.Window;
            this.labSplitterLeft.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.labSplitterLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.labSplitterLeft.Location = new System.Drawing.Point(0, 0);
            this.labSplitterLeft.Name = "labSplitterLeft";
            this.labSplitterLeft.Size = new System.Drawing.Size(5, 281);
            this.labSplitterLeft.TabIndex = 1;
            this.labSplitterLeft.MouseMove += new System.Windows.Forms.MouseEventHandler(this.labSplitterLeft_MouseMove);
            this.labSplitterLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labSplitterLeft_MouseDown);
            // 
            // ExifControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labSplitterLeft);
            this.Controls.Add(this.propGrid);
            this.Name = "ExifControl";
            this.Size = new System.Drawing.Size(189, 281);
            this.Resize += new System.EventHandler(this.ExifControl_Resize);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PropertyGrid propGrid;
        private System.Windows.Forms.Label labSplitterLeft;
    }
}
