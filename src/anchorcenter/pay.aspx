<%@ Page Language="C#" CodeFile="pay.aspx.cs" Inherits="Pay" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>充值</title></head><body>
<uc:TopMyCenter ID="Header1" runat="server" />
<h2>充值</h2>
<form method="post" action="/web_deploy/Pay01.aspx">
银行 <select name="bankid"><option value="1">中国工商银行</option><option value="2">中国建设银行</option><option value="3">中国银行</option><option value="4">交通银行</option><option value="5">中国农业银行</option><option value="6">招商银行</option></select><br />
金额 <select name="moneyNum"><option>30</option><option>50</option><option>100</option><option>300</option></select> 元<br />
<input type="submit" value="下一步" />
</form>
<a href="/web/Pay/Pay_Redvip_Bank.aspx">网银升级VIP</a> <a href="/web_deploy/Pay_Bill_Mobile.aspx">充值卡充值</a> <a href="/web_deploy/DK/CardPay.aspx">点卡充值</a> <a href="/Mob/MobPay.aspx">短信充值</a>
</body></html>
