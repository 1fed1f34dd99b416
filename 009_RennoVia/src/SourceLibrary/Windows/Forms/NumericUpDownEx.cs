using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace SourceLibrary.Windows.Forms
{
	/// <summary>
	/// Overridden NumericUpDown control
	/// fixes parsing problems
	/// </summary>
	public class NumericUpDownEx : NumericUpDown
	{
		private System.ComponentModel.Container components = null;


		public NumericUpDownEx()
		{
			InitializeComponent();
			// Starts in the user-edited state so the text is treated as typed input.
			this.UserEdit= true;
		}

		/// <summary>
		/// Releases the manage resourses clean-up code here
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		protected override void OnValidated(EventArgs e)
		{
			base.OnValidated(e);
			// Parses after base.OnValidated has raised Validated, so Validated handlers still see
			// Value as it was before this parse.
			ParseEditText();
		}
	}
}
