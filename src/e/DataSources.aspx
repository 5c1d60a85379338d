<%@ Page Language="C#" Src="DataSources.cs" Inherits="Tg_singcompition_jincheng" %>
<html><head><title>歌手大赛进程</title></head><body>
<h3>歌手排行</h3><asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><p><%# Eval("rowNum") %>. <%# HttpUtility.HtmlEncode(Eval("nickName")) %> <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>海选选手</h3><table><%= haixuan_memeber %></table>
<h3>知名度排行榜</h3><asp:Repeater ID="Repeater2" runat="server"><ItemTemplate><p><%# HttpUtility.HtmlEncode(Eval("nickName")) %> <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>海选人气TOP3</h3><asp:Repeater ID="Repeater3" runat="server"><ItemTemplate><p><%# HttpUtility.HtmlEncode(Eval("nickName")) %> <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>海选知名度TOP3</h3><asp:Repeater ID="Repeater4" runat="server"><ItemTemplate><p><%# HttpUtility.HtmlEncode(Eval("nickName")) %> <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>复赛知名度TOP3</h3><asp:Repeater ID="Repeater5" runat="server"><ItemTemplate><p><%# HttpUtility.HtmlEncode(Eval("nickName")) %> <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>复赛人气TOP3</h3><asp:Repeater ID="Repeater6" runat="server"><ItemTemplate><p><%# HttpUtility.HtmlEncode(Eval("nickName")) %> <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>复赛知名度TOP3</h3><asp:Repeater ID="Repeater7" runat="server"><ItemTemplate><p><%# HttpUtility.HtmlEncode(Eval("nickName")) %> <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>复赛人气TOP3</h3><asp:Repeater ID="Repeater8" runat="server"><ItemTemplate><p><%# HttpUtility.HtmlEncode(Eval("nickName")) %> <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>总人气TOP3</h3><asp:Repeater ID="Repeater9" runat="server"><ItemTemplate><p><%# HttpUtility.HtmlEncode(Eval("nickName")) %> <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
<h3>总知名度TOP3</h3><asp:Repeater ID="Repeater10" runat="server"><ItemTemplate><p><%# HttpUtility.HtmlEncode(Eval("nickName")) %> <%# Eval("gif_num") %></p></ItemTemplate></asp:Repeater>
</body></html>
