<%-- Stand-in for the site's sign-in service (an outside service): see the README. --%>
<%@ Page Language="C#" %>
<%@ Import Namespace="SpaceBuilder.Components" %>
<script runat="server">
    // Stand-in for the site's sign-in service: signs in a user who exists in the Users table, by
    // his UserName and with no password, and sends him back to ReturnUrl.
    protected void Page_Load(object sender, EventArgs e)
    {
        string userName = Request.QueryString["UserName"];
        if (!string.IsNullOrEmpty(userName) && Users.GetUser(userName) != null)
            FormsAuthentication.RedirectFromLoginPage(userName, false);
        else if (!string.IsNullOrEmpty(userName))
            Message.Text = "没有这个用户：" + HttpUtility.HtmlEncode(userName);
        ReturnUrl.Value = Request.QueryString["ReturnUrl"];
    }
</script>
<!DOCTYPE html>
<html>
<head><title>登录</title></head>
<body>
<form method="get" action="SignIn.aspx">
    <p><asp:Literal ID="Message" runat="server" /></p>
    用户名 <input name="UserName" /> <input id="ReturnUrl" name="ReturnUrl" type="hidden" runat="server" />
    <input type="submit" value="登录" />
</form>
</body>
</html>
