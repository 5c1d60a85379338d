<%@ Page Language="C#" CodeFile="Login.aspx.cs" Inherits="_Login" %>
<html><head><title>登录</title></head><body>
<form method="post" action="Login.aspx">
用户名 <input name="userid" /><br />
密码 <input type="password" name="password" /><br />
<input type="submit" value="登录" />
</form>
</body></html>
