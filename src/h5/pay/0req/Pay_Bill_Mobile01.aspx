<%@ Page Language="C#" CodeFile="Pay_Bill_Mobile01.aspx.cs" Inherits="Pay_Bill_Mobile01" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>确认订单</title></head><body>
<uc:TopMyCenter ID="Header1" runat="server" />
<h3>确认订单</h3>
订单号 <span class="orderid"><%= id %></span> 帐号 <%= memberid %> 金额 <%= szx %> 元 <%= spvip %><br />
<form method="post" target="_blank" action="<%= System.Configuration.ConfigurationManager.AppSettings["szxgateway"] %>">
<input type="hidden" name="MerchantID" value="<%= strMerchantID %>" /><input type="hidden" name="PayID" value="<%= strPayID %>" />
<input type="hidden" name="TradeDate" value="<%= strTradeDate %>" /><input type="hidden" name="TransID" value="<%= strTransID %>" />
<input type="hidden" name="OrderMoney" value="<%= strOrderMoney %>" /><input type="hidden" name="ProductName" value="<%= strProductName %>" />
<input type="hidden" name="Amount" value="<%= strAmount %>" /><input type="hidden" name="ProductLogo" value="<%= strProductLogo %>" />
<input type="hidden" name="Username" value="<%= strUsername %>" /><input type="hidden" name="Email" value="<%= strEmail %>" />
<input type="hidden" name="Mobile" value="<%= strMobile %>" /><input type="hidden" name="AdditionalInfo" value="<%= strAdditionalInfo %>" />
<input type="hidden" name="Merchant_url" value="<%= strMerchant_url %>" /><input type="hidden" name="Return_url" value="<%= strReturn_url %>" />
<input type="hidden" name="NoticeType" value="<%= strNoticeType %>" /><input type="hidden" name="Md5Sign" value="<%= strMd5Sign %>" />
<input type="hidden" id="pIdx" runat="server" /><input type="hidden" id="pType" runat="server" />
QQ <input id="qqnum" runat="server" /> 电话 <input id="tel" runat="server" /><br />
<input type="submit" value="去付款" />
</form>
<div id="state"></div>
<script>
setInterval(function () { var x = new XMLHttpRequest(); x.open("GET", "/web_deploy/Ajax/Ajax_Boolsucc.aspx?b=2&a=<%= id %>", true);
  x.onload = function () { if (x.responseText == "1") document.getElementById("state").innerHTML = "已到帐"; }; x.send(); }, 5000);
</script>
</body></html>
