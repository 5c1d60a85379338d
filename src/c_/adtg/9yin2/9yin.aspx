<%@ Page Language="C#" CodeFile="9yin.aspx.cs" Inherits="zt_adtg_9yin2_9yin" %>
<html><head><title>九阴真经</title><script type="text/javascript">function getIP() {}</script></head><body>
<form runat="server">
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><p><a href="/<%# Eval("urlid") %>"><img src="<%# Eval("livePicurl") %>" alt="" /><%# HttpUtility.HtmlEncode(MysubStr(Eval("nickName").ToString(), 6)) %></a> <%# Eval("onlineNum") %> <%# GetSuiJinShiJian() %> <%# GetRandomNum() %>人</p></ItemTemplate></asp:Repeater>
</form>
</body></html>
