<%@ Page Language="C#" AutoEventWireup="true" Inherits="eamweb.eamleft2" %>
<html>
<head><meta charset="utf-8"><title>eamleft2</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:TreeView id="treeView1" runat="server" ExpandDepth="1">
<Nodes>
<asp:TreeNode Text="台帳1" SelectAction="Expand" />
<asp:TreeNode Text="台帳2" SelectAction="Expand" />
<asp:TreeNode Text="カスタム台帳" SelectAction="Expand" />
</Nodes>
</asp:TreeView>
</form>
</body>
</html>
