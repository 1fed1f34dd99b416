/*
 * Declares a disposable named value with a format code, a property flag and string attributes
 * looked up by name.
 */
using System;

namespace P2CModel.NativeWrappers
{
    public interface IStreamValue : IDisposable
    {
        string Name { get; }
        object Value { get; }
        StreamFormatType FormatId { get; }
        bool IsProperty { get; }
        bool HasAttribute(string name);
        string GetAttribute(string name);
    }
}
