/*
 * Callback type that receives an Exception to report.
 */
using System;

namespace P2CModel.Tasks.Helpers
{
    public delegate void ErrorDelegate(Exception ex);
}
