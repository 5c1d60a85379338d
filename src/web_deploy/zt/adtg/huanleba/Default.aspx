<%@ Page Language="C#" CodeFile="Default.aspx.cs" Inherits="zt_adtg_huanleba_Default" %>
<html><head><title>欢乐吧</title></head><body>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><p><a href="/<%# Eval("idx") %>"><img src="<%# Eval("livePicurl") %>" alt="" /><%# HttpUtility.HtmlEncode(Eval("nickName")) %></a> <%# HttpUtility.HtmlEncode(Eval("liveTitle")) %> 已播<%# LiveTimeText(Convert.ToInt32(Eval("liveMinutes"))) %> 人气<%# PopularityText(Convert.ToInt32(Eval("onlineNum")), Convert.ToInt32(Eval("popularity"))) %></p></ItemTemplate></asp:Repeater>
</body></html>
