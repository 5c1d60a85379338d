<%@ Page Language="C#" CodeFile="ListS.aspx.cs" Inherits="ListS" %>
<html><head><title>直播列表</title></head><body>
<ol class="daily"><asp:Repeater ID="rptDailyRank" runat="server"><ItemTemplate><li><%# HttpUtility.HtmlEncode(Eval("nickname")) %>(<%# Eval("toidx") %>) <%# Eval("coins") %></li></ItemTemplate></asp:Repeater></ol>
<ol class="weekly"><asp:Repeater ID="rptWeeklyRank" runat="server"><ItemTemplate><li><%# HttpUtility.HtmlEncode(Eval("nickname")) %>(<%# Eval("toidx") %>) <%# Eval("coins") %></li></ItemTemplate></asp:Repeater></ol>
<ul class="stat"><% for (int i = 0; i < 7; i++) { %><li><a href="?type=<%= i %>">分类<%= i %></a> <span class="live"><%= liveCount[i] %></span> <span class="pop"><%= sumPopularity[i] %></span></li><% } %></ul>
<script type="text/javascript">var livetype = '<%= livetype %>', keyword = '<%= searchString %>', sourceUrl = '<%= sourceUrl %>';</script>
</body></html>
