/*
 * Connects events raised by the shared model (Common.Model) to the WinForms UI. Hook subscribes
 * the handlers and Unhook removes them, so the two calls must be paired. Most events are handled
 * by a pair of methods: an outer one that moves the call onto the parent form's UI thread when it
 * arrives from another thread, and an Inv_ one that shows a dialog and writes the user's answer
 * back into what the model passed in (a list, an ObjectRef or ref parameters). Errors go either to
 * the injected exception delegate or to ExplorerManager, and plugin log lines go to the optional
 * trace listener.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using P2CModel.Nodes.Hashes;
using CommanderControlLib.Forms;
using UtilsLib.Generic;
using P2CModel.NodesLogic;
using System.IO;
using System.Threading;
using P2CModel.Model;
using P2CModel.Nodes;
using P2CModel.Nodes.Storage;
using P2CModel.Nodes.Bookmarks;
using P2CModel.NativeWrappers;

namespace CommanderControlLib.EventProcessors
{
    public class ModelProcessor : IEventProcessor
    {
        Form parentForm;
        /// <summary>
        /// May be null; ProcessException checks it before calling.
        /// </summary>
        ProcessExceptionDelegate processException;
        Managers.DocumentTabManager documentTabManager;
        /// <summary>
        /// May be null, in which case devLog_Log drops log lines.
        /// </summary>
        TraceListener fileTraceListener;
        public ModelProcessor( Form parentForm,
            Managers.DocumentTabManager documentTabManager, ProcessExceptionDelegate processException, TraceListener fileTraceListener )
        {
            this.parentForm = parentForm;
            this.documentTabManager = documentTabManager;
            this.processException = processException;
            this.fileTraceListener = fileTraceListener;
        }

        /// <summary>
        /// Call once and pair with Unhook. Events are multicast, so a second Hook attaches every
        /// handler again and each event would then run its handler twice.
        /// </summary>
        public void Hook()
        {
            Common.Model.LinkAttachedHashes += new LinkAttachedHashesDelegate( Model_LinkAttachedHashes );
            Common.Model.FoundNotValidHashes += new DatabaseRootNodesDelegate( Model_FoundNotValidHashes );
            Common.Model.FoundChangedHashes += new DatabaseRootNodesDelegate( Model_FoundChangedHashes );
            Common.Model.DevLog.Log += new LogWrapper.LogDelegate( devLog_Log );
            Common.Model.ProcessException += ProcessException;
            Common.Model.AddNativeImage += new AddNativeImageDelegate( Model_AddNativeImage );
            Common.Model.SyncronizeImageLists += Model_SyncronizeImageLists;
            Common.Model.MountVirtualFolder += new MountVirtualFolderDelegate( Model_MountVirtualFolder );
            Common.Model.GetEvidenceNameEvent += new GetEvidenceNameDelegate( Model_GetEvidenceName );
            Common.Model.ManyResultSearchReached += new ManyResultSearchReachedDelegate( Model_ManyResultSearchReached );
            Common.Model.EvidenceDeleted += new INodeDelegate( Model_EvidenceDeleted );
            Common.Model.UpdateEvidenceSource += new UpdateEvidenceSourceDelegate( Model_UpdateEvidenceSource );
            Common.Model.GetBookmarkInformation += new GetBookmarkInformationDelegate( Model_GetBookmarkInformation );
        }

        public void Unhook()
        {
            // Removing a new delegate instance still detaches the one added in Hook, because
            // delegate equality compares the target object and the method.
            Common.Model.LinkAttachedHashes -= new LinkAttachedHashesDelegate( Model_LinkAttachedHashes );
            Common.Model.FoundNotValidHashes -= new DatabaseRootNodesDelegate( Model_FoundNotValidHashes );
            Common.Model.FoundChangedHashes -= new DatabaseRootNodesDelegate( Model_FoundChangedHashes );
            Common.Model.DevLog.Log -= new LogWrapper.LogDelegate( devLog_Log );
            Common.Model.ProcessException -= ProcessException;
            Common.Model.AddNativeImage -= new AddNativeImageDelegate( Model_AddNativeImage );
            Common.Model.SyncronizeImageLists -= Model_SyncronizeImageLists;
            Common.Model.MountVirtualFolder -= new MountVirtualFolderDelegate( Model_MountVirtualFolder );
            Common.Model.GetEvidenceNameEvent -= new GetEvidenceNameDelegate( Model_GetEvidenceName );
            Common.Model.ManyResultSearchReached -= new ManyResultSearchReachedDelegate( Model_ManyResultSearchReached );
            Common.Model.EvidenceDeleted -= new INodeDelegate( Model_EvidenceDeleted );
            Common.Model.UpdateEvidenceSource -= new UpdateEvidenceSourceDelegate( Model_UpdateEvidenceSource );
            Common.Model.GetBookmarkInformation -= new GetBookmarkInformationDelegate( Model_GetBookmarkInformation );
        }

        #region Model Events

        void Model_LinkAttachedHashes( ThreadStart startLink )
        {
            // BeginInvoke queues the call on the UI thread and returns at once, unlike the other
            // handlers, which block in Invoke.
            parentForm.BeginInvoke( new LinkAttachedHashesDelegate( Inv_Model_LinkAttachedHashes ), startLink );
        }

        void Inv_Model_LinkAttachedHashes( ThreadStart startLink )
        {
        }

        void Model_FoundNotValidHashes( List<DatabaseRootNode> nodes )
        {
            // Invoke blocks the model's thread until the UI thread has run the handler, so any
            // change to nodes is already made when the event returns to the model.
            if ( parentForm.InvokeRequired )
            {
                parentForm.Invoke( new DatabaseRootNodesDelegate( Inv_Model_FoundNotValidHashes ), nodes );
                return;
            }
            Inv_Model_FoundNotValidHashes( nodes );
        }

        void Model_FoundChangedHashes( List<DatabaseRootNode> nodes )
        {
            if ( parentForm.InvokeRequired )
            {
                parentForm.Invoke( new DatabaseRootNodesDelegate( Inv_Model_FoundChangedHashes ), nodes );
                return;
            }
            Inv_Model_FoundChangedHashes( nodes );
        }

        /// <summary>
        /// Lists every node in a checklist. On OK, each checked node is removed from the list the
        /// model passed in. For example, with nodes A, B and C and only B checked, the model
        /// afterwards sees A and C. On Cancel the list is left unchanged.
        /// </summary>
        void Inv_Model_FoundNotValidHashes( List<DatabaseRootNode> nodes )
        {
            try
            {
                ChooseForm form = new ChooseForm( false );
                form.Icon = Common.ImageKeeper.GetIcon( "storages" );
                form.Text = Common.ResourceManager.GetHeader( "ChooseForm.ValidateDatabases.Title" );
                form.LabelMessage.Text = Common.ResourceManager.GetHeader(
                    "ChooseForm.ValidateDatabases.Message" );

                foreach ( DatabaseRootNode node in nodes )
                    form.CheckedListBox.Items.Add( node );

                if ( form.ShowDialog( parentForm ) == DialogResult.OK )
                {
                    for ( int i = 0; i < form.CheckedListBox.Items.Count; i++ )
                    {
                        if ( form.CheckedListBox.GetItemChecked( i ) )
                        {
                            // Only the model's list is changed; the CheckedListBox items stay in
                            // place, so index i stays valid while the loop runs.
                            nodes.Remove( (DatabaseRootNode)form.CheckedListBox.Items[ i ] );
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                ProcessException( ex );
            }
        }

        void Inv_Model_FoundChangedHashes( List<DatabaseRootNode> nodes )
        {
        }

        /// <summary>
        /// Runs on whichever thread raised the event, without marshalling, and reports the image
        /// key and whether it was new through the ref parameters.
        /// </summary>
        void Model_AddNativeImage( byte[] imageData, byte[] imageDataLarge, ref string key, ref bool added )
        {
            try
            {
                key = Common.ImageKeeper.AddNativeImage( imageData, ref added );
                // The large icon is registered only when the small image was newly added and large
                // data was supplied, so an image that already exists keeps its existing large
                // icon.
                if ( added && imageDataLarge != null )
                    Common.ImageKeeper.AddNativeIconBig( key, imageDataLarge );
            }
            catch ( Exception ex )
            {
                // Errors here go to ExplorerManager instead of the injected delegate.
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        void Model_SyncronizeImageLists()
        {
            if ( parentForm.InvokeRequired )
            {
                parentForm.Invoke( new ThreadStart( Inv_Model_SyncronizeImageLists ) );
                return;
            }
            Inv_Model_SyncronizeImageLists();
        }

        void Inv_Model_SyncronizeImageLists()
        {
            try
            {
                Common.ImageKeeper.SyncronizeImageLists();
            }
            catch ( Exception ex )
            {
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        void Model_MountVirtualFolder( IVirtualFolderMounter storageNode, List<string> pluginNames )
        {
            try
            {
                // A ThreadAbortException raised while the model thread waits in Invoke is
                // swallowed. Other exceptions from Invoke are not caught here.
                if ( parentForm.InvokeRequired )
                {
                    parentForm.Invoke( new MountVirtualFolderDelegate( Inv_Model_MountVirtualFolder ), storageNode, pluginNames );
                }
                else
                {
                    Inv_Model_MountVirtualFolder( storageNode, pluginNames );
                }
            }
            catch ( ThreadAbortException )
            {
            }
        }

        void Inv_Model_MountVirtualFolder( IVirtualFolderMounter storageNode, List<string> pluginNames )
        {
            try
            {
                // If the storage node has already been disposed, no question is asked and
                // pluginNames comes back unchanged.
                if ( !( (INode)storageNode ).IsDisposed )
                {
                    // Loops over a copy because the body removes items from pluginNames, and
                    // removing from a List while enumerating it directly throws.
                    foreach ( string name in pluginNames.ToArray() )
                    {
                        // Asks once per plugin. Any answer other than Yes removes that name, so
                        // the list ends with only the plugins the user confirmed.
                        if ( MessageBox.Show( parentForm,
                            String.Format( Common.ResourceManager.GetMessage( "VirtualFolderMountQuestion" ), ( (INode)storageNode ).Name,
                                                Common.ResourceManager.GetHeader( "EvidenceType." + name ) ),
                                                Common.ResourceManager.GetHeader( "Question" ), MessageBoxButtons.YesNo, MessageBoxIcon.Question ) != DialogResult.Yes )
                        {
                            pluginNames.Remove( name );
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                ProcessException( ex );
            }
        }

        void devLog_Log( string pluginId, string buffer )
        {
            // pluginId is passed as the trace category.
            if ( fileTraceListener != null )
                fileTraceListener.WriteLine( buffer, pluginId );
        }

        private void Model_GetEvidenceName( string name, ObjectRef<string> outName )
        {
            if ( parentForm.InvokeRequired )
            {
                parentForm.Invoke( new GetEvidenceNameDelegate( Inv_Model_GetEvidenceName ), name, outName );
                return;
            }
            Inv_Model_GetEvidenceName( name, outName );
        }

        /// <summary>
        /// Builds a default name from the source path and keeps showing the dialog until the user
        /// gives a valid name or cancels. For example, "C:\img\disk.E01" on Windows becomes "disk":
        /// the text after the last separator is "disk.E01", then the extension is cut.
        /// </summary>
        private void Inv_Model_GetEvidenceName( string name, ObjectRef<string> outName )
        {
            EditForm form = new EditForm();
            form.Text = name;
            // With no separator, ind is -1, and the Substring call then keeps the whole string.
            int ind = name.LastIndexOf( Path.DirectorySeparatorChar );

            name = name.Substring( ind + 1, name.Length - ind - 1 );

            // Only the last dot is cut, so "a.b.c" becomes "a.b" and a name without a dot is kept
            // whole.
            ind = name.LastIndexOf( '.' );
            if ( ind != -1 )
                name = name.Substring( 0, ind );

            if ( name == null )
                name = "";

            form.Size = new System.Drawing.Size( 484, 142 );
            form.LabelMessage = Common.ResourceManager.GetMessage( "EnterNewEvidenceName" );
            form.EditText = name;
            form.EditTextMaxLength = 50;
            form.SetMultiLine( false );

            // Each OK re-validates the entered text. A failed check shows a warning and the loop
            // shows the dialog again; Cancel ends the loop.
            while ( form.ShowDialog( parentForm ) == DialogResult.OK )
            {
                name = form.EditText;

                string message = "";

                Case activeCase;
                P2CModel.Model.Model.MainModel.GetActiveCaseThrow( out activeCase );

                // The checks run in order (empty, forbidden characters, duplicate name), and only
                // the first failure is reported. Split yields more than one piece exactly when
                // '/', '?' or '*' appears anywhere in the name.
                if ( name == "" )
                {
                    message = Common.ResourceManager.GetMessage( "EvidenceNameIsEmpty" );
                }
                else if ( name.Split( new char[] { '/', '?', '*' } ).Length > 1 )
                {
                    message = Common.ResourceManager.GetMessage( "EvidenceNameForbiddenSymbols" );
                }
                else if ( !activeCase.CaseNode.CheckUniqueMapName( name ) )
                {
                    message = Common.ResourceManager.GetMessage( "SuchEvidenceNameAlredyExists" );
                }

                if ( message != "" )
                {
                    MessageBox.Show( message, Common.ResourceManager.GetMessage( "Warning" ),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning );
                }
                else
                {
                    // The accepted name is handed back to the model through the shared ObjectRef.
                    outName.Value = form.EditText;
                    return;
                }
            };
            // A null value tells the model that the user cancelled.
            outName.Value = null;
        }

        void Model_ManyResultSearchReached( P2CModel.Tasks.ITask task )
        {
            if ( parentForm.InvokeRequired )
            {
                parentForm.Invoke( new ManyResultSearchReachedDelegate( Inv_Model_ManyResultSearchReached ), task );
                return;
            }
            Inv_Model_ManyResultSearchReached( task );
        }

        /// <summary>
        /// Asks whether to continue the search. Yes resumes the task and No stops it, and that call
        /// is made on a new thread so the UI thread does not wait on the task pool.
        /// </summary>
        void Inv_Model_ManyResultSearchReached( P2CModel.Tasks.ITask task )
        {
            try
            {
                DialogResult res = MessageBox.Show( Common.ResourceManager.GetMessage( "SearchTask.ManyResults" ),
                    Common.ResourceManager.GetMessage( "Info" ), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk );

                Thread thread = new Thread( StopTaskThread );
                // The task and the answer are packed into one object array because a parameterized
                // thread start receives a single object.
                thread.Start( new object[] { task, res == DialogResult.Yes } );
            }
            catch ( Exception ex )
            {
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        private void StopTaskThread( object obj )
        {
            try
            {
                // The element order must match the array built in
                // Inv_Model_ManyResultSearchReached: the task first, then the resume flag.
                object[] array = obj as object[];
                P2CModel.Tasks.ITask task = (P2CModel.Tasks.ITask)array[ 0 ];
                bool resume = (bool)array[ 1 ];
                if ( resume )
                {
                    P2CModel.Model.Model.MainModel.TaskPool.Resume( task );
                }
                else
                {
                    P2CModel.Model.Model.MainModel.TaskPool.Stop( task );
                }
            }
            catch ( ThreadAbortException )
            {
            }
            catch ( Exception ex )
            {
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        void Model_EvidenceDeleted( INode node )
        {
            if ( parentForm.InvokeRequired )
            {
                parentForm.Invoke( new INodeDelegate( Inv_Model_EvidenceDeleted ), node );
                return;
            }
            Inv_Model_EvidenceDeleted( node );
        }

        /// <summary>
        /// Closes every open document whose view is in the Evidence or FiltersGroup category,
        /// whichever node was deleted.
        /// </summary>
        void Inv_Model_EvidenceDeleted( INode node )
        {
            try
            {
                List<DevExpress.XtraBars.Docking2010.Views.BaseDocument> documents =
                    new List<DevExpress.XtraBars.Docking2010.Views.BaseDocument>();

                // Snapshots the documents first, so closing documents inside the loop cannot
                // change the sequence being enumerated.
                documents.AddRange( documentTabManager.Documents );
                foreach ( DevExpress.XtraBars.Docking2010.Views.BaseDocument document in documents )
                {
                    Views.DocumentContainer container = document.Control as Views.DocumentContainer;
                    if ( container != null && container.View != null )
                    {
                        if ( ( container.View.Category == NodeCategory.Evidence ) || container.View.Category == NodeCategory.FiltersGroup )
                        {
                            documentTabManager.CloseDocument( document );
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                ProcessException( ex );
            }
        }

        void Model_UpdateEvidenceSource( MountPointNode node )
        {
            if ( parentForm.InvokeRequired )
            {
                parentForm.Invoke( new UpdateEvidenceSourceDelegate( Inv_Model_UpdateEvidenceSource ), node );
                return;
            }
            Inv_Model_UpdateEvidenceSource( node );
        }

        void Inv_Model_UpdateEvidenceSource( MountPointNode node )
        {
            try
            {
                // Yes starts the change-source flow of the mount point's context menu, while No
                // leaves the node as it is.
                DialogResult result = MessageBox.Show( parentForm,
                    String.Format( Common.ResourceManager.GetMessage( "EvidenceSourceMovedMessage" ),
                        node.Name ),
                        Common.ResourceManager.GetHeader( "Warning" ),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning );

                if ( DialogResult.Yes == result )
                {
                    NodeControls.ContextMenus.MountPointContextMenu menu =
                        new NodeControls.ContextMenus.MountPointContextMenu( node );
                    menu.ChangeSource();
                }
            }
            catch ( Exception ex )
            {
                ProcessException( ex );
            }
        }

        void Model_GetBookmarkInformation( BookmarkInfo info, ObjectRef<bool> cont )
        {
            if ( parentForm.InvokeRequired )
            {
                parentForm.Invoke( new GetBookmarkInformationDelegate( Inv_Model_GetBookmarkInformation ), info, cont );
                return;
            }
            Inv_Model_GetBookmarkInformation( info, cont );
        }

        /// <summary>
        /// Without an active case nothing is shown and cont is left as the model set it. With a
        /// case, OK copies the form's values into info and sets cont to true, and Cancel sets cont
        /// to false.
        /// </summary>
        void Inv_Model_GetBookmarkInformation( BookmarkInfo info, ObjectRef<bool> cont )
        {
            try
            {
                Case activeCase;
                Common.Model.GetActiveCase( out activeCase );
                if ( activeCase != null )
                {
                    // The using block disposes the modal form after ShowDialog, which does not
                    // dispose it by itself.
                    using ( AddBookmarkForm form = new AddBookmarkForm() )
                    {
                        form.BookmarkName = info.Name;
                        form.Source = info.Source;
                        form.DataNode = info.Node;
                        form.URL = info.URL;
                        if ( form.ShowDialog( parentForm ) == DialogResult.OK )
                        {
                            // If the selected node is not a BookmarkFolderNode, the cast throws
                            // and the error is reported through ExplorerManager, leaving cont
                            // unchanged.
                            info.Parent = (BookmarkFolderNode)form.SelectedNode;
                            info.Name = form.BookmarkName;
                            info.Source = form.Source;
                            info.URL = form.URL;
                            info.Data = form.Data;
                            info.Description = form.Description;
                            info.Properties = form.GetPropList();
                            cont.Value = true;
                        }
                        else
                        {
                            cont.Value = false;
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                Common.ExplorerManager.OnProcessException( ex );
            }
        }

        #endregion //Model events

        #region Methods

        /// <summary>
        /// Forwards to the injected delegate and silently drops the exception when none was
        /// supplied.
        /// </summary>
        private void ProcessException( Exception ex )
        {
            if ( processException != null )
                processException( ex );
        }

        #endregion //Methods
    }
}
