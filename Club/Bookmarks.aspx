<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>圈友推荐的网摘</title></head>
<body>
<form runat="server">
    <sb:BookmarkListForClub ID="ClubBookmarks" runat="server" />
    <sb:ClubBookmarkRepeater ID="LatestBookmarks" runat="server">
        <HeaderTemplate><h3>最新推荐</h3><ul></HeaderTemplate>
        <ItemTemplate><li><asp:HyperLink ID="Title" runat="server" /> <asp:HyperLink ID="Author" runat="server" /> <asp:Literal ID="CreateDate" runat="server" /> 推荐于 <asp:Literal ID="CommendedDate" runat="server" /></li></ItemTemplate>
        <FooterTemplate></ul><asp:HyperLink ID="More" runat="server" Text="更多" /></FooterTemplate>
    </sb:ClubBookmarkRepeater>
    <sb:ClubBookmarkRepeater ID="MyBookmarks" runat="server" OnlyShowMyBookmarks="true">
        <HeaderTemplate><h3>我推荐的网摘</h3><ul></HeaderTemplate>
        <ItemTemplate><li><asp:HyperLink ID="Title" runat="server" /> <asp:HyperLink ID="Author" runat="server" /> <asp:Literal ID="CreateDate" runat="server" /> 推荐于 <asp:Literal ID="CommendedDate" runat="server" /></li></ItemTemplate>
        <FooterTemplate></ul><asp:HyperLink ID="More" runat="server" Text="更多" /></FooterTemplate>
    </sb:ClubBookmarkRepeater>
</form>
</body>
</html>
