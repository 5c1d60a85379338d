<%@ Page Language="C#" Src="MobPay.aspx.cs" Inherits="Mob_MobPay" %>
<%@ Register Src="~/web/___/zt/Bar_Header.ascx" TagPrefix="uc" TagName="Header" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>短信充值</title></head><body>
<uc:Header ID="Header1" runat="server" />
<h3>短信充值</h3>
<form method="post" action="MobPay01.aspx">
充值帐号 <input name="u_id" value="<%= userid %>" /><br />
手机号 <input name="u_tell" /><br />
金额 <select name="nmoney"><option>10</option><option>20</option><option>30</option><option value="99">VIP包月</option></select><br />
<input type="submit" value="下一步" />
</form>
<uc:CopyRight ID="copyright" runat="server" />
</body></html>
