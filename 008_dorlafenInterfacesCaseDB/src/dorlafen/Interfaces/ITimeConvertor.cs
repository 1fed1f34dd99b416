using System;

namespace dorlafen.Interfaces
{
    /// <summary>
    /// Converts the times that the case database stores into the times shown to the user.
    /// </summary>
    public interface ITimeConvertor
    {
        DateTime Convert(DateTime time);
    }
}
