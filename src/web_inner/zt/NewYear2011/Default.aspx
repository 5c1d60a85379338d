<%@ Page Language="C#" CodeFile="Default.aspx.cs" Inherits="zt_NewYear2011_Default" %>
<html><head><title>炮竹除旧岁 得奖百分百</title></head><body>
<form runat="server">
<asp:Panel ID="Pane_login" runat="server">欢迎 <asp:Label ID="Label1" runat="server" /> | <a href="logout.aspx?url=/web_inner/zt/NewYear2011/Default.aspx">退出</a></asp:Panel>
<asp:Panel ID="Panel_unlogin" runat="server"><a href="/web_deploy/Login.aspx">登录</a>后参加活动</asp:Panel>
</form>
</body></html>
