<%@ Control Language="C#" %>
<ul class="bookmarkCategories">
    <li><asp:HyperLink ID="Category0" runat="server" Text="全部" /></li>
    <li><asp:HyperLink ID="Category11" runat="server" Text="站点" /></li>
    <li><asp:HyperLink ID="Category21" runat="server" Text="文章" /></li>
    <li><asp:HyperLink ID="Category22" runat="server" Text="图片" /></li>
    <li><asp:HyperLink ID="Category23" runat="server" Text="视频" /></li>
    <li><asp:HyperLink ID="Category24" runat="server" Text="音乐" /></li>
    <li><asp:HyperLink ID="Category25" runat="server" Text="动画" /></li>
    <li><asp:HyperLink ID="Category51" runat="server" Text="游戏" /></li>
    <li><asp:HyperLink ID="Category61" runat="server" Text="电子书籍" /></li>
    <li><asp:HyperLink ID="Category71" runat="server" Text="商品" /></li>
</ul>
