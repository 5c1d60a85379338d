<%@ Page Language="C#" Src="succmoney.aspx.cs" Inherits="Mob_succmoney" %>
<%@ Register Src="~/web/___/zt/Bar_Header.ascx" TagPrefix="uc" TagName="Header" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>充值成功</title></head><body>
<uc:Header ID="Header1" runat="server" />
<h3>充值成功</h3>
订单 <span class="orderid"><%= orderid %></span> 已充值 <span class="amount"><%= moneys %></span> 元。
<uc:CopyRight ID="copyright" runat="server" />
</body></html>
