namespace dorlafen.Controls.Utils
{
    public delegate void BoolHandler(bool fValue);
}
