<%@ Page Language="C#" CodeFile="ActionCenterList.aspx.cs" Inherits="ActionCenter_ActionCenterList" %>
<html><head><title>活动中心</title></head><body>
<a href="ActionCenterList.aspx?type=start">进行中的活动</a> | <a href="ActionCenterList.aspx?type=stop">已结束的活动</a>
<asp:Repeater ID="newRepeater" runat="server"><ItemTemplate><p><a href="<%# Eval("url") %>"><%# Eval("title") %></a> <%# MysubStr(Eval("starttime").ToString()) %> - <%# MysubStr(Eval("endtime").ToString()) %></p></ItemTemplate></asp:Repeater>
<div><%= pageCode %></div>
</body></html>
