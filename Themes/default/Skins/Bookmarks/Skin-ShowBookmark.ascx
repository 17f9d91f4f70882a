<%@ Control Language="C#" %>
<sb:StatusMessage ID="BookMarkStatusMessage" runat="server" Visible="false" />
<div id="showBookMarkBlock" runat="server" class="bookmark">
    <h2><asp:Literal ID="BookmarkTitle" runat="server" /></h2>
    <div class="vote">
        <asp:HyperLink ID="BackerCount" runat="server" />
        <asp:LinkButton ID="VoteButton" runat="server" Text="支持" Visible="false" />
        <div id="IsVotedDiv" runat="server" visible="false"><asp:Literal ID="IsVoted" runat="server" Text="已支持" /></div>
    </div>
    <h3><asp:HyperLink ID="Title" runat="server" /> <asp:Image ID="PrivateTypeImage" runat="server" ImageUrl="~/Utility/Icons/icon_false.gif" Visible="false" /></h3>
    <asp:Image ID="Thumbnail" runat="server" Visible="false" />
    <p><asp:Literal ID="Brief" runat="server" /></p>
    <p><asp:HyperLink ID="BookmarkUrl" runat="server" /></p>
    <p>分类：<asp:HyperLink ID="Category" runat="server" /></p>
    <p class="tags">标签：<asp:Literal ID="Tags" runat="server" EnableViewState="false" /></p>
    <p><asp:HyperLink ID="Author" runat="server" /> <asp:Literal ID="CreateDate" runat="server" /> <asp:HyperLink ID="CopyButton" runat="server" Visible="false" /></p>
    <p><asp:Literal ID="HitTimes" runat="server" /> <asp:Literal ID="DayHitTimes" runat="server" /></p>
    <p>
        <sb:ModalLink ID="UpdateButton" runat="server" Visible="false" />
        <asp:LinkButton ID="DeleteButton" runat="server" Visible="false" />
        <sb:ModalLink ID="CommendButton" runat="server" Visible="false" />
        <sb:ModalLink ID="CommendToMyClubButton" runat="server" Text="推荐到群组" />
    </p>
    <ul class="tabs">
        <li id="CommentsLi" runat="server"><a href="#comments">评论</a></li>
        <li id="UsersLi" runat="server"><a id="UsersButton" runat="server">收藏者</a></li>
        <li id="BackersLi" runat="server"><a id="BackersButton" runat="server">支持者</a></li>
    </ul>
</div>
<div id="CommentsDiv" runat="server" visible="false">
    <a name="comments"></a>
    <asp:Repeater ID="CommentsRepeater" runat="server">
        <ItemTemplate>
            <div class="comment">
                <sb:UserAvatar ID="Avatar" runat="server" />
                <asp:HyperLink ID="Author" runat="server" /> <asp:Literal ID="CreateDate" runat="server" />
                <asp:LinkButton ID="DeleteButton" runat="server" CommandName="Delete" Text="删除" Visible="false" />
                <p><asp:Literal ID="Comment" runat="server" /></p>
            </div>
        </ItemTemplate>
    </asp:Repeater>
    <sb:PostBackPager ID="Pager" runat="server" />
    <ul class="commentForm">
        <li id="CommentLi" runat="server"><asp:TextBox ID="Comment" runat="server" TextMode="MultiLine" Rows="5" Columns="60" /></li>
        <li><asp:Literal ID="MaxLengthPerReply" runat="server" /></li>
        <li id="SaveLi" runat="server"><asp:LinkButton ID="SaveCommentButton" runat="server" Text="发表评论" /></li>
        <li id="SupportLi" runat="server"></li>
    </ul>
</div>
