/*
 * Decodes a binary buffer of typed values into a list of FakeStream objects. Each record is an
 * Int32 format id, an Int32 byte length and that many value bytes, followed by name/value pairs of
 * length-prefixed UTF-16 strings that end at an empty name. BuildValue turns the value bytes into
 * a .NET object through a ByteArrayReader. The attributes go to AddAttribute, where two reserved
 * names set the stream's name and its property flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UtilsLib.Generic;
using P2CModel.NativeWrappers;

namespace P2CModel.Parsers
{
    /// <summary>
    /// Holds one decoded record; ParseStreamBuffer writes the public value and formatId fields
    /// directly and adds the attributes one at a time.
    /// </summary>
    public class FakeStream : IStreamValue, IDisposable
    {
        string name = "unknown";
        Dictionary<string, string> attributes = new Dictionary<string, string>();
        public object value;
        public StreamFormatType formatId;

        public string Name
        {
            get { return name; }
        }

        public object Value
        {
            get { return value; }
        }

        public StreamFormatType FormatId
        {
            get { return formatId; }
        }

        bool isProperty = false;
        public bool IsProperty
        {
            get { return isProperty; }
        }
        
        public bool HasAttribute(string name)
        {
            return attributes.ContainsKey(name);
        }

        public string GetAttribute(string name)
        {
            // Throws KeyNotFoundException for an absent name, so check HasAttribute first.
            return attributes[name];
        }

        public void AddAttribute(string name, string val)
        {
            // Dictionary.Add throws ArgumentException on a repeated attribute name, and the
            // exception propagates out of ParseStreamBuffer.
            attributes.Add(name, val);
            if (name == CommonAttributes.anStreamName)
                this.name = val;
            else if (name == CommonAttributes.anProperty)
                isProperty = true;
        }

        
        /// <summary>
        /// Clears and drops all state; the other members must not be used afterwards, since
        /// attributes is then null.
        /// </summary>
        public void Dispose()
        {
            value = null;
            attributes.Clear();
            name = null;
            attributes = null;
        }
    }


    public class StreamParser
    {
        public static DisposableList<IStreamValue> ParseStreamBuffer(Byte[] buffer)
        {
            DisposableList<IStreamValue> res = new DisposableList<IStreamValue>();
            using(MemoryStream memStream = new MemoryStream(buffer))
            {
                using(BinaryReader reader = new BinaryReader(memStream))
                {
                    // PeekChar returns -1 at the end of the stream, so records are read until the
                    // buffer is used up.
                    while( reader.PeekChar() != -1)
                    {
                        FakeStream fake = new FakeStream();
                        fake.formatId = (StreamFormatType)reader.ReadInt32();

                        //Read length of  buffer
                        int length = reader.ReadInt32();

                        // Read value buffer
                        byte[] valueBuffer = reader.ReadBytes(length);

                        // Create value
                        if(!BuildValue(new ByteArrayReader(valueBuffer), fake.formatId, out fake.value))
                            System.Diagnostics.Trace.WriteLine(string.Format("Failed to read FakeStream value formatId = \"{0}\"", fake.formatId), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Warning"));

                        // Attributes are read in pairs until ReadWString yields an empty name; a
                        // value is read only after a non-empty name.
                        while(true)
                        {
                            const string emptyAttr = "";
                            string attrName = ReadWString(reader);
                            if(attrName == emptyAttr)
                                break;
                            string attrValue = ReadWString(reader);
                            fake.AddAttribute(attrName, attrValue);
                        }
                        // The record is kept even when BuildValue failed, in which case its value
                        // is null.
                        res.Add(fake);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Reads an Int32 byte count and that many bytes, then decodes all but the last two bytes,
        /// which hold the UTF-16 terminator. Example: a count of 6 decodes 4 bytes, giving two
        /// characters. A count of 1 or 2 consumes its bytes and returns an empty string, and zero
        /// or a negative count reads nothing more.
        /// </summary>
        public static  string ReadWString(BinaryReader reader)
        {
            int property_Length_Unicode=  reader.ReadInt32();
            if (property_Length_Unicode > 0)
            {
                byte[] buffer = reader.ReadBytes(property_Length_Unicode);
                if (property_Length_Unicode > 2)
                {
                    // Do not read trailing 0-symbol
                    return Encoding.Unicode.GetString(buffer, 0, property_Length_Unicode - 2);
                }
            }
            return "";        
        }

        /// <summary>
        /// Returns false with a null value only for an unknown format id. The fixed-size formats
        /// throw P2CNativeException when the value length differs from the type's size.
        /// </summary>
        public static bool BuildValue(IBufferReader reader, StreamFormatType formatId, out object value)
        {
            switch (formatId)
            {
                case StreamFormatType.enNativeBool:
                    // ReadBuffer(stopBits, 1) caps each read at 128 bytes. The const declared here
                    // is in scope for the later cases because all sections of a switch share one
                    // declaration space.
                    const int stopBits = 0x80;

                    byte[] bufferBool = reader.ReadBuffer(stopBits, 1);

                    // Boolean buffer must has length = 1
                    if (bufferBool.Length != 1)
                        throw new P2CNativeException(string.Format("Stream has wrong length"));

                    // Convert to value 
                    value = ConvertToData(bufferBool, 1) > 0;
                    break;

                case StreamFormatType.enNativeInt8:
                    byte[] bufferInt8 = reader.ReadBuffer(stopBits, 1);

                    // Int8 buffer must has length = 1
                    if (bufferInt8.Length != 1)
                        throw new P2CNativeException(string.Format("Stream has wrong length"));

                    // Convert to value 
                    value = (sbyte)ConvertToData(bufferInt8, 1);
                    break;

                case StreamFormatType.enNativeInt16:
                    byte[] bufferInt16 = reader.ReadBuffer(stopBits, 1);

                    // Int16 buffer must has length = 2
                    if (bufferInt16.Length != 2)
                        throw new P2CNativeException(string.Format("Stream has wrong length"));

                    // Convert to value 
                    value = (short)ConvertToData(bufferInt16, 2);
                    break;

                case StreamFormatType.enNativeInt32:
                    byte[] bufferInt32 = reader.ReadBuffer(stopBits, 1);

                    // Int32 buffer must has length = 4
                    if (bufferInt32.Length != 4)
                        throw new P2CNativeException(string.Format("Stream has wrong length"));

                    // Convert to value 
                    value = (int)ConvertToData(bufferInt32, 4);
                    // ConvertToData assembles the bytes little-endian into a long, and the cast
                    // keeps the low 32 bits. Example: bytes FF FF FF FF give 4294967295, which
                    // becomes -1 as an int.
                    break;

                case StreamFormatType.enNativeInt64:
                    byte[] bufferInt64 = reader.ReadBuffer(stopBits, 1);

                    // Int64 buffer must has length = 8
                    if (bufferInt64.Length != 8)
                        throw new P2CNativeException(string.Format("Stream has wrong length"));

                    // Convert to value 
                    value = ConvertToData(bufferInt64, 8);
                    break;

                case StreamFormatType.enNativeUInt8:
                    byte[] bufferUInt8 = reader.ReadBuffer(stopBits, 1);

                    // UInt8 buffer must has length = 1
                    if (bufferUInt8.Length != 1)
                        throw new P2CNativeException(string.Format("Stream has wrong length"));

                    // Convert to value 
                    value = (byte)ConvertToData(bufferUInt8, 1);
                    break;

                case StreamFormatType.enNativeUInt16:
                    byte[] bufferUInt16 = reader.ReadBuffer(stopBits, 1);

                    // UInt16 buffer must has length = 2
                    if (bufferUInt16.Length != 2)
                        throw new P2CNativeException(string.Format("Stream has wrong length"));

                    // Convert to value 
                    value = (ushort)ConvertToData(bufferUInt16, 2);
                    break;

                case StreamFormatType.enNativeUInt32:
                    byte[] bufferUInt32 = reader.ReadBuffer(stopBits, 1);

                    // UInt32 buffer must has length = 4
                    if (bufferUInt32.Length != 4)
                        throw new P2CNativeException(string.Format("Stream has wrong length"));

                    // Convert to value 
                    value = (uint)ConvertToData(bufferUInt32, 4);
                    break;

                case StreamFormatType.enNativeUInt64:
                    byte[] bufferUInt64 = reader.ReadBuffer(stopBits, 1);

                    // UInt64 buffer must has length = 8
                    if (bufferUInt64.Length != 8)
                        throw new P2CNativeException(string.Format("Stream has wrong length"));

                    // Convert to value 
                    value = (ulong)ConvertToData(bufferUInt64, 8);
                    // The long from ConvertToData already holds all 64 bits, and the cast
                    // reinterprets a negative long as the matching large ulong.
                    break;

                case StreamFormatType.enNativeUTF16:
                // Both string formats decode as UTF-16LE through ReadToEnd, which drops one
                // trailing null character.
                case StreamFormatType.enNativeIcuString:

                    // Стрим заканчивается 0-нулевым символом.
                    value = reader.ReadToEnd();
                    break;

                case StreamFormatType.enNativeDate:
                    byte[] bufferDateTime = reader.ReadBuffer(stopBits, 1);

                    // Date buffer must has length = 8
                    if (bufferDateTime.Length != 8)
                        throw new P2CNativeException(string.Format("Stream has wrong length"));

                    // The eight bytes form a Windows file time, counted in 100-nanosecond ticks
                    // since 1601 UTC.
                    long uintDate = ConvertToData(bufferDateTime, 8);

                    try
                    {
                        // FromFileTimeUtc throws ArgumentOutOfRangeException for negative or
                        // too-large values; the catch then stores a MinValue caster and logs a
                        // warning rather than failing the whole buffer.
                        DateTime dateTimeUtc = DateTime.FromFileTimeUtc(uintDate);
                        value = new DateTimeCaster(dateTimeUtc);
                    }
                    catch(Exception ex)
                    {
                        value = new DateTimeCaster(DateTime.MinValue, DateTime.MinValue);
                        System.Diagnostics.Trace.WriteLine(new Exception(string.Format("Date value not valid {0}", uintDate), ex), Model.Model.MainModel.ResourceManager.GetHeader("CommonLog.Category.Warning"));
                    }
                    break;

                case StreamFormatType.enNativeDouble:
                    // BitConverter reads the eight bytes in the machine's byte order.
                    byte[] bufferDouble = reader.ReadBuffer(stopBits, 1);

                    // Double buffer must has length = 8
                    if (bufferDouble.Length != 8)
                        throw new P2CNativeException(string.Format("Stream has wrong length"));

                    // Get value
                    value = BitConverter.ToDouble(bufferDouble, 0);
                    break;

                case StreamFormatType.enNativeBinary:
                    // Binary values keep at most the first 1024 bytes.
                    value = new MemoryStream(reader.ReadBuffer(1024, 1));
                    break;

                case StreamFormatType.enNativePNG:
                    // int.MaxValue times 1 does not overflow and is never less than the buffer
                    // length, so ReadBuffer hands back the whole value array itself, which is then
                    // wrapped in the stream.
                    value = new MemoryStream(reader.ReadBuffer(int.MaxValue, 1));
                    break;

                default:
                    value = null;
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Assembles the first count bytes little-endian: byte i is shifted left by 8*i and OR-ed
        /// in. Example: bytes 0x34 0x12 give 0x1234 (4660). With 8 bytes the top byte lands in the
        /// sign bit, so values above long.MaxValue come back negative.
        /// </summary>
        private static long ConvertToData(byte[] buffer, int count)
        {
            long value = 0;
            int shiftCount = 0;
            for (int i = 0; i < count; i++)
            {
                long cur = 0;
                long cByte = buffer[i];
                if (shiftCount > 0)
                {
                    cur = cByte << shiftCount;
                }
                else
                {
                    cur = cByte;
                }
                value |= cur;
                shiftCount += 8;
            }
            return value;
        }

    }
}
