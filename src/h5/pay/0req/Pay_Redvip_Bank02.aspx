<%@ Page Language="C#" CodeFile="Pay_Redvip_Bank02.aspx.cs" Inherits="Pay_Redvip_Bank02" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>确认订单</title></head><body>
<uc:TopMyCenter ID="Header1" runat="server" />
<h3>确认订单</h3>
订单号 <span class="orderid"><%= id %></span> 升级帐号 <%= usersid %> 金额 <span class="amount"><%= amountstr %></span> 元 (<%= paycontent %>)<br />
<form method="get" action="/web/preorder.aspx">
<input type="hidden" name="a" value="<%= g_Info %>" />
<input type="submit" value="去银行付款" />
</form>
</body></html>
