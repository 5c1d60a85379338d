<%@ Page Language="C#" Src="fail.aspx.cs" Inherits="DK_fail" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>充值失败</title></head><body>
<h3>充值失败</h3>
<div class="failmsg"><%= failmsg %></div>
<uc:CopyRight ID="copyright" runat="server" />
</body></html>
