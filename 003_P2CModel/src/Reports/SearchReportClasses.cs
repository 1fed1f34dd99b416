/*
 * Serializable data classes that hold a search report. ReportKeeper stores the searched text, the
 * search settings, the sources searched and the results. Results nest three deep: each Result
 * holds Hits, and each Hit holds SingleHits. Every list field starts empty rather than null, so
 * callers can Add without a null check.
 */
using System.Collections.Generic;
using P2CModel.Tasks.Helpers;

namespace P2CModel.Reports
{
    public class SearchReportClasses
    {
        [System.Serializable]
        public class SingleHit
        {
            /// <summary>
            /// One match is split into three strings: the text before it, the matched text and the
            /// text after it.
            /// </summary>
            public string TextBefore;
            public string TextAfter;
            public string FoundText;
        }
        [System.Serializable]
        public class Hit
        {
            public string MainString;
            public List<SingleHit> SingleHits = new List<SingleHit>();

            public Hit()
            {
            }

            public Hit(string mainStr)
            {
                MainString = mainStr;
            }
        }

        [System.Serializable]
        public class Result
        {
            public string Text;
            public string Link;
            public string LinkText;
            public List<Hit> Hits = new List<Hit>();

            public Result()
            {
            }

            public Result(string text)
            {
                Text = text;
            }
        }

        /// <summary>
        /// Source keeps the members it inherits from Table and adds the paths it covers.
        /// </summary>
        [System.Serializable]
        public class Source:Table
        {
            public List<string> Paths = new List<string>();
        }

        [System.Serializable]
        public class ReportKeeper : IReportKeeper
        {
            public string DataToSearch;
            public SearchInfo SearchInfo;
            public List<Source> Sources = new List<Source>();
            public List<Result> Results = new List<Result>();
        }
    }
}
