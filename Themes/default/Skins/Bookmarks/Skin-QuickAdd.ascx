<%@ Control Language="C#" %>
<h2><asp:Literal ID="PageTitle" runat="server" /></h2>
<sb:StatusMessage ID="StatusMessage" runat="server" Visible="false" />
<table id="table1" runat="server" class="quickAdd">
    <tr><td>标题</td><td><asp:TextBox ID="Title" runat="server" Columns="60" /></td></tr>
    <tr><td>网址</td><td><asp:TextBox ID="BookmarkUrl" runat="server" Columns="60" /></td></tr>
    <tr><td>缩略图</td><td><asp:TextBox ID="Thumbnail" runat="server" Columns="60" /></td></tr>
    <tr><td>摘要</td><td><asp:TextBox ID="Brief" runat="server" TextMode="MultiLine" Rows="4" Columns="60" />
        <asp:CustomValidator ID="CustomValidatorBrief" runat="server" ErrorMessage="摘要不能超过 2000 个字" Display="Dynamic" /></td></tr>
    <tr><td>评论</td><td><asp:TextBox ID="Comment" runat="server" TextMode="MultiLine" Rows="4" Columns="60" />
        <asp:CustomValidator ID="CustomValidatorComment" runat="server" ErrorMessage="评论不能超过 4000 个字" Display="Dynamic" /></td></tr>
    <tr><td>标签</td><td><sb:UserTagsCheckBoxList ID="Tags" runat="server" RepeatDirection="Horizontal" />
        <asp:Literal ID="NoTagsToolTip" runat="server" Visible="false" /></td></tr>
    <tr><td>新标签</td><td><asp:TextBox ID="NewTags" runat="server" Columns="60" /> 多个标签用空格、逗号或分号隔开</td></tr>
    <tr><td>公开</td><td><sb:YesNoRadioButtonList ID="IsPrivate" runat="server" /></td></tr>
    <tr><td>评级</td><td><sb:RateRadioButtonList ID="Rate" runat="server" /></td></tr>
    <tr><td>分类</td><td><sb:BookmarkCategoryRadioButtonList ID="CategoryID" runat="server" /></td></tr>
</table>
<div id="ButtonDIV" runat="server">
    <asp:LinkButton ID="SaveButton" runat="server" Text="保存" />
    <asp:LinkButton ID="CancelButton" runat="server" Text="取消" />
</div>
