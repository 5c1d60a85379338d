<%@ Page Language="C#" CodeFile="RecordVideo.aspx.cs" Inherits="RecordVideo" %>
<html><head><title>回看</title></head><body>
<h1 class="host"><%= HttpUtility.HtmlEncode(dtMemberInfo != null && dtMemberInfo.Rows.Count > 0 ? dtMemberInfo.Rows[0]["nickname"] : "") %></h1>
<script type="text/javascript">var liveid = '<%= liveid %>', roomidx = '<%= roomidx %>', liveUrl = '<%= liveUrl %>';</script>
<ul class="advance"><asp:Repeater ID="rptAdvance" runat="server"><ItemTemplate><li><%# Eval("content") %></li></ItemTemplate></asp:Repeater></ul>
<ul class="record"><asp:Repeater ID="rptRecord" runat="server"><ItemTemplate><li><a href="/web_deploy/RecordVideo.aspx?liveid=<%# Eval("liveid") %>"><%# HttpUtility.HtmlEncode(Eval("liveTitle")) %></a></li></ItemTemplate></asp:Repeater></ul>
<ul class="giftrank"><asp:Repeater ID="rptGiftRank" runat="server"><ItemTemplate><li><img src="<%# Eval("giftpic") %>" alt="" /><%# Eval("giftname") %>×<%# Eval("num") %></li></ItemTemplate></asp:Repeater></ul>
</body></html>
