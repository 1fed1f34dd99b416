/*
 * Picks a parser for a raw log message. Parsers are registered once in the static constructor, and
 * ParseNode asks them which one recognises the message.
 */
using System;
using System.Collections.Generic;

namespace mm.GUI
{
    public class LogNodeParserManager
    {
        static List<ILogParser> list;

        static LogNodeParserManager()
        {
            list = new List<ILogParser>();
            list.Add(new LogParserV_0_0());
            list.Add(new LogParserV_0_1());
        }

        public static LogNode ParseNode(string mess)
        {
            // Walking from the end tries the last-registered parser first. A message that no
            // parser accepts throws.
            for(int i = list.Count-1; i!=-1; i--)
            {
                if (list[i].IsCurrentVersion(mess))
                    return list[i].ParseNode(mess);
            }
            throw new Exception("invalid format");
        }
    }
}
