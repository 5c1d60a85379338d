<%@ Page Language="C#" CodeFile="Register.aspx.cs" Inherits="Register" %>
<html><head><title>注册</title></head><body>
<form method="post" action="Reg.aspx" onsubmit="this.reg_source.value=this.Hid.value">
<input type="hidden" id="Hid" runat="server" /><input type="hidden" name="reg_source" />
<input type="hidden" name="introducer" value="<%= Introducer %>" />
用户名 <input name="userid" /><br />
密码 <input type="password" name="password" /><br />
昵称 <input name="reg_name" /><br />
性别 <select name="reg_sex"><option value="1">男</option><option value="0">女</option></select><br />
验证码 <input name="reg_valid" /> <img src="Ajax/ValidateNum.aspx" alt="验证码" /><br />
<input type="submit" value="注册" />
</form>
</body></html>
