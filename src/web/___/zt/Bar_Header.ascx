<%@ Control Language="C#" Inherits="Bar_Header" %>
<div class="header" data-tab="<%= TabIndex %>">
<a href="/_________/Web/ASPX/webSrc/default.aspx">首页</a>
<% for (int i = 0; i < sumPopularity.Length; i++) { %><a href="/web_deploy/List.aspx?type=<%= i %>">分类<%= i %> (<span class="pop<%= i %>"><%= sumPopularity[i] %></span>)</a> <% } %>
</div>
