<%@ Page Language="C#" CodeFile="mySend.aspx.cs" Inherits="mySend" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>我送出的礼物</title></head><body>
<uc:TopMyCenter ID="TopMyCenter1" runat="server" />
<h2><%= nickname %> 送出的礼物</h2>
<a href="/MySend_List.aspx?classify=Today">今天</a> <a href="/MySend_List.aspx?classify=Week">本周</a>
<a href="/MySend_List.aspx?classify=Month">本月</a> <a href="/MySend_List.aspx?classify=all">全部</a>
</body></html>
