/*
 * A hex byte editor for search input that shows the typed bytes as characters in an HTML tooltip.
 * Each text change parses the text into bytes with GetDump and turns them into a string with
 * DumpToText. FixedSize wraps that string into rows with <br>, and the result is put into a
 * template loaded once from resources. The tooltip shows on text change and mouse enter and hides
 * on mouse leave and focus loss. When showToolTip is false, no tooltip object is created and every
 * tooltip call is skipped.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel.Design;
using VXPLibrary;
using RennoVia.Controls.HexView;
using RennoVia.Controls.Common;

namespace RennoVia.Controls.Search
{
	/// <summary>
	/// Visual control used to handle hex array.
	/// </summary>
	public class HexSearchTextBox  :HexByteEdit
	{
		/// <summary>
		/// Invokers all exceptions caused in realization.
		/// </summary>
		public event ExceptionHandler ExceptionRaise;
		
		/// <summary>
		/// Character form of the current bytes; when it is empty or whitespace, no tooltip is
		/// shown.
		/// </summary>
		private string					explRowText = "";

		VXPLibrary.VXPTooltip			toolTip;
		/// <summary>
		/// Shared by all instances; its "{0}" placeholder receives the wrapped text.
		/// </summary>
		static string					htmlTemplate = "";
		
		bool							showToolTip = true;

		/// <summary>
		/// Static constructor.
		/// </summary>
		static HexSearchTextBox()
		{
			// Resources are read from the assembly that holds BooleanSearchTextBox.
			Assembly asm = Assembly.GetAssembly(typeof(BooleanSearchTextBox));
			ResourceManager resManager = new ResourceManager("RennoVia.Controls.Resources.Resource", asm);

			htmlTemplate = resManager.GetString("HexSearchExpressionHTML");
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public HexSearchTextBox()
		{
			// If creation fails, toolTip stays null, and every later tooltip call checks for that.
			try
			{
				toolTip = new VXPLibrary.VXPTooltip();
				toolTip.Theme = VXPLibrary.VXPTooltipTheme.ttShadow;
				toolTip.FadeHide = 0;
				toolTip.FadeShow = 0;
				toolTip.Autohide = false;
			}
			catch (SystemException ex)
			{
				OnExceptionRaise(this, new ExceptionEventArgs(ex));
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="showToolTip">If false - not allow ToolTip to be visible at all.</param>
		public HexSearchTextBox(bool showToolTip)
		{
			this.showToolTip = showToolTip;

			if (this.showToolTip)
				try
				{
					toolTip = new VXPLibrary.VXPTooltip();
					toolTip.Theme = VXPLibrary.VXPTooltipTheme.ttShadow;
					toolTip.FadeHide = 0;
					toolTip.FadeShow = 0;
					toolTip.Autohide = false;
				}
				catch (SystemException ex)
				{
					OnExceptionRaise(this, new ExceptionEventArgs(ex));
				}
		}

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}
		
		/// <summary>
		/// Invokes when exception called.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected virtual void OnExceptionRaise(object sender, ExceptionEventArgs args)
		{
			if (ExceptionRaise != null)
				ExceptionRaise(sender, args);
		}
		
		/// <summary>
		/// Errors here go to a message box, not to ExceptionRaise.
		/// </summary>
		private void UpdateExplanation()
		{
			#region try to create explanation
			try
			{
				if (Text != "")
					explRowText = DumpToText();
				else
					explRowText = "";
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
			#endregion
		}
		/// <summary>
		/// Access content as byte array
		/// </summary>
		/// <returns></returns>
		public byte[] GetDump()
		{
			// Builds each value from a run of hex digits, four bits per digit, ending at the first
			// non-hex character. A zero becomes a space code, and the cast to byte keeps the low 8
			// bits. For example, "4A 00 __" gives 0x4A, 0x20. Returns null when there are no
			// digits.
			ArrayList	bytes	= new ArrayList();
			char []		chars	= Text.ToCharArray();
			
			for (int i = 0; i < chars.Length; i++)
			{
				int		nBufChar = 0;
				bool	bHasDigit = false;
				do 
				{
					if ('0' <= chars[i] && chars[i] <= '9') 
					{
						nBufChar <<= 4;
						nBufChar += chars[i] - '0';
						bHasDigit = true;
					}
					else if ('a' <= chars[i] && chars[i] <= 'f') 
					{
						nBufChar <<= 4;
						nBufChar += chars[i] - 'a' + 10;
						bHasDigit = true;
					}
					else if ('A' <= chars[i] && chars[i] <= 'F') 
					{
						nBufChar <<= 4;
						nBufChar += chars[i] - 'A' + 10;
						bHasDigit = true;
					}
					else if (bHasDigit) 
						break;
					i++;
				} while (i < chars.Length);
				if (bHasDigit)
					bytes.Add((char)(nBufChar==0?' ':nBufChar));
			}


			if (bytes.Count > 0)
			{
				byte[] temp = new byte[bytes.Count];
				for (int j = 0; j < bytes.Count; j++)
				{
					object obj = bytes[j];
					char ch = (char)obj;
					temp[j] = (byte)ch;
				}
				return temp;
			}
			return null;
		}

		/// <summary>
		/// Maps each byte straight to the char with the same code, so bytes become U+0000–U+00FF.
		/// </summary>
		private string DumpToText()
		{
			byte[] temp = GetDump();
			if (temp == null)
				return "";

            string str = "";
            for (int i = 0; i < temp.Length; i++)
                str += (char)(temp[i] == 0 ? ' ' : (char)temp[i]);

			return str;
		}

		/// <summary>
		/// Counts only characters outside &lt;...&gt; tags, where isTag is true, and inserts
		/// "&lt;br&gt;" once a row passes symbInRow. For example, 3 and "abcdefg" give
		/// "abc&lt;br&gt;def&lt;br&gt;g".
		/// </summary>
		private string FixedSize(string explanation, int symbInRow)
		{
			string tmp = explanation;
			int j = 0;
			bool isTag = true;
			for (int i = 0; i < tmp.Length; i++)
			{
				if (tmp[i] == '<')
					isTag = false;
                else if (tmp[i] == '>')
                    isTag = true;
				else if(isTag)
				{
					j++;
					if (j > symbInRow)
					{
						// Skips the break; the moved character is the first of the new row.
						tmp = tmp.Insert(i, "<br>");
						i += 4;
						j = 1;
					}
				}
			}
			return tmp;
		}

		private void ShowToolTip()
		{
			try
			{
				if (toolTip != null && explRowText.Trim().Length > 0)
				{
					// Row length is the width divided by 7, e.g. 140 gives 20 characters per row.
					string fixedSizeExpl = FixedSize(explRowText, this.Width/7);
					string HTML = htmlTemplate.Replace("{0}", fixedSizeExpl);
					toolTip.html.SetSourceText(HTML);
					toolTip.html.RecalculateLayout();

					// Location is relative to the parent, so the parent converts it to screen
					// coordinates; the tooltip opens at the control's top-left corner.
					Point temp = Parent.PointToScreen(new Point(Location.X, Location.Y));
					toolTip.ShowAt((short)temp.X, (short)temp.Y);
				}
			}
			catch(Exception ex)
			{
				OnExceptionRaise(this, new ExceptionEventArgs(ex));
			}
		}

		/// <summary>
		/// Hides the tooltip.
		/// </summary>
		public void HideToolTip()
		{
			try
			{
				if (toolTip != null)
					toolTip.Hide(true);
			}
			catch(Exception ex)
			{
				OnExceptionRaise(this, new ExceptionEventArgs(ex));
			}
		}
		#region overriden events

		/// <summary>
		/// Invokes when Text changed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnTextChanged(EventArgs e)
		{			
			// The explanation is refreshed before the tooltip and the base handler run.
			UpdateExplanation();

			if(showToolTip)
				ShowToolTip();

			base.OnTextChanged (e);
		}

		/// <summary>
		/// Invokes when cursor enter this control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			if(showToolTip)
				ShowToolTip();
			base.OnMouseEnter (e);
		}
		/// <summary>
		/// Invokes when cursor leave this control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			// Hides without destroying, so a later enter or text change can show it again.
			if (toolTip != null && showToolTip)
				toolTip.Hide(true);
			base.OnMouseLeave (e);
		}
		/// <summary>
		/// Invokes when this control loose focus.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLeave(EventArgs e)
		{
			if (toolTip != null && showToolTip)
				toolTip.Hide(true);
			
			base.OnLeave(e);
		}
		#endregion
		
	}
}
