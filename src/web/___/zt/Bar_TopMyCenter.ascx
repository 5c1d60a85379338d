<%@ Control Language="C#" Inherits="Bar_TopMyCenter" %>
<div class="mycenter" data-tab="<%= TabIndex %>">
<img src="/images/<%= log %>" alt="" /> <span class="nickname"><%= nickname %></span><span class="useridx"><%= strUserIdx %></span><%= userType %>
余额: <span class="bill"><%= bill %></span>
<a href="<%= loginState == "退出" ? "/web_deploy/Ajax/Logout.aspx" : "/h5/pay/0req/LoginPage.aspx" %>"><%= loginState %></a>
</div>
