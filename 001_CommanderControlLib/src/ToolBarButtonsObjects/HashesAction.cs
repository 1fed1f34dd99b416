namespace CommanderControlLib.ToolBarButtonsObjects
{
	/// <summary>
	/// Actions on the hash database toolbar.
	/// </summary>
	public enum HashesAction
	{
		CreateNewDatabase,
		AttachNewDatabase,
		ImportDatabase,
		UpdateDatabase,
		DetachHashDatabase,
		HashAddGroup,
		HashAddMd5,
		HashRelink,
		HashDeleteGroup,
		HashDeleteAllGroups,
	}
}
