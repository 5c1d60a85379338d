<%@ Page Language="C#" CodeFile="PayFail.aspx.cs" Inherits="PayFail" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>支付失败</title></head><body>
<uc:TopMyCenter ID="Header1" runat="server" />
<h3>支付失败</h3>
<div class="failmsg"><%= failmsg %></div>
</body></html>
