/*
 * Static string helpers for item URLs: parsing the query after '?', expanding item and attachment
 * parameters into full paths, trimming to a number of path levels, and stripping query parts.
 * GetURLNames builds on GetFullURLs, which builds on GetParameters; GetUrlsFromBookmarkUrl uses
 * GetParametersID and then the active case's provider.
 */
using System;
using System.Collections.Generic;
using P2CModel.Model;
using P2CModel.Nodes.Storage;
using P2CModel.NodesLogic;

namespace P2CModel.Utils
{
    public class URLHelper
    {
        /// <summary>
        /// Returns the folder part of the first expanded URL and puts each expanded URL's last
        /// segment into names. Example: "c/m?item1=a&amp;item2=b" expands to "c/m/a" and "c/m/b",
        /// so the result is "c/m" and names is ["a", "b"].
        /// </summary>
        public static string GetURLNames(string URL, out List<string> names)
        {
            List<string> x = URLHelper.GetFullURLs(URL);
            string cname;
            // For "&page=attach" links, the first expanded link is cut at its "/Attachments/"
            // segment; an embedded attachment has no such segment and is cut at the last slash.
            if (URL.Contains("&page=attach"))
            {
                int attIndex = x[0].LastIndexOf("/Attachments/");
                cname = x[0].Substring(0, attIndex != -1 ? attIndex : x[0].LastIndexOf('/'));
            }
            else
            {
                cname = x[0].Substring(0, x[0].LastIndexOf('/'));
            }
            // Keeps only the text after the last '/'; with no slash, k is -1 and the whole string
            // is kept.
            for (int i = 0; i < x.Count; ++i)
            {
                int k = x[i].LastIndexOf('/');
                x[i] = x[i].Substring(k + 1, x[i].Length - k - 1);
            }
            names = x;
            return cname;
        }

        public static string GetURLLevel(string URL, int level)
        {
            List<string> x = new List<string>(URL.Split('/'));
            string cname = "";
            for (int i = 0; i < x.Count; ++i)
            {
                if (i < level + 3)
                {
                    cname += x[i] + '/';
                }
            }
            return cname;
        }

        /// <summary>
        /// Splits at the last '?', then on '&amp;' and '='; "f?a=1&amp;b=2" gives {a:1, b:2}, and
        /// with no '?' the result is empty. A repeated key makes Add throw ArgumentException, and a
        /// piece with no '=', an empty query included, makes keyval[1] throw
        /// IndexOutOfRangeException.
        /// </summary>
        public static Dictionary<string, string> GetParameters(string URL)
        {
            Dictionary<string, string> cname = new Dictionary<string, string>();
            string file = string.Empty;
            string p = string.Empty;
            int i = URL.LastIndexOf('?');
            if (i != -1)
            {
                file = URL.Substring(0, i);
                p = URL.Substring(i + 1);
            }
            else
            {
                return cname;
            }
            string[] ps = p.Split('&');
            foreach (string s in ps)
            {
                string[] keyval = s.Split('=');
                cname.Add(keyval[0], keyval[1]);
            }
            return cname;
        }

        /// <summary>
        /// Returns values in query order, skipping empty ones and ignoring keys, so duplicate keys
        /// are allowed: "b?x=5&amp;y=&amp;z=7" gives ["5", "7"].
        /// </summary>
        public static List<string> GetParametersID(string URL)
        {
            List<string> cname = new List<string>();
            string p = string.Empty;
            int i = URL.LastIndexOf('?');
            if (i != -1)
            {
                p = URL.Substring(i + 1);
            }
            else
            {
                return cname;
            }
            string[] ps = p.Split('&');
            foreach (string s in ps)
            {
                string[] keyval = s.Split('=');
                if (keyval[1].Length > 0)
                {
                    cname.Add(keyval[1]);
                }
            }
            return cname;
        }

        /// <summary>
        /// With no ids, the empty list is returned as is; with ids but no active case, the list is
        /// cleared; otherwise the ids are replaced by the URLs the case provider returns.
        /// </summary>
        public static List<string> GetUrlsFromBookmarkUrl(string bookmarkUrl)
        {
            List<string> parsedUrl = GetParametersID(bookmarkUrl);
            if (parsedUrl.Count > 0)
            {
                Case activeCase = null;
                Model.Model.MainModel.GetActiveCase(out activeCase);
                if (activeCase != null)
                {
                    parsedUrl = activeCase.Provider.GetUrlsByBookmarkIDs(parsedUrl);
                }
                else
                {
                    parsedUrl.Clear();
                    return parsedUrl;
                }
            }
            return parsedUrl;
        }

        /// <summary>
        /// Always returns at least one path; without '?' that is the URL itself. With page, item
        /// and att keys it builds one attachment path: "c/m?page=attach&amp;item=5&amp;att=2" gives
        /// "c/m/5/Attachments/2", or "c/m/5/2" when attType is embedded.
        /// </summary>
        public static List<string> GetFullURLs(string URL)
        {
            List<string> cname = new List<string>();
            string file = "";
            int i = URL.LastIndexOf('?');
            if (i != -1)
            {
                file = URL.Substring(0, i);
                URL.Substring(i + 1);
            }
            else
            {
                cname.Add(URL);
                return cname;
            }
            Dictionary<string, string> p = URLHelper.GetParameters(URL);
            if (p.Count == 0)
            {
                cname.Add(URL);
                return cname;
            }
            if (p.ContainsKey("page") && p.ContainsKey("item") && p.ContainsKey("att"))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append(file);
                sb.Append('/');
                sb.Append(p["item"]);

                string attachType = null;
                if (p.TryGetValue("attType", out attachType) && attachType == "embedded")
                {
                    sb.Append(@"/");
                }
                else
                {                
                    sb.Append(@"/Attachments/");
                }

                sb.Append(p["att"]);

                cname.Add(sb.ToString());
                return cname;
            }
            // Otherwise each key starting with item adds file/value, in the dictionary's
            // enumeration order.
            foreach (string ps in p.Keys)
            {
                if (ps.StartsWith("item"))
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append(file);
                    sb.Append('/');
                    sb.Append(p[ps]);
                    cname.Add(sb.ToString());
                }
            }
            bool ww = false;
            // Any key starting with att, attType included, switches to attachment paths: the first
            // such key moves file under the item value and clears the item paths. Example:
            // "c/m?item=5&att1=x&att2=y" gives "c/m/5/x" and "c/m/5/y".
            foreach (string ps in p.Keys)
            {
                if (ps.StartsWith("att"))
                {
                    if (ww == false)
                    {
                        if (p.ContainsKey("item"))
                        {
                            file = string.Format("{0}/{1}", file, p["item"]);
                        }
                        cname.Clear();
                    }
                    ww = true;
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append(file);
                    sb.Append('/');
                    sb.Append(p[ps]);
                    cname.Add(sb.ToString());
                }
            }
            // With no item or att keys, the URL without its query is returned.
            if (cname.Count == 0)
            {
                cname.Add(file);
            }
            return cname;
        }

        /// <summary>
        /// Drops a last segment that begins with "$DATA", so "a/b/$DATA" gives "a/b"; otherwise a
        /// query in the last segment is cut off, so "a/b/c?x=1" gives "a/b/c".
        /// </summary>
        public static string CorrectUrlForConvertedTextNode(string url)
        {
            int slashPos = url.LastIndexOf(@"/");
           
            int dataSignIndex = slashPos + 1;

            if (url.IndexOf(@"$DATA", dataSignIndex) == dataSignIndex) 
                return url.Substring(0, slashPos);

            int paramsCharPos = url.IndexOf(@"?", slashPos);
            if (paramsCharPos != -1)
            {
                int paramsEndSelshPos = url.IndexOf(@"/", paramsCharPos + 1);
                if (paramsEndSelshPos == -1)
                    return url.Substring(0, paramsCharPos);

                return url.Remove(paramsCharPos, paramsEndSelshPos - paramsCharPos);
            }
            return url;
        }

        /// <summary>
        /// Uses the first '?', unlike the helpers above, and removes text only up to the next '/':
        /// "a/b?x=1/c" gives "a/b/c", "a/b?x=1" gives "a/b", and a URL with no '?' comes back
        /// unchanged.
        /// </summary>
        public static string GetURLWithoutParams(string URL)
        {
            string result = URL;
            var paramIndex = URL.IndexOf(@"?");
            if (paramIndex != -1)
            {
                var tailSlashIndex = URL.IndexOf(@"/", paramIndex);
                if (tailSlashIndex != -1)
                {
                    result = URL.Remove(paramIndex, tailSlashIndex - paramIndex);
                }
                else
                {
                    result = URL.Substring(0, paramIndex);
                }
            }

            return result;
        }
    }
}
