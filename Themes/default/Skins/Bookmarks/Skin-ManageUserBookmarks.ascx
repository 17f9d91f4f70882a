<%@ Control Language="C#" %>
<h2><asp:Literal ID="PageTitle" runat="server" /></h2>
<p>
    <asp:HyperLink ID="CreateButton" runat="server" Text="添加网摘" />
    <asp:HyperLink ID="ManageTagsButton" runat="server" Text="管理标签" />
    <asp:LinkButton ID="BatchDeleteButton" runat="server" Text="删除选中的网摘" />
</p>
<table class="manageBookmarks">
    <tr><th></th><th>标题</th><th>评级</th><th>分类</th><th>标签</th><th>公开</th><th>收藏日期</th><th></th></tr>
    <asp:Repeater ID="RepeaterList" runat="server">
        <ItemTemplate>
            <tr>
                <td><asp:CheckBox ID="Selector" runat="server" /></td>
                <td><asp:HyperLink ID="Title" runat="server" /></td>
                <td><asp:Literal ID="Rate" runat="server" /></td>
                <td><asp:HyperLink ID="Category" runat="server" /></td>
                <td><asp:Literal ID="Tags" runat="server" /></td>
                <td><asp:Image ID="IsPrivate" runat="server" /></td>
                <td><asp:Literal ID="CreateDate" runat="server" /></td>
                <td><asp:HyperLink ID="Edit" runat="server" Text="编辑" /></td>
            </tr>
        </ItemTemplate>
    </asp:Repeater>
</table>
<sb:PostBackPager ID="Pager" runat="server" />
