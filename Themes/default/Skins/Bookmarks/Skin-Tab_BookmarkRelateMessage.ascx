<%@ Control Language="C#" %>
<p>
    <asp:HyperLink ID="BackerCount" runat="server" />
    <asp:LinkButton ID="VoteButton" runat="server" Text="支持" />
    <span id="IsVotedDiv" runat="server" visible="false"><asp:Literal ID="IsVoted" runat="server" Text="已支持" /></span>
    <asp:LinkButton ID="DeleteButton" runat="server" Text="删除" />
</p>
<asp:Repeater ID="CommentsRepeater" runat="server">
    <ItemTemplate>
        <div class="comment">
            <sb:UserAvatar ID="Avatar" runat="server" />
            <asp:HyperLink ID="Author" runat="server" /> <asp:Literal ID="CreateDate" runat="server" />
            <p><asp:Literal ID="Comment" runat="server" /></p>
        </div>
    </ItemTemplate>
</asp:Repeater>
<div id="BookmarkUsersDiv" runat="server" visible="false">
    <asp:Repeater ID="BookmarkUsersRepeater" runat="server">
        <ItemTemplate>
            <div class="bookmarkUser">
                <sb:UserAvatar ID="Avatar" runat="server" />
                <asp:HyperLink ID="BookmarkUser" runat="server" /> <asp:Literal ID="CreateDate" runat="server" />
                <asp:Literal ID="SaveControl" runat="server" /> <asp:Literal ID="Tags" runat="server" />
            </div>
        </ItemTemplate>
    </asp:Repeater>
</div>
<div id="BackersDiv" runat="server" visible="false">
    <asp:Repeater ID="BackersRepeater" runat="server">
        <ItemTemplate>
            <div class="backer"><sb:UserAvatar ID="Avatar" runat="server" /> <asp:HyperLink ID="Backer" runat="server" /></div>
        </ItemTemplate>
    </asp:Repeater>
</div>
<p><asp:TextBox ID="Comment" runat="server" TextMode="MultiLine" Rows="5" Columns="60" /></p>
<p><asp:LinkButton ID="SaveCommentButton" runat="server" Text="发表评论" /></p>
