/*
 * A text box that checks its text as a boolean search expression on every change, using native
 * functions, and shows an HTML explanation in a tooltip placed over the box. UpdateExplanation
 * stores the explanation in explRowText. ShowToolTip wraps that text to the box width, inserts it
 * into a shared template and shows the tooltip. Mouse leave, leave and lost focus each hide the
 * tooltip. Errors go to the error observer of Common.ControlManager, which must already be set
 * when the type is first used, because the static constructor reads from it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using VXPLibrary;
namespace BraviDex.Controls
{
	/// <summary>
	/// Summary description for booleanSearchTextBox.
	/// </summary>
	public class BooleanSearchTextBox : System.Windows.Forms.TextBox
	{
		private System.ComponentModel.Container components = null;
		private VXPLibrary.VXPTooltip toolTip = null;
		private static string htmlTemplate = "";

		/// <summary>
		/// Runs once, on the first use of the type, and reads through Common.ControlManager. If the
		/// manager is not set yet, the type initializer fails.
		/// </summary>
		static BooleanSearchTextBox()
		{
			htmlTemplate = BraviDex.Common.ControlManager.LanguareManager.GetMessage("BooleanSearchExpressionHTML");
		}

		[DllImport("RPCNative",CharSet=CharSet.Unicode)]
		private static extern IntPtr explain_boolean_expression( string expression);

		[DllImport("RPCNative",CharSet=CharSet.Unicode)]
		private static extern IntPtr explain_boolean_expression_with_tags( string expression);

		/// <summary>
		/// A positive result marks the expression as valid; UpdateExplanation treats zero or a
		/// negative result as invalid.
		/// </summary>
		[DllImport("RPCNative",CharSet=CharSet.Unicode)]
		private static extern int check_boolean_expression(string expression);

		/// <summary>
		/// Holds the last explanation between text changes, so OnMouseEnter can show it again
		/// without calling the native functions.
		/// </summary>
		String explRowText = "";

		/// <summary>
		/// If creating the tooltip fails, the error is reported and toolTip stays null; every later
		/// use checks for null.
		/// </summary>
		public BooleanSearchTextBox()
		{
			try
			{
				toolTip = new VXPTooltipClass();
				toolTip.Theme=VXPTooltipTheme.USER;
				toolTip.FadeHide=0;
				toolTip.FadeShow=0;
				toolTip.Autohide=false;
			}
			catch(System.SystemException E)
			{
				Common.ControlManager.ErrorObserver.onError(this,E);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Counts only the characters outside angle-bracket tags and inserts a line break tag
		/// before any character that would go past symbInRow. For symbInRow 3, "abcdef" becomes
		/// "abc&lt;br&gt;def". A limit of zero or less returns the text unchanged.
		/// </summary>
		private string FixedSize(string explanation , int symbInRow)
		{
			string newExplanation = explanation;
			int curRow = 0;
			bool OutTagZone = true;
			for(int i =0 ; i<newExplanation.Length ; i++)
			{
				if(newExplanation[i] == '<') 
					OutTagZone = false;
				else if(newExplanation[i] == '>') 
					OutTagZone = true;
				else 
				{
					if(OutTagZone)
					{
						curRow++;
						if(symbInRow > 0 && curRow > symbInRow)
						{
							// The insert happens at i, so the loop steps past the new tag and the
							// current character, which starts the new row.
							newExplanation = newExplanation.Insert(i , "<br>");
							i += 4;
							curRow = 1;
						}
					}
				}
			}
			return newExplanation;
		}		

		private void UpdateExplanation()
		{
			IntPtr ptr = IntPtr.Zero;
			try
			{
				// Any exception leaves the previous explanation in place and is reported. The
				// finally block frees the native string even when marshaling throws.
				if(check_boolean_expression(this.Text) > 0)
				{
					ptr = explain_boolean_expression_with_tags(this.Text);
					explRowText = Marshal.PtrToStringUni(ptr);
				} 
				else 
				{
					explRowText = "<font color=red weight=700>Not valid.</font>";
				}
			}
			catch(Exception e)
			{
				Common.ControlManager.ErrorObserver.onError(this,e);
			}
			finally
			{
				if(ptr != IntPtr.Zero)
				{
					Marshal.FreeCoTaskMem(ptr);
				}
			}
		}

		/// <summary>
		/// Wraps the text at Width/7 characters per row, so a 140-pixel box allows 20 visible
		/// characters per row. The wrapped text replaces {0} in the template. The tooltip is placed
		/// at the box's top-left corner, converted to screen coordinates through the parent.
		/// Nothing is shown when there is no tooltip or the explanation is blank.
		/// </summary>
		private void ShowToolTip()
		{
			try
			{
				if(toolTip != null && explRowText.Trim().Length >0)
				{
					string re = explRowText;
					string exp = FixedSize(re , (this.Width/7));
					string explanation = htmlTemplate.Replace("{0}" , exp);
					toolTip.html.SetSourceText( explanation);
					toolTip.html.RecalculateLayout();
					System.Drawing.Point p = this.Parent.PointToScreen(new System.Drawing.Point(this.Location.X , this.Location.Y));
					toolTip.ShowAt((short)p.X , (short)p.Y);
				}
			}
			catch(Exception e)
			{
				Common.ControlManager.ErrorObserver.onError(this,e);			
			}
		}

		protected override void OnTextChanged(System.EventArgs e)
		{
			// Rebuilds the explanation before showing the tooltip, so the tooltip reflects the new
			// text.
			UpdateExplanation();
			try
			{
				ShowToolTip();
			}
			catch(Exception E)
			{
				Common.ControlManager.ErrorObserver.onError(this,E);			
			}
			base.OnTextChanged (e);
		}

		protected override void OnMouseEnter(System.EventArgs e)
		{
			try
			{
				ShowToolTip();
			}
			catch(Exception E)
			{
				Common.ControlManager.ErrorObserver.onError(this,E);			
			}

			base.OnMouseEnter (e);
		}

		/// <summary>
		/// Autohide is switched off in the constructor, so this handler and the leave and
		/// lost-focus handlers below must each hide the tooltip explicitly.
		/// </summary>
		protected override void OnMouseLeave(System.EventArgs e)
		{
			if(toolTip!=null)
				toolTip.Hide(true);
			base.OnMouseLeave (e);
		}

		protected override void OnLeave(EventArgs e)
		{
			if(toolTip!=null)
				toolTip.Hide(true);
			base.OnLeave (e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			if(toolTip!=null)
				toolTip.Hide(true);
			base.OnLostFocus (e);
		}

	}
}
