<%@ Page Language="C#" CodeFile="modifyinfo.aspx.cs" Inherits="myModifyInfo" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>修改资料</title></head><body>
<uc:TopMyCenter ID="TopMyCenter1" runat="server" />
<form method="get" action="/web_deploy/Ajax/myModify/Info.aspx">
昵称 <input name="nickname" /><br />
性别 <select name="sex"><option value="1">男</option><option value="0">女</option></select><br />
生日 <input name="birthday" /><br />
省份 <select name="pro" id="pro" onchange="fill('city', '?pro=' + encodeURIComponent(this.value))"></select>
城市 <select name="city" id="city"></select><br />
简介 <textarea name="intro"></textarea><br />
<input type="submit" value="修改" />
</form>
<script>
function fill(id, query) {
  var x = new XMLHttpRequest(); x.open('GET', '/web_deploy/Ajax/myModify/Citys.aspx' + query, false); x.send();
  var s = document.getElementById(id); s.innerHTML = '';
  eval(x.responseText == ']' ? '[]' : x.responseText).forEach(function (n) { s.add(new Option(n, n)); });
  if (id == 'pro') fill('city', '?pro=' + encodeURIComponent(s.value));
}
fill('pro', '');
</script>
</body></html>
