using System;

namespace CommanderControlLib.Printing
{
    /// <summary>
    /// The user's printing settings, kept in the configuration (IConfig.PrintingSettings) and
    /// handed to the print preview and the mail printer.
    /// </summary>
    [Serializable]
    public class PrintSettings
    {
    }
}
