<%@ Page Language="C#" Src="CardReq.aspx.cs" Inherits="DK_CardReq" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>点卡充值</title></head><body>
<h3>点卡充值</h3>
<div id="state">订单 <span class="order"><%= m_payid %></span> 卡号 <%= m_cardNo %>: 系统正在为您充值请稍候</div>
<script>
setInterval(function () { var x = new XMLHttpRequest(); x.open("GET", "CardReturn.aspx?orderNum=<%= m_payid %>", true);
  x.onload = function () { var s = x.responseText.split("|"); document.getElementById("state").innerHTML = s[1];
    if (s[0] == "1") location.href = "succmoney.aspx?payid=<%= m_payid %>"; if (s[0] == "2") location.href = "fail.aspx?bid=<%= m_payid %>"; }; x.send(); }, 5000);
</script>
<uc:CopyRight ID="copyright" runat="server" />
</body></html>
