<%@ Page Language="C#" Src="Login2.aspx.cs" Inherits="Tg_singcompition_Login2" %>
<html><head id="Head1" runat="server"><title>登录</title></head><body>
<form id="formLog" runat="server">
<div id="userlog" runat="server">
用户名 <input id="userid" runat="server" /><br />
密码 <input type="password" id="password" runat="server" /><br />
验证码 <input id="vcode" runat="server" /><br />
<input type="submit" value="登录" />
</div>
<div id="uerinfo" runat="server">
欢迎 <asp:Label ID="lalname" runat="server" />
<asp:Button ID="Exit" runat="server" Text="退出" OnClick="Exit_Click" />
<asp:Button ID="btnsing" runat="server" Text="报名" OnClick="btnsing_Click" />
</div>
</form>
</body></html>
