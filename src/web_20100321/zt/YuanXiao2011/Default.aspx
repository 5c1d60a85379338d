<%@ Page Language="C#" CodeFile="Default.aspx.cs" Inherits="zt_YuanXiao2011_Default" %>
<html><head><title>元宵节2011</title></head><body>
<h3>2月17日</h3><asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>2月18日</h3><asp:Repeater ID="Repeater2" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>2月19日</h3><asp:Repeater ID="Repeater3" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>送出榜</h3><asp:Repeater ID="Repeater4" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<div>已点亮 <%= _dengNum %> 盏灯，送出 <%= _GiftNum %> 个元宵</div><%= _deng %>
</body></html>
