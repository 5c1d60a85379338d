<%@ Page Language="C#" Src="preorder.aspx.cs" Inherits="ASP.preorder" %>
<html><head id="Head1" runat="server"><title>网银支付</title></head><body>
<form id="bankform" method="post" target="_blank" action="<%= System.Configuration.ConfigurationManager.AppSettings["bankgateway"] %>">
<input type="hidden" name="Mer_code" value="015603" />
<input type="hidden" name="Billno" value="<%= billno %>" />
<input type="hidden" name="Amount" value="<%= amountstr %>" />
<input type="hidden" name="Date" value="<%= datestr %>" />
<input type="hidden" name="Currency_Type" value="RMB" />
<input type="hidden" name="Gateway_Type" value="<%= cardno %>" />
<input type="hidden" name="Attach" value="<%= id %>" />
<input type="hidden" name="Merchanturl" value="http://<%= Request.Url.Authority %>/web_deploy/vipup.aspx" />
<input type="hidden" name="SignMD5" value="<%= signmd5 %>" />
订单 <%= billno %> 金额 <%= amountstr %> 元 <input type="submit" value="到银行付款" />
</form>
<div id="state">付款完成前请不要关闭本页</div>
<script>
function poll() { var x = new XMLHttpRequest(); x.open("GET", "/web_deploy/Ajax/Ajax_Boolsucc.aspx?b=1&a=<%= id %>", true);
  x.onload = function () { if (x.responseText == "1") location.href = "/SHOW_CS/web_deploy/PaySucc.aspx?id=<%= id %>"; }; x.send(); }
setInterval(poll, 5000);
</script>
</body></html>
