<%@ Page Language="C#" Src="Pay_Redvip_Bank.aspx.cs" Inherits="ASP.Pay_Redvip_Bank" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>网银升级VIP</title></head><body>
<uc:TopMyCenter ID="Header1" runat="server" />
<h3>网银升级VIP</h3>
<form method="post" action="Pay_Redvip_Bank01.aspx">
银行 <select name="bankid"><option value="1">中国工商银行</option><option value="2">中国建设银行</option><option value="3">中国银行</option><option value="4">交通银行</option><option value="5">中国农业银行</option><option value="6">招商银行</option></select><br />
金额 <select name="moneyNum"><option>30</option><option>50</option><option>100</option><option>300</option></select> 元<br />
<input type="submit" value="下一步" />
</form>
<uc:CopyRight ID="copyright" runat="server" />
</body></html>
