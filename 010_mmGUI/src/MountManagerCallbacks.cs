/*
 * Declares two callback delegate types, one global and one inside mm.GUI.
 */
using System.Xml.Serialization;

using dorlafen.Controls.Controls;

public delegate void    ForensicStorageCreateDelegate( string mountPoint );

namespace mm.GUI
{
    public delegate bool    CanUseWritableModeDelegate( bool isWriteAccess );
}
