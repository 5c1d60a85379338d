<%@ Page Language="C#" Src="NewRank.aspx.cs" Inherits="SHOW_CS.NewRank" %>
<%@ Register Src="~/web/___/zt/Bar_Header.ascx" TagPrefix="uc" TagName="Header" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>排行榜</title></head><body>
<uc:Header ID="header1" runat="server" />
<h3>三冠王</h3><div class="three"><%= strThreeRank42 %><%= strThreeRank40 %><%= strThreeRank46 %></div>
<h3>礼物明星</h3><div class="stars"><%= strdtItemTop1Rank1 %><%= strdtItemTop1Rank8 %><%= strdtItemTop1Rank2 %><%= strdtItemTop1Rank21 %><%= strdtItemTop1Rank4 %><%= strdtItemTop1Rank3 %><%= strdtItemTop1Rank9 %><%= strdtItemTop1Rank35 %><%= strdtItemTop1Rank5 %><%= strdtItemTop1Rank37 %></div>
<h3>房间人气榜</h3>
<asp:Repeater ID="rptRoom" runat="server"><ItemTemplate><div class="room"><%# Eval("id") %>. <%# Server.HtmlEncode(RoomName(Eval("roomName"))) %> (<%# Eval("idx") %>) <%# Eval("coins") %></div>
</ItemTemplate></asp:Repeater>
<h3>消费榜</h3>
<asp:Repeater ID="rptConsume" runat="server"><ItemTemplate><div class="consume"><%# Eval("id") %>. <%# Server.HtmlEncode(Eval("nickName").ToString()) %> (<%# Eval("fromIDX") %>) <%# Eval("coins") %></div>
</ItemTemplate></asp:Repeater>
<h3>礼物榜</h3>
<asp:Repeater ID="rptGifts" runat="server"><ItemTemplate><div class="gifts"><%# Eval("id") %>. <%# Server.HtmlEncode(Eval("nickName").ToString()) %> (<%# Eval("toidx") %>) <%# Eval("coins") %></div>
</ItemTemplate></asp:Repeater>
<uc:CopyRight ID="copyright" runat="server" />
</body></html>
