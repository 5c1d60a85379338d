<%@ Page Language="C#" Src="search.aspx.cs" Inherits="App_baidu_search" %>
<html><head id="Head1" runat="server"><title>推荐主播</title></head><body>
<ul class="anchor"><asp:Repeater ID="Rpt_Anchor" runat="server"><ItemTemplate><li><a href="live.aspx?roomid=<%# Eval("idx") %>"><img src="<%# Eval("livepicurl") %>" alt="" /><%# HttpUtility.HtmlEncode(stringformat(Eval("nickname").ToString(), 10)) %></a> <%# HttpUtility.HtmlEncode(stringformat(Eval("livetitle").ToString(), 20)) %> <%# datetimeChange(Eval("starttime") == DBNull.Value ? null : Eval("starttime")) %></li></ItemTemplate></asp:Repeater></ul>
</body></html>
