/*
 * Adds one grid column per property name of the node, using a header looked up from resources
 * instead of the raw name.
 */
using P2CModel.NodesLogic;
namespace CommanderControlLib.NodeControls.GridControls
{
  public class LocalizedPropertiesGridColumnsGenerator:PropertiesGridColumnsGenerator
  {
    public LocalizedPropertiesGridColumnsGenerator(INode node, bool propertiesOnly) :base(node, propertiesOnly)
    {}

    protected override void FillColumnsWithProperties()
    {
      foreach (var colName in gridNode.PropertiesColumnsNames)
      {
        // Only the looked-up header reaches AddPropertyColumn; the raw column name is not passed
        // along.
        AddPropertyColumn(Common.ResourceManager.GetHeader(colName));
      }
    }
  }
}
