<%@ Page Language="C#" CodeFile="me.aspx.cs" Inherits="zt_ValentinesDay2011_me" %>
<html><head><title>情人节2011</title></head><body>
<h3>玫瑰榜</h3><asp:Repeater ID="Repeatergift1_left" runat="server"><ItemTemplate><p><%# Eval("rowNum") %> <%# JiangLi(Convert.ToInt32(Eval("rowNum"))) %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>玫瑰榜16-30</h3><asp:Repeater ID="Repeatergift1_right" runat="server"><ItemTemplate><p><%# Eval("rowNum") %> <%# JiangLi(Convert.ToInt32(Eval("rowNum"))) %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>玫瑰巧克力榜</h3><asp:Repeater ID="Repeatergift2" runat="server"><ItemTemplate><p><%# Eval("rowNum") %> <%# JiangLi(Convert.ToInt32(Eval("rowNum"))) %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>三礼榜</h3><asp:Repeater ID="Repeatergift3" runat="server"><ItemTemplate><p><%# Eval("rowNum") %> <%# JiangLi(Convert.ToInt32(Eval("rowNum"))) %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
</body></html>
