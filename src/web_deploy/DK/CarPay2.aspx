<%@ Page Language="C#" Src="CarPay2.aspx.cs" Inherits="DK_CarPay2" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>点卡充值</title></head><body>
<h3>点卡充值: <%= PayName %></h3>
<form method="post" action="CardReq.aspx">
<input type="hidden" id="p1_Idx" runat="server" /><input type="hidden" id="p2_Order" runat="server" /><input type="hidden" id="p3_Amt" runat="server" /><input type="hidden" id="p4_verifyAmt" runat="server" /><input type="hidden" id="p5_Pid" runat="server" /><input type="hidden" id="p6_Pcat" runat="server" /><input type="hidden" id="p7_Pdesc" runat="server" /><input type="hidden" id="pa_MP" runat="server" /><input type="hidden" id="pa7_cardAmt" runat="server" /><input type="hidden" id="pd_FrpId" runat="server" /><input type="hidden" id="pr_NeedResponse" runat="server" /><input type="hidden" id="pz_userId" runat="server" /><input type="hidden" id="pz1_userRegTime" runat="server" />
订单号 <span class="order"><%= m_payid %></span> 帐号 <%= uid %> 面额 <%= paymoney %> 元<br />
卡号 <input name="pa8_cardNo" /> 密码 <input name="pa9_cardPwd" /><br />
QQ <input id="qqnum" runat="server" /> 电话 <input id="tel" runat="server" /><br />
<input type="submit" value="提交" />
</form>
<uc:CopyRight ID="copyright" runat="server" />
</body></html>
