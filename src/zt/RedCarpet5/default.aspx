<%@ Page Language="C#" CodeFile="default.aspx.cs" Inherits="zt_RedCarpet5_Default" %>
<html><head><title>红地毯5</title></head><body>
<h3>收礼榜</h3><asp:Repeater ID="RepeaterReceive" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>送礼榜</h3><asp:Repeater ID="RepeaterSend" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
</body></html>
