<%@ Page Language="C#" CodeFile="myRoomTax.aspx.cs" Inherits="myRoomTax" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>我的房间税</title></head><body>
<uc:TopMyCenter ID="TopMyCenter1" runat="server" />
<h2><%= nickname %> 的房间税</h2>
<a href="/web_deploy/Ajax/myRoomTax_list.aspx?classify=Today">今天</a> <a href="/web_deploy/Ajax/myRoomTax_list.aspx?classify=Week">本周</a>
<a href="/web_deploy/Ajax/myRoomTax_list.aspx?classify=Month">本月</a> <a href="/web_deploy/Ajax/myRoomTax_list.aspx?classify=all">全部</a>
</body></html>
