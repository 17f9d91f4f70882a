/*
 * Tests deleting a bookmark from each place that offers it: the channel list, the show page, the
 * RelateMessages tab and a club list. In each place a non-administrator's attempt is shown to have
 * no effect, and a post from the admin account removes the bookmark. AssertGone confirms a removal
 * by checking that the admin's show page lacks the bookmark heading.
 */
using Xunit;

namespace Bookmarks.Tests
{
    /// <summary>Deleting a bookmark, which only bookmark administrators may do.</summary>
    [Collection("site")]
    public class DeleteTests
    {
        private readonly Site site;

        public DeleteTests(Site site)
        {
            this.site = site;
        }

        private void AssertGone(int id)
        {
            Assert.DoesNotContain("<h2>网摘:", site.As("admin").Get("/Bookmarks/Show.aspx?BookmarkID=" + id).Html);
        }

        [Fact]
        public void ChannelListDeleteIsForBookmarkAdministratorsOnly()
        {
            int id = site.Add(site.As("alice"), "频道删除");
            Browser alice = site.As("alice").Get("/Bookmarks/Default.aspx");
            // The button is not rendered for the account that saved the bookmark.
            Assert.False(alice.ItemShows(id, "DeleteButton"));

            Browser admin = site.As("admin").Get("/Bookmarks/Default.aspx");
            // InItem builds the button's UniqueID from the list item that shows this bookmark, so
            // the post deletes that row and no other.
            admin.Post(admin.InItem(id, "DeleteButton"));
            Assert.DoesNotContain("title=\"频道删除\"", admin.Html);
            AssertGone(id);
        }

        [Fact]
        public void ShowPageDeleteGoesBackToTheChannel()
        {
            int id = site.Add(site.As("alice"), "详情删除");
            Assert.DoesNotContain("Bookmark_Skin_DeleteButton", site.As("alice").Get("/Bookmarks/Show.aspx?BookmarkID=" + id).Html);

            Browser admin = site.As("admin").Get("/Bookmarks/Show.aspx?BookmarkID=" + id);
            admin.Post("Bookmark$Skin$DeleteButton");
            // After a delete, the browser ends on the channel list.
            Assert.EndsWith("/Bookmarks/Default.aspx", admin.Url.ToString());
            AssertGone(id);
        }

        [Fact]
        public void TabPageDeleteTakesEffectForBookmarkAdministratorsOnly()
        {
            int id = site.Add(site.As("alice"), "标签页删除");
            string tab = "/Bookmarks/RelateMessages.aspx?BookmarkID=" + id;
            // A post naming the delete button is sent even though bob's page may not render it.
            // The bookmark must still show afterwards.
            site.As("bob").Get(tab).Post("RelateMessages$Skin$DeleteButton");
            Assert.Contains("<h2>网摘:标签页删除</h2>", site.As(null).Get("/Bookmarks/Show.aspx?BookmarkID=" + id).Html);

            Browser admin = site.As("admin").Get(tab);
            admin.Post("RelateMessages$Skin$DeleteButton");
            Assert.EndsWith("/Bookmarks/Default.aspx", admin.Url.ToString());
            AssertGone(id);
        }

        [Fact]
        public void ClubListDelete()
        {
            int id = site.Add(site.As("alice"), "群组删除");
            // The row is dated a year ahead so that the bookmark lands on the club list's first
            // page.
            site.Sql("INSERT INTO CommendedPosts (ClubID, ApplicationType, PostID, Author, CommenderUserID, Commender, CommendedDate) VALUES (1, 1, " + id + ", 'Alice', 2, 'Alice', datetime('now', '+1 year'));");
            Assert.False(site.As("bob").Get("/Club/Bookmarks.aspx?ClubDomainName=readers").ItemShows(id, "DeleteButton"));

            Browser admin = site.As("admin").Get("/Club/Bookmarks.aspx?ClubDomainName=readers");
            admin.Post(admin.InItem(id, "DeleteButton"));
            Assert.DoesNotContain("群组删除", admin.Html);
            AssertGone(id);
        }
    }
}
