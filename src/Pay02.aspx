<%@ Page Language="C#" Src="Pay02.aspx.cs" Inherits="Pay02" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>确认订单</title></head><body>
<uc:TopMyCenter ID="Header1" runat="server" />
<h3>确认订单</h3>
订单号 <span class="orderid"><%= id %></span> 充值帐号 <%= usersid %> 金额 <span class="amount"><%= amountstr %></span> 元 (<%= paycontent %>)<br />
<form method="get" action="/web/preorder.aspx" onsubmit="this.qq.value=this.qqnum.value">
<input type="hidden" name="a" value="<%= g_Info %>" /><input type="hidden" name="qq" />
QQ <input id="qqnum" runat="server" /> 电话 <input id="tel" runat="server" /><br />
<input type="submit" value="去银行付款" />
</form>
</body></html>
