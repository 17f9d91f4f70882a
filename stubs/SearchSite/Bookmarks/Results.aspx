<%-- Stand-in for the search site (a server of its own): see the README. --%>
<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="SpaceBuilder.Components" %>
<script runat="server">
    // Stand-in for the search site, a server of its own: lists the public bookmarks whose title
    // or brief holds the Keyword that BookmarkFullTextQuery put in the query string.
    protected void Page_Load(object sender, EventArgs e)
    {
        string keyword = Request.QueryString["Keyword"] ?? string.Empty;
        Keyword.Text = HttpUtility.HtmlEncode(keyword);
        Results.DataSource = DataProvider.Query("SELECT b.BookmarkID, b.Title FROM Bookmarks b WHERE (b.Title LIKE @p0 OR b.Brief LIKE @p0) "
            + "AND EXISTS (SELECT 1 FROM UserBookmarks u WHERE u.BookmarkID = b.BookmarkID AND u.IsPrivate = 0) ORDER BY b.BookmarkID DESC",
            delegate(IDataRecord r) { return new string[] { ChannelUrls.Instance().ShowBookmark(Convert.ToInt32(r["BookmarkID"])), (string)r["Title"] }; },
            "%" + keyword + "%");
        Results.DataBind();
    }
</script>
<!DOCTYPE html>
<html>
<head><title>网摘搜索</title></head>
<body>
<h2>搜索“<asp:Literal ID="Keyword" runat="server" />”的网摘</h2>
<asp:Repeater ID="Results" runat="server">
    <HeaderTemplate><ul class="results"></HeaderTemplate>
    <ItemTemplate><li><a href="<%# HttpUtility.HtmlAttributeEncode(((string[])Container.DataItem)[0]) %>"><%# HttpUtility.HtmlEncode(((string[])Container.DataItem)[1]) %></a></li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
</body>
</html>
