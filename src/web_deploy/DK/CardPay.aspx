<%@ Page Language="C#" Src="CardPay.aspx.cs" Inherits="DK_CardPay" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>点卡充值</title></head><body>
<uc:TopMyCenter ID="Header1" runat="server" />
<h3>点卡充值</h3>
<form method="post" action="CarPay2.aspx">
充值帐号 <input name="uid" value="<%= userid %>" /><br />
点卡 <select name="s_pc_id"><option value="1">盛大一卡通</option><option value="2">征途卡</option><option value="3">搜狐一卡通</option><option value="4">久游一卡通</option><option value="5">腾讯Q币卡</option><option value="6">骏网一卡通</option><option value="7">完美一卡通</option><option value="8">网易一卡通</option></select><br />
面额 <select name="s_amount"><option>10</option><option>30</option><option>50</option><option>100</option></select> 元<br />
<input type="submit" value="下一步" />
</form>
<uc:CopyRight ID="copyright" runat="server" />
</body></html>
