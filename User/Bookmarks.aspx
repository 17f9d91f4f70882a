<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>网摘</title></head>
<body>
<form runat="server">
    <sb:BookmarkMenu ID="Menu" runat="server" />
    <sb:ListUserBookmarks ID="UserBookmarks" runat="server" />
</form>
</body>
</html>
