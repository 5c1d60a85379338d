<%@ Page Language="C#" CodeFile="Default.aspx.cs" Inherits="zt_JalvabexTG_Default" %>
<html><head><title>精彩推荐</title><script type="text/javascript">function getIP() {}</script></head><body>
<form runat="server">
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><p><a href="/<%# Eval("urlid") %>?<%# strFrom %>"><img src="<%# Eval("livePicurl") %>" alt="" /><%# HttpUtility.HtmlEncode(MysubStr(Eval("nickName").ToString(), 6)) %></a> <%# Eval("onlineNum") %> <%# GetSuiJinShiJian() %></p></ItemTemplate></asp:Repeater>
<input type="hidden" id="hidOther" runat="server" />
</form>
</body></html>
