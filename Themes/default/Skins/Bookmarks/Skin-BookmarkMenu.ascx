<%@ Control Language="C#" %>
<ul class="bookmarkMenu">
    <li><asp:HyperLink ID="CreateBookmark" runat="server" Text="添加网摘" /></li>
    <li><asp:HyperLink ID="ManageBookmarks" runat="server" Text="管理网摘" /></li>
    <li><asp:HyperLink ID="ManageBookmarkTags" runat="server" Text="管理网摘标签" /></li>
</ul>
