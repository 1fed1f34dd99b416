/*
 * Holds a path and a Guid string as public fields; the parameterless constructor leaves both null.
 */
using System;

namespace P2CModel.Model
{
    public class HashDatabaseInfo
    {
        public string Path;
        public string Guid;

        public HashDatabaseInfo()
        { }

        public HashDatabaseInfo(string Path, string Guid)
        {
            this.Path = Path;
            this.Guid = Guid;
        }

    }
}
