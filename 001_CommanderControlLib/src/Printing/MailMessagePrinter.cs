using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using Encoding = System.Text.Encoding;
using dorlafen.Interfaces.Email;
using P2CModel.NodesLogic;
using SessionsWrapper;

namespace CommanderControlLib.Printing
{
    /// <summary>
    /// Prints e-mail messages one after another, page by page: for each message its header
    /// (subject, sender, recipients) and then its body, the text body where there is one, else the
    /// RTF body, else the HTML body. Reset starts again from the first message.
    /// </summary>
    public class MailMessagePrinter : IDisposable
    {
        private readonly INodeCollection messages;
        private readonly Font headerFont = new Font("Arial", 10F, FontStyle.Bold);
        private readonly Font bodyFont = new Font("Arial", 10F);
        private int messageIndex;
        private int partIndex;
        private IPagePrintIterator current;

        public MailMessagePrinter(INodeCollection messages, PrintSettings settings)
        {
            // The user's printing settings hold no choices yet, so every message prints whole.
            this.messages = messages;
        }

        /// <summary>Prints the next page; true when the last message is done.</summary>
        public bool OnNextPage(PrintPageEventArgs e)
        {
            int offset = 0;
            while (messageIndex < messages.Count)
            {
                if (current == null)
                {
                    current = CreatePart(messages[messageIndex] as IEmailMessage, partIndex, e.MarginBounds);
                    if (current == null)
                    {
                        // The message has no more parts: the next message starts on a new page.
                        messageIndex++;
                        partIndex = 0;
                        if (messageIndex < messages.Count)
                            return false;
                        break;
                    }
                    current.Init(offset);
                }
                int newOffset;
                if (!current.PrintPage(e, out newOffset))
                    return false;
                current.Dispose();
                current = null;
                partIndex++;
                offset = newOffset;
            }
            return true;
        }

        public void Reset()
        {
            if (current != null)
                current.Dispose();
            current = null;
            messageIndex = 0;
            partIndex = 0;
        }

        public void Dispose()
        {
            Reset();
            headerFont.Dispose();
            bodyFont.Dispose();
        }

        /// <summary>Part 0 is the header, part 1 the body; null when the message has no such part.</summary>
        private IPagePrintIterator CreatePart(IEmailMessage message, int part, Rectangle printArea)
        {
            if (message == null || part > 1)
                return null;
            if (!message.IsReaded)
                ((INode)message).Read();
            if (part == 0)
                return new TextPagePrintIterator(Header(message), headerFont);
            IBodies bodies = message.Bodies;
            if (bodies == null)
                return null;
            if (bodies.Unicode != null)
                return new TextPagePrintIterator(Read(bodies.Unicode, Encoding.Unicode), bodyFont);
            if (bodies.Plain != null)
                return new TextPagePrintIterator(Read(bodies.Plain, Encoding.ASCII), bodyFont);
            if (bodies.Rtf != null)
                return new RtfPagePrintIterator(Read(bodies.Rtf, Encoding.ASCII));
            if (bodies.Html != null)
                return new HtmlPagePrintIterator(Read(bodies.Html, Encoding.Unicode), printArea);
            return null;
        }

        private static string Header(IEmailMessage message)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}: {1}\r\n", PrintHeaders.strSubject, message.Subject);
            sb.AppendFormat("{0}: {1} <{2}>\r\n", PrintHeaders.strFrom, message.SenderName, message.SenderEmail);
            if (message.Recipients != null)
            {
                AppendRecipients(sb, PrintHeaders.strTo, message.Recipients.To);
                AppendRecipients(sb, PrintHeaders.strCc, message.Recipients.Cc);
                AppendRecipients(sb, PrintHeaders.strBcc, message.Recipients.Bcc);
            }
            sb.Append("\r\n");
            return sb.ToString();
        }

        private static void AppendRecipients(StringBuilder sb, string title, ICollection recipients)
        {
            if (recipients == null || recipients.Count == 0)
                return;
            List<string> names = new List<string>();
            foreach (IRecipient recipient in recipients)
                names.Add(string.Format("{0} <{1}>", recipient.EmailName, recipient.EmailAddress));
            sb.AppendFormat("{0}: {1}\r\n", title, string.Join("; ", names.ToArray()));
        }

        private static string Read(IBody body, Encoding encoding)
        {
            using (IStream stream = body.GetFileStream())
            using (StreamReader reader = new StreamReader(stream.CsStream, encoding))
                return reader.ReadToEnd();
        }
    }
}
