/// <summary>
/// A command's checked state changed; the check buttons bound to it follow.
/// </summary>
public delegate void CheckStateChangedDelegate(bool isCheck);
