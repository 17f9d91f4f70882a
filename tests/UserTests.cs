/*
 * Drives the site through Browser sessions made by site.As to check a user's bookmark list page
 * and its manage page. Each test first creates saves with site.Add, which returns the new
 * bookmark's id. It then loads pages and checks the returned HTML, or posts back a named control
 * and checks the page that comes back. A null user stands for an anonymous visitor.
 */
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Bookmarks.Tests
{
    /// <summary>A user's own list of bookmarks, its menu, and managing it.</summary>
    [Collection("site")]
    public class UserTests
    {
        /// <summary>
        /// Shared by every class in the "site" collection, so saves made by one test stay visible
        /// to later ones; each test uses titles of its own.
        /// </summary>
        private readonly Site site;

        public UserTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void OwnerSeesHisPrivateSavesAndOthersThePublicOnes()
        {
            Browser alice = site.As("alice");
            site.Add(alice, "公开的收藏");
            // The fifth argument marks the save private, and 21 is its category id.
            site.Add(alice, "私有的收藏", "", 21, true);

            alice.Get("/User/Bookmarks.aspx?UserDomainName=alice");
            Assert.Contains("<h2>Alice的网摘</h2>", alice.Html);
            Assert.Contains("title=\"私有的收藏\"", alice.Html);
            Assert.Contains("title=\"此网摘已经设置为私有，只有收藏者有权限查看\"", alice.Html);
            // The anonymous visitor, another user and admin each see only the public save.
            foreach (string user in new[] { null, "bob", "admin" })
            {
                Browser other = site.As(user).Get("/User/Bookmarks.aspx?UserDomainName=alice");
                Assert.Contains("title=\"公开的收藏\"", other.Html);
                Assert.DoesNotContain("私有的收藏", other.Html);
            }
        }

        [Fact]
        public void CategoryAndTagFilterTheListAndExtendItsTitle()
        {
            Browser admin = site.As("admin");
            site.Add(admin, "游戏收藏", "", 51);
            // The tag text holds two tags split on the space, 空间标签 and S&P; the tag filter below
            // expects this save alone under 空间标签.
            site.Add(admin, "标签收藏", "空间标签 S&P");

            Browser visitor = site.As(null).Get("/User/Bookmarks.aspx?UserDomainName=admin&Category=51");
            Assert.Contains("<h2>管理员的网摘>>游戏</h2>", visitor.Html);
            Assert.Contains("title=\"游戏收藏\"", visitor.Html);
            Assert.DoesNotContain("标签收藏", visitor.Html);
            visitor.Get("/User/Bookmarks.aspx?UserDomainName=admin&TagName=" + WebUtility.UrlEncode("空间标签"));
            Assert.Contains("<h2>管理员的网摘>>空间标签</h2>", visitor.Html);
            Assert.Contains("title=\"标签收藏\"", visitor.Html);
            Assert.DoesNotContain("游戏收藏", visitor.Html);
            // The tag list shows S&P HTML-encoded, with a count of 1.
            Assert.Contains(">S&amp;P<span class='annotation'>(1)</span>", visitor.Html);
        }

        [Fact]
        public void OwnerAndBookmarkAdministratorsDeleteSaves()
        {
            Browser alice = site.As("alice"), admin = site.As("admin");
            int id = site.Add(alice, "要删除的收藏"), other = site.Add(alice, "管理员删除的收藏");
            alice.Get("/User/Bookmarks.aspx?UserDomainName=alice");
            // InItem gives the name of the delete button in that save's row, and Post sends it
            // back as the clicked control.
            alice.Post(alice.InItem(id, "DeleteButton"));
            Assert.DoesNotContain("要删除的收藏", alice.Html);
            // After the list delete, the Show page still renders the save for admin, so the save
            // is expected to leave only the owner's list.
            Assert.Contains("<h2>网摘:要删除的收藏</h2>", site.As("admin").Get("/Bookmarks/Show.aspx?BookmarkID=" + id).Html);
            admin.Get("/User/Bookmarks.aspx?UserDomainName=alice").Post(admin.InItem(other, "DeleteButton"));
            Assert.DoesNotContain("管理员删除的收藏", admin.Html);
        }

        [Fact]
        public void MenuIsForTheOwnerAndBookmarkAdministratorsOnly()
        {
            foreach (string user in new[] { "bob", "admin" })
            {
                Browser browser = site.As(user).Get("/User/Bookmarks.aspx?UserDomainName=bob");
                Assert.Contains("id=\"Menu_Skin_CreateBookmark\" href=\"/Bookmarks/QuickAdd.aspx\"", browser.Html);
                Assert.Contains("id=\"Menu_Skin_ManageBookmarks\" href=\"/User/ManageBookmarks.aspx?UserDomainName=bob\"", browser.Html);
                Assert.Contains("id=\"Menu_Skin_ManageBookmarkTags\"", browser.Html);
            }
            foreach (string user in new[] { null, "carol" })
                Assert.DoesNotContain("Menu_Skin", site.As(user).Get("/User/Bookmarks.aspx?UserDomainName=bob").Html);
        }

        [Fact]
        public void ManagingIsForTheOwnerAndBookmarkAdministratorsOnly()
        {
            // An anonymous visitor is sent to the sign-in page, while a signed-in user who is
            // neither owner nor admin gets 403.
            Assert.Contains("/stubs/SignIn.aspx?ReturnUrl=", site.As(null).Get("/User/ManageBookmarks.aspx?UserDomainName=bob").Url.ToString());
            Assert.Equal(HttpStatusCode.Forbidden, site.As("carol").Get("/User/ManageBookmarks.aspx?UserDomainName=bob").Status);
            foreach (string user in new[] { "bob", "admin" })
                Assert.Contains("<h2>管理网摘</h2>", site.As(user).Get("/User/ManageBookmarks.aspx?UserDomainName=bob").Html);
        }

        [Fact]
        public void ManageListsTheSavesTwentyAPageAndDeletesTheTickedOnes()
        {
            // The list is sorted by tag words, last first: these tags come before any other of admin's.
            Browser admin = site.As("admin");
            // Makes 21 saves tagged ｚ管理00 to ｚ管理20 in category 24, with only the first one
            // private. Sorted last first, ｚ管理20 down to ｚ管理01 fill the 20 rows of page one, and
            // ｚ管理00 falls to page two.
            for (int i = 0; i <= 20; i++)
                site.Add(admin, "管理" + i.ToString("00"), "ｚ管理" + i.ToString("00"), 24, i == 0);

            admin.Get("/User/ManageBookmarks.aspx?UserDomainName=admin");
            Assert.Equal(20, Regex.Matches(admin.Html, "title=\"管理\\d+\"").Count);
            // Cuts out the single table row that holds 管理20, so the checks below look only at that
            // save's cells.
            string row = Regex.Match(admin.Html, "<tr>(?:(?!</tr>).)*title=\"管理20\"(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
            Assert.Contains("<td>未评级</td>", row);
            Assert.Contains("href=\"/User/Bookmarks.aspx?UserDomainName=admin&amp;Category=24\">音乐</a>", row);
            Assert.Contains(">ｚ管理20(1)</a>", row);
            Assert.Contains("title=\"公开\" src=\"../Utility/Icons/icon_true.gif\"", row);
            Assert.Contains(">编辑</a>", row);

            // Posting the pager with argument 1 must bring up the page holding 管理00.
            admin.Post("ManageBookmarks$Skin$Pager", null, "1");
            Assert.Matches(new Regex("title=\"管理00\"(?:(?!</tr>).)*title=\"私有\" src=\"../Utility/Icons/icon_false.gif\"", RegexOptions.Singleline), admin.Html);
            // 管理00 is the first row on that page, so the first selector checkbox found belongs to
            // it.
            Match selector = Regex.Match(admin.Html, "name=\"([^\"]+Selector)\" value=\"\\d+\"");
            admin.Post("ManageBookmarks$Skin$BatchDeleteButton", new Dictionary<string, string> { [selector.Groups[1].Value] = "on" });
            Assert.DoesNotContain("title=\"管理00\"", admin.Html);
            Assert.DoesNotContain("管理00", site.As("admin").Get("/User/Bookmarks.aspx?UserDomainName=admin").Html);

            // The tag ｚｚ sorts ahead of the ｚ管理 tags, which puts this save on page one, where its
            // title must show HTML-encoded.
            site.Add(admin, "管理 R&D", "ｚｚ");
            Assert.Contains(">管理 R&amp;D</a>", admin.Get("/User/ManageBookmarks.aspx?UserDomainName=admin").Html);
        }
    }
}
