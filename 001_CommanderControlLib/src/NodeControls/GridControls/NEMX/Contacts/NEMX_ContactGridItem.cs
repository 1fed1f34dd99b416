/*
 * Represents one contact record as a grid row. FillData copies the record's check state, message
 * class, names, e-mail and address fields into the DataTable columns that
 * NEMX_ContactGridColumnsGenerator exposes. OnModifyCellStyle styles every text cell from the
 * record's read flag and the node's colours.
 */
namespace CommanderControlLib.NodeControls.GridControls.NEMX.Contacts
{
  using P2CModel.NodesLogic;
  using P2CModel.Nodes.Storage.NEMX.Contacts;

  using System.Windows.Forms;
  using Elegant.Grid;

  using System.Security.Cryptography;
  using System.Drawing;


  /// <summary>
  /// The constructor cast requires an NEMX_ContactRecordNode, the only node type for which
  /// NEMX_ContactGridColumnsGenerator.CreateGridItem creates this item.
  /// </summary>
  public class NEMX_ContactGridItem : BaseGridItem
  {

    /// <summary>
    /// Typed reference to the base node, re-read in FillData.
    /// </summary>
    NEMX_ContactRecordNode messageNode;

    static string strPriorityHigh = Common.ResourceManager.GetHeader("Properties.NEMX.priority.High");
    static string strPriorityNormal = Common.ResourceManager.GetHeader("Properties.NEMX.priority.Normal");
    static string strPriorityLow = Common.ResourceManager.GetHeader("Properties.NEMX.priority.Low");

    static string strYes = Common.ResourceManager.GetHeader("Yes");
    static string strNo = Common.ResourceManager.GetHeader("No");



    public NEMX_ContactGridItem(INode node, IGridColumnsGenerator columnsGenerator)
      : base(node, columnsGenerator)
    {


      this.messageNode = (NEMX_ContactRecordNode)this.node;

    }

    protected override void FillData()
    {
      NEMX_ContactGridColumnsGenerator columnsGenerator = (NEMX_ContactGridColumnsGenerator)this.columnsGenerator;

      this.messageNode = (NEMX_ContactRecordNode)this.node;

      // Every cell first gets an empty-string DataValue, so no cell is left without a DataValue
      // even if the table holds a column that is not set below.
      for (int i = 0; i < row.ItemArray.Length; i++)
      {
        row[i] = new DataValue(this, "");
      }


      // The check DataValue is also kept in checkDataValue so the check state can be changed in
      // place later.
      row[columnsGenerator.DataColumnCheck] = this.checkDataValue = new DataValue(this, node.IsChecked);
      row[columnsGenerator.DataColumnMessageClass] = new DataValue(this, this.messageNode.MessageClass);
      row[columnsGenerator.DataColumnAddress] = new DataValue(this, this.messageNode.Address);
      row[columnsGenerator.DataColumnCity] = new DataValue(this, this.messageNode.City);
      row[columnsGenerator.DataColumnCountry] = new DataValue(this, this.messageNode.Country);
      row[columnsGenerator.DataColumnEmail] = new DataValue(this, this.messageNode.Email);
      row[columnsGenerator.DataColumnFirstName] = new DataValue(this, this.messageNode.FirstName);
      row[columnsGenerator.DataColumnLastName] = new DataValue(this, this.messageNode.LastName);
      row[columnsGenerator.DataColumnNickName] = new DataValue(this, this.messageNode.NickName);
    }

    /// <summary>
    /// Styles every text cell without calling the base method. Unread records get a bold font and
    /// read ones a regular font, and Common.UpdateFont is then applied to it. Text is not trimmed,
    /// and the normal and hovered states take the node's Color and BackgroundColor, while the
    /// selected states keep their current colours.
    /// </summary>
    public override void OnModifyCellStyle(object sender, ModifyCellStyleEventArgs e)
    {
      
      TextCellStyle textStyle = e.Style as TextCellStyle;





      if (textStyle != null && this.node != null)
      {


        if (!this.messageNode.Read)
        {

          textStyle.TextFont = new Font(textStyle.TextFont, FontStyle.Bold);
        }
        else
        {
          textStyle.TextFont = new Font(textStyle.TextFont, FontStyle.Regular);
        }

        textStyle.TextFont = Common.UpdateFont(textStyle.TextFont);

        textStyle.TextTrimming = StringTrimming.None;

        textStyle.TextColor = node.Color;
        textStyle.HoveredTextColor = node.Color;

        textStyle.BackgroundColor = node.BackgroundColor;
        textStyle.HoveredBackgroundColor = node.BackgroundColor;
      }
    }
  }
}
