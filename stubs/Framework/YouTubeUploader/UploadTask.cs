// Stand-in for the framework the program was written against: an upload run's request and the
// video site's tag rules.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DVDVideoSoft.Utils.UploadTypes;

namespace DVDVideoSoft.YouTubeUploader
{
    public class UploadTask
    {
        public UploadTask(List<UploadInfo> items, List<UploadResultInfo> results, string userName, string userChannelName,
            string password, bool useProxy, string proxyAddress, int proxyPort, string proxyUser, string proxyPassword)
        {
            Items = items;
            Results = results;
            UserName = userName;
            UserChannelName = userChannelName;
            Password = password;
            UseProxy = useProxy;
            ProxyAddress = proxyAddress;
            ProxyPort = proxyPort;
            ProxyUser = proxyUser;
            ProxyPassword = proxyPassword;
        }

        public List<UploadInfo> Items { get; }
        public List<UploadResultInfo> Results { get; }
        public string UserName { get; }
        public string UserChannelName { get; }
        public string Password { get; }
        public bool UseProxy { get; }
        public string ProxyAddress { get; }
        public int ProxyPort { get; }
        public string ProxyUser { get; }
        public string ProxyPassword { get; }
    }

    /// <summary>
    /// Tags are separated by white space, or by commas alone in a text with a comma outside quotes (the
    /// transport form, which the program shows back in its tags box); a tag holding a space is written
    /// in double quotes.
    /// The site takes tags of 2 to 30 characters without &lt;, &gt; or a comma, sent comma-separated.
    /// </summary>
    public static class YouTubeHelper
    {
        public const int MinTagLength = 2, MaxTagLength = 30;

        /// <summary>The tags in the text, or null when a quote is left open.</summary>
        public static IList<string> TokenizeTags(string text)
        {
            text = text ?? "";
            bool commas = text.Split('"').Where((part, i) => i % 2 == 0).Any(part => part.Contains(","));
            var tags = new List<string>();
            var tag = new StringBuilder();
            bool quoted = false;
            foreach (char c in text + ",")
            {
                if (c == '"')
                    quoted = !quoted;
                else if (quoted || !(c == ',' || !commas && char.IsWhiteSpace(c)))
                    tag.Append(c);
                else
                {
                    string value = tag.ToString().Trim();
                    if (value.Length > 0)
                        tags.Add(value);
                    tag.Clear();
                }
            }
            return quoted ? null : tags;
        }

        public static List<string> CheckTags(string text)
        {
            IList<string> tags = TokenizeTags(text) ?? new List<string>();
            return tags.Where(t => t.Length < MinTagLength || t.Length > MaxTagLength || t.IndexOfAny(new[] { '<', '>', ',' }) >= 0).ToList();
        }

        public static string MakeTagsString(IList<string> tokens)
        {
            return string.Join(" ", tokens.Select(t => t.Any(char.IsWhiteSpace) ? "\"" + t + "\"" : t));
        }

        public static string MakeTagsStringInTransportFormat(IList<string> tokens)
        {
            return string.Join(",", tokens);
        }
    }
}

namespace DVDVideoSoft.Utils.UploadTypes
{
    public static class UploadResultsHelper
    {
        /// <summary>Drops the previous run's results.</summary>
        public static void RefreshUploadResults(List<UploadResultInfo> results)
        {
            results.Clear();
        }
    }
}
