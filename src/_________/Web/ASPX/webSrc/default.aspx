<%@ Page Language="C#" CodeFile="default.aspx.cs" Inherits="_Default" %>
<%@ Register Src="~/web/___/zt/Bar_Header.ascx" TagPrefix="uc" TagName="Header" %>
<html><head><title>视频秀</title></head><body>
<uc:Header ID="Header1" runat="server" />
<%= topimg %>
<ul class="bulletin"><asp:Repeater ID="Repeater1" runat="server"><ItemTemplate><li><a href="<%# Eval("url") %>"><%# Eval("title") %></a></li></ItemTemplate></asp:Repeater></ul>
<ul class="dynamic"><asp:Repeater ID="repLiveDynamic" runat="server"><ItemTemplate><li><%# GetDynamic(Container.DataItem) %> <span class="time"><%# GetTime(Eval("inserttime")) %></span></li></ItemTemplate></asp:Repeater></ul>
</body></html>
