/*
 * Declares logging switches, two settable and two read-only, plus serialization and a change
 * event.
 */
namespace P2CModel.Model
{
    public interface ILogOptions
    {
        bool EnableFullLogging { get; set; }
        bool EnableExtendedLogging { get; set; }
        bool EnableCustomerExtendedLogging { get; }
        bool EnableCustomerExportLogging { get; }
        string Serialize();
        event LogOptionsChangedDelegate LogOptionsChanged;
        void OnLogOptionsChanged();
    }

    /// <summary>
    /// Members are distinct powers of two (1, 2, 4, 8), so they can be OR-combined without overlap.
    /// </summary>
    public enum LoggOptionBits
    {
        UseFullLogs = 1,
        UseExtendedLogs = 2,
        UseCustomerExtendedLogs = 4,
        UseCustomerExportLogs = 8
    }
}
