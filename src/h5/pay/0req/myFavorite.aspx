<%@ Page Language="C#" CodeFile="myFavorite.aspx.cs" Inherits="myFavorite" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>我收藏的房间</title></head><body>
<uc:TopMyCenter ID="TopMyCenter1" runat="server" />
<asp:Repeater ID="rptRoomFavorite" runat="server"><HeaderTemplate><table></HeaderTemplate>
<ItemTemplate><tr class="room"><td><%# Eval("roomidx") %></td><td><%# HttpUtility.HtmlEncode(Eval("roomname")) %></td><td><%# HttpUtility.HtmlEncode(Eval("nickname")) %>(<%# Eval("memberidx") %>)</td>
<td><a href="/web_deploy/tg/group/myFavorite_Ajax.aspx?idxfav=<%# Eval("roomidx") %>">删除</a></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate></asp:Repeater>
<div class="pager"><%= PageCode %></div>
</body></html>
