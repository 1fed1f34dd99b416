/*
 * Hash-database commands passed to HashesActionClickDelegate. The members after
 * CreateNSRLHashDatabase reuse the values of earlier ones, e.g. CreateMd5HashDatabase equals
 * ImportDatabase (2), so a switch cannot list both. UpdateDatabase, DetachHashDatabase and
 * CreateNSRLHashDatabase have no second name.
 */
namespace CommanderControlLib.ToolBarButtonsObjects
{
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
		CreateNSRLHashDatabase,
		// The names the main window (012) reads.
		CreateHash = CreateNewDatabase,
		AttachHashDatabase = AttachNewDatabase,
		CreateMd5HashDatabase = ImportDatabase,
		AddNewGroup = HashAddGroup,
		AddHashMd5 = HashAddMd5,
		RelinkDatabase = HashRelink,
		DeleteHashGroup = HashDeleteGroup,
		DeleteAllGroups = HashDeleteAllGroups,
	}
}
