/*
 * An exception type that carries no message or data of its own, only its type.
 */
using System;

namespace P2CModel.NodesLogic
{
    public class AbortReadingException : Exception
    {
        public AbortReadingException()
        {
        }
    }
}
