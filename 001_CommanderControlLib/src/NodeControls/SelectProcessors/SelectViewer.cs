/*
 * Viewer kinds a select processor returns for a node, valued 0 to 21 from Properties to
 * ExtractedTextAttach.
 */
namespace CommanderControlLib.NodeControls.SelectProcessors
{
	public enum SelectViewer
	{
        Properties,
		Streams,
		Hex,
		HexAttach,
		Text,
		TextAttach,
		File,
		FileAttach,
		Email,
		HexFileSlack,
		TextFileSlack,
		TextInfo,
		Registry,
		RegSecurity,
		RegValue,
		Attach,
		Thumbnail,
		Bookmarks,
        LogViewer,
        ChatViewer,
		ExtractedText,
		ExtractedTextAttach,
		// The names the main window's viewer toggles (012) use.
		FileViewer = File,
		FileAttachViewer = FileAttach,
		SlackViewer = TextFileSlack,
		HEX = Hex,
		HEXAttach = HexAttach,
		SlackHEX = HexFileSlack,
		RTF = Email,
		Image = Thumbnail,
		/// <summary>
		/// Image and Thumbnails both equal Thumbnail (16); because aliases share values, a switch
		/// cannot list an alias and its original as separate cases.
		/// </summary>
		Thumbnails = Thumbnail,
		Log = LogViewer
	}

}
