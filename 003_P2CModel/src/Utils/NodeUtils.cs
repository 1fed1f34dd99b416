/*
 * Resolves URLs that start with the project prefix into nodes. Short URLs name the active case
 * node or one of its direct children, and longer ones open a storage through URLNavigator and wrap
 * it in a new StorageNode. Text after the last '?' is ignored when counting path segments. Storage
 * nodes created here are appended to the caller's disposal list, which makes the caller
 * responsible for disposing them. Failures are reported to the main model and turned into a null
 * result.
 */
using System;
using System.Collections.Generic;
using P2CModel.NativeWrappers;
using P2CModel.Nodes;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;
using SessionsWrapper;
using UtilsLib.Generic;
using UtilsLib.Native;
using P2CModel.Model;
using P2CTypes;

namespace P2CModel.Utils
{
    public static class NodeUtils
    {
        public static Connection GetConnectionByURL(string url)
        {
            Connection connection = Model.Model.MainModel.ConnectionManager.LocalConnection;

            return connection;
        }

        #region [ OpenNodeByURL ]

        public static NodesLogic.INode OpenNodeByURL(string url, List<IDisposable> objectsToDispose)
        {
            return OpenNodeByURL(url, objectsToDispose, false);
        }

        public static NodesLogic.INode OpenNodeByURL(string url, List<IDisposable> objectsToDispose, bool withMountPointNode)
        {
            NodesLogic.INode resultNode = null;
            bool isGuiNode = false;
            if (!url.StartsWith(ProjectsDefinition.p2c_prefics))
                throw new Exception("URL not valid.");

            // delete '?'
            int index = url.LastIndexOf('?');
            string temp = url;
            if (index != -1) temp = url.Substring(0, index);

            string temp1 = temp.Substring(ProjectsDefinition.p2c_prefics.Length);
            // After the prefix, "caseA" or "caseA/ev1" (one or two segments) resolve among GUI
            // nodes. "caseA/ev1/x" or anything deeper goes to the storage overload, which still
            // receives the full URL including its query.
            string[] tokens = temp1.Split(new char[] { '/' });
            if (tokens.Length < 3)
                isGuiNode = true;

            if (isGuiNode)
                resultNode = OpenGUINodeByURL(tokens);
            else
                resultNode = OpenNodeByURL(url, null, objectsToDispose, withMountPointNode);
            return resultNode;
        }

        public static StorageNode OpenNodeByURL(string url, string namePath, List<IDisposable> objectsToDispose)
        {
            return OpenNodeByURL(url, namePath, objectsToDispose, false);
        }

        public static StorageNode OpenNodeByURL(string url, string namePath, List<IDisposable> objectsToDispose, bool withMountPointNode)
        {
            List<IDisposable> storageDispose = null;
            StorageWrapper storageInfo = null;
            StorageNode storageNode = null;
            try
            {

                ObjectRef<URLNavigator.OpenByURLParam> ref1 = new ObjectRef<URLNavigator.OpenByURLParam>(null);

                storageInfo = URLNavigator.OpenStorageByURL(url, out storageDispose, ref1);


                // The factory picks the node class from StorageType, and the node is initialized
                // below with the connection, URL and name path.
                storageNode = Model.Model.MainModel.StorageNodeFactory.CreateNode(storageInfo.StorageType, null, storageInfo);

                Connection connection = null;
                
                connection = Model.Model.MainModel.ConnectionManager.LocalConnection;


                // The name path must be restored here, before the finally block disposes
                // storageDispose, because the restore is given that list.
                if (null == namePath)
                    namePath = Model.Model.MainModel.StorageNodeFactory.RestoreNamePath(storageDispose, ref1.Value.UrlBegin);

                if (withMountPointNode)
                {
                    // The mount point is the second-level GUI node of the same URL. The "as" cast
                    // gives null when that node is missing or is not a MountPointNode.
                    MountPointNode mountPointNode = GetMountPointNodeByUrl(url) as MountPointNode;
                    storageNode.InjectionInit(connection, url, namePath, mountPointNode);
                }
                else
                {
                    storageNode.InjectionInit(connection, url, namePath);
                }

                // On success the caller's list owns the node, and storageInfo stays with the node
                // it was handed to.
                objectsToDispose.Add(storageNode);
            }
            catch (Exception ex)
            {
                // On any failure the exception goes to the model's handler, storageInfo is
                // disposed, and null is returned instead of throwing.
                Model.Model.MainModel.OnProcessException(ex);
                if (null != storageInfo)
                    storageInfo.Dispose();
                storageNode = null;
            }
            finally
            {
                // The temporary disposables from OpenStorageByURL are released on both success and
                // failure.
                if(null != storageDispose)
                {
                    foreach (var dispose in storageDispose)
                        dispose.Dispose();

                    storageDispose = null;
                }
            }

            return storageNode;
        }

        #region [ GetMountPointNodeByUrl ]

        public static NodesLogic.INode GetMountPointNodeByUrl(string url)
        {
            if (!url.StartsWith(ProjectsDefinition.p2c_prefics))
                throw new Exception("URL not valid.");

            // delete '?'
            int index = url.LastIndexOf('?');
            string temp = url;
            if (index != -1) temp = url.Substring(0, index);

            string temp1 = temp.Substring(ProjectsDefinition.p2c_prefics.Length);
            List<string> tokens = new List<string>(temp1.Split(new char[] { '/' }));
            // Keeps at most the first two segments: "caseA/mnt/dir/f" becomes ["caseA", "mnt"],
            // which then resolves to the case child named "mnt".
            while (tokens.Count >= 3)
            {
                tokens.RemoveAt(tokens.Count - 1);
            }
            return OpenGUINodeByURL(tokens.ToArray());
        }

        #endregion [ GetMountPointNodeByUrl ]

        #region [ OpenGUINodeByURL ]

        /// <summary>
        /// function that will return the node interface with the URL representation path.
        /// </summary>
        /// <param name="path">URL in string[] format e.g: new string[] { "aaa" }</param>
        public static NodesLogic.INode OpenGUINodeByURL(string[] path)
        {
            
            
            Case case1;
            // Without an active case, or with a null path, the result is null.
            Model.Model.MainModel.GetActiveCase(out case1);

            if (null != case1)
            {
                if (null != path)
                {
                    // One segment must match the case node's URLName. Two segments must match the
                    // case and then the first child with that URLName. Any other count throws
                    // "Wrong path.".
                    if (path.Length == 1)
                    {
                        if (case1.CaseNode.URLName == path[0])
                        {

                            return case1.CaseNode;

                        }
                    }
                    else if (path.Length == 2)
                    {
                        if (case1.CaseNode.URLName == path[0])
                        {
                            // Children are enumerated under a lock on the Nodes collection, so
                            // concurrent changes that take the same lock wait until the search
                            // ends.
                            lock (case1.CaseNode.Nodes)
                            {
                                foreach (NodesLogic.INode node in case1.CaseNode.Nodes)
                                {
                                    if (node.URLName == path[1])
                                    {

                                        return node;

                                    }
                                }
                            }
                        }
                    }
                    else
                        throw new Exception("Wrong path.");
                }
            }

            return null;
        }

        #endregion [ OpenGUINodeByURL ]

        #endregion [ OpenNodeByURL ]

        #region [ GetStorageChild ]

        public static StorageNode GetStorageChild(MountPointNode mountPoint)
        {
            if (null == mountPoint)
                return null;
            StorageNode result = null;
            // Returns the first child that is a StorageNode, or null when there is none or
            // mountPoint is null.
            foreach (NodesLogic.INode node in mountPoint.Nodes)
            {
                result = node as StorageNode;
                if (null != result)
                    return result;
            }
            return null;
        }

        #endregion [ GetStorageChild ]
    }
}
