<%@ Page Language="C#" Src="MobPay01.aspx.cs" Inherits="Mob_MobPay01" %>
<%@ Register Src="~/web/___/zt/Bar_Header.ascx" TagPrefix="uc" TagName="Header" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>短信充值</title></head><body>
<uc:Header ID="Header1" runat="server" />
<h3>确认订单</h3>
订单号 <span class="orderid"><%= id %></span> 帐号 <%= usersid %> 手机 <%= cardno %> 金额 <%= amountstr %> 元<br />
<a href="PostInfo.aspx?a=<%= Server.UrlEncode(g_Info) %>">发送短信付款</a>
<uc:CopyRight ID="copyright" runat="server" />
</body></html>
