<%@ Page Language="C#" CodeFile="pay.aspx.cs" Inherits="Pay" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>充值</title></head><body>
<uc:TopMyCenter ID="Header1" runat="server" />
<h2>充值</h2>
</body></html>
