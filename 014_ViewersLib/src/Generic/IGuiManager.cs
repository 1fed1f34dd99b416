using System;
using System.Drawing;

namespace ViewersLib.Generic
{
    /// <summary>
    /// Supplies the viewers' texts and images and takes the exceptions they cannot report
    /// otherwise.
    /// </summary>
    public interface IGuiManager
    {
        Image GetImage(string name);
        string GetString(string name);
        string GetHeader(string name);
        void ProcessException(Exception ex);
    }
}
