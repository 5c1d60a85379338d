<%@ Page Language="C#" Src="Favorite.aspx.cs" Inherits="SHOW_CS.Favorite" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>我收藏的房间</title></head><body>
<a href="/h5/pay/0req/myFavorite.aspx">我收藏的房间</a>
<asp:Repeater ID="rptRoomFavorite" runat="server"><ItemTemplate><%# HttpUtility.HtmlEncode(Eval("roomname")) %></ItemTemplate></asp:Repeater>
<uc:CopyRight ID="copyright" runat="server" />
</body></html>
