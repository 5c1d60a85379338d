<%@ Page Language="C#" CodeFile="MoreGame.aspx.cs" Inherits="Games_MoreGame" %>
<%@ Register Src="~/web/___/zt/Bar_Header.ascx" TagPrefix="uc" TagName="Header" %>
<html><head><title>游戏</title></head><body>
<uc:Header ID="Header1" runat="server" />
<div class="game" id="MoreGame"></div>
</body></html>
