<%@ Page Language="C#" CodeFile="Live.aspx.cs" Inherits="Live" %>
<html><head><title>直播间</title></head><body style="background-image:url(<%= bgimg %>)">
<h1 class="host"><%= HttpUtility.HtmlEncode(dtMemberInfo != null && dtMemberInfo.Rows.Count > 0 ? dtMemberInfo.Rows[0]["nickname"] : "") %></h1>
<%= stateImg %>
<script type="text/javascript">var pagedata = <%= pagedata %>; var pubchat = '<%= pubchat %>', danmu = '<%= danmu %>', useridx = '<%= useridx %>';</script>
<ul class="record"><asp:Repeater ID="rptRecord" runat="server"><ItemTemplate><li><a href="/web_deploy/RecordVideo.aspx?liveid=<%# Eval("liveid") %>"><%# HttpUtility.HtmlEncode(Eval("liveTitle")) %></a></li></ItemTemplate></asp:Repeater></ul>
<ul id="ulGiftList" runat="server"></ul>
</body></html>
