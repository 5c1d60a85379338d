<%@ Page Language="C#" CodeFile="myPay.aspx.cs" Inherits="myPay" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>我的充值</title></head><body>
<uc:TopMyCenter ID="TopMyCenter1" runat="server" />
<h2><%= nickname %> 的充值记录</h2>
<asp:Repeater ID="rptToday" runat="server"><HeaderTemplate><h3>今天</h3><table class="today"></HeaderTemplate>
<ItemTemplate><tr><td><%# Eval("orderid") %></td><td><%# Eval("amount") %>元</td><td><%# Eval("coins") %></td><td><%# Eval("paytype") %></td><td><%# Eval("paytime") %></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate></asp:Repeater>
<asp:Repeater ID="rptWeek" runat="server"><HeaderTemplate><h3>本周</h3><table class="week"></HeaderTemplate>
<ItemTemplate><tr><td><%# Eval("orderid") %></td><td><%# Eval("amount") %>元</td><td><%# Eval("coins") %></td><td><%# Eval("paytype") %></td><td><%# Eval("paytime") %></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate></asp:Repeater>
<asp:Repeater ID="rptMonth" runat="server"><HeaderTemplate><h3>本月</h3><table class="month"></HeaderTemplate>
<ItemTemplate><tr><td><%# Eval("orderid") %></td><td><%# Eval("amount") %>元</td><td><%# Eval("coins") %></td><td><%# Eval("paytype") %></td><td><%# Eval("paytime") %></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate></asp:Repeater>
<asp:Repeater ID="rptAll" runat="server"><HeaderTemplate><h3>全部</h3><table class="all"></HeaderTemplate>
<ItemTemplate><tr><td><%# Eval("orderid") %></td><td><%# Eval("amount") %>元</td><td><%# Eval("coins") %></td><td><%# Eval("paytype") %></td><td><%# Eval("paytime") %></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate></asp:Repeater>
</body></html>
