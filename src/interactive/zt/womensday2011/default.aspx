<%@ Page Language="C#" CodeFile="default.aspx.cs" Inherits="zt_womensday2011_Default" %>
<html><head><title>三八妇女节2011</title></head><body>
<h3>收到康乃馨</h3><asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>送出康乃馨</h3><asp:Repeater ID="Repeater2" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
</body></html>
