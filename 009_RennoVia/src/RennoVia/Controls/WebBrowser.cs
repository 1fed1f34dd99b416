/*
 * Hosts the ActiveX web browser in a user control that shows a byte stream as HTML, decoded with a
 * selectable encoding, and searches that text in either direction. Setting Stream reads the whole
 * stream into a buffer and writes the decoded text into a blank page through the MSHTML document.
 * Changing CurrentEncoding renders the same buffer again. SearchFirst and SearchNext hand off to
 * FindForward or FindBackward, which highlight a hit in the page and return the offset of a hit in
 * the raw content, skipping hits that lie inside a tag. searchPosition, searchResult, prevsearch
 * and the bookmark bm carry search state from one call to the next.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace RennoVia.Controls
{
	public class WebBrowser : System.Windows.Forms.UserControl, IStreamBase, ISearchable, IPositioner
	{
		private AxSHDocVw.AxWebBrowser axwb;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Navigate sets this to false and waits until the status-text handler, or a failure, sets
		/// it back to true.
		/// </summary>
		private bool canmove;
		private mshtml.HTMLDocumentClass doc;
		private mshtml.IHTMLDocument2 doc2;
		private mshtml.IHTMLBodyElement body;
		private StringBuilder sb;
		private mshtml.IHTMLTxtRange tr;
		private mshtml.IHTMLTxtRange trmain;
		/// <summary>
		/// Bookmark of the range highlighted last; the next search in the same direction resumes
		/// from it.
		/// </summary>
		private string bm;
		private Regex r;
		private Regex r2;
		private Match m;
		private Match m2;
		/// <summary>
		/// Decoded text written into the page; while empty, every search returns -1.
		/// </summary>
		private string content ="";
		private string prevsearch = "";
		private Encoding encoding;
		private byte[] buffer;
		private Stream stream;
		/// <summary>
		/// Offset in content where the next regex scan starts: one past a forward hit, or one
		/// before a backward hit.
		/// </summary>
		private int searchPosition;
		/// <summary>
		/// Holds -1 after a miss, which makes the next find restart from the edge of the text.
		/// </summary>
		private int searchResult;
		private SearchDirection searchDirection = SearchDirection.Forward;
		public bool MatchCase = false;

		public WebBrowser()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Code page 1251 stays the decoding until CurrentEncoding is assigned.
			encoding = Encoding.GetEncoding(1251); //WIN1251
			AxSHDocVw.DWebBrowserEvents2_StatusTextChangeEventHandler a = new AxSHDocVw.DWebBrowserEvents2_StatusTextChangeEventHandler(OnStatusTextChange); 
			axwb.StatusTextChange += a;
			// Loading about:blank first ensures Document and its body exist before the casts
			// below.
			Clear();
			doc = (mshtml.HTMLDocumentClass)axwb.Document;
			doc2 = (mshtml.IHTMLDocument2)axwb.Document;
			body = (mshtml.IHTMLBodyElement)doc.body;
		}

		public bool Navigate(string s)
		{
			try
			{
				object loc=null;
				canmove = false;
				axwb.Navigate(s, ref loc, ref loc, ref loc, ref loc);
				// Pumps messages until any status-text change arrives, so the call blocks the
				// caller while still letting events run; there is no timeout.
				while(!canmove)
				{
					Application.DoEvents();	
				}
				searchPosition = 0;
			}
			catch(Exception)
			{
				canmove = true;
				return false;
			}
			return true;
		}

		private void OnStatusTextChange(object sender, AxSHDocVw.DWebBrowserEvents2_StatusTextChangeEvent e)
		{
			canmove=true; //when page did loaded StatusText changed to ""
		}

		public void Clear()
		{
			content="";
			Navigate("about:blank");
		}

		protected void WriteToBrowser(byte[] bar)
		{
			// Clear navigates to a new blank page, so the document is fetched again before
			// writing.
			Clear();
			doc2 = (mshtml.IHTMLDocument2)axwb.Document;
			content = "";
			// A null array or one of 0 or 1 bytes leaves the page blank and content empty.
			if ((bar!=null)&&(bar.Length>1))
			{
				sb = new System.Text.StringBuilder(bar.Length);
				sb.Append(encoding.GetChars(bar));
				content = sb.ToString();
				doc2.write(content); //using write instead writeln (smooth text, but sax doesn't work)
			}
		}

		protected int FindForward(string s)
		{
			// An empty page or a whitespace-only query returns -1 without touching the search
			// state.
			if ((content.Length==0)||(s.Trim().Length==0) )
				return -1;
			doc = (mshtml.HTMLDocumentClass)axwb.Document;
			doc2 = (mshtml.IHTMLDocument2)axwb.Document;
			body = (mshtml.IHTMLBodyElement)doc.body;
			RegexOptions opt = MatchCase?RegexOptions.None:RegexOptions.IgnoreCase;
			// 4 is passed to findText only when MatchCase is set.
			int op = MatchCase?4:0;
			// r takes the query with its surrounding non-bracket text and at most one bracket on
			// each side, and r2 rejects the span if it is a whole tag. With content "<a href=x>xy"
			// and query "x", the first span "<a href=x>" matches r2 and is skipped, and the second
			// gives index 10.
			r = new Regex(@"[<>]?[^<>]*?(?<target>"+Regex.Escape(s)+@")[^<>]*[<>]?",opt|RegexOptions.Singleline);
			r2 = new Regex(@"<[^<>]*(?<target>"+Regex.Escape(s)+@")[^<>]*>",opt|RegexOptions.Singleline);
			if (searchResult==-1) //after unsuccessfueal find - start from 0
				searchPosition = 0;
			if (body!=null)
			{
				trmain = body.createTextRange();
				// A new query, or a position at the start, begins again with a range over the
				// whole body.
				if ((searchPosition == 0)||(prevsearch!=s)) //start or redo
						{
						tr=body.createTextRange();
						prevsearch = "";
						searchPosition = 0;
						if ((tr!=null)&&(tr.findText(s,content.Length,op)))
						{
							//start of found substring
							bm=tr.getBookmark();
							tr.scrollIntoView(true);
							// A COMException from select is caught, so the search still returns a
							// position without a visible selection.
							try
							{
								tr.select();
							}
							catch(System.Runtime.InteropServices.COMException e)
							{
								e.ToString();
							}

							prevsearch =s;
							// The returned index comes from this scan of content, not from the
							// text range, so it is an offset into the decoded HTML source, tags
							// included.
							m=r.Match(content,searchPosition);
							while (m.Success)
							{
								m2=r2.Match(m.Groups[0].Value);
								if (m2.Success)
								{}
								else
								{
									// Starting one past the hit lets overlapping occurrences be
									// found.
									searchPosition = m.Groups["target"].Index + 1;
									return m.Groups["target"].Index;
								}
								m=m.NextMatch();						
							}
						}
						}
					else
						{
							// At the end of the text the position wraps to 0 and -1 is reported.
							if (searchPosition>=(content.Length-1))
							{
							searchPosition = 0;
							return -1;
							}
						// The range is moved past the previous hit and stretched to the end of the
						// body, so findText looks only after it.
						tr.moveToBookmark(bm);
						//get next start of following substring
						tr.moveStart("character",s.Length);
						tr.setEndPoint("EndToEnd",trmain);
						
						if ((tr!=null)&&(tr.findText(s,content.Length,op)))
							{
								//start of found substring
								bm=tr.getBookmark();
								tr.scrollIntoView(true);
								try
								{
									tr.select();
								}
								catch(System.Runtime.InteropServices.COMException e)
								{
									e.ToString();
								}
														
							m=r.Match(content,searchPosition);
							while (m.Success)
							{
							m2=r2.Match(m.Groups[0].Value);
							if (m2.Success)
							{}
							else
							{
								searchPosition = m.Groups["target"].Index + 1;
								return m.Groups["target"].Index;
							}
							m=m.NextMatch();						
							}

							}
						}
					
			}
			// Every path that finds nothing ends here with the position reset.
			searchPosition = 0;
			return -1;
		}

		protected int FindBackward(string s)
		{
			if ((content.Length==0)||(s.Trim().Length==0) )
				return -1;

			doc = (mshtml.HTMLDocumentClass)axwb.Document;
			doc2 = (mshtml.IHTMLDocument2)axwb.Document;
			body = (mshtml.IHTMLBodyElement)doc.body;
			RegexOptions opt = MatchCase?RegexOptions.None:RegexOptions.IgnoreCase;
			int op = MatchCase?4:0;
			// RightToLeft makes r return the last hit before the scan limit first.
			r = new Regex(@"[<>]?[^<>]*(?<target>"+Regex.Escape(s)+@")[^<>]*[<>]?",opt|RegexOptions.Singleline|RegexOptions.RightToLeft);
			r2 = new Regex(@"<[^<>]*(?<target>"+Regex.Escape(s)+@")[^<>]*>",opt|RegexOptions.Singleline);
			// After a miss the backward search starts from the last character.
			if (searchResult==-1) //after unsuccessfueal find - start from 0
				searchPosition = content.Length-1;
			
			if (body!=null)
			{
				trmain = body.createTextRange();
				if ((searchPosition == content.Length-1)||(prevsearch!=s)) //start or redo
				{
					tr=body.createTextRange();
					prevsearch = "";
					searchPosition = content.Length-1;
					if ((tr!=null)&&(tr.findText(s,content.Length,1|op)))
					{
						//start of found substring
						bm=tr.getBookmark();
						tr.scrollIntoView(true);
						try
						{
							tr.select();
						}
						catch(System.Runtime.InteropServices.COMException e)
						{
							e.ToString();
						}

						prevsearch =s;
						// Only content[0, searchPosition) is scanned, right to left.
						m=r.Match(content,0,searchPosition);
						while (m.Success)
						{
						m2=r2.Match(m.Groups[0].Value);
						if (m2.Success)
						{}
						else
						{
							// Moving one before the hit keeps it out of the next backward scan.
							searchPosition = m.Groups["target"].Index - 1;
							return m.Groups["target"].Index;
						}
						m=m.NextMatch();						
						}
					}
				}
				else
				{
					if (searchPosition<=(0))
					{
						searchPosition = content.Length-1;
						return -1;
					}
					tr.moveToBookmark(bm);
					//get next start of following substring
					tr.moveEnd("character",-s.Length);
					tr.setEndPoint("StartToStart",trmain);
						
					if ((tr!=null)&&(tr.findText(s,content.Length,1|op)))
					{
						//start of found substring
						bm=tr.getBookmark();
						tr.scrollIntoView(true);
						try
						{
							tr.select();
						}
						catch(System.Runtime.InteropServices.COMException e)
						{
							e.ToString();
						}
											
						m=r.Match(content,0,searchPosition);
						while (m.Success)
						{
						m2=r2.Match(m.Groups[0].Value);
						if (m2.Success)
						{}
						else
						{
							searchPosition = m.Groups["target"].Index - 1;
							return m.Groups["target"].Index;
						}
						m=m.NextMatch();						
						}

					}
				}
					
			}
			searchPosition = 0;
			return -1;
		}

		#region ISearchable Members

		/// <summary>
		/// Clearing prevsearch forces a fresh search; the query bytes are decoded with the
		/// control's current encoding.
		/// </summary>
		public int SearchFirst(byte[] whatSearch, System.Text.Encoding encoding)
		{
			prevsearch="";
			string s = this.encoding.GetString(whatSearch);
			if (searchDirection == SearchDirection.Forward)
				searchResult = FindForward(s);
			else
				searchResult = FindBackward(s);
			return searchResult;
		}

		/// <summary>
		/// If a first search found nothing in the page, prevsearch is empty and this returns -1.
		/// </summary>
		public int SearchNext()
		{
			if (searchDirection == SearchDirection.Forward)
				searchResult = FindForward(prevsearch);
			else
				searchResult = FindBackward(prevsearch);
			return searchResult;
		}

		public void GoTo()
		{
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WebBrowser));
			this.axwb = new AxSHDocVw.AxWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.axwb)).BeginInit();
			this.SuspendLayout();
			// 
			// axwb
			// 
			this.axwb.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axwb.Enabled = true;
			this.axwb.Location = new System.Drawing.Point(0, 0);
			this.axwb.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axwb.OcxState")));
			this.axwb.Size = new System.Drawing.Size(312, 208);
			this.axwb.TabIndex = 0;
			// 
			// WebBrowser
			// 
			this.Controls.Add(this.axwb);
			this.Name = "WebBrowser";
			this.Size = new System.Drawing.Size(312, 208);
			((System.ComponentModel.ISupportInitialize)(this.axwb)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region IStreamBase Members

		public string Content
		{
			get
			{
				return content;
			}
		}

		public Encoding CurrentEncoding
		{
			set
			{
				// Only a real change acts: a loaded buffer is shown again in the new encoding,
				// otherwise the page is cleared.
				if (encoding!=value)
				{
					encoding = value;
					if (buffer!=null)
					{
						WriteToBrowser(buffer);
					}
				else
					Clear();
				}
			}
			get
			{
				return encoding;
			}
		}

		public Stream Stream
		{
			set
			{
				// Any previous stream is closed first, so the control treats an assigned stream as
				// its own.
				if (stream!=null)
				{
					stream.Close();
				}
				stream = value;
				// A stream that cannot be both read and seeked is dropped, and a blank page is
				// shown.
				if ((value!=null)&&(value.CanRead)&&(value.CanSeek))
				{
					searchPosition = 0;
					buffer = new byte[stream.Length];
					stream.Seek(0, SeekOrigin.Begin);
					stream.Read(buffer,0,(int)(stream.Length));
					WriteToBrowser(buffer);
				}
				else
				{
					stream = null;
					Clear();
				}
			}
			
			get
			{
				return stream;
			}
		}

		#endregion

		#region ISearchable Members
		public SearchDirection Direction
		{
			get
			{
				return searchDirection;
			}
			set
			{
				// The shift keeps the last hit out of the first scan in the new direction: a
				// forward hit at 10 leaves 11, and switching to backward makes it 9.
				if (searchDirection!=value)
				{
					searchDirection = value;
					if (searchDirection==SearchDirection.Backward)
						searchPosition -= 2;
					else
						searchPosition += 2;
				}
			}
		}

		#endregion

		#region IPositioner Members

		public long SearchPosition
		{
			get
			{
				return searchPosition;
			}
			set
			{
				// The value is truncated to int.
				searchPosition = (int)value;
			}
		}

		public long SearchResult
		{
			get
			{
				return searchResult;
			}
		}


		#endregion
	}
}
