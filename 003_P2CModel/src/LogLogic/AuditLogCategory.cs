/*
 * Audit log category made of a numeric id and a name; ToString returns the name.
 */
using System;

namespace P2CModel.LogLogic
{
    public class AuditLogCategory 
    {
        public int Id;
        public String Category;

        public override string ToString()
        {
            return this.Category;
        }
    }
}
