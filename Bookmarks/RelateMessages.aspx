<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>网摘</title></head>
<body>
<form runat="server">
    <sb:Tab_BookmarkRelateMessage ID="RelateMessages" runat="server" />
</form>
</body>
</html>
