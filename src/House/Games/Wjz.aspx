<%@ Page Language="C#" CodeFile="Wjz.aspx.cs" Inherits="Games_Wjz" %>
<%@ Register Src="~/web/___/zt/Bar_Header.ascx" TagPrefix="uc" TagName="Header" %>
<html><head><title>游戏</title></head><body>
<uc:Header ID="Header1" runat="server" />
<div class="game" id="Wjz"></div>
</body></html>
