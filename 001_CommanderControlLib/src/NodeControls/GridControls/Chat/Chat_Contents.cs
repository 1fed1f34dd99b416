/*
 * Shows chat messages in a grid, one row per message. Chat_MessagesColumnsGenerator builds the
 * check, sender, time and message columns and their backing DataTable, and creates a
 * Chat_MessageGridItem for each chat message node. Each item copies its node's check state, time
 * stamp, nick name and text into its row, and toggles the check value when its checkbox glyph is
 * left-clicked. The generator sends the listed message nodes to
 * Common.ExplorerManager.OnShowChatRTF when loading finishes or all rows are checked, and sends
 * nulls when the view closes or all rows are unchecked. Its context menu holds check all and
 * uncheck all items, which are enabled or disabled from the current check values after each of
 * those actions.
 */
namespace CommanderControlLib.NodeControls.GridControls.Chat
{
  using P2CModel.NodesLogic;
  using P2CModel.Nodes.Storage.Chat;

  using System.Windows.Forms;
  using System.Collections.Generic;

  using System.Data;

  using Elegant.Grid;

  using System.Drawing;



  /// <summary>
  /// Grid row for one IChatMessageNode; the constructor cast means only chat message nodes can be
  /// passed in.
  /// </summary>
  public class Chat_MessageGridItem : BaseGridItem
  {

    /// <summary>
    /// Typed view of the base node, re-read in FillData so it follows the node the item currently
    /// holds.
    /// </summary>
    IChatMessageNode chatNode;

    public Chat_MessageGridItem(INode node, IGridColumnsGenerator columnsGenerator)
      : base(node, columnsGenerator)
    {


      this.chatNode = (IChatMessageNode)this.node;

    }

    /// <summary>
    /// Each cell value is a DataValue that points back to this item; the check cell's DataValue is
    /// also kept in checkDataValue so CheckAll and UncheckAll can change the check state in place.
    /// </summary>
    protected override void FillData()
    {
      Chat_MessagesColumnsGenerator columnsGenerator = (Chat_MessagesColumnsGenerator)this.columnsGenerator;

      this.chatNode = (IChatMessageNode)this.node;

      row[columnsGenerator.dataColumnCheck] = this.checkDataValue = new DataValue(this, node.IsChecked);
      row[columnsGenerator.dataColumnTime] = new DataValue(this, this.chatNode.TimeStamp);
      row[columnsGenerator.dataColumnSender] = new DataValue(this, this.chatNode.NickName);
      row[columnsGenerator.dataColumnMessage] = new DataValue(this, this.chatNode.MessageText);
    }

    /// <summary>
    /// After the base styling, the column whose DataPropertyName is "1" gets this item's image on
    /// its left, and for system messages the column whose DataPropertyName is "3" is drawn in red
    /// in every hover and selection state.
    /// </summary>
    public override void OnModifyCellStyle(object sender, ModifyCellStyleEventArgs e)
    {
      base.OnModifyCellStyle(sender, e);

      if (e.Cell.Column.DataPropertyName == "1")
      {
        e.Style.LeftImageIndex = this.imageIndex;
      }
      else if (e.Cell.Column.DataPropertyName == "3" && this.chatNode.IsSystem)
      {
        // Only a TextCellStyle carries these colours; any other style type is left as the base set
        // it.
        var textStyle = e.Style as TextCellStyle;
        if (textStyle != null)
        {
          textStyle.TextColor = Color.Red;
          textStyle.HoveredTextColor = Color.Red;
          textStyle.SelectedTextColor = Color.Red;
          textStyle.SelectedHoveredTextColor = Color.Red;
        }
      }
    }


    /// <summary>
    /// Toggles the check only for a left click inside the 16x16 glyph of the check column, tested
    /// with the same centring that CheckBoxContentViewer uses to draw it; does nothing while the
    /// generator or its grid is missing.
    /// </summary>
    public override void OnMouseDown(Cell cell, MouseEventArgs e)
    {
      lock (sync)
      {
        if (this.columnsGenerator != null && this.columnsGenerator.Grid != null)
        {
          Chat_MessagesColumnsGenerator columnsGenerator = (Chat_MessagesColumnsGenerator)this.columnsGenerator;


          if (cell != null && cell.Column == columnsGenerator.columnCheck && e.Button == MouseButtons.Left &&
            CommanderControlLib.NodeControls.GridControls.ContentViewers.CheckBoxContentViewer.InCheckBox(cell, e.Location))
          {
            this.OnChangeCheck((DataValue)cell.DataValue);
          }
        }
      }
    }

  }

  public class Chat_MessagesColumnsGenerator : BaseGridColumnsGenerator
  {

    /// <summary>
    /// Menu captions are looked up once per type load and shared by all generators.
    /// </summary>
    static string strMenuItemCheckAll = Common.ResourceManager.GetHeader("ChatView.menuItemCheckAll");
    static string strMenuItemUncheckAll = Common.ResourceManager.GetHeader("ChatView.menuItemUncheckAll");


    internal readonly DataColumn dataColumnTime;
    internal readonly DataColumn dataColumnSender;
    internal readonly DataColumn dataColumnMessage;

    internal readonly Column columnSender = new Column();
    internal readonly Column columnTime = new Column();
    internal readonly Column columnMessage = new Column();

    ToolStripMenuItem menuItemCheckAll;
    ToolStripMenuItem menuItemUncheckAll;
    ContextMenuStrip contextMenu = new ContextMenuStrip();

    public Chat_MessagesColumnsGenerator(INode node)
      : base(node)
    {
      // Drops whatever columns the base constructor placed here, so only the four chat columns
      // below appear, in this display order.
      this.columns.Clear();

      this.columnCheck.HeaderText = Common.ResourceManager.GetHeader("ChatView.columnCheck");


      // The check column's cells use the checkbox viewer, which draws the glyph and supplies the
      // InCheckBox hit test.
      TextCellStyle columnCheckStyle = (TextCellStyle)columnCheck.CellStyles[typeof(TextCellStyle)];
      columnCheckStyle.CustomContentViewerType = typeof(CommanderControlLib.NodeControls.GridControls.ContentViewers.CheckBoxContentViewer);




      this.columnTime.HeaderText = Common.ResourceManager.GetHeader("ChatView.columnTime");
      this.columnSender.HeaderText = Common.ResourceManager.GetHeader("ChatView.columnSender");
      this.columnMessage.HeaderText = Common.ResourceManager.GetHeader("ChatView.columnMessage");


      this.RestoreColumnsSizes();

      this.columns.AddRange(new Column[] {
        columnCheck,
        columnSender,
        columnTime,
        columnMessage
      });


      this.SetColumnsDataProperties();


      // Data column names come from each display column's DataPropertyName, so the table is
      // rebuilt only after SetColumnsDataProperties has run; any columns already in the table are
      // removed first.
      this.table.Columns.Clear();

      this.dataColumnCheck = table.Columns.Add(columnCheck.DataPropertyName, typeof(DataValue));
      this.dataColumnSender = table.Columns.Add(columnSender.DataPropertyName, typeof(DataValue));
      this.dataColumnTime = table.Columns.Add(columnTime.DataPropertyName, typeof(DataValue));
      this.dataColumnMessage = table.Columns.Add(columnMessage.DataPropertyName, typeof(DataValue));

      // Add order matters: UpdateContextMenuIndicator treats check all as Items[0] and uncheck all
      // as Items[1].
      menuItemCheckAll = new ToolStripMenuItem();
      menuItemCheckAll.Text = strMenuItemCheckAll;
      menuItemCheckAll.Click += CheckAll;

      menuItemUncheckAll = new ToolStripMenuItem();
      menuItemUncheckAll.Text = strMenuItemUncheckAll;
      menuItemUncheckAll.Click += UncheckAll;

      contextMenu.Items.Add(menuItemCheckAll);
      contextMenu.Items.Add(menuItemUncheckAll);
    }


    

    /// <summary>
    /// Returns null for any node that is not a chat message.
    /// </summary>
    public override BaseGridItem CreateGridItem(INode node)
    {
      if (node is IChatMessageNode)
      {
        return new Chat_MessageGridItem(node, this);

      }

      return null;
    }



    /// <summary>
    /// Fixed default widths: 32 for the check column, 150 each for sender and time, 600 for the
    /// message.
    /// </summary>
    public override void RestoreColumnsSizes()
    {
      this.columnCheck.Width = 32;
      this.columnSender.Width = 150;
      this.columnTime.Width = 150;
      this.columnMessage.Width = 600;
    }


    /// <summary>
    /// Rows exist once loading finishes, so UpdateRTF can then send every listed message.
    /// </summary>
    public override void LoadFinished(CommanderControlLib.Views.BaseView view)
    {
      base.LoadFinished(view);
      UpdateRTF();
    }
    /// <summary>
    /// Passing nulls clears the chat output when the view closes.
    /// </summary>
    public override void ViewClosed()
    {
      base.ViewClosed();
      Common.ExplorerManager.OnShowChatRTF(null, null);
    }


    /// <summary>
    /// Forwards parameters only for chat message nodes; any other node is ignored.
    /// </summary>
    public override void OnProcessParameters(INode node, Dictionary<string, string> parameters)
    {
      IChatMessageNode chatMessageNode = node as IChatMessageNode;
      if (chatMessageNode != null)
      {
        Common.ExplorerManager.OnSelectChatMessage(chatMessageNode, parameters);
      }
    }


    /// <summary>
    /// Collects every item's node, checked or not, refreshes the menu state, and sends the
    /// collection together with the parent of this generator's node. The foreach cast relies on
    /// CreateGridItem producing only Chat_MessageGridItem rows.
    /// </summary>
    public void UpdateRTF()
    {
      INodeCollection collection = new INodeCollection();

      foreach (Chat_MessageGridItem item in this.GridItems)
      {
        collection.Add(item.Node);
      }

      this.UpdateContextMenuIndicator();
      Common.ExplorerManager.OnShowChatRTF(collection, this.node.Parent);
    }

    /// <summary>
    /// p is in grid client coordinates and is converted to screen coordinates for the menu; nothing
    /// is shown while no grid is attached.
    /// </summary>
    public void ShowContextMenu(Point p)
    {
      if (this.Grid != null)
      {
        this.contextMenu.Show(this.Grid.PointToScreen(p));
      }
    }






    /// <summary>
    /// Sets every row's check value to true in place and repaints the grid so the glyphs update. It
    /// then sends all nodes with this.node itself rather than its parent and refreshes the menu,
    /// which disables check all. Exceptions go to OnProcessException instead of leaving the click
    /// handler.
    /// </summary>
    private void CheckAll(object sender, System.EventArgs e)
    {

      try
      {

        if (this.Grid != null)
        {
          INodeCollection collection = new INodeCollection();

          foreach (Chat_MessageGridItem item in this.GridItems)
          {
            item.CheckDataValue.Data = true;
            collection.Add(item.Node);
          }

          this.Grid.Invalidate();

          Common.ExplorerManager.OnShowChatRTF(collection, this.node);
          this.UpdateContextMenuIndicator();
        }
      }
      catch (System.Exception exc)
      {
        Common.ExplorerManager.OnProcessException(exc);
      }

    }

    /// <summary>
    /// Clears every check value, repaints, sends nulls to clear the chat output and refreshes the
    /// menu, which disables uncheck all.
    /// </summary>
    private void UncheckAll(object sender, System.EventArgs e)
    {

      try
      {

        if (this.Grid != null)
        {
          foreach (Chat_MessageGridItem item in this.GridItems)
          {
            item.CheckDataValue.Data = false;
          }

          this.Grid.Invalidate();

          Common.ExplorerManager.OnShowChatRTF(null, null);

          this.UpdateContextMenuIndicator();
        }
      }
      catch (System.Exception exc)
      {
        Common.ExplorerManager.OnProcessException(exc);
      }

    }


    /// <summary>
    /// Enables check all unless every row is checked, and uncheck all unless no row is checked.
    /// Example: the values true, false, true end the scan at the second row with both flags false,
    /// so both items are enabled. With no rows both flags stay true and both items are disabled.
    /// </summary>
    private void UpdateContextMenuIndicator()
    {
      try
      {

        if (this.Grid != null)
        {
          bool noneChecked = true;
          bool allChecked = true;
          foreach (Chat_MessageGridItem item in this.GridItems)
          {
            if (!(bool)item.CheckDataValue.Data)
              allChecked = false;
            if ((bool)item.CheckDataValue.Data)
              noneChecked = false;
            // Once both a checked and an unchecked row have been seen, neither flag can change
            // again, so the scan stops.
            if (!noneChecked && !allChecked)
              break;
          }

          if (allChecked)
          {
            this.contextMenu.Items[0].Enabled = false;
          }
          else
          {
            this.contextMenu.Items[0].Enabled = true;
          }

          if (noneChecked)
          {
            this.contextMenu.Items[1].Enabled = false;
          }
          else
          {
            this.contextMenu.Items[1].Enabled = true;
          }


        }
      }
      catch (System.Exception exc)
      {
        Common.ExplorerManager.OnProcessException(exc);
      }
    }







  }
}
