/*
 * Tests the show page and the RelateMessages tab page. The tests cover details and view counts,
 * private bookmarks, comments with paging, limits and deletion, refused comments, and the tab's
 * three modes. Comment loads the show page and posts its save button with the given text, which
 * leaves the resulting page in the browser.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Bookmarks.Tests
{
    /// <summary>The show page, its comments, and the tab page of comments, savers and backers.</summary>
    [Collection("site")]
    public class ShowTests
    {
        private readonly Site site;

        public ShowTests(Site site)
        {
            this.site = site;
        }

        private static void Comment(Browser browser, int id, string text)
        {
            browser.Get("/Bookmarks/Show.aspx?BookmarkID=" + id).Post("Bookmark$Skin$SaveCommentButton", new Dictionary<string, string> { ["Bookmark$Skin$Comment"] = text });
        }

        [Fact]
        public void ShowPageShowsTheDetailsAndCountsEachView()
        {
            // With category 22 and one new tag, the page should show that category link and the
            // tag with a count of 1.
            int id = site.Add(site.As("admin"), "详情页", "详情标签", 22);
            Browser visitor = site.As(null).Get("/Bookmarks/Show.aspx?BookmarkID=" + id);
            Assert.Contains("<h2>网摘:详情页</h2>", visitor.Html);
            Assert.Contains("href=\"/Bookmarks/Default.aspx?Category=22\">图片</a>", visitor.Html);
            Assert.Contains(">详情标签<span class='annotation'>(1)</span>", visitor.Html);
            // The page that records a view does not include it. The first GET reads 0 and the
            // second reads 1, for both total and today.
            Assert.Contains("累计点击:0 今日点击:0", visitor.Html);
            Assert.Contains("title=\"共有1人收藏\" href=\"/Bookmarks/RelateMessages.aspx?BookmarkID=" + id + "&amp;ShowMode=2\"", visitor.Html);
            // Whitespace around angle brackets is removed before matching, so it does not matter
            // how the page breaks the title tag over lines.
            Assert.Contains("<title>详情页 - 网摘 - 空间社区</title>", Regex.Replace(visitor.Html, "\\s*(<|>)\\s*", "$1"));
            visitor.Get("/Bookmarks/Show.aspx?BookmarkID=" + id);
            Assert.Contains("累计点击:1 今日点击:1", visitor.Html);

            // The title and excerpt hold the literal text &lt;br&gt; and &lt;p&gt;. These must be
            // encoded again, not decoded, so &amp;lt; shows in the heading, the page title and the
            // brief, and R&D shows as R&amp;D.
            visitor.Get("/Bookmarks/Show.aspx?BookmarkID=" + site.Add(site.As("admin"), "转义 &lt;br&gt; 的写法", "R&D", 21, false, "简介 &lt;p&gt;"));
            Assert.Contains("<h2>网摘:转义 &amp;lt;br&amp;gt; 的写法</h2>", visitor.Html);
            Assert.Contains("<title>转义 &amp;lt;br&amp;gt; 的写法 - 网摘 - 空间社区</title>", Regex.Replace(visitor.Html, "\\s*(<|>)\\s*", "$1"));
            Assert.Contains("<p>简介 &amp;lt;p&amp;gt;</p>", visitor.Html);
            Assert.Contains(">R&amp;D<span class='annotation'>(1)</span>", visitor.Html);
        }

        [Fact]
        public void PrivateBookmarkIsShownOnlyToItsFirstSaver()
        {
            // The admin account adds the bookmark as private and so is its first saver. An
            // anonymous visitor and bob each get the private notice, with no title.
            int id = site.Add(site.As("admin"), "只给自己看", "", 21, true);
            Assert.Contains("<h2>网摘:只给自己看</h2>", site.As("admin").Get("/Bookmarks/Show.aspx?BookmarkID=" + id).Html);
            foreach (string user in new[] { null, "bob" })
            {
                Browser other = site.As(user).Get("/Bookmarks/Show.aspx?BookmarkID=" + id);
                Assert.Contains("对不起，该网摘已被所有户主设置为私有。", other.Html);
                Assert.DoesNotContain("只给自己看", other.Html);
            }
        }

        [Fact]
        public void CommentsAreAddedPagedThreeAtATimeAndDeletedByABookmarkAdministrator()
        {
            int id = site.Add(site.As("admin"), "评论页");
            Browser bob = site.As("bob");
            // Four comments are posted, then one of 501 characters, which is over the 500 limit
            // and is refused with a message.
            for (int i = 1; i <= 4; i++)
                Comment(bob, id, "第" + i + "条评论");
            Comment(bob, id, new string('长', 501));
            Assert.Contains("请您将字数限制在 500 以内", bob.Html);

            // A page holds three comments, oldest first, so the fourth falls to page two. bob is
            // not given a delete button.
            Assert.Contains("第3条评论", bob.Html);
            Assert.DoesNotContain("第4条评论", bob.Html);
            Assert.DoesNotContain("<p>长长", bob.Html);
            Assert.DoesNotContain("DeleteButton", bob.Html);
            // The pager postback with argument 1 opens the second page.
            bob.Post("Bookmark$Skin$Pager", null, "1");
            Assert.Contains("第4条评论", bob.Html);
            Assert.DoesNotContain("第1条评论", bob.Html);

            Browser admin = site.As("admin").Get("/Bookmarks/Show.aspx?BookmarkID=" + id);
            // ctl00 is the first item of the first page, which is the oldest comment. Deleting it
            // leaves three, as the channel's comment link then shows.
            admin.Post("Bookmark$Skin$CommentsRepeater$ctl00$DeleteButton");
            Assert.DoesNotContain("第1条评论", admin.Html);
            Assert.Contains("第4条评论", admin.Html);
            Assert.Contains("评论(3)", site.As(null).Get("/Bookmarks/Default.aspx?SortBy=1").Html);
        }

        [Fact]
        public void AnonymousVisitorsAndEmptyCommentsAreNotSaved()
        {
            int id = site.Add(site.As("admin"), "匿名评论");
            Browser visitor = site.As(null).Get("/Bookmarks/Show.aspx?BookmarkID=" + id);
            Assert.Contains("<a id=\"Bookmark_Skin_SaveCommentButton\" class=\"aspNetDisabled\">只有登录后才能发表评论</a>", visitor.Html);
            Assert.Contains("name=\"Bookmark$Skin$Comment\" disabled=\"disabled\"", visitor.Html);
            // Browser.Post skips disabled fields, but Comment sends the text as an explicit field.
            // The text therefore reaches the server, and it must still not be saved.
            Comment(visitor, id, "匿名的评论");
            Assert.DoesNotContain("匿名的评论", site.As("admin").Get("/Bookmarks/Show.aspx?BookmarkID=" + id).Html);

            Browser bob = site.As("bob");
            // A comment of one space is refused, as is one posted from the same page after the
            // sign-in has lapsed.
            Comment(bob, id, " ");
            bob.Get("/Bookmarks/Show.aspx?BookmarkID=" + id).Lapsed().Post("Bookmark$Skin$SaveCommentButton", new Dictionary<string, string> { ["Bookmark$Skin$Comment"] = "登录过期后的评论" });
            Browser admin = site.As("admin").Get("/Bookmarks/Show.aspx?BookmarkID=" + id);
            Assert.Contains("<h2>网摘:匿名评论</h2>", admin.Html);
            // The page has no comment div at all, so none of the three attempts was stored.
            Assert.DoesNotContain("<div class=\"comment\">", admin.Html);
        }

        [Fact]
        public void TabPageShowsCommentsSaversAndBackers()
        {
            Browser admin = site.As("admin"), alice = site.As("alice");
            int id = site.Add(admin, "标签页", "管理员标签");
            // Site.Add sends IsPrivate as "false" when it makes a private bookmark. alice's copy
            // is therefore private, which keeps her off the savers tab.
            alice.Get("/Bookmarks/QuickAdd.aspx?BookmarkID=" + id).Post(alice.Target("QuickAdd_Skin_SaveButton"), new Dictionary<string, string> { ["QuickAdd$Skin$IsPrivate"] = "false" });
            Comment(admin, id, "标签页的评论");
            // The admin account's vote makes it the backer listed in mode 3.
            admin.Get("/Bookmarks/Show.aspx?BookmarkID=" + id).Post("Bookmark$Skin$VoteButton");

            string tab = "/Bookmarks/RelateMessages.aspx?BookmarkID=" + id + "&ShowMode=";
            Browser visitor = site.As(null).Get(tab + "1");
            Assert.Contains("<p>标签页的评论</p>", visitor.Html);
            // An empty comment from bob, and one posted after the sign-in lapsed, are both
            // refused, so mode 1 keeps a single comment.
            Browser bob = site.As("bob").Get(tab + "1").Post("RelateMessages$Skin$SaveCommentButton", new Dictionary<string, string> { ["RelateMessages$Skin$Comment"] = "" });
            bob.Get(tab + "1").Lapsed().Post("RelateMessages$Skin$SaveCommentButton", new Dictionary<string, string> { ["RelateMessages$Skin$Comment"] = "登录过期后的评论" });
            Assert.Single(Regex.Matches(visitor.Get(tab + "1").Html, "<div class=\"comment\">"));
            // Mode 1 renders no savers list.
            Assert.DoesNotContain("BookmarkUsersDiv", visitor.Html);
            visitor.Get(tab + "2");
            Assert.Matches("_BookmarkUser_\\d+\" target=\"_blank\" href=\"/User/Bookmarks.aspx\\?UserDomainName=admin\">管理员</a>", visitor.Html);
            Assert.DoesNotContain("UserDomainName=alice", visitor.Html);
            // In mode 2 the saver's tag links to the tag page. The tag name is percent-encoded as
            // UTF-8 with lower-case hex.
            Assert.Contains("收藏到 <a href='/Bookmarks/Tag.aspx?TagName=%e7%ae%a1%e7%90%86%e5%91%98%e6%a0%87%e7%ad%be'", visitor.Html);
            visitor.Get(tab + "3");
            // Mode 3 lists backers with links to their home page, and it leaves out the comments.
            Assert.Matches("_Backer_\\d+\" target=\"_blank\" href=\"/User/IndexHome.aspx\\?UserDomainName=admin\">管理员</a>", visitor.Html);
            Assert.DoesNotContain("标签页的评论", visitor.Html);
        }
    }
}
