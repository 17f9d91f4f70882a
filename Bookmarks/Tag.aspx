<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>网摘</title></head>
<body>
<form runat="server">
    <sb:ListBookmarks ID="BookmarkList" runat="server" ListForTags="true" />
</form>
</body>
</html>
