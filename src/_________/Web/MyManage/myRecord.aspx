<%@ Page Language="C#" CodeFile="myRecord.aspx.cs" Inherits="myRecord" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>我的录像</title></head><body>
<uc:TopMyCenter ID="TopMyCenter1" runat="server" />
<h2><%= nickname %> 的录像</h2>
<a href="/app/Ajax/myRecord_list.aspx?classify=all">公开 (<span class="public"><%= publicNum %></span>)</a>
<a href="/app/Ajax/myRecord_list.aspx?classify=Private">私密 (<span class="private"><%= privateNum %></span>)</a>
<a href="/app/Ajax/myRecord_list.aspx?classify=Fee">收费 (<span class="fee"><%= feeNum %></span>)</a>
</body></html>
