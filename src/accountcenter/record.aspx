<%@ Page Language="C#" CodeFile="record.aspx.cs" Inherits="Record_back" %>
<html><head><title>房间列表</title></head><body>
<ul class="rooms"><asp:Repeater ID="rptRoomList" runat="server"><ItemTemplate><li><a href="/web_deploy/live.aspx?roomid=<%# Eval("idx") %>"><%# HttpUtility.HtmlEncode(Eval("nickname")) %>（<%# Eval("idx") %>）</a> 地区：<%# Eval("Pro") %><%# Eval("City") %> 等级：<%# Eval("level") %></li></ItemTemplate></asp:Repeater></ul>
<ul class="pager"><%= pageCode %></ul>
</body></html>
