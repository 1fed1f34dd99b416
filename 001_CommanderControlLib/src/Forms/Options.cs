namespace CommanderControlLib.Forms
{
	/// <summary>
	/// Type of option for option form
	/// </summary>
	public enum Options
	{
		/// <summary>
		/// Each value picks a page of the options form.
		/// </summary>
		Common,
		Locale,
		CodePage,
		TimeSettings,
		NEMX,
		NTFS,
		HashDatabases,
		ColorFont,
        PluginList,
	}

}
