<%@ Page Language="C#" CodeFile="gailulist.aspx.cs" Inherits="zt_NewYear2011_m_gailulist" %>
<html><head><title>中奖概率</title></head><body>
<table>
<tr><th>编号</th><th>锤子</th><th>概率(%)</th><th>奖品</th><th></th></tr>
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><%# Eval("id") %></td><td><%# Eval("cuizi") %></td><td><%# Eval("gailu") %></td><td><%# Eval("miaoshu") %></td>
<td><a href="updateGL.aspx?id=<%# Eval("id") %>&amp;chui=<%# Eval("cuizi") %>&amp;gl=<%# Eval("gailu") %>&amp;jpid=<%# Eval("ZhongjiangDengJi") %>">修改</a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<a href="/web/___/zt/NewYear2011/m/addGL.aspx">添加</a>
</body></html>
