<%@ Page Language="C#" CodeFile="Pay01.aspx.cs" Inherits="Pay01" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>网银充值</title></head><body>
<uc:TopMyCenter ID="Header1" runat="server" />
<h3>网银充值: <%= bank > 0 && bank <= bankname.Length ? bankname[bank - 1] : "" %></h3>
<form method="post" action="/Pay02.aspx">
<img src="<%= urls %>" alt="" /><br />
充值帐号 <input type="hidden" id="u_id" runat="server" /><%= userid %><br />
银行卡类型 <select id="cardno" runat="server"></select><br />
金额 <input name="smon" value="<%= money %>" /> 元<input type="hidden" name="surl" value="<%= urls %>" /><br />
<input type="submit" value="下一步" />
</form>
</body></html>
