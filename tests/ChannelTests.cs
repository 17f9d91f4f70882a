using Xunit;

namespace Bookmarks.Tests
{
    [Collection("site")]
    public class ChannelTests
    {
        private readonly Site site;

        public ChannelTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void ChannelPageShowsTheCategoryLinks()
        {
            Browser browser = site.As(null).Get("/Bookmarks/Default.aspx");
            Assert.Contains("href=\"/Bookmarks/Default.aspx?Category=71\">商品</a>", browser.Html);
        }
    }
}
