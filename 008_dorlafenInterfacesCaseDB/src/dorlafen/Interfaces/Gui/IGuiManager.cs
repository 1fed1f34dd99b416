using System;

namespace dorlafen.Interfaces.Gui
{
    /// <summary>
    /// What the views get from the program: its images and icons, its texts, and where to report
    /// the exceptions they catch.
    /// </summary>
    public interface IGuiManager
    {
        IImageKeeper ImageKeeper { get; }
        IResourceManager ResourceManager { get; }
        void ProcessException(Exception ex);
    }
}
