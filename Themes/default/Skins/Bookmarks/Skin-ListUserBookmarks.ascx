<%@ Control Language="C#" %>
<h2><asp:Literal ID="PageTitle" runat="server" /></h2>
<asp:Repeater ID="BookmarksRepeater" runat="server">
    <ItemTemplate>
        <div class="bookmark">
            <ul id="VoteUL" runat="server" class="vote">
                <li><asp:HyperLink ID="BackerCount" runat="server" Visible="false" /></li>
                <li><asp:LinkButton ID="VoteButton" runat="server" CommandName="Vote" Text="支持" Visible="false" />
                    <div id="IsVotedDiv" runat="server" visible="false"><asp:Literal ID="IsVoted" runat="server" Text="已支持" Visible="false" /></div></li>
            </ul>
            <h3><asp:HyperLink ID="Title" runat="server" /> <asp:Image ID="PrivateTypeImage" runat="server" ImageUrl="~/Utility/Icons/icon_false.gif" Visible="false" /></h3>
            <asp:Image ID="Thumbnail" runat="server" Visible="false" />
            <p><asp:Literal ID="Brief" runat="server" /></p>
            <p><asp:HyperLink ID="BookmarkUrl" runat="server" /></p>
            <p>分类：<asp:HyperLink ID="Category" runat="server" /></p>
            <p class="tags">标签：<asp:Literal ID="Tags" runat="server" /></p>
            <p><asp:HyperLink ID="Author" runat="server" /> <asp:Literal ID="CreateDate" runat="server" /> <asp:HyperLink ID="CopyButton" runat="server" Visible="false" /></p>
            <p><asp:HyperLink ID="CommentCount" runat="server" /> <asp:HyperLink ID="UserCount" runat="server" /> <asp:Literal ID="HitTimes" runat="server" /> <asp:Literal ID="WeekHitTimes" runat="server" /> <asp:Literal ID="DayHitTimes" runat="server" /></p>
            <p>
                <asp:HyperLink ID="UpdateButton" runat="server" Text="编辑" Visible="false" />
                <asp:LinkButton ID="DeleteButton" runat="server" Visible="false" />
                <sb:ModalLink ID="CommendButton" runat="server" Text="推荐到首页" Visible="false" />
                <sb:ModalLink ID="CommendToMyClubButton" runat="server" Text="推荐到群组" />
            </p>
        </div>
    </ItemTemplate>
</asp:Repeater>
<sb:PostBackPager ID="Pager" runat="server" />
