<%@ Page Language="C#" Src="Live.aspx.cs" Inherits="play_Live" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>直播间</title></head><body style="background-image:url(<%= bgimg %>)">
<h1 class="host"><%= HttpUtility.HtmlEncode(dtMemberInfo != null && dtMemberInfo.Rows.Count > 0 ? dtMemberInfo.Rows[0]["nickname"] : "") %></h1>
<script type="text/javascript">var pagedata = <%= pagedata %>; var pubchat = '<%= pubchat %>';</script>
<ul class="record"><asp:Repeater ID="rptRecord" runat="server"><ItemTemplate><li><a href="/web_deploy/RecordVideo.aspx?liveid=<%# Eval("liveid") %>"><%# HttpUtility.HtmlEncode(Eval("liveTitle")) %></a></li></ItemTemplate></asp:Repeater></ul>
<ul class="giftrank"><asp:Repeater ID="rptGiftRank" runat="server"><ItemTemplate><li><img src="<%# Eval("giftpic") %>" alt="" /><%# Eval("giftname") %>×<%# Eval("num") %></li></ItemTemplate></asp:Repeater></ul>
<uc:CopyRight ID="copyright" runat="server" />
</body></html>
