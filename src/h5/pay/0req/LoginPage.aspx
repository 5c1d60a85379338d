<%@ Page Language="C#" CodeFile="LoginPage.aspx.cs" Inherits="LoginPage" %>
<html><head><title>登录</title></head><body>
<form method="post" action="/web_deploy/Ajax/Ajax_Login.aspx">
<input type="hidden" name="sourceUrl" value="<%= sourceUrl %>" />
用户名 <input name="userid" /><br />
密码 <input type="password" name="password" /><br />
验证码 <input name="validcode" /> <img src="/web_deploy/ValidateNum.aspx" alt="验证码" /><br />
<input type="submit" value="登录" />
</form>
</body></html>
