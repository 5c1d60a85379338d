<%@ Page Language="C#" CodeFile="modifypwd.aspx.cs" Inherits="myModifyPWD" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>修改密码</title></head><body>
<uc:TopMyCenter ID="TopMyCenter1" runat="server" />
<form method="get" action="/web_deploy/Ajax/myModify/PWD.aspx">
旧密码 <input type="password" name="oldPWD" /><br />
新密码 <input type="password" name="newPWD" /><br />
<input type="submit" value="修改" />
</form>
</body></html>
