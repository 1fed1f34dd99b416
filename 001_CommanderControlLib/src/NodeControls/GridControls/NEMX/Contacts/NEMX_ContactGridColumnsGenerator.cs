/*
 * Lays out the contacts grid on top of the folder generator. It replaces the inherited columns
 * with a check column, a document-icon message class column and seven contact text columns, then
 * rebuilds the backing DataTable with one DataValue column for each display column. The public
 * DataColumn properties let NEMX_ContactGridItem.FillData write each contact field into its row.
 * CreateGridItem gives contact record nodes that item type and hands every other node to the
 * folder generator. Grid options add a control-coloured vertical cell border, and parameters of
 * message nodes go to mail content parsing.
 */
namespace CommanderControlLib.NodeControls.GridControls.NEMX.Contacts
{
  using P2CModel.NodesLogic;
  using P2CModel.Nodes.Storage.NEMX;
  using P2CModel.Nodes.Storage.NEMX.Contacts;
  using System.Collections.Generic;
  using Elegant.Grid;
  using System.Data;
  using CommanderControlLib.NodeControls.GridControls.ContentViewers;

  public class NEMX_ContactGridColumnsGenerator : NEMX_FolderGridColumnsGenerator
  {

    /// <summary>
    /// Backing table columns, assigned once in the constructor and read by grid items through the
    /// properties below.
    /// </summary>
    protected DataColumn dataColumnNickName;
    protected DataColumn dataColumnEmail;

    protected DataColumn dataColumnFirstName;
    protected DataColumn dataColumnLastName;


    protected DataColumn dataColumnCountry;
    protected DataColumn dataColumnCity;
    protected DataColumn dataColumnAddress;


    /// <summary>
    /// Read-only accessors through which NEMX_ContactGridItem writes the contact's nick name,
    /// e-mail, first and last name, country, city and address.
    /// </summary>
    public DataColumn DataColumnNickName
    {
      get
      {
        return this.dataColumnNickName;
      }
    }

    public DataColumn DataColumnEmail
    {
      get
      {
        return this.dataColumnEmail;
      }
    }
    
    public DataColumn DataColumnFirstName
    {
      get
      {
        return this.dataColumnFirstName;
      }
    }

    public DataColumn DataColumnLastName
    {
      get
      {
        return this.dataColumnLastName;
      }
    }
    
    
    public DataColumn DataColumnCountry
    {
      get
      {
        return this.dataColumnCountry;
      }
    }

    public DataColumn DataColumnCity
    {
      get
      {
        return this.dataColumnCity;
      }
    }

    public DataColumn DataColumnAddress
    {
      get
      {
        return this.dataColumnAddress;
      }
    }







    /// <summary>
    /// Display columns, created with the instance and given their headers in the constructor.
    /// </summary>
    protected Column columnNickName = new Column();

    protected Column columnEmail = new Column();

    protected Column columnFirstName = new Column();
    protected Column columnLastName = new Column();

    protected Column columnCountry = new Column();
    protected Column columnCity = new Column();
    protected Column columnAddress = new Column();      








    public NEMX_ContactGridColumnsGenerator(INode node)
      : base(node)
    {
      // Empties the columns filled by the base constructor, so only the list added below is shown.
      this.columns.Clear();

      // The inherited message class column is replaced by an image-header column that shows the
      // "document" icon and draws its cells with NEMX_MessageClassContentViewer.
      this.columnMessageClass = new ImageHeaderColumn(ImageKeeper.GetIconIndex("document"));
      TextCellStyle columnMessageClassStyle = (TextCellStyle)this.columnMessageClass.CellStyles[typeof(TextCellStyle)];
      columnMessageClassStyle.CustomContentViewerType = typeof(NEMX_MessageClassContentViewer);
      this.columnMessageClass.HeaderText = Common.ResourceManager.GetHeader("EmailView.columnMessageClass");

      this.columnNickName.HeaderText = Common.ResourceManager.GetHeader(Common.ResourceManager.GetHeader("Properties.NEMX.contacts_nick_name"));
      this.columnEmail.HeaderText = Common.ResourceManager.GetHeader(Common.ResourceManager.GetHeader("Properties.NEMX.contacts_email"));

      this.columnFirstName.HeaderText = Common.ResourceManager.GetHeader(Common.ResourceManager.GetHeader("Properties.NEMX.contacts_first_name"));
      this.columnLastName.HeaderText = Common.ResourceManager.GetHeader(Common.ResourceManager.GetHeader("Properties.NEMX.contacts_last_name"));

      this.columnCountry.HeaderText = Common.ResourceManager.GetHeader(Common.ResourceManager.GetHeader("Properties.NEMX.contacts_country"));
      this.columnCity.HeaderText = Common.ResourceManager.GetHeader(Common.ResourceManager.GetHeader("Properties.NEMX.contacts_city"));
      this.columnAddress.HeaderText = Common.ResourceManager.GetHeader(Common.ResourceManager.GetHeader("Properties.NEMX.contacts_address"));

      // Widths are applied before the columns are added to the list.
      this.RestoreColumnsSizes();

      // Display order: check, message class, nick name, e-mail, first name, last name, country,
      // city, address.
      this.columns.AddRange(new Column[] {
        columnCheck,
        columnMessageClass,
        columnNickName,
        columnEmail,
        columnFirstName,
        columnLastName,
        columnCountry,
        columnCity,
        columnAddress
      });


      this.SetColumnsDataProperties();


      // Data column names come from the DataPropertyName values, so they are read only after
      // SetColumnsDataProperties. The table is emptied first, so only these nine DataValue columns
      // remain, added in a different order from the display.
      this.table.Columns.Clear();

      this.dataColumnCheck = table.Columns.Add(columnCheck.DataPropertyName, typeof(DataValue));
      this.dataColumnNickName = table.Columns.Add(columnNickName.DataPropertyName, typeof(DataValue));
      // dataColumnCheck and dataColumnMessageClass are inherited fields, pointed here at columns
      // of the rebuilt table.
      this.dataColumnMessageClass = table.Columns.Add(columnMessageClass.DataPropertyName, typeof(DataValue));
      
      this.dataColumnFirstName = table.Columns.Add(columnFirstName.DataPropertyName, typeof(DataValue));
      this.dataColumnLastName = table.Columns.Add(columnLastName.DataPropertyName, typeof(DataValue));

      this.dataColumnCountry = table.Columns.Add(columnCountry.DataPropertyName, typeof(DataValue));
      this.dataColumnCity = table.Columns.Add(columnCity.DataPropertyName, typeof(DataValue));
      this.dataColumnAddress = table.Columns.Add(columnAddress.DataPropertyName, typeof(DataValue));
      this.dataColumnEmail = table.Columns.Add(columnEmail.DataPropertyName, typeof(DataValue));
    }


    /// <summary>
    /// Contact records get contact rows; every other node type is passed to the folder generator's
    /// CreateGridItem.
    /// </summary>
    public override BaseGridItem CreateGridItem(INode node)
    {
      if (node is NEMX_ContactRecordNode)
      {
        return new NEMX_ContactGridItem(node, this);

      }

      return base.CreateGridItem(node);
    }



    /// <summary>
    /// Message class and check columns get 32; nick name, e-mail, first and last name, country and
    /// address get 140. Any column reference that is null is skipped.
    /// </summary>
    public override void RestoreColumnsSizes()
    {
      if (this.columnMessageClass != null)
        this.columnMessageClass.Width = 32;
      if (this.columnCheck != null)
        this.columnCheck.Width = 32;
      if (this.columnNickName != null)
        this.columnNickName.Width = 140;
      if (this.columnEmail != null)
        this.columnEmail.Width = 140;
      if (this.columnFirstName != null)
        this.columnFirstName.Width = 140;
      if (this.columnLastName != null)
        this.columnLastName.Width = 140;
      if (this.columnCountry != null)
        this.columnCountry.Width = 140;
      if (this.columnAddress != null)
        this.columnAddress.Width = 140;
    }


    /// <summary>
    /// Only an NEMX_MessageNode has its parameters passed on for mail content parsing; for any
    /// other node the call does nothing.
    /// </summary>
    public override void OnProcessParameters(INode node, Dictionary<string, string> parameters)
    {
      NEMX_MessageNode messageNode = node as NEMX_MessageNode;
      if (messageNode != null)
      {
        Common.ExplorerManager.OnParseMailContentParameters(messageNode, parameters);
      }
    }


    /// <summary>
    /// Base options are applied first, then the vertical border between cells is set to the system
    /// control colour.
    /// </summary>
    protected override void SetGridOptions(Elegant.Grid.BoundGridControl grid)
    {
      base.SetGridOptions(grid);
      grid.CellVerticalBorderColor = System.Drawing.SystemColors.Control;
    }



  }
}
