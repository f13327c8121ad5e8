<%@ Page Language="C#" AutoEventWireup="true" Inherits="eamweb.eamleft1" %>
<html>
<head><meta charset="utf-8"><title>eamleft1</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:TreeView id="treeView1" runat="server" ExpandDepth="2">
<Nodes>
<asp:TreeNode Text="台帳" SelectAction="Expand">
<asp:TreeNode Text="OS別" SelectAction="Expand" />
<asp:TreeNode Text="ドメイン別" SelectAction="Expand" />
<asp:TreeNode Text="任意グループ" SelectAction="Expand" />
<asp:TreeNode Text="検索" SelectAction="Expand" />
</asp:TreeNode>
</Nodes>
</asp:TreeView>
</form>
</body>
</html>
