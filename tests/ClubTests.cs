/*
 * Tests a club's bookmark page. Each recommendation row is inserted with SQL through Commend, and
 * the page is then read anonymously or as a signed-in member. The assertions expect club 1 to have
 * the domain name readers. Their order checks rely on CommendedDate, which Commend sets relative
 * to the current time.
 */
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Bookmarks.Tests
{
    /// <summary>The bookmarks that members recommend to a club (rows the clubs module writes).</summary>
    [Collection("site")]
    public class ClubTests
    {
        private readonly Site site;

        public ClubTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Recommends bookmark id to club 1 under tagID. The value of when is an SQLite datetime
        /// modifier such as "-3 minutes" that shifts CommendedDate from now, and so sets the row's
        /// place in a date-ordered list.
        /// </summary>
        private void Commend(int id, int tagID, int commenderID, string commender, string when)
        {
            site.Sql("INSERT INTO CommendedPosts (ClubID, ApplicationType, PostID, TagID, Author, CommenderUserID, Commender, CommendedDate) VALUES (1, 1, "
                + id + ", " + tagID + ", 'Alice', " + commenderID + ", '" + commender + "', datetime('now', '" + when + "'));");
        }

        [Fact]
        public void ClubListShowsTheRecommendationsOfATagTenAPage()
        {
            int id = site.Add(site.As("alice"), "历史书");
            // Each of the eleven rows is a minute older than the one before it, so 推荐人10 is the
            // oldest and falls to the second page.
            for (int i = 0; i < 11; i++)
                Commend(id, 2, 3, "推荐人" + i, "-" + i + " minutes");

            Browser visitor = site.As(null).Get("/Club/Bookmarks.aspx?ClubDomainName=readers&TagID=2");
            Assert.Contains("<a href='/Club/Default.aspx?ClubDomainName=readers'>读书会</a> >> <a href='/Club/Bookmarks.aspx?ClubDomainName=readers'>圈友推荐的网摘</a> >> 历史", visitor.Html);
            Assert.Contains("圈友推荐的网摘 - 历史", visitor.Html);
            // The space link follows CommenderUserID 3, which gives UserDomainName=bob whatever
            // the Commender text is. Ten rows show here, one page's worth.
            Assert.Equal(10, Regex.Matches(visitor.Html, "title=\"查看 推荐人\\d+ 的空间\" target=\"_blank\" href=\"/User/Post.aspx\\?UserDomainName=bob\"").Count);
            Assert.DoesNotContain("查看 推荐人10 的空间", visitor.Html);

            // This pager works through links, not postbacks. The URL of page 2 (PageIndex=1) is
            // taken from the HTML, and its &amp; is decoded before the request.
            visitor.Get(Regex.Match(visitor.Html, "<a href=\"([^\"]+PageIndex=1)\">2</a>").Groups[1].Value.Replace("&amp;", "&"));
            Assert.Single(Regex.Matches(visitor.Html, "查看 推荐人\\d+ 的空间"));
            Assert.Contains("查看 推荐人10 的空间", visitor.Html);

            // The club name contains markup, which the breadcrumb must show HTML-encoded.
            site.Sql("INSERT INTO Clubs (ClubID, ClubName, DomainName) VALUES (2, '<i>写作</i>会', 'writers');");
            Assert.Contains("'>&lt;i&gt;写作&lt;/i&gt;会</a> >> ", visitor.Get("/Club/Bookmarks.aspx?ClubDomainName=writers").Html);
        }

        [Fact]
        public void ClubRepeatersListTheLatestAndTheSignedInUsersOwn()
        {
            int id = site.Add(site.As("admin"), "群组 R&D");
            // Dating the row two years ahead makes it newer than any row other tests insert, so it
            // heads the latest list.
            Commend(id, 1, 4, "Carol", "+2 years");

            Browser visitor = site.As(null).Get("/Club/Bookmarks.aspx?ClubDomainName=readers");
            // The HTML is cut at the latest-list heading, so the matches below see only that list
            // and what follows it.
            string latest = visitor.Html.Substring(visitor.Html.IndexOf("<h3>最新推荐</h3>"));
            Assert.Matches("^<h3>最新推荐</h3><ul><li><a id=\"LatestBookmarks_ctl01_Title_0\" title=\"群组 R&amp;D\"[^>]*>群组 R&amp;D</a>", latest);
            Assert.Matches("id=\"LatestBookmarks_ctl\\d+_More\" href=\"/Club/Bookmarks.aspx\\?ClubDomainName=readers\">更多</a>", latest);
            Assert.DoesNotContain("我推荐的网摘", visitor.Html);

            Browser carol = site.As("carol").Get("/Club/Bookmarks.aspx?ClubDomainName=readers");
            string mine = carol.Html.Substring(carol.Html.IndexOf("<h3>我推荐的网摘</h3>"));
            // For carol the own list holds one title, the row whose CommenderUserID is 4.
            Assert.Single(Regex.Matches(mine, "id=\"MyBookmarks_ctl\\d+_Title_\\d+\""));
            Assert.Contains("title=\"群组 R&amp;D\"", mine);

            // A postback that renders the page (here a vote after the sign-in lapsed) lists them again.
            Browser lapsed = carol.Lapsed().Post(carol.InItem(id, "VoteButton"));
            // After the cookieless postback the first item still renders as ctl01 with index 0, as
            // it did on the first GET.
            Assert.Contains("<h3>最新推荐</h3><ul><li><a id=\"LatestBookmarks_ctl01_Title_0\" title=\"群组 R&amp;D\"", lapsed.Html);
        }
    }
}
