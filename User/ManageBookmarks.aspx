<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>管理网摘</title></head>
<body>
<form runat="server">
    <sb:BookmarkMenu ID="Menu" runat="server" />
    <sb:ManageUserBookmarks ID="ManageBookmarks" runat="server" />
</form>
</body>
</html>
