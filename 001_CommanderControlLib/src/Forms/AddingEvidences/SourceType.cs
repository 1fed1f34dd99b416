/*
 * Seven source kinds with default values 0 to 6 in declared order.
 */
namespace CommanderControlLib.Forms.AddingEvidences
{
	public enum SourceType
	{
		stEmbedded,
		stFilePath,
		stFolderPath,
		stSelect,
		stFolderDrive,
		stFolderStandAlone,
		stPAPFolderPath
	}
}
