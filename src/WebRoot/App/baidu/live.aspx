<%@ Page Language="C#" Src="live.aspx.cs" Inherits="App_baidu_live" %>
<html><head id="Head1" runat="server"><title>直播间</title></head><body style="background-image:url(<%= bgimg %>)">
<form id="form1" runat="server">
<h1 class="host"><%= HttpUtility.HtmlEncode(dtMemberInfo != null && dtMemberInfo.Rows.Count > 0 ? dtMemberInfo.Rows[0]["nickname"] : "") %></h1>
<script type="text/javascript">var pagedata = <%= pagedata == "" ? "{}" : pagedata %>; var pubchat = '<%= pubchat %>', danmu = '<%= danmu %>';</script>
</form></body></html>
