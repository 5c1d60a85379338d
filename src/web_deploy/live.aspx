<%@ Page Language="C#" CodeFile="live.aspx.cs" Inherits="liveD" %>
<html><head><title>直播间</title></head><body>
<h1 class="host"><%= HttpUtility.HtmlEncode(dtMemberInfo != null && dtMemberInfo.Rows.Count > 0 ? dtMemberInfo.Rows[0]["nickname"] : "") %></h1>
<script type="text/javascript">var pagedata = <%= pagedata %>; var video = '<%= videoServer %>';</script>
<div class="me"><img src="/images/<%= LogPic %>" alt="" /><%= HttpUtility.HtmlEncode(LogNickName) %>(<%= LogIdx %>) <%= LogBill %></div>
<ul class="advance"><asp:Repeater ID="rptAdvance" runat="server"><ItemTemplate><li><%# Eval("content") %></li></ItemTemplate></asp:Repeater></ul>
<ul class="record"><asp:Repeater ID="rptRecord" runat="server"><ItemTemplate><li><a href="/web_deploy/RecordVideo.aspx?liveid=<%# Eval("liveid") %>"><%# HttpUtility.HtmlEncode(Eval("liveTitle")) %></a></li></ItemTemplate></asp:Repeater></ul>
<ul class="giftrank"><asp:Repeater ID="rptGiftRank" runat="server"><ItemTemplate><li><img src="<%# Eval("giftpic") %>" alt="" /><%# Eval("giftname") %>×<%# Eval("num") %></li></ItemTemplate></asp:Repeater></ul>
</body></html>
