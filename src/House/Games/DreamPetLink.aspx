<%@ Page Language="C#" CodeFile="DreamPetLink.aspx.cs" Inherits="Games_DreamPetLink" %>
<%@ Register Src="~/web/___/zt/Bar_Header.ascx" TagPrefix="uc" TagName="Header" %>
<html><head><title>游戏</title></head><body>
<uc:Header ID="Header1" runat="server" />
<div class="game" id="DreamPetLink"></div>
</body></html>
