namespace CommanderControlLib.NodeControls.SelectProcessors
{
	/// <summary>
	/// Viewers a select processor can offer for a node; the Attach forms are for attachments.
	/// </summary>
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
		ExtractedTextAttach
	}

}
