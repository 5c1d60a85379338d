<%@ Page Language="C#" Src="succmoney.aspx.cs" Inherits="DK_succmoney" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>充值成功</title></head><body>
<h3>充值成功</h3>
订单 <span class="order"><%= orderid %></span> 已充值 <span class="amount"><%= moneys %></span> 元。
<uc:CopyRight ID="copyright" runat="server" />
</body></html>
