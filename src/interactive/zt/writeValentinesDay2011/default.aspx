<%@ Page Language="C#" CodeFile="default.aspx.cs" Inherits="zt_writeValentinesDay2011_Default" %>
<html><head><title>情人节2011</title></head><body>
<h3>收到玫瑰</h3><asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>送出玫瑰</h3><asp:Repeater ID="Repeater2" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
</body></html>
