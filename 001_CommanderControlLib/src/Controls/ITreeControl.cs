/*
 * Lets a tree control report whether it is the active tree; ActiveTreeViewChangedDelegate passes
 * one.
 */
namespace CommanderControlLib.Controls
{
    public interface ITreeControl
    {
        bool IsActiveTree { get; }
    }
}
