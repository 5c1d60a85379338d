<%@ Page Language="C#" CodeFile="Gold.aspx.cs" Inherits="Games_Gold" %>
<%@ Register Src="~/web/___/zt/Bar_Header.ascx" TagPrefix="uc" TagName="Header" %>
<html><head><title>游戏</title></head><body>
<uc:Header ID="Header1" runat="server" />
<div class="game" id="Gold"></div>
</body></html>
