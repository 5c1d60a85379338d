<%@ Page Language="C#" CodeFile="track.aspx.cs" Inherits="Track" %>
<html><head><title>我的观看轨迹</title></head><body>
<div class="livestat">直播 <%= liveCount[0] %> 人气 <%= sumPopularity[0] %>
<% for (int i = 1; i < 7; i++) { %> | 分类<%= i %>: <%= liveCount[i] %>/<%= sumPopularity[i] %><% } %></div>
<asp:Repeater ID="rptRoomTrack" runat="server"><HeaderTemplate><table></HeaderTemplate>
<ItemTemplate><tr class="room"><td><%# Eval("roomidx") %></td><td><%# HttpUtility.HtmlEncode(Eval("roomname")) %></td><td><%# HttpUtility.HtmlEncode(Eval("nickname")) %>(<%# Eval("memberidx") %>)</td>
<td><%# Eval("tracktime") %></td><td><a href="/Ajax/Track/DelTrack.aspx?memberidx=<%# Eval("memberidx") %>">删除</a></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate></asp:Repeater>
</body></html>
