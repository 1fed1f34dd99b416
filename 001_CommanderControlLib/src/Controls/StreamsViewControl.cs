/*
 * Shows the streams of a storage node in a list and shows the selected stream's properties in a
 * property grid beside it. View clears the old content, subscribes to the node's Disposed event
 * and wraps each stream in a list item. Each item owns both its stream and a property bag, and
 * ClearView disposes them all and unsubscribes. Each selection change rebuilds the grid. A context
 * menu shared by the list and the grid offers a bookmark and, outside trial mode, a queued task
 * that saves the stream to a file. Errors in handlers go to the explorer manager's exception
 * handler instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using CommanderControlLib.Forms;

using P2CModel;
using P2CModel.NodesLogic;

using UtilsLib.Generic;
using UtilsLib.PropertyUtils;
using UtilsLib.Utills;
using System.IO;
using P2CModel.NativeWrappers;

using P2CModel.Tasks.Storage;

using P2CStorage = P2CModel.NativeWrappers.StorageWrapper;
using System.ComponentModel;
using System.ComponentModel.Design;
using CommanderControlLib.Forms.StreamEditorForm;
using System.Drawing.Design;

namespace CommanderControlLib.Controls
{
  /// <summary>
  /// StreamsViewControl is shows streams inside storage node
  /// </summary>
  public class StreamsViewControl : DevExpress.XtraEditors.XtraUserControl, IDockPanel
  {
    /// <summary>
    /// Set by View and cleared by ClearView; while it is set, this control is subscribed to the
    /// node's Disposed event.
    /// </summary>
    private INode currentNode;
    /// <summary>
    /// Read once at construction, so a later change of registration status does not add or remove
    /// the acquire menu item.
    /// </summary>
    private bool isTrial;

    /// <summary>
    /// A single menu is shared by the list and by each rebuilt property grid; the Opening handler
    /// records which control opened it.
    /// </summary>
    private ContextMenuStrip contextMenu = new ContextMenuStrip();
    private ToolStripMenuItem menuItemAddBookmark;
    private ToolStripMenuItem menuItemAcquireStream;
    /// <summary>
    /// Replaced on every selection change and null while nothing is selected.
    /// </summary>
    private PropertyGrid propertyGrid;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.SplitContainer splitContainer;
    private System.Windows.Forms.ListView listView;
    private System.Windows.Forms.ColumnHeader columnHeaderStreams;

    /// <summary>
    /// Runs as a field initializer, before the constructor body.
    /// </summary>
    System.Drawing.Image image = Common.ImageKeeper.GetIcon("streams").ToBitmap();
    public StreamsViewControl()
    {
      isTrial = P2CModel.NativeWrappers.LicenseInfo.RegistrationStatus == RegistrationStatus.TRIAL;

      Text = Common.ResourceManager.GetHeader("StreamsViewControl.Title");
      Dock = System.Windows.Forms.DockStyle.Fill;

      // Must run before listView is touched below, because it creates listView.
      InitializeComponent();

      listView.SmallImageList = Common.ImageKeeper.SmallIconsList;

      menuItemAddBookmark = new System.Windows.Forms.ToolStripMenuItem(
        Common.ResourceManager.GetHeader("Bookmarks.AddBookmark"),
        Common.ImageKeeper.GetImage("addbookmark"), AddBookmark);

      menuItemAcquireStream = new ToolStripMenuItem(
        Common.ResourceManager.GetHeader("Acquiring.AcquireStream"),
        Common.ImageKeeper.GetImage("export"), AcquireStream);

      contextMenu.Items.Add(menuItemAddBookmark);
      // The acquire item is still created in trial mode, so contextMenu_Opening can set its
      // Visible flag without a null check.
      if (!isTrial)
        contextMenu.Items.Add(menuItemAcquireStream);

      contextMenu.Opening += contextMenu_Opening;

      listView.ContextMenuStrip = contextMenu;

      Common.SetCommonFormOptions(this);
    }

    public INode CurrentNode
    {
      get { return currentNode; }
    }

    #region IDockPanel Members

    /// <summary>
    /// A fixed literal, so every instance reports the same panel id.
    /// </summary>
    public string PanelId
    {
      get { return "b1e4b74b-d3f6-462d-836d-615e9026f0db"; }
    }

    public System.Drawing.Image Image
    {
      get { return image; }
    }
    public string Caption
    {
      get { return Text; }
    }

    public System.Drawing.Image NotAvailableImage
    {
      get { return null; }
    }
    #endregion

    #region View logic

    /// <summary>
    /// Disposes every item so each wrapped stream and its property bag is released, then detaches
    /// from the node; failures are reported, not thrown.
    /// </summary>
    public void ClearView()
    {
      try
      {
        try
        {
          listView.BeginUpdate();
          // The cast holds because View only ever adds StreamListViewItem instances.
          foreach (StreamListViewItem item in listView.Items)
            item.Dispose();
          listView.Items.Clear();
        }
        finally
        {
          listView.EndUpdate();
        }
        // Unsubscribing means a later disposal of this node cannot clear a view that has moved on
        // to another node.
        if (currentNode != null)
        {
          currentNode.Disposed -= currentNode_Disposed;
          currentNode = null;
        }
      }
      catch (Exception ex)
      {
        Common.ExplorerManager.OnProcessException(ex);
      }
    }
    /// <summary>
    /// View method - shows streams inside node
    /// </summary>
    /// <param name="storage">storage whose streams are shown in control</param>
    /// <param name="node">node the storage belongs to</param>
    public void View(P2CStorage storage, INode node)
    {
      // Serializes View calls; ClearView queued from currentNode_Disposed runs outside this lock.
      lock (this)
      {
        ClearView();
        currentNode = node;
        if (currentNode != null)
          currentNode.Disposed += currentNode_Disposed;

        // A null or disposed storage leaves the list empty while the node is still recorded.
        if (storage != null && !storage.Disposed)
        {
          try
          {
            listView.BeginUpdate();
            foreach (IStreamValue stream in storage.ReadStreams())
            {
              // The cast assumes ReadStreams yields StreamWrapper objects; a failed cast is not
              // caught here and leaves View after EndUpdate.
              StreamWrapper stream1 = (StreamWrapper) stream;
              try
              {
                listView.Items.Add(new StreamListViewItem(stream1));
              }
              catch (Exception ex)
              {
                stream1.Dispose();
                Common.ExplorerManager.OnProcessException(ex);
              }
            }
            // Selecting the first item raises SelectedIndexChanged, which builds the property grid
            // for it.
            if (listView.Items.Count > 0)
              listView.Items[0].Selected = true;
          }
          finally
          {
            listView.EndUpdate();
          }
        }
      }
    }

    /// <summary>
    /// Disposal may be raised off the UI thread, so ClearView is queued onto the control's thread;
    /// this needs the window handle to exist.
    /// </summary>
    void currentNode_Disposed(dorlafen.Interfaces.ICallDisposable node)
    {
      BeginInvoke(new System.Threading.ThreadStart(ClearView));
    }
    #endregion

    /// <summary>
    /// Selects the first item whose text equals streamName. If propertyName matches one of its
    /// specs, that spec becomes the grid's default property and the grid gets focus. Clearing and
    /// then setting the selection both rebuild the grid, so Focus acts on the new grid. With no
    /// matching name, nothing stays selected.
    /// </summary>
    public void SelectStream(string streamName, string propertyName)
    {
      listView.SelectedItems.Clear();
      foreach (StreamListViewItem item in listView.Items)
      {
        if (item.Text == streamName)
        {
          bool selectPropertyGrid = false;
          if (propertyName != null)
          {
            foreach (PropertySpec ps in item.StreamProperties.Properties)
            {
              if (ps.Name == propertyName)
              {
                item.StreamProperties.DefaultProperty = propertyName;
                selectPropertyGrid = true;
                break;
              }
            }
          }
          item.Selected = true;
          item.EnsureVisible();
          if (selectPropertyGrid)
            propertyGrid.Focus();
          break;
        }
      }
    }

    /// <summary>
    /// List item whose text is the stream name; AddBookmark and SelectStream rely on that text.
    /// </summary>
    private class StreamListViewItem : ListViewItem, IDisposable
    {
      StreamWrapper stream;
      StreamProperties streamProperties;

      public StreamListViewItem(StreamWrapper stream)
      {
        this.stream = stream;
        Text = this.stream.Name;
        this.ImageIndex = Common.ImageKeeper.GetIconIndex("stream");

        streamProperties = new StreamProperties(this.stream);
      }

      public StreamProperties StreamProperties
      {
        get { return streamProperties; }
      }

      public StreamWrapper Stream
      {
        get { return stream; }
      }

      #region IDisposable Members

      /// <summary>
      /// Releases the property bag first and then the stream it reads from.
      /// </summary>
      public void Dispose()
      {
        streamProperties.Dispose();
        stream.Dispose();
      }

      #endregion
    }

    #region Bookmark logic

    /// <summary>
    /// Stream properties class is class for grind control
    /// </summary>
    public class StreamProperties : PropertyBag
    {
      /// <summary>
      /// Localized headers are both the names shown in the grid and the keys OnGetValue compares
      /// against; they are loaded once per type.
      /// </summary>
      static string strStreamName = Common.ResourceManager.GetHeader("Stream.Properties.Name");
      static string strStreamIsProperty = Common.ResourceManager.GetHeader("Stream.Properties.IsProperty");
      static string strStreamIsRandomStream = Common.ResourceManager.GetHeader("Stream.Properties.IsRandomStream");
      static string strStreamFormatId = Common.ResourceManager.GetHeader("Stream.Properties.FormatId");
      static string strStreamValue = Common.ResourceManager.GetHeader("Stream.Properties.Value");
      static string strStreamLength = Common.ResourceManager.GetHeader("Stream.Properties.Length");
      static string strStreamCategory = Common.ResourceManager.GetHeader("Stream.Properties.Category");

      StreamWrapper stream;
      /// <summary>
      /// Non-null only when the stream's value is a System.IO.Stream; it gates the Length answer
      /// and the label shown for Value.
      /// </summary>
      System.IO.Stream streamCs;

      public StreamProperties(StreamWrapper stream)
      {
        this.stream = stream;

        PropertySpec propspec = new PropertySpec(strStreamName, typeof(string), strStreamCategory);
        propspec.Attributes = new System.Attribute[] { new ReadOnlyAttribute(true) };
        this.Properties.Add(propspec);
        propspec = new PropertySpec(strStreamIsProperty, typeof(bool), strStreamCategory);
        propspec.Attributes = new System.Attribute[] { new ReadOnlyAttribute(true) };
        this.Properties.Add(propspec);
        propspec = new PropertySpec(strStreamIsRandomStream, typeof(bool), strStreamCategory);
        propspec.Attributes = new System.Attribute[] { new ReadOnlyAttribute(true) };
        this.Properties.Add(propspec);
        propspec = new PropertySpec(strStreamFormatId, typeof(string), strStreamCategory);
        propspec.Attributes = new System.Attribute[] { new ReadOnlyAttribute(true) };
        this.Properties.Add(propspec);

        // Value is read once to choose the spec. A System.IO.Stream value gets a string spec with
        // StreamEditor attached; an Int32 value gets a read-only Int32 spec; a null value gets no
        // Value spec at all.
        object value = this.stream.Value;
        if (value != null)
        {
          streamCs = this.stream.Value as System.IO.Stream;
          if (streamCs != null)
          {
            propspec = new PropertySpec(strStreamValue, typeof(string), strStreamCategory);
            propspec.Attributes = new Attribute[]
            {
              new ReadOnlyAttribute(true),
              new EditorBrowsableAttribute(EditorBrowsableState.Always),
              new EditorAttribute(typeof(StreamEditor), typeof(UITypeEditor))
            };
            Properties.Add(propspec);
            // Length is offered only for random streams, although OnGetValue answers it whenever
            // streamCs is set.
            if (this.stream is RandomStreamWrapper)
            {
              propspec = new PropertySpec(strStreamLength, typeof(System.Int64), strStreamCategory);
              propspec.Attributes = new System.Attribute[] { new ReadOnlyAttribute(true) };
              this.Properties.Add(propspec);
            }
          }
          else
          {
            propspec = new PropertySpec(strStreamValue, value.GetType(), strStreamCategory);
            propspec.Attributes = new System.Attribute[] { new ReadOnlyAttribute(true) };
            this.Properties.Add(propspec);
          }
        }
      }

      /// <summary>
      /// Names that match no branch leave e.Value untouched, and a thrown exception is reported
      /// with e.Value left as it was.
      /// </summary>
      protected override void OnGetValue(PropertySpecEventArgs e)
      {
        try
        {
          if (e.Property.Name == strStreamName)
            e.Value = stream.Name;
          else if (e.Property.Name == strStreamIsProperty)
            e.Value = stream.IsProperty;
          else if (e.Property.Name == strStreamIsRandomStream)
            e.Value = stream is RandomStreamWrapper;
          else if (e.Property.Name == strStreamFormatId)
            e.Value = stream.FormatId;
          else if (e.Property.Name == strStreamLength && streamCs != null)
            e.Value = streamCs.Length;
          else if (e.Property.Name == strStreamValue)
          {
            // Stream contents are not shown inline; the grid shows a localized label, a different
            // one for non-random streams.
            if (streamCs != null)
            {
              if (stream is RandomStreamWrapper)
                e.Value = Common.ResourceManager.GetHeader("Stream.Properties.ViewStream");
              else
                e.Value = Common.ResourceManager.GetHeader("Stream.Properties.ViewStream1Kb");
            }
            else
              e.Value = stream.Value;
          }
        }
        catch (Exception ex)
        {
          Common.ExplorerManager.OnProcessException(ex);
        }
      }
      public System.IO.Stream Stream
      {
        get { return streamCs; }
      }

      /// <summary>
      /// Returns null both for a spec not in this bag and when OnGetValue leaves the value unset;
      /// AddBookmark calls ToString on the result.
      /// </summary>
      public object GetPropertyValue(PropertySpec ps)
      {
        if (!Properties.Contains(ps))
          return null;

        PropertySpecEventArgs pea = new PropertySpecEventArgs(ps, null);
        OnGetValue(pea);
        return pea.Value;
      }

      /// <summary>
      /// Only clears the specs; the stream itself is disposed by the owning list item.
      /// </summary>
      public void Dispose()
      {
        this.Properties.Clear();
      }
    }
    #endregion

    #region Streams view logic

    /// <summary>
    /// The old grid is disposed and a fresh one is built for each selection, with Panel2's layout
    /// suspended so it lays out once. The finally block resumes the layout even after an error.
    /// </summary>
    void listView_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        if (propertyGrid != null)
        {
          propertyGrid.SelectedObject = null;
          propertyGrid.Dispose();
          propertyGrid = null;
        }
        splitContainer.Panel2.SuspendLayout();
        splitContainer.Panel2.Controls.Clear();
        if (listView.SelectedIndices.Count > 0)
        {
          propertyGrid = new PropertyGrid();
          propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
          propertyGrid.HelpVisible = false;
          propertyGrid.Location = new System.Drawing.Point(0, 0);
          propertyGrid.Name = "propertyGrid";
          propertyGrid.Size = new System.Drawing.Size(292, 266);
          propertyGrid.TabIndex = 0;
          propertyGrid.ToolbarVisible = false;
          propertyGrid.ViewForeColor = System.Drawing.Color.FromArgb(
            ((int)(((byte)(0)))),
            ((int)(((byte)(0)))),
            ((int)(((byte)(1)))));
          // Sharing the list's menu lets a single property be bookmarked from the grid.
          propertyGrid.ContextMenuStrip = contextMenu;

          splitContainer.Panel2.Controls.Add(propertyGrid);
          propertyGrid.SelectedObject = (listView.SelectedItems[0] as StreamListViewItem).StreamProperties;
        }
      }
      catch (Exception ex)
      {
        Common.ExplorerManager.OnProcessException(ex);
      }
      finally
      {
        splitContainer.Panel2.ResumeLayout();
      }
    }

    private void contextMenu_Opening(object sender, CancelEventArgs e)
    {
      try
      {
        // Short-circuit order matters: with exactly one item selected, the selection handler has
        // already built propertyGrid, so it is not null here.
        e.Cancel = currentNode == null || listView.SelectedIndices.Count != 1 || propertyGrid.SelectedObject == null;
        if (!e.Cancel)
        {
          menuItemAddBookmark.Tag = null;
          ContextMenuStrip cms = sender as ContextMenuStrip;
          if (cms != null)
            menuItemAddBookmark.Tag = cms.SourceControl;

          // Acquiring is hidden when the menu opens from the grid.
          menuItemAcquireStream.Visible = menuItemAddBookmark.Tag != propertyGrid;
        }
      }
      catch (Exception ex)
      {
        Common.ExplorerManager.OnProcessException(ex);
      }
    }

    private void AddBookmark(object sender, System.EventArgs e)
    {
      try
      {
        if (currentNode != null && listView.SelectedIndices.Count == 1)
        {
          StreamListViewItem streamItem = (StreamListViewItem)listView.SelectedItems[0];
          string streamName = streamItem.Text;
          // A false result is reported but does not stop the bookmark: the corrected name goes
          // into the URL, while the original text is used in the bookmark name and data.
          if (!UtilsLib.Utills.NameChecker.CheckNameAndCorrect(ref streamName))
            Common.ExplorerManager.OnProcessException(new Exception("Wrong symbols in stream name : " + streamItem.Text));

          AddBookmarkForm abf = new AddBookmarkForm();
          abf.BookmarkName = string.Format("{0}/Stream - [{1}]", currentNode.Name, streamItem.Text);
          StringBuilder sourceSb = new StringBuilder();
          sourceSb.Append(Common.ResourceManager.GetHeader("Bookmark.SourceStreamView"));
          sourceSb.Append(": ");
          sourceSb.Append(currentNode.NamePath);
          abf.Source = sourceSb.ToString();

          ObjectRef<string> nodeUrl = new ObjectRef<string>(currentNode.URL);
          // The handler may replace the URL through the ObjectRef.
          Common.ExplorerManager.OnGetNodeURL(currentNode, nodeUrl);
          // Uses '?' or '&' depending on whether a query already exists. For "a/b" and stream Data
          // this gives "a/b?target=streams&name=Data"; for "a/b?id=3" it gives
          // "a/b?id=3&target=streams&name=Data".
          string url = string.Format("{0}{1}target=streams&name={2}", nodeUrl.Value, nodeUrl.Value.Contains("?") ? '&' : '?', streamName);

          StringBuilder sb = new StringBuilder(string.Format("Stream \"{0}\" :\r\n", streamItem.Text));

          StreamProperties sp = streamItem.StreamProperties;
          // Reference equality with the grid means the menu was opened from the grid, so only the
          // selected property is bookmarked.
          if (menuItemAddBookmark.Tag == propertyGrid)
          {
            if (propertyGrid.SelectedGridItem != null)
            {
              string propString = propertyGrid.SelectedGridItem.Label;
              sb.Append(string.Format("{0} = {1}\r\n", propString, propertyGrid.SelectedGridItem.Value.ToString()));
              string origPropString = propString;
              if (!UtilsLib.Utills.NameChecker.CheckNameAndCorrect(ref propString))
                Common.ExplorerManager.OnProcessException(new Exception("Wrong symbols in stream property name : " + origPropString));
              // Appends the property name, corrected in the same way as the stream name, and the
              // bookmark name gains the original label.
              url += "&property=" + propString;
              abf.BookmarkName = string.Format("{0}/Stream - [{1}/{2}]", currentNode.Name, streamItem.Text, origPropString);
            }
          }
          else
          {
            // When the menu opens from the list, the data lists every property as "name = value",
            // one per line.
            foreach (PropertySpec wrapper in sp.Properties)
            {
              sb.Append(wrapper.Name);
              sb.Append(" = ");
              sb.Append(sp.GetPropertyValue(wrapper).ToString());
              sb.Append("\r\n");
            }
          }
          string s = sb.ToString();
          // The data is cut to the configured maximum; with a maximum of 1000 and 1500 characters,
          // the first 1000 are kept.
          if (s.Length > Common.Config.BookmarkDataMaxSize)
            s = s.Substring(0, Common.Config.BookmarkDataMaxSize);
          abf.Data = s;

          abf.URL = url;

          if (abf.ShowDialog(this) == DialogResult.OK)
          {
            // The cast assumes the form's selected node is a bookmark folder.
            P2CModel.Nodes.BookmarkFolderNode bfn = (P2CModel.Nodes.BookmarkFolderNode)abf.SelectedNode;
            bfn.AddBookmark(abf.BookmarkName, abf.URL, abf.Description, abf.Data, abf.Source);
          }
        }

      }
      catch (Exception ex)
      {
        Common.ExplorerManager.OnProcessException(ex);
      }
    }


    /// <summary>
    /// Asks for a target file, remembers its folder and queues a task that receives the node as a
    /// StorageNode, the stream's name and the chosen path.
    /// </summary>
    private void AcquireStream(object sender, System.EventArgs e)
    {
      try
      {
        if (listView.SelectedIndices.Count == 1)
        {
          StreamListViewItem streamItem = (StreamListViewItem)listView.SelectedItems[0];
          SaveFileDialog sfd = new SaveFileDialog();
          sfd.InitialDirectory = Common.Config.AcquiringFolder;
          if (sfd.ShowDialog(this) == DialogResult.OK)
          {
            // For "C:\out\s.bin", ind is 6, so "C:\out" is stored; a path that ends in a backslash
            // or has none leaves the setting unchanged.
            int ind = sfd.FileName.LastIndexOf("\\");
            if (ind != -1 && ind < sfd.FileName.Length - 1)
              Common.Config.AcquiringFolder = sfd.FileName.Substring(0, ind);
            Common.Model.TaskPool.Add(new P2CModel.Tasks.ITask[] { new StreamAcquiringTask((StorageNode)currentNode, streamItem.Stream.Name, sfd.FileName) });
          }
        }
      }
      catch (Exception ex)
      {
        Common.ExplorerManager.OnProcessException(ex);
      }
    }
    #endregion
    /// <summary>
    /// Only the designer container is disposed here; list items and their streams are released
    /// through ClearView.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds a split container with the list in Panel1 and an empty Panel2 for the grid. The list
    /// has a single column with a hidden header and MultiSelect off, so at most one item is
    /// selected at a time.
    /// </summary>
    private void InitializeComponent()
    {
      this.splitContainer = new System.Windows.Forms.SplitContainer();
      this.listView = new System.Windows.Forms.ListView();
      this.columnHeaderStreams = new System.Windows.Forms.ColumnHeader();
      this.splitContainer.Panel1.SuspendLayout();
      this.splitContainer.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer
      // 
      this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainer.Location = new System.Drawing.Point(0, 0);
      this.splitContainer.Name = "splitContainer";
      // 
      // splitContainer.Panel1
      // 
      this.splitContainer.Panel1.Controls.Add(this.listView);
      this.splitContainer.Size = new System.Drawing.Size(468, 275);
      this.splitContainer.SplitterDistance = 227;
      this.splitContainer.TabIndex = 1;
      // 
      // listView
      // 
      this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderStreams});
      this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.listView.HideSelection = false;
      this.listView.Location = new System.Drawing.Point(0, 0);
      this.listView.MultiSelect = false;
      this.listView.Name = "listView";
      this.listView.Size = new System.Drawing.Size(227, 275);
      this.listView.TabIndex = 0;
      this.listView.UseCompatibleStateImageBehavior = false;
      this.listView.View = System.Windows.Forms.View.Details;
      this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
      // 
      // columnHeaderStreams
      // 
      this.columnHeaderStreams.Width = 200;
      // 
      // StreamsViewControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(468, 275);
      this.Controls.Add(this.splitContainer);
      this.Name = "StreamsViewControl";
      this.splitContainer.Panel1.ResumeLayout(false);
      this.splitContainer.ResumeLayout(false);
      this.ResumeLayout(false);

    }
  }
}
