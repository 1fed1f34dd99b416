namespace dorlafen.Controls.Utils
{
    public delegate void ThreadFuncDelegate2<T1, T2>(T1 p1, T2 p2);
}
