<%@ Page Language="C#" CodeFile="index.aspx.cs" Inherits="Tg_duanwu_index" %>
<html><head><title>端午节</title></head><body>
<h3>粽子富豪榜</h3><asp:Repeater ID="fuhaoggift" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>粽子收礼榜</h3><asp:Repeater ID="liyingift" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
</body></html>
