<%@ Page Language="C#" Src="index.aspx.cs" Inherits="Tg_singcompition_index" %>
<html><head><title>登录</title></head><body>
<div id="userlog" runat="server">
<form method="post" action="Login2.aspx?sourceUrl=<%= Server.UrlEncode(sourceUrl) %>">
用户名 <input id="userid" runat="server" /><br />
密码 <input type="password" id="psw" name="password" /><br />
验证码 <input id="Validate" name="vcode" /> <img src="/web_deploy/ValidateNum.aspx" alt="验证码" /><br />
<input type="submit" value="登录" />
</form>
</div>
</body></html>
