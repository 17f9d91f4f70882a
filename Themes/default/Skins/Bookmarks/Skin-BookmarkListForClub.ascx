<%@ Control Language="C#" %>
<div class="breadCrumb"><asp:Literal ID="BreadCrumb" runat="server" /></div>
<asp:Repeater ID="CommendedPostsRepeater" runat="server">
    <ItemTemplate>
        <div class="bookmark">
            <div class="vote">
                <asp:HyperLink ID="BackerCount" runat="server" />
                <asp:LinkButton ID="VoteButton" runat="server" CommandName="Vote" Text="支持" Visible="false" />
                <div id="IsVotedDiv" runat="server" visible="false"><asp:Literal ID="IsVoted" runat="server" Text="已支持" /></div>
            </div>
            <h3><asp:HyperLink ID="Title" runat="server" /></h3>
            <asp:Image ID="Thumbnail" runat="server" Visible="false" />
            <p><asp:Literal ID="Brief" runat="server" /></p>
            <p><asp:HyperLink ID="BookmarkUrl" runat="server" /></p>
            <p>分类：<asp:HyperLink ID="Category" runat="server" /></p>
            <p class="tags">标签：<asp:Literal ID="Tags" runat="server" /></p>
            <p><asp:HyperLink ID="Author" runat="server" /> <asp:Literal ID="CreateDate" runat="server" /> <asp:HyperLink ID="CopyButton" runat="server" Visible="false" /></p>
            <p><asp:HyperLink ID="CommentCount" runat="server" /> <asp:HyperLink ID="UserCount" runat="server" /> <asp:Literal ID="HitTimes" runat="server" /> <asp:Literal ID="DayHitTimes" runat="server" /></p>
            <p>推荐人：<asp:HyperLink ID="Commender" runat="server" /> <asp:Literal ID="CommendedDate" runat="server" /></p>
            <p>
                <sb:ModalLink ID="UpdateButton" runat="server" Visible="false" />
                <asp:LinkButton ID="DeleteButton" runat="server" Visible="false" />
                <sb:ModalLink ID="CommendButton" runat="server" Visible="false" />
                <sb:ModalLink ID="CommendToMyClubButton" runat="server" Text="[推荐到群组]" />
            </p>
        </div>
    </ItemTemplate>
</asp:Repeater>
<sb:Pager ID="Pager" runat="server" />
