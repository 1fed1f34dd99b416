/*
 * Describes a mount point with its address, port, source, plugin and context parameters, and can
 * be filled from a reader row.
 */
using System;
using System.Data.Common;


namespace dorlafen.Interfaces.CaseDB
{
    public class MountPoint
    {
        public int Id;
        public string Address;
        public string Name;
        public string Source;
        public int SourceType;
        public string PluginId;
        public int Port;
        public string ContextParams;

        public MountPoint()
        {
        }

        public MountPoint(DbDataReader reader)
        {
            // These columns are cast directly, so a NULL in any of them throws
            // InvalidCastException.
            this.Id = (int)reader["Id"];
            this.Name = (string)reader["Name"];
            this.Source = (string)reader["Source"];
            this.SourceType = (int)reader["SourceType"];
            this.Address = (string)reader["Address"];
            this.Port = (int)reader["Port"];
            this.ContextParams = (string)reader["ContextParams"];
            // PluginId is optional. Readers that throw IndexOutOfRangeException for an unknown
            // column have it caught here, and a DBNull value is skipped by the string test, so in
            // both cases PluginId stays null.
            try {
                object t = reader["PluginId"];
                if (t is string)
                    this.PluginId = (string)t;
            } catch (IndexOutOfRangeException) {}
        }

        public override string ToString()
        {
            return string.Format("MountPoint Id={0} Name=\"{1}\" Source=\"{2}\" SourceType=\"{3}\" " +
                "PluginId=\"{4}\" Address=\"{5}\" Port=\"{6}\" ContextParams=\"{7}\"", Id, Name, Source, SourceType,
                PluginId, Address, Port, ContextParams);
        }
    }
}
