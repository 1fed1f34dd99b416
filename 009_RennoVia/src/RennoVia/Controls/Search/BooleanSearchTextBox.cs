/*
 * Each text change runs the boolean expression through the native library and stores either its
 * tagged explanation or a red "Not valid." message in explRowText. ShowToolTip then wraps that
 * text to the box's width, puts it into the HTML template and shows the tooltip at the box's
 * screen position. Leaving the box with the mouse or the focus hides the tooltip. Exceptions from
 * the native calls or the tooltip are passed to ExceptionRaise instead of being thrown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using RennoVia.Controls.Common;
using System.Reflection;
using System.Resources;

namespace RennoVia.Controls.Search
{	
	/// <summary>
	/// BooleanSearchTextBox is a text box that checks a boolean search expression with the native TarpanSessionsNative.dll library.
	/// A tooltip with the explanation of the expression is shown, too.
	/// </summary>
	public class BooleanSearchTextBox : TextBox
	{
		public event ExceptionHandler ExceptionRaise;  
		private System.ComponentModel.Container components = null; // Required designer variable.
		private VXPLibrary.VXPTooltip toolTip;
		/// <summary>
		/// Loaded once by the static constructor; ShowToolTip replaces its "{0}" placeholder with
		/// the wrapped explanation.
		/// </summary>
		private static string htmlTemplate = "";

		[DllImport("TarpanSessionsNative.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr explain_boolean_expression(string expression);

		[DllImport("TarpanSessionsNative.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr explain_boolean_expression_with_tags(string expression);

		[DllImport("TarpanSessionsNative.dll", CharSet = CharSet.Unicode)]
		private static extern int check_boolean_expression(string expression);

		static BooleanSearchTextBox()
		{
			Assembly assembly = Assembly.GetAssembly(typeof(RennoVia.Controls.Search.BooleanSearchTextBox));
			ResourceManager resourceManager = new ResourceManager("RennoVia.Controls.Resources.Resource",assembly);
			htmlTemplate = resourceManager.GetString("BooleanSearchExpressionHTML");
		}

		private string  explRowText = "";

		public BooleanSearchTextBox()
		{
			try
			{
				toolTip = new VXPLibrary.VXPTooltipClass();
				toolTip.Theme			= VXPLibrary.VXPTooltipTheme.smtNone;
				toolTip.FadeHide		= 0;
				toolTip.FadeShow		= 0;
				toolTip.Autohide		= false;
			}
			catch(System.SystemException e)
			{
				OnExceptionRaise(this, new ExceptionEventArgs(e));
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		protected virtual void OnExceptionRaise(object sender, ExceptionEventArgs args)
		{
			if(ExceptionRaise != null)
				ExceptionRaise(sender, args);
		}




		/// <summary>
		/// Counts only the characters outside angle-bracket tags and inserts "&lt;br&gt;" once the
		/// count passes symbInRow. With symbInRow 3, "abcde" becomes "abc&lt;br&gt;de": the insert
		/// lands before 'd', and fl=false stops "br" from being counted, so 'd' restarts the count
		/// at 1.
		/// </summary>
		private string FixedSize(string explanation, int symbInRow)
		{
			string explh = explanation;
			int  	   i = 0;
			bool  	fl = true;
			for (int c=0; c<explh.Length; c++)
			{ 
				if (explh[c]=='<')
					fl = false;
				else if (explh[c]=='>')
					fl = true;
				else if (fl)
				{ 
					i++; 
					if (i>symbInRow) 
					{ 
						explh = explh.Insert(c, "<br>"); 
						i = 0; 
						fl = false;
					}
				}
			}
			return explh;
		}



		private void UpdateExplanation()
		{
			IntPtr out_result = IntPtr.Zero;
			// compile boolean expression
			try
			{
				// A positive result from the native check means the expression is valid; zero or
				// less shows the error text.
				if(check_boolean_expression(this.Text)>0)
				{
					out_result  = explain_boolean_expression_with_tags(Text);
					explRowText = Marshal.PtrToStringUni(out_result);
				}
				else
				{
					explRowText = "<font color=red weight=700>Not valid.</font>";
				}
			}
			catch(System.Exception e)
			{
				OnExceptionRaise(this, new ExceptionEventArgs(e));
			}
			finally
			{
				// The native string is released with the COM task allocator, so the library has to
				// allocate it that way. The release runs even when marshalling throws.
				if(out_result != IntPtr.Zero)
					Marshal.FreeCoTaskMem(out_result);
			}
		}
		/// <summary>
		/// Is possible to check expression synatax
		/// </summary>
		public bool IsExpressionValid
		{
			get
			{
				try
				{
					if(check_boolean_expression(this.Text)>0)
						return true;
					return false;
				}
				catch(System.Exception e)
				{
					OnExceptionRaise(this, new ExceptionEventArgs(e));
					return false;
				}
			}
		}


		public void ShowToolTip()
		{
			try
			{
				if(toolTip!=null &&  explRowText.Trim().Length>0)
				{
                    // Allows about one visible character per 7 pixels of width, e.g. a 210-pixel
                    // box gives 30 characters per row.
                    string body     = FixedSize(explRowText, this.Width / 7);
					string content	= htmlTemplate.Replace("{0}", body);

					toolTip.html.SetSourceText(content);
					toolTip.html.RecalculateLayout();
                    System.Drawing.Point absCoordContainer = Parent.PointToScreen(Location);
                    // Screen coordinates are cast to short as ShowAt takes them.
                    toolTip.ShowAt((short)absCoordContainer.X, (short)absCoordContainer.Y);
				}
			}
			catch(System.Exception e)
			{
				OnExceptionRaise(this, new ExceptionEventArgs(e));
			}
		}

		public void HideToolTip()
		{
			try
			{  
				if(toolTip!=null)
					toolTip.Hide(true);
			}
			catch(System.Exception e)
			{
				OnExceptionRaise(this, new ExceptionEventArgs(e));
			}
		}
	
		/// <summary>
		/// The explanation is refreshed before the tooltip is shown, so the tooltip matches the new
		/// text. Subscribers to TextChanged are notified only after that.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			UpdateExplanation();
			ShowToolTip();
			base.OnTextChanged (e);
		}
		
		protected override void OnMouseEnter(EventArgs e)
		{
			//show tool tip again
			ShowToolTip();
			base.OnMouseEnter (e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if (toolTip != null) 
				toolTip.Hide(true);
			base.OnMouseLeave (e);
		}

		protected override void OnLeave(EventArgs e)
		{
			if (toolTip != null) 
				toolTip.Hide(true);
			base.OnLeave(e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			if (toolTip != null) 
				toolTip.Hide(true);
			base.OnLostFocus(e);
		}
	}
}
