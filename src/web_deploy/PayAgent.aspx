<%@ Page Language="C#" CodeFile="PayAgent.aspx.cs" Inherits="PayAgent" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>代理充值</title></head><body>
<uc:TopMyCenter ID="Header1" runat="server" />
<h3>代理充值</h3>
请联系本站的充值代理。 <a href="/web_deploy/Pay_Bill_Mobile.aspx">充值卡充值</a> <a href="/web_deploy/DK/CardPay.aspx">点卡充值</a>
</body></html>
