/*
 * Exposes a single member, the IntPtr Self.
 */
using System;

namespace P2CModel.NativeWrappers
{
    public interface IPathFilter
    {
        IntPtr Self { get; }
    }
}
