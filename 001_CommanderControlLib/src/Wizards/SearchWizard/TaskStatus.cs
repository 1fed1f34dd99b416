/*
 * Internal status values 0 to 5; the name clashes with System.Threading.Tasks.TaskStatus if both
 * namespaces are imported.
 */
namespace CommanderControlLib.Wizards.SearchWizard
{
    internal enum TaskStatus
    {
        SourceScaning,
        Preparing,
        Running,
        Done,
        Error,
        Warning
    }
}
