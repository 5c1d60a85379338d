<%@ Page Language="C#" CodeFile="record.aspx.cs" Inherits="Record" %>
<html><head><title>房间列表</title></head><body>
<%= recordList %>
<div class="pager"><%= pageCode %></div>
</body></html>
