<%@ Page Language="C#" Src="PostInfo.aspx.cs" Inherits="Mob_PostInfo" %>
<html><head><title>短信付款</title></head><body>
<h3>短信付款</h3>
<div id="state">已向手机 <%= cardno %> 发送付款短信, 订单 <%= id %> 金额 <%= amountstr %> 元: 请按短信提示回复确认</div>
<script>
setInterval(function () { var x = new XMLHttpRequest(); x.open("GET", "/web_deploy/Ajax/Ajax_Boolsucc.aspx?b=5&a=<%= id %>", true);
  x.onload = function () { if (x.responseText == "1") location.href = "succmoney.aspx?id=<%= id %>"; }; x.send(); }, 5000);
</script>
</body></html>
