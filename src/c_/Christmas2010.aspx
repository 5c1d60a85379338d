<%@ Page Language="C#" CodeFile="Christmas2010.aspx.cs" Inherits="zt_Christmas2010" %>
<html><head><title>圣诞2010</title></head><body>
<h3>礼物周星排行（所有平台）</h3><asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>礼物周星排行（qq平台）</h3><asp:Repeater ID="Repeater2" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>礼物周星排行（配配平台）</h3><asp:Repeater ID="Repeater3" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>礼物赠送排行（所有平台）</h3><asp:Repeater ID="Repeater4" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>礼物赠送排行（qq平台）</h3><asp:Repeater ID="Repeater5" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>礼物赠送排行（配配平台）</h3><asp:Repeater ID="Repeater6" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> (<%# Eval("idx") %>) <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
</body></html>
