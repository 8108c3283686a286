using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace SNFramework.Net.SNFramework.Core.Utilities
{
    /// <summary>
    /// Reads the description texts of the page at a URL.
    /// </summary>
    public class CrawlWebsite
    {
        private readonly string url;

        public CrawlWebsite(string url)
        {
            this.url = url;
        }

        /// <summary>
        /// The page's meta description first, then its title; empty when it has neither or
        /// cannot be downloaded.
        /// </summary>
        public List<string> CrawlWebsiteWithURL()
        {
            var texts = new List<string>();
            string html;
            try
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    html = client.DownloadString(url);
                }
            }
            catch
            {
                return texts;
            }
            var description = Regex.Match(html, "<meta\\s+name=[\"']description[\"']\\s+content=([\"'])(.*?)\\1", RegexOptions.IgnoreCase);
            if (description.Success)
                texts.Add(WebUtility.HtmlDecode(description.Groups[2].Value.Trim()));
            var title = Regex.Match(html, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (title.Success)
                texts.Add(WebUtility.HtmlDecode(title.Groups[1].Value.Trim()));
            return texts;
        }
    }
}
