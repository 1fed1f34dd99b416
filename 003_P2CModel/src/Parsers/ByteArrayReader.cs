/*
 * Serves a fixed byte array through IBufferReader: ReadBuffer returns up to
 * portionSize*portionCount bytes from the start, and ReadToEnd decodes the whole array as
 * UTF-16LE.
 */
using System;
using System.Text;

namespace P2CModel.Parsers
{
    public class ByteArrayReader:IBufferReader
    {
        byte[] buffer;
        public ByteArrayReader(byte[] buffer)
        {
            this.buffer = buffer;
        }

        public byte[] ReadBuffer(int portionSize,int portionCount)
        {
            int lenToRead = Math.Min(portionSize*portionCount,buffer.Length);
            // When the cap covers the whole array, the same array instance is returned, not a
            // copy.
            if(lenToRead==buffer.Length)
            {
                return buffer;
            }
            byte[] res = new byte[lenToRead];
            Array.Copy(buffer,res,lenToRead);
            return res;
        }
        
        // reads trailing 0-terminating symbol too
        public string ReadToEnd()
        {
            string res = Encoding.Unicode.GetString(buffer);
            if(res.EndsWith("\0"))
                return res.Substring(0,res.Length-1);
            return res;
        }
    }
}
