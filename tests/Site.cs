using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Bookmarks.Tests
{
    /// <summary>
    /// The site as a user meets it: a copy of the built project started with ./run on a port of its
    /// own, against a fresh database made from App_Data/schema.sql and seed.sql.
    /// </summary>
    public sealed class Site : IDisposable
    {
        private readonly Process run;
        public readonly string Root = Path.Combine(Path.GetTempPath(), "bookmarks-" + Guid.NewGuid().ToString("N"));
        public readonly int Port;

        public Site()
        {
            string source = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(source, "Bookmarks.csproj")))
                source = Path.GetDirectoryName(source);
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string relative = Path.GetRelativePath(source, file);
                if (Regex.IsMatch(relative, @"^(\.git|obj|tests)/|\.db$"))
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Root, relative)));
                File.Copy(file, Path.Combine(Root, relative));
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ProcessStartInfo start = new ProcessStartInfo("bash", Path.Combine(Root, "run")) { RedirectStandardOutput = true, RedirectStandardError = true };
            start.Environment["PORT"] = Port.ToString();
            start.Environment["FASTCGI_PORT"] = (Port + 1).ToString();
            run = Process.Start(start);
            run.OutputDataReceived += (s, e) => { };
            run.ErrorDataReceived += (s, e) => { };
            run.BeginOutputReadLine();
            run.BeginErrorReadLine();
            for (int i = 0; new Browser(this).Get("/Bookmarks/Default.aspx").Status != HttpStatusCode.OK; i++)
            {
                Assert.True(i < 120, "the site did not start");
                Thread.Sleep(1000);
            }
        }

        /// <summary>A browser signed in as userName, or anonymous.</summary>
        public Browser As(string userName)
        {
            Browser browser = new Browser(this);
            return userName == null ? browser : browser.Get("/stubs/SignIn.aspx?UserName=" + userName);
        }

        /// <summary>Saves a new URL through QuickAdd as the browser's user (an administrator) and returns its BookmarkID.</summary>
        public int Add(Browser browser, string title, string newTags = "", int category = 21, bool isPrivate = false, string excerpt = "")
        {
            browser.Get("/Bookmarks/QuickAdd.aspx?Url=http://" + Guid.NewGuid().ToString("N") + ".example/&Category=" + category + "&Title=" + Uri.EscapeDataString(title) + "&Excerpt=" + Uri.EscapeDataString(excerpt));
            browser.Post(browser.Target("QuickAdd_Skin_SaveButton"), new Dictionary<string, string> { ["QuickAdd$Skin$NewTags"] = newTags, ["QuickAdd$Skin$IsPrivate"] = isPrivate ? "false" : "true" });
            Assert.Contains("网摘添加成功", browser.Html);
            browser.Get("/Bookmarks/Default.aspx?SortBy=1");
            return int.Parse(Regex.Match(browser.Html, "title=\"" + Regex.Escape(WebUtility.HtmlEncode(title)) + "\" target=\"_blank\" href=\"/Bookmarks/Show.aspx\\?BookmarkID=(\\d+)\"").Groups[1].Value);
        }

        /// <summary>Runs SQL on the site's database (for the rows that only another module writes).</summary>
        public string Sql(string sql)
        {
            Process sqlite = Process.Start(new ProcessStartInfo("sqlite3", Path.Combine(Root, "App_Data/bookmarks.db")) { RedirectStandardInput = true, RedirectStandardOutput = true });
            sqlite.StandardInput.Write(sql);
            sqlite.StandardInput.Close();
            string output = sqlite.StandardOutput.ReadToEnd().Trim();
            sqlite.WaitForExit();
            return output;
        }

        public void Dispose()
        {
            run.Kill(true);
            run.WaitForExit();
            Directory.Delete(Root, true);
        }
    }

    /// <summary>Requests pages and posts their forms back as a browser does, keeping the cookies.</summary>
    public sealed class Browser
    {
        private readonly Site site;
        private readonly HttpClient client;

        public HttpStatusCode Status;
        public Uri Url;
        public string Html = "";

        public Browser(Site site)
        {
            this.site = site;
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromMinutes(3) };
        }

        public Browser Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(new Uri("http://127.0.0.1:" + site.Port), path)));
        }

        /// <summary>
        /// Posts the page's form back with the field values shown (ticked boxes included), changed by
        /// fields, raising target (the UniqueID of a link or button; null for none) with argument.
        /// </summary>
        public Browser Post(string target, Dictionary<string, string> fields = null, string argument = "")
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
            {
                string name = Attribute(input.Value, "name"), type = Attribute(input.Value, "type");
                if (name != null && !input.Value.Contains("disabled=") && type != "submit"
                    && (type != "radio" && type != "checkbox" || input.Value.Contains("checked=")))
                    form[name] = Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match textArea in Regex.Matches(Html, "<textarea [^>]*name=\"([^\"]+)\"[^>]*>\r?\n?([^<]*)</textarea>"))
                if (!textArea.Value.Contains("disabled="))
                    form[textArea.Groups[1].Value] = WebUtility.HtmlDecode(textArea.Groups[2].Value);
            form["__EVENTTARGET"] = target ?? "";
            form["__EVENTARGUMENT"] = argument;
            foreach (KeyValuePair<string, string> field in fields ?? new Dictionary<string, string>())
                form[field.Key] = field.Value;
            string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form method=\"post\" action=\"([^\"]*)\"").Groups[1].Value);
            return Send(new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action)) { Content = new FormUrlEncodedContent(form) });
        }

        /// <summary>The same page in a browser whose sign-in has lapsed: no cookies.</summary>
        public Browser Lapsed()
        {
            return new Browser(site) { Html = Html, Url = Url };
        }

        /// <summary>The UniqueID that the page's link with this id posts back.</summary>
        public string Target(string id)
        {
            return Regex.Match(Html, "id=\"" + id + "\"[^>]*__doPostBack\\(&#39;([^&]+)&#39;").Groups[1].Value;
        }

        /// <summary>The UniqueID of the control with this ID in the list item that shows the bookmark.</summary>
        public string InItem(int bookmarkID, string id)
        {
            return Item(bookmarkID).Replace('_', '$') + "$" + id;
        }

        /// <summary>Whether the list item that shows the bookmark renders the control with this ID.</summary>
        public bool ItemShows(int bookmarkID, string id)
        {
            return Html.Contains("id=\"" + Item(bookmarkID) + "_" + id);
        }

        /// <summary>The ClientID of the list item that shows the bookmark (found by its comment count link).</summary>
        private string Item(int bookmarkID)
        {
            Match item = Regex.Match(Html, "id=\"(\\w+_ctl\\d+)_CommentCount(_\\d+)?\" href=\"/Bookmarks/Show\\.aspx\\?BookmarkID=" + bookmarkID + "&amp;");
            Assert.True(item.Success, "bookmark " + bookmarkID + " is not in the list");
            return item.Groups[1].Value;
        }

        private Browser Send(HttpRequestMessage request)
        {
            HttpResponseMessage response = client.Send(request);
            Status = response.StatusCode;
            Url = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            return this;
        }

        private static string Attribute(string tag, string name)
        {
            Match match = Regex.Match(tag, " " + name + "=\"([^\"]*)\"");
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : null;
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }
}
