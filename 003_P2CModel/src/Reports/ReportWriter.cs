/*
 * Report writer contract with element-style calls, raw character writes, and a remembered position
 * that later text is written at. Also declares a string progress callback.
 */
using System;

namespace P2CModel.Reports
{
    public interface ReportWriter : IDisposable
    {
        void WriteStartElement(string name);
        void WriteEndElement();
        void WriteElementString(string name, string val);
        void SerializeObject(object obj);

		void WriteRaw( char[] buff, int start, int count );

        void RememberPosition();
        void WriteAtLastPosition(string data);
    }
    
	public delegate void UpdateProgressDelegate( string progress );
}
