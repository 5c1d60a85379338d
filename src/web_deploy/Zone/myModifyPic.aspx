<%@ Page Language="C#" Src="myModifyPic.aspx.cs" Inherits="ASP.myModifyPic" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>修改头像</title></head><body>
<uc:TopMyCenter ID="TopMyCenter1" runat="server" />
<form id="form1" runat="server">
<input type="file" id="Filedata" /> <input type="button" value="上传" onclick="upload()" />
</form>
<script>
function upload() {
  var f = new FormData(); f.append('Filedata', document.getElementById('Filedata').files[0]); f.append('sign', '<%= Sign %>');
  var x = new XMLHttpRequest(); x.open('POST', '/Ajax/txt.aspx?configName=headpic', false); x.send(f);
  var r = x.responseText;
  location = '?fileurl=' + (r == '0' || r.indexOf('-1@') == 0 ? '-1' : encodeURIComponent('headpic/' + r));
}
</script>
<uc:CopyRight ID="CopyRight1" runat="server" />
</body></html>
