/*
 * Contract for turning a log message into a LogNode and checking its version.
 */
namespace mm.GUI
{
    internal interface ILogParser
    {
        LogNode ParseNode(string mess);
        bool IsCurrentVersion(string mess);
    }
}
