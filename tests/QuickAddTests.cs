/*
 * Tests the QuickAdd form: who may open it, how query parameters fill it, what a save stores,
 * which texts it refuses, and copying an existing bookmark through BookmarkID. A save posts the
 * UniqueID of the save link, found with Browser.Target, along with any changed fields.
 */
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Bookmarks.Tests
{
    /// <summary>Adding a bookmark with QuickAdd, and copying one.</summary>
    [Collection("site")]
    public class QuickAddTests
    {
        private readonly Site site;

        public QuickAddTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void OnlyAnAdministratorGetsTheForm()
        {
            // An anonymous visitor is redirected to sign-in with a return URL. bob gets 403, and
            // only alice is shown the form.
            Browser visitor = site.As(null).Get("/Bookmarks/QuickAdd.aspx?Title=x");
            Assert.Contains("/stubs/SignIn.aspx?ReturnUrl=", visitor.Url.ToString());
            Assert.Equal(HttpStatusCode.Forbidden, site.As("bob").Get("/Bookmarks/QuickAdd.aspx").Status);
            Assert.Contains("QuickAdd_Skin_SaveButton", site.As("alice").Get("/Bookmarks/QuickAdd.aspx").Html);
        }

        [Fact]
        public void SavingStoresTheFormWithTickedAndNewTags()
        {
            Browser alice = site.As("alice");
            // The first save creates the tag, which then appears as a checkbox on the next form.
            // The & in the second tag checks that its label is encoded.
            site.Add(alice, "旧标签的", "已有标签 Q&A");
            // Title, Url, Excerpt and Category in the query string fill the form and tick category
            // 61.
            alice.Get("/Bookmarks/QuickAdd.aspx?Title=" + WebUtility.UrlEncode("新的网摘") + "&Url=http://quickadd.example/&Excerpt=" + WebUtility.UrlEncode("摘要内容") + "&Category=61");
            Assert.Contains("value=\"新的网摘\"", alice.Html);
            Assert.Contains("value=\"http://quickadd.example/\"", alice.Html);
            Assert.Contains("摘要内容</textarea>", alice.Html);
            Assert.Contains("value=\"61\" checked=\"checked\"", alice.Html);
            Assert.Contains(">Q&amp;A</label>", alice.Html);
            // This finds the existing tag's checkbox so it can be ticked. Group 1 is its form name
            // and group 2 its value.
            Match existing = Regex.Match(alice.Html, "name=\"(QuickAdd\\$Skin\\$Tags\\$\\d+)\" value=\"(\\d+)\" /><label[^>]*>已有标签<");

            // The NewTags text separates names with spaces, commas and semicolons, in both ASCII
            // and full-width forms. Each name must become its own tag, as the loop below checks.
            alice.Post(alice.Target("QuickAdd_Skin_SaveButton"), new Dictionary<string, string>
            {
                [existing.Groups[1].Value] = existing.Groups[2].Value,
                ["QuickAdd$Skin$NewTags"] = "甲 乙,丙;丁　戊，己；庚",
                ["QuickAdd$Skin$Rate"] = "4",
            });
            Assert.Contains("网摘添加成功", alice.Html);
            // After a successful save, the form's table is no longer rendered.
            Assert.DoesNotContain("QuickAdd_Skin_table1", alice.Html);

            alice.Get("/User/ManageBookmarks.aspx?UserDomainName=alice");
            // A tempered pattern takes only the row with the new title, from its <tr> to the next
            // </tr>.
            string row = Regex.Match(alice.Html, "<tr>(?:(?!</tr>).)*title=\"新的网摘\"(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
            foreach (string tag in new[] { "已有标签", "甲", "乙", "丙", "丁", "戊", "己", "庚" })
                Assert.Contains(">" + tag + "(", row);
            // Rate 4 and category 61 appear in the row as text.
            Assert.Contains("<td>四星</td>", row);
            Assert.Contains(">电子书籍</a>", row);
        }

        [Fact]
        public void AnAlreadySavedUrlIsRefusedAndTooLongTextsAreNotSaved()
        {
            Browser alice = site.As("alice");
            alice.Get("/Bookmarks/QuickAdd.aspx?Title=dup&Url=http://duplicate.example/");
            // A Brief over 2000 characters, and then a Comment over 4000, are each refused with a
            // message, and nothing is saved.
            alice.Post(alice.Target("QuickAdd_Skin_SaveButton"), new Dictionary<string, string> { ["QuickAdd$Skin$Brief"] = new string('b', 2001) });
            Assert.Contains("摘要不能超过 2000 个字</span>", alice.Html);
            alice.Post(alice.Target("QuickAdd_Skin_SaveButton"), new Dictionary<string, string> { ["QuickAdd$Skin$Brief"] = "b", ["QuickAdd$Skin$Comment"] = new string('c', 4001) });
            Assert.Contains("评论不能超过 4000 个字</span>", alice.Html);
            Assert.DoesNotContain("网摘添加成功", alice.Html);

            alice.Get("/Bookmarks/QuickAdd.aspx?Title=dup&Url=http://duplicate.example/");
            alice.Post(alice.Target("QuickAdd_Skin_SaveButton"));
            Assert.Contains("网摘添加成功", alice.Html);
            // Once the URL is saved, opening the form for it again shows a message and renders the
            // save link with aspNetDisabled and no postback.
            alice.Get("/Bookmarks/QuickAdd.aspx?Title=dup&Url=http://duplicate.example/");
            Assert.Contains("您已经收藏该网摘，无需再次收藏", alice.Html);
            Assert.Contains("<a id=\"QuickAdd_Skin_SaveButton\" class=\"aspNetDisabled\">", alice.Html);
        }

        [Fact]
        public void CopyingFillsTheFormFromTheBookmark()
        {
            int id = site.Add(site.As("admin"), "被复制的", "", 25);
            // Opening QuickAdd with a BookmarkID fills it with that bookmark's title and category
            // 25. Saving the form adds a second user to the bookmark.
            Browser alice = site.As("alice").Get("/Bookmarks/QuickAdd.aspx?BookmarkID=" + id);
            Assert.Contains("value=\"被复制的\"", alice.Html);
            Assert.Contains("value=\"25\" checked=\"checked\"", alice.Html);
            alice.Post(alice.Target("QuickAdd_Skin_SaveButton"));
            Assert.Contains("共有 2 人收藏", site.As(null).Get("/Bookmarks/Default.aspx?SortBy=1").Html);
        }
    }
}
