/*
 * Tags an exception, or its direct inner exception, that implements IMountPointExceptionSource
 * with the mount point of a StorageNode.
 */
using System;
using P2CModel.NodesLogic;

namespace UtilsLib.Mount
{
    public class MountPointExceptionHelper
    {
        public static void PrepareMountPointException(Exception ex, INode node)
        {
            IMountPointExceptionSource src = ex as IMountPointExceptionSource;
            if (src == null)
            {
                src = ex.InnerException as IMountPointExceptionSource;
            }
            StorageNode stNode = node as StorageNode;
            // Nothing changes unless both an exception source and a StorageNode are found.
            if (src != null && stNode != null)
            {
                src.Source = stNode.MountPointNode;
            }
        }
    }
}
