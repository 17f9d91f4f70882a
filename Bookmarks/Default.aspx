<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>网摘</title></head>
<body>
<form runat="server">
    <sb:ChannelBookmarkSearchBlock ID="SearchBlock" runat="server" />
    <sb:BookmarkCategoryList ID="CategoryList" runat="server" />
    <sb:CommendBookmarksRepeater ID="CommendBookmarks" runat="server">
        <HeaderTemplate><h3>推荐网摘</h3><ul class="commendBookmarks"></HeaderTemplate>
        <ItemTemplate><li><asp:HyperLink ID="BookmarkName" runat="server" /> <asp:HyperLink ID="BookmarkOwner" runat="server" /></li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </sb:CommendBookmarksRepeater>
    <sb:ListBookmarks ID="BookmarkList" runat="server" />
</form>
</body>
</html>
