/*
 * Callback signature that passes the newly chosen ExportOutputFormat.
 */
using P2CModel.Tasks.Helpers;

namespace CommanderControlLib.Wizards.NewWizard.ExportWizard
{
	public delegate void OutputFormatChangedDelegate(ExportOutputFormat newFormat);
}
