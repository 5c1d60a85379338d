<%@ Page Language="C#" CodeFile="index.aspx.cs" Inherits="Tg_childer0601_index" %>
<html><head><title>六一儿童节</title></head><body>
<h3>kitty猫送出榜</h3><asp:Repeater ID="kittygift" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>机器猫送出榜</h3><asp:Repeater ID="jiqimaogift" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
</body></html>
