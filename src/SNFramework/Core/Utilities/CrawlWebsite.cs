using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
        /// cannot be downloaded. Only http and https pages of public hosts are read.
        /// </summary>
        public List<string> CrawlWebsiteWithURL()
        {
            var texts = new List<string>();
            string html;
            try
            {
                using (var client = new PublicWebClient { Encoding = Encoding.UTF8 })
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

        /// <summary>
        /// Refuses what is not http or https, and a host that resolves to an address of this
        /// machine or its private network; follows no redirect, since that would go unchecked.
        /// </summary>
        private class PublicWebClient : WebClient
        {
            protected override WebRequest GetWebRequest(Uri address)
            {
                if (address.Scheme != Uri.UriSchemeHttp && address.Scheme != Uri.UriSchemeHttps)
                    throw new WebException("Not a web address: " + address);
                WebRequest request = base.GetWebRequest(address);
                var http = request as HttpWebRequest;
                if (http != null)
                {
                    if (Dns.GetHostAddresses(address.DnsSafeHost).Any(IsInternal))
                        throw new WebException("Not a public address: " + address);
                    http.AllowAutoRedirect = false;
                }
                return request;
            }

            private static bool IsInternal(IPAddress ip)
            {
                if (ip.IsIPv4MappedToIPv6)
                    ip = ip.MapToIPv4();
                byte[] b = ip.GetAddressBytes();
                if (ip.AddressFamily == AddressFamily.InterNetworkV6)
                    return IPAddress.IsLoopback(ip) || ip.Equals(IPAddress.IPv6Any) || ip.IsIPv6LinkLocal || ip.IsIPv6SiteLocal || ip.IsIPv6Multicast || (b[0] & 0xfe) == 0xfc;
                // 0/8, 10/8, 100.64/10, 127/8, 169.254/16, 172.16/12, 192.168/16, multicast and reserved.
                return b[0] == 0 || b[0] == 10 || (b[0] == 100 && (b[1] & 0xc0) == 64) || b[0] == 127 || (b[0] == 169 && b[1] == 254)
                    || (b[0] == 172 && (b[1] & 0xf0) == 16) || (b[0] == 192 && b[1] == 168) || b[0] >= 224;
            }
        }
    }
}
