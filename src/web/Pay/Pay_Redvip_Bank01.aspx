<%@ Page Language="C#" Src="Pay_Redvip_Bank01.aspx.cs" Inherits="ASP.Pay_Redvip_Bank01" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>网银升级VIP</title></head><body>
<uc:TopMyCenter ID="Header1" runat="server" />
<h3>网银升级VIP: <%= bank > 0 && bank <= bankname.Length ? bankname[bank - 1] : "" %></h3>
<form method="post" action="/h5/pay/0req/Pay_Redvip_Bank02.aspx">
<img src="<%= urls %>" alt="" /><br />
升级帐号 <input id="u_id" runat="server" /><br />
银行卡类型 <select id="cardno" runat="server"></select><br />
金额 <input name="smon" value="<%= money %>" /> 元<input type="hidden" name="surl" value="<%= urls %>" /><br />
<input type="submit" value="下一步" />
</form>
<uc:CopyRight ID="copyright" runat="server" />
</body></html>
