namespace dorlafen.Controls.Utils
{
    /// <summary>
    /// Work run by WaitFormHelper.Wait on a worker thread while the wait form is shown.
    /// </summary>
    public delegate void ThreadFuncDelegate();
}
