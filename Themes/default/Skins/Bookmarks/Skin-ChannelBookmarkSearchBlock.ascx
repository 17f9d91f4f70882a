<%@ Control Language="C#" %>
<div class="bookmarkSearch">
    <asp:TextBox ID="PostKeyword" runat="server" />
    <asp:Button ID="SearchButton" runat="server" Text="搜索网摘" />
</div>
