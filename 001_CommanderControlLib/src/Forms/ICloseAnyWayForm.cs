namespace CommanderControlLib.Forms
{
    /// <summary>
    /// Activity of closing form without asking user
    /// </summary>
    public interface ICloseAnyWayForm
    {
        /// <summary>
        /// Marks the form to be closed without asking user.
        /// </summary>
        void SetCloseAnyWayForm();
    }
}
