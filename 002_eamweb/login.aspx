<%@ Page Language="C#" AutoEventWireup="true" Inherits="eamweb.login" %>
<html>
<head><meta charset="utf-8"><title>login</title></head>
<body>
<form id="Form1" method="post" runat="server">
ID <asp:TextBox id="txtID" runat="server" />
パスワード <asp:TextBox id="txtPass" runat="server" TextMode="Password" />
<asp:Button id="btnLogin" runat="server" Text="ログイン" OnClick="btnLogin_Click" />
</form>
</body>
</html>
