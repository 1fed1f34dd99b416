/*
 * Compiles an XSLT stylesheet from a stream once, with two fixed colour parameters, and then
 * applies it to XML input streams, writing the result to output streams. Static helpers copy a
 * stream to a file, rewinding it before and after, and compute MD5 digests of streams or files as
 * uppercase hex.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Security.Cryptography;

namespace P2CModel.Reports
{
  public class XSLTProcessor
  {
    string headerBgColor;
    string bookmarkBgColor;
    XslCompiledTransform trans = new XslCompiledTransform();
    XsltArgumentList argsList = new XsltArgumentList();

    public XSLTProcessor(Stream xsltstream)
    {
      using (XmlTextReader xslReader = new XmlTextReader(xsltstream))
      {
        // A null resolver keeps the stylesheet from loading external resources while it is
        // compiled.
        xslReader.XmlResolver = null;
        trans.Load(xslReader);
      }

      // parameters for the stylesheet
      headerBgColor = "#308398";
      bookmarkBgColor = "#4eaec7";
      argsList.AddParam("headerBgColor", string.Empty, headerBgColor);
      argsList.AddParam("bookmarkBgColor", string.Empty, bookmarkBgColor);
    }

    public void GenReport(Stream instream, Stream outstream)
    {
      GenReport(instream, outstream, Encoding.Unicode);
    }

    public void GenReport(Stream instream, Stream outstream, Encoding encoding)
    {
      XmlReaderSettings xrs = new XmlReaderSettings();
      // Invalid XML characters in the input are passed through rather than making the read fail.
      xrs.CheckCharacters = false;

      using (XmlReader reader = XmlReader.Create(instream, xrs))
      {
        using (XmlTextWriter writer = new XmlTextWriter(outstream, encoding))
        {
          trans.Transform(reader, argsList, writer);
        }
      }
    }


    static public void DumnStream(Stream stream, string filename)
    {
      stream.Seek(0, SeekOrigin.Begin);
      using (Stream aFile = File.Create(filename))
      {
        byte[] buffer = new byte[1024];
        int num;
        // The last read returns 0 and writes nothing, which ends the loop.
        do
        {
          num = stream.Read(buffer, 0, buffer.Length);
          aFile.Write(buffer, 0, num);
        } while (num > 0);
      }
      // Rewinds the stream again so the caller can reuse it after the dump.
      stream.Seek(0, SeekOrigin.Begin);
    }

    static public string CalcFileMD5(string filepath)
    {
      using (var stream = File.OpenRead(filepath))
      {
        return CalcMD5(stream);
      }
    }

    static public string CalcMD5(Stream stream)
    {
      MD5 md5 = new MD5CryptoServiceProvider();
      byte[] result = md5.ComputeHash(stream);
      StringBuilder sb = new StringBuilder();

      // Each byte becomes two uppercase hex digits, so the 16-byte digest gives a 32-character
      // string.
      foreach (var x in result)
        sb.Append(x.ToString("X2"));

      return sb.ToString();
    }
  }
}
