/*
 * Checks voting on a bookmark from each page that lists or shows it: the channel list, the Show
 * page, its ShowMode=3 tab, a user's list and a club's list. Each test adds a fresh save, has bob
 * post its vote button, and checks that the button gives way to a voted marker and that the count
 * reads 1. Some tests also check that an anonymous visitor gets the button disabled.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Bookmarks.Tests
{
    /// <summary>Voting for a bookmark from each place that offers it.</summary>
    [Collection("site")]
    public class VoteTests
    {
        private readonly Site site;

        public VoteTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Checks the row for id in a list page: the voted marker is shown, the vote button is
        /// gone, and the count link to the ShowMode=3 tab shows backers.
        /// </summary>
        private static void AssertVoted(Browser browser, int id, int backers)
        {
            Assert.True(browser.ItemShows(id, "IsVotedDiv"));
            Assert.False(browser.ItemShows(id, "VoteButton"));
            Assert.Contains("BookmarkID=" + id + "&amp;ShowMode=3\"><span class='label3'>" + backers + "</span>", browser.Html);
        }

        [Fact]
        public void ChannelListVoteCountsAndReplacesTheButtonAndAnonymousGetsItDisabled()
        {
            int id = site.Add(site.As("admin"), "频道投票");
            Browser visitor = site.As(null).Get("/Bookmarks/Default.aspx");
            // The rendered id is the InItem name with '$' turned to '_' plus a numeric suffix. For
            // an anonymous visitor the button carries the sign-in tooltip and the aspNetDisabled
            // class.
            Assert.Matches("id=\"" + Regex.Escape(visitor.InItem(id, "VoteButton").Replace('$', '_')) + "_\\d+\" title=\"只有登录以后才能进行投票\" class=\"aspNetDisabled\"", visitor.Html);

            Browser bob = site.As("bob").Get("/Bookmarks/Default.aspx");
            bob.Post(bob.InItem(id, "VoteButton"));
            AssertVoted(bob, id, 1);
        }

        [Fact]
        public void ShowPageVote()
        {
            int id = site.Add(site.As("admin"), "详情投票");
            Browser bob = site.As("bob").Get("/Bookmarks/Show.aspx?BookmarkID=" + id);
            bob.Post("Bookmark$Skin$VoteButton");
            Assert.Contains("<div id=\"Bookmark_Skin_IsVotedDiv\">已支持</div>", bob.Html);
            Assert.DoesNotContain("Bookmark_Skin_VoteButton", bob.Html);
            Assert.Contains("<span class='label3'>1</span>", bob.Html);
        }

        [Fact]
        public void TabPageVoteAddsTheBackerAndAnonymousGetsItDisabled()
        {
            int id = site.Add(site.As("admin"), "标签页投票");
            string tab = "/Bookmarks/RelateMessages.aspx?BookmarkID=" + id + "&ShowMode=3";
            Assert.Contains("<a id=\"RelateMessages_Skin_VoteButton\" title=\"只有登录以后才能进行投票\" class=\"aspNetDisabled\">", site.As(null).Get(tab).Html);

            Browser bob = site.As("bob").Get(tab);
            bob.Post("RelateMessages$Skin$VoteButton");
            Assert.Contains("<span id=\"RelateMessages_Skin_IsVotedDiv\">已支持</span>", bob.Html);
            Assert.DoesNotContain("RelateMessages_Skin_VoteButton", bob.Html);
            Assert.Contains("<span class='label3'>1</span>", bob.Html);
            // After the vote, the tab lists bob among the backers, linked to his home page.
            Assert.Contains("href=\"/User/IndexHome.aspx?UserDomainName=bob\">Bob</a>", bob.Html);
        }

        [Fact]
        public void UserListVote()
        {
            int id = site.Add(site.As("alice"), "空间投票");
            Browser bob = site.As("bob").Get("/User/Bookmarks.aspx?UserDomainName=alice");
            bob.Post(bob.InItem(id, "VoteButton"));
            AssertVoted(bob, id, 1);
        }

        [Fact]
        public void ClubListVote()
        {
            int id = site.Add(site.As("admin"), "群组投票");
            // Adds a recommendation row for the save in club 1, dated a year ahead; the test
            // expects this row to put the save on the readers club's list.
            site.Sql("INSERT INTO CommendedPosts (ClubID, ApplicationType, PostID, Author, CommenderUserID, Commender, CommendedDate) VALUES (1, 1, " + id + ", '管理员', 1, '管理员', datetime('now', '+1 year'));");
            Browser bob = site.As("bob").Get("/Club/Bookmarks.aspx?ClubDomainName=readers");
            bob.Post(bob.InItem(id, "VoteButton"));
            AssertVoted(bob, id, 1);
        }
    }
}
