using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace UtilsLib.Utills
{
    /// <summary>
    /// Copies a serializable object graph by writing it out and reading it back.
    /// </summary>
    public static class DeepCopyUtil<T>
    {
        public static T DeepCopy(T source)
        {
            if (source == null)
                return source;
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
