<%@ Page Language="C#" CodeFile="Pay_Bill_Mobile.aspx.cs" Inherits="Pay_Bill_Mobile" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>手机充值卡充值</title></head><body>
<uc:TopMyCenter ID="Header1" runat="server" />
<h3>手机充值卡充值</h3>
<form method="post" action="/h5/pay/0req/Pay_Bill_Mobile01.aspx">
充值帐号 <input name="u_id" value="<%= userid %>" /><br />
金额 <select name="moneyNum"><option>30</option><option>50</option><option>100</option><option>300</option></select> 元<br />
<input type="submit" value="下一步" />
</form>
</body></html>
