using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using P2CModel;
using P2CModel.Nodes.Storage.NEMX;
using P2CModel.NodesLogic;
using Elegant.Grid;

namespace CommanderControlLib.Wizards.NewWizard.ExportWizard
{
	public class AssignNamesForm : Form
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
			this.btOk = new System.Windows.Forms.Button();
			this.NamesGrid = new Elegant.Grid.UnboundGridControl();
			this.btCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.NamesGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// btOk
			// 
			this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btOk.Location = new System.Drawing.Point(390, 322);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(75, 23);
			this.btOk.TabIndex = 0;
			this.btOk.Text = "btOk";
			this.btOk.UseVisualStyleBackColor = true;
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// NamesGrid
			// 
			this.NamesGrid.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this.NamesGrid.DockRepositionExpected = false;
			this.NamesGrid.FocusedCell = null;
			this.NamesGrid.HeaderLeftHoveredCustomGlyphName = null;
			this.NamesGrid.HeaderLeftNormalCustomGlyphName = null;
			this.NamesGrid.HeaderRightHoveredCustomGlyphName = null;
			this.NamesGrid.HeaderRightNormalCustomGlyphName = null;
			this.NamesGrid.HorizontalScrollBarEnabled = false;
			this.NamesGrid.HorizontalScrollBarHeight = -1;
			this.NamesGrid.HorizontalScrollBarLargeChange = 530;
			this.NamesGrid.HorizontalScrollBarMaximum = 0;
			this.NamesGrid.HorizontalScrollBarSmallChange = 1;
			this.NamesGrid.HorizontalScrollBarValue = 0;
			this.NamesGrid.HorizontalScrollBarVisible = false;
			this.NamesGrid.Location = new System.Drawing.Point(12, 12);
			this.NamesGrid.Name = "NamesGrid";
			this.NamesGrid.ShowHorizontalScrollBarButtons = true;
			this.NamesGrid.ShowVerticalScrollBarButtons = true;
			this.NamesGrid.Size = new System.Drawing.Size(534, 304);
			this.NamesGrid.TabIndex = 2;
			this.NamesGrid.VerticalScrollBarEnabled = false;
			this.NamesGrid.VerticalScrollBarLargeChange = 1;
			this.NamesGrid.VerticalScrollBarMaximum = 0;
			this.NamesGrid.VerticalScrollBarSmallChange = 1;
			this.NamesGrid.VerticalScrollBarValue = 0;
			this.NamesGrid.VerticalScrollBarVisible = false;
			this.NamesGrid.VerticalScrollBarWidth = -1;
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(471, 322);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(75, 23);
			this.btCancel.TabIndex = 3;
			this.btCancel.Text = "btCancel";
			this.btCancel.UseVisualStyleBackColor = true;
			// 
			// AssignNamesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(558, 357);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.NamesGrid);
			this.Controls.Add(this.btOk);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(350, 200);
			this.Name = "AssignNamesForm";
			this.Text = "AssignNames";
			this.Load += new System.EventHandler(this.AssignNamesForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.NamesGrid)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private ExportWizard wizard;
		private Column columnNode;
		private Column columnName;

		public List<INode> addedNodes = new List<INode>();
		public List<INode> selectedNodes;
		public Dictionary<INode, string> names = new Dictionary<INode, string>();
		public List<string> nm = new List<string>();


		public AssignNamesForm(WizardBase wizard, List<INode> sourceNodes)
		{
			InitializeComponent();
			this.Icon = Common.ProductIcon;

			this.Text = Common.ResourceManager.GetHeader("AssignNamesForm.Title");
			this.btOk.Text = Common.ResourceManager.GetHeader("OK");
			this.btCancel.Text = Common.ResourceManager.GetHeader("Cancel");
			this.wizard = wizard as ExportWizard;

			selectedNodes = sourceNodes;
		}

		private void AssignNamesForm_Load(object sender, EventArgs e)
		{
			try
			{
                columnNode = new Column();
                columnNode.HeaderText = "Source";
                CellStyle cellStyle = new CellStyle();
                cellStyle.AllowEdit = false;
                columnNode.CellStyles.Add(cellStyle);
                columnNode.Width = 230;
                columnNode.DataPropertyName = "Source";

                columnName = new Column();
                columnName.HeaderText = "Name";
                columnName.Width = 230;
                columnName.DataPropertyName = "Name";

                NamesGrid.Columns.Add(columnNode);
                NamesGrid.Columns.Add(columnName);

                
				INode sourceNode = null;

				if (this.selectedNodes.Count > 0)
					sourceNode = selectedNodes[0];

				if (this.selectedNodes.Count == 1 &&
					sourceNode != null &&
					sourceNode is NEMX_DatabaseNode)
				{
					if (!sourceNode.NodesReaded)
						sourceNode.Read();
					for (int i = 0; i < sourceNode.Nodes.Count; i++)
					{
						this.AddNodeToGrid(sourceNode.Nodes[i]);
						this.addedNodes.Add(sourceNode.Nodes[i]);
					}
				}
				else
				{
					foreach (INode node in selectedNodes)
					{
						this.AddNodeToGrid(node);
					}
					this.addedNodes.AddRange(this.selectedNodes);
				}
			}

			catch (Exception exception)
			{
				Common.ExplorerManager.OnProcessException(exception);
			}
		}

		private void AddNodeToGrid(INode node)
		{
			DataRow row = this.NamesGrid.NewDataRow();
			string fileFormat = "";
			if 	(wizard.OutputFormat == P2CModel.Tasks.Helpers.ExportOutputFormat.Microsoft_Outlook_PST)
            {
                fileFormat = ".pst";
            }
			else
            {
                fileFormat = ".pmx";
            }
				
			row.AddNewCell(typeof(TextCell), this.columnNode).DataValue = node.Name;
			row.AddNewCell(typeof(TextCell), this.columnName).DataValue = node.Name + fileFormat;
			this.NamesGrid.Rows.Add(row);
		}

		private void btOk_Click(object sender, EventArgs e)
		{
			this.names.Clear();
			Dictionary<string, int> dict = new Dictionary<string, int>();
			for (int i = 0; i < addedNodes.Count; i++)
			{
				DataRow row = this.NamesGrid.Rows[i] as DataRow;
				string nameval = row.Cells[columnName].DataValue.ToString();
				if (names.ContainsValue(nameval))
				{
					if (!dict.ContainsKey(nameval))
					{
						dict.Add(nameval, 1);
					}
					int val = 0;
					dict.TryGetValue(nameval, out val);
					dict[nameval] = ++val;
					int dotIndex = nameval.LastIndexOf('.');
					if (dotIndex < 0)
						dotIndex = nameval.Length;
					StringBuilder sb = new StringBuilder();
					sb.Append(nameval.Substring(0, dotIndex));
					sb.Append(string.Format("({0})", val));
					sb.Append(nameval.Substring(dotIndex));
					nameval = sb.ToString();
				}
				this.names.Add(addedNodes[i], nameval);

			}
			this.Close();
			this.DialogResult = DialogResult.OK;
		}

		private UnboundGridControl NamesGrid;
		private Button btOk;
		private Button btCancel;

	}
}
