/*
 * An exception type with only a parameterless constructor and no members beyond Exception.
 */
using System;

namespace P2CModel
{
  public class NodeIsDisposedException : Exception
  {
    public NodeIsDisposedException() : base()
    {
    }
  }
}
