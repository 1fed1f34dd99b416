namespace ViewersLib.Controls.ImageCtl
{
    /// <summary>
    /// Real shows at actual size; the rest fit the image to width, height or both.
    /// </summary>
    public enum FitType
    {
        Real,
        Width,
        Height,
        All
    }
}
