<%@ Page Language="C#" CodeFile="index.aspx.cs" Inherits="Tg_pay20110524_index" %>
<html><head><title>充值排行</title></head><body>
<ul><%= payRaking %></ul>
<a href="<%= sourceUrl %>">返回</a>
</body></html>
