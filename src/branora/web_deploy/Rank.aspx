<%@ Page Language="C#" CodeFile="Rank.aspx.cs" Inherits="Rank" %>
<%@ Register Src="~/web/___/zt/Bar_Header.ascx" TagPrefix="uc" TagName="Header" %>
<html><head><title>排行榜</title></head><body>
<uc:Header ID="header1" runat="server" />
<h3>上期魅力榜</h3><div class="upgift"><%= upgiftRank %></div>
<h3>上期推广榜</h3><div class="uproom"><%= uproomRank %></div>
<h3>上期富豪榜</h3><div class="upconsume"><%= upconsumeRank %></div>
<h3>上期周星</h3><div class="stars"><%= strTop1Rank %></div>
<h3>本期魅力榜</h3>
<asp:Repeater ID="giftRank" runat="server"><ItemTemplate><div class="gift"><%# Eval("id") %>. <%# Server.HtmlEncode(Eval("nickName").ToString()) %> (<%# Eval("toidx") %>) <%# Eval("coins") %></div>
</ItemTemplate></asp:Repeater>
<h3>本期推广榜</h3>
<asp:Repeater ID="romRank" runat="server"><ItemTemplate><div class="room"><%# Eval("id") %>. <%# Server.HtmlEncode(Eval("roomName").ToString()) %> (<%# Eval("idx") %>) <%# Eval("coins") %></div>
</ItemTemplate></asp:Repeater>
<h3>本期富豪榜</h3>
<asp:Repeater ID="consumeRank" runat="server"><ItemTemplate><div class="consume"><%# Eval("id") %>. <%# Server.HtmlEncode(Eval("nickName").ToString()) %> (<%# Eval("fromIDX") %>) <%# Eval("coins") %></div>
</ItemTemplate></asp:Repeater>
</body></html>
