<%@ Control Language="C#" %>
<h2 id="SkinTitle" runat="server">网摘</h2>
<h2><asp:Literal ID="BookmarkRankListTitle" runat="server" Visible="false" /></h2>
<div id="CagegoryNav" runat="server" class="categoryNav"><a href="~/Bookmarks/Default.aspx" runat="server">网摘首页</a> &gt;&gt; 分类浏览</div>
<ul class="rankBy">
    <li id="RankByCreateDateLi" runat="server"><asp:HyperLink ID="RankByCreateDate" runat="server" Text="最新收藏" /></li>
    <li id="RankByUserCountLi" runat="server"><asp:HyperLink ID="RankByUserCount" runat="server" Text="收藏最多" /></li>
    <li id="RankByBackerCountLi" runat="server"><asp:HyperLink ID="RankByBackerCount" runat="server" Text="支持最多" /></li>
    <li id="RankByCommentCountLi" runat="server"><asp:HyperLink ID="RankByCommentCount" runat="server" Text="评论最多" /></li>
    <li id="RankByDayHitTimesLi" runat="server"><asp:HyperLink ID="RankByDayHitTimes" runat="server" Text="今日点击" /></li>
    <li id="RankByWeekHitTimesLi" runat="server"><asp:HyperLink ID="RankByWeekHitTimes" runat="server" Text="本周点击" /></li>
    <li id="RankByHitTimesLi" runat="server"><asp:HyperLink ID="RankByHitTimes" runat="server" Text="累计点击" /></li>
</ul>
<asp:Repeater ID="BookmarksRepeater" runat="server">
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
            <p class="tags">标签：<asp:Literal ID="Tags" runat="server" /></p>
            <p><asp:HyperLink ID="Author" runat="server" /> <asp:Literal ID="CreateDate" runat="server" /> <asp:HyperLink ID="CopyButton" runat="server" Visible="false" /></p>
            <p><asp:HyperLink ID="CommentCount" runat="server" /> <asp:HyperLink ID="UserCount" runat="server" /> <asp:Literal ID="HitTimes" runat="server" /> <asp:Literal ID="WeekHitTimes" runat="server" /> <asp:Literal ID="DayHitTimes" runat="server" /></p>
            <p>
                <sb:ModalLink ID="UpdateButton" runat="server" Text="更新" Visible="false" />
                <asp:LinkButton ID="DeleteButton" runat="server" Visible="false" />
                <sb:ModalLink ID="CommendToMyClubButton" runat="server" Text="推荐到群组" />
                <sb:ModalLink ID="CommendItemButton" runat="server" Text="推荐到首页" Visible="false" />
            </p>
        </div>
    </ItemTemplate>
</asp:Repeater>
<sb:PostBackPager ID="Pager" runat="server" />
