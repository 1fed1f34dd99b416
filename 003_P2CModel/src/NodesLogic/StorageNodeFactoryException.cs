/*
 * An exception type with an empty constructor and one that takes a message, and no other data.
 */
using System;

namespace P2CModel.NodesLogic
{
    public class StorageNodeFactoryException : Exception
    {
        public StorageNodeFactoryException()
        {
        }

        public StorageNodeFactoryException(string message)
            : base(message)
        {
        }
    }
}
