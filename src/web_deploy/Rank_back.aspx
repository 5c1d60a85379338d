<%@ Page Language="C#" CodeFile="Rank_back.aspx.cs" Inherits="Rank_back" %>
<html><head><title>排行榜</title></head><body>
<h3>周星榜</h3>
<asp:Repeater ID="rptWeeklyStar" runat="server"><ItemTemplate><div class="star"><img src="<%# Eval("giftpic") %>" alt="<%# Eval("giftname") %>" /><%# Eval("giftname") %> <img src="<%# Eval("picurl") %>" /><%# Server.HtmlEncode(Eval("nickName").ToString()) %> (<%# Eval("toidx") %>) 数量：<%# Eval("num") %></div>
</ItemTemplate></asp:Repeater>
<h3>礼物之王</h3>
<asp:Repeater ID="rptKing" runat="server"><ItemTemplate><div class="king"><img src="<%# Eval("giftpic") %>" alt="<%# Eval("giftname") %>" /><%# Eval("giftname") %> <img src="<%# Eval("picurl") %>" /><%# Server.HtmlEncode(Eval("nickName").ToString()) %> (<%# Eval("toidx") %>) 数量：<%# Eval("num") %></div>
</ItemTemplate></asp:Repeater>
<h3>房间榜</h3>
<asp:Repeater ID="rptRoom" runat="server"><ItemTemplate><div class="room"><%# Eval("id") %>. <%# Server.HtmlEncode(Eval("roomName").ToString()) %> (<%# Eval("idx") %>) <%# Eval("coins") %></div>
</ItemTemplate></asp:Repeater>
<h3>富豪榜</h3>
<asp:Repeater ID="rptConsume" runat="server"><ItemTemplate><div class="consume"><%# Eval("id") %>. <%# Server.HtmlEncode(Eval("nickName").ToString()) %> (<%# Eval("fromIDX") %>) <%# Eval("coins") %></div>
</ItemTemplate></asp:Repeater>
<h3>魅力榜</h3>
<asp:Repeater ID="rptGifts" runat="server"><ItemTemplate><div class="gifts"><%# Eval("id") %>. <%# Server.HtmlEncode(Eval("nickName").ToString()) %> (<%# Eval("toidx") %>) <%# Eval("coins") %></div>
</ItemTemplate></asp:Repeater>
</body></html>
