/*
 * String constants for field names, grouped by kind of record: history, keywords, autofill, logins
 * and cookies. A caller looks up a field by passing one of these values.
 */
using P2CModel.Nodes.Storage;
using P2CTypes;

namespace P2CModel.Nodes.Storage.Chrome {
    public class Names {
        public const string TextInfo = "text_info";

        public const string HistoryUrlFrom = "called_from";
        public const string HistoryVisitDate = "visit_date";

        public const string KeywordsTerm = "term";
        public const string KeywordsSearchEngine = "search_engine_short_name";
        public const string KeywordsEncoding = "encoding";
        /// <summary>
        /// This is the same string as LoginsActionUrl, and AutofillValue matches CookieValue. A
        /// lookup by value alone therefore can't tell which group a constant came from.
        /// </summary>
        public const string KeywordsUrl = "action_url";
        public const string KeywordsCreatedTime = "created_time";

        public const string AutofillElementId = "element_id";
        public const string AutofillValue = "value";

        public const string LoginsActionUrl = "action_url";
        public const string LoginsOriginUrl = "origin_url";
        public const string LoginsUsernameElement = "username_element";
        public const string LoginsUsernameValue = "username_value";
        public const string LoginsPasswordElement = "password_element";
        public const string LoginsPasswordValue = "password_value";
        public const string LoginsSubmitElement = "submit_element";

        public const string CookiesExpires = "expire_date";
        public const string CookieHostKey = "host_key";
        public const string CookieName = "name";
        public const string CookieValue = "value";
        public const string CookiePath = "path";
        public const string CookiesAccessTime = "access_time";
    }
}
