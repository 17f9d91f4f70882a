/*
 * Tests the bookmark channel pages as a visitor sees them in the rendered HTML. Each test adds its
 * own bookmarks through the shared Site and then loads pages with a Browser. It checks the output
 * by substring or regular expression. Every class in the "site" collection uses one running site
 * and one database. For that reason the assertions look for titles unique to each test, and a
 * count is asserted only for navigation links or for a category that only one test fills.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Bookmarks.Tests
{
    /// <summary>The channel's list, its tag page, search and the site's recommended bookmarks.</summary>
    [Collection("site")]
    public class ChannelTests
    {
        /// <summary>
        /// The fixture shared by the "site" collection, so these tests see rows that other classes
        /// have added.
        /// </summary>
        private readonly Site site;

        public ChannelTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void ListShowsBookmarksWithCountsTagsAndNavigation()
        {
            // The bookmark is added with one new tag, so the list should show one saver, and the
            // tag should carry a count of 1.
            int id = site.Add(site.As("admin"), "频道列表", "频道标签");
            // As(null) gives a browser with no sign-in.
            Browser visitor = site.As(null).Get("/Bookmarks/Default.aspx");

            Assert.Contains("title=\"频道列表\"", visitor.Html);
            Assert.Contains("共有 1 人收藏", visitor.Html);
            // In the HTML the & of the comment link's query string is encoded as &amp;.
            Assert.Contains("href=\"/Bookmarks/Show.aspx?BookmarkID=" + id + "&amp;ShowMode=1\">评论(0)</a>", visitor.Html);
            Assert.Contains(">频道标签<span class='annotation'>(1)</span>", visitor.Html);
            // These two counts depend only on the navigation links, which are ten category links
            // and seven SortBy links on Category=0, not on any data.
            Assert.Equal(10, Regex.Matches(visitor.Html, "href=\"/Bookmarks/Default.aspx\\?Category=\\d+\">").Count);
            Assert.Equal(7, Regex.Matches(visitor.Html, "href=\"/Bookmarks/Default.aspx\\?Category=0&amp;SortBy=\\d\"").Count);
            // With no SortBy in the URL, the create-date ranking is the one marked selected.
            Assert.Contains("id=\"BookmarkList_Skin_RankByCreateDateLi\" class=\"selected\"", visitor.Html);
        }

        [Fact]
        public void SortOrdersFollowTheirCountsAndMarkTheActiveLink()
        {
            Browser admin = site.As("admin"), alice = site.As("alice");
            int saved = site.Add(admin, "收藏多的");
            // A second user saves the same bookmark by opening QuickAdd with its BookmarkID, which
            // raises its user count above the newer bookmark's.
            alice.Get("/Bookmarks/QuickAdd.aspx?BookmarkID=" + saved).Post(alice.Target("QuickAdd_Skin_SaveButton"));
            int newest = site.Add(admin, "最新的");

            // SortBy=2 selects the user-count ranking, so the more-saved title must come first.
            // SortBy=1 then puts the newest first.
            Browser visitor = site.As(null).Get("/Bookmarks/Default.aspx?SortBy=2");
            Assert.Contains("id=\"BookmarkList_Skin_RankByUserCountLi\" class=\"selected\"", visitor.Html);
            Assert.True(visitor.Html.IndexOf("title=\"收藏多的\"") < visitor.Html.IndexOf("title=\"最新的\""));
            visitor.Get("/Bookmarks/Default.aspx?SortBy=1");
            Assert.True(visitor.Html.IndexOf("title=\"最新的\"") < visitor.Html.IndexOf("title=\"收藏多的\""));
        }

        [Fact]
        public void PagerShowsTenAPageAndPostsBackForTheRest()
        {
            Browser admin = site.As("admin");
            // This adds eleven bookmarks in category 71, one more than a page holds. 商品0 is the
            // oldest, so under the default create-date order it falls to the second page.
            for (int i = 0; i < 11; i++)
                site.Add(admin, "商品" + i, "", 71);

            Browser visitor = site.As(null).Get("/Bookmarks/Default.aspx?Category=71");
            Assert.Equal(10, Regex.Matches(visitor.Html, "title=\"商品\\d+\"").Count);
            Assert.DoesNotContain("title=\"商品0\"", visitor.Html);
            // The pager postback takes the page index as its argument, and 1 opens the second
            // page.
            visitor.Post("BookmarkList$Skin$Pager", null, "1");
            Assert.Single(Regex.Matches(visitor.Html, "title=\"商品\\d+\""));
            Assert.Contains("title=\"商品0\"", visitor.Html);
        }

        [Fact]
        public void TagPageListsOnlyThatTagUnderItsHeading()
        {
            Browser admin = site.As("admin");
            site.Add(admin, "有标签的", "专用标签");
            site.Add(admin, "没有标签的");

            // The tag name is percent-escaped as UTF-8 for the query string.
            Browser visitor = site.As(null).Get("/Bookmarks/Tag.aspx?TagName=" + System.Uri.EscapeDataString("专用标签"));
            Assert.Contains("标签“专用标签”下的网摘", visitor.Html);
            Assert.Contains("title=\"有标签的\"", visitor.Html);
            Assert.DoesNotContain("title=\"没有标签的\"", visitor.Html);
            Assert.DoesNotContain("CagegoryNav", visitor.Html);
        }

        [Fact]
        public void SearchLandsOnTheSearchSitesResultsForTheKeyword()
        {
            Browser admin = site.As("admin");
            site.Add(admin, "可以搜到的 Needle");
            site.Add(admin, "私有的 Needle", "", 21, true);

            Browser visitor = site.As(null).Get("/Bookmarks/Default.aspx");
            // There is no event target. Instead the button's name and value are sent, as a submit
            // button would send them. The lower-case keyword must still find the title written
            // with a capital N.
            visitor.Post(null, new Dictionary<string, string> { ["SearchBlock$Skin$PostKeyword"] = "needle", ["SearchBlock$Skin$SearchButton"] = "搜索网摘" });
            // Browser.Url holds the final request URI, so this shows that the post was redirected
            // to the search site with the keyword.
            Assert.EndsWith("/stubs/SearchSite/Bookmarks/Results.aspx?Keyword=needle", visitor.Url.ToString());
            Assert.Contains(">可以搜到的 Needle</a>", visitor.Html);
            Assert.DoesNotContain("私有的 Needle", visitor.Html);
        }

        [Fact]
        public void ChannelShowsTheSitesRecommendedBookmarks()
        {
            int id = site.Add(site.As("admin"), "推荐给全站的 R&D");
            // The row is written straight into CommendedItems with CommendType 1 and the current
            // time.
            site.Sql("INSERT INTO CommendedItems (CommendType, ItemID, CommendedDate) VALUES (1, " + id + ", datetime('now'));");

            Browser visitor = site.As(null).Get("/Bookmarks/Default.aspx");
            // The & in the title must be encoded in both the title attribute and the link text.
            // The ctl and item numbers vary, so the pattern matches them with \d+.
            Assert.Matches("CommendBookmarks_ctl\\d+_BookmarkName_\\d+\" title=\"推荐给全站的 R&amp;D\" href=\"/Bookmarks/Show.aspx\\?BookmarkID=" + id + "\">推荐给全站的 R&amp;D</a>", visitor.Html);
            Assert.Matches("CommendBookmarks_ctl\\d+_BookmarkOwner_\\d+\" href=\"/User/Bookmarks.aspx\\?UserDomainName=admin\">管理员</a>", visitor.Html);
        }
    }
}
