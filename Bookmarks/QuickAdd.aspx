<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>添加网摘</title></head>
<body>
<form runat="server">
    <sb:QuickAdd ID="QuickAdd" runat="server" />
</form>
</body>
</html>
