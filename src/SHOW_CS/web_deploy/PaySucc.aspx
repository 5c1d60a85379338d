<%@ Page Language="C#" Src="PaySucc.aspx.cs" Inherits="SHOW_CS.PaySucc" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>支付成功</title></head><body>
<uc:TopMyCenter ID="Header1" runat="server" />
<h3>支付成功</h3>
<%= userid %>, 订单 <span class="orderid"><%= orderid %></span> 已支付 <span class="amount"><%= moneys %></span> 元。
<uc:CopyRight ID="copyright" runat="server" />
</body></html>
