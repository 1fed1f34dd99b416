/*
 * Parameterless signature of IGridColumnsGenerator's GridGeneratorClosed event.
 */
namespace CommanderControlLib.NodeControls.GridControls
{
    public delegate void GridGeneratorClosedDelegate();
}
