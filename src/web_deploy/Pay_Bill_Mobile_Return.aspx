<%@ Page Language="C#" CodeFile="Pay_Bill_Mobile_Return.aspx.cs" Inherits="Pay_Bill_Mobile_Return" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>充值结果</title></head><body>
<uc:TopMyCenter ID="Header1" runat="server" />
<h3>充值结果</h3>
<% if (isbool_ok == "1") { %><div class="ok"><%= moneys %></div><% } else { %><div class="failmsg">支付失败: <%= failmsg %></div><% } %>
订单号 <%= orderid %>
</body></html>
