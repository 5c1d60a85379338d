<%@ Page Language="C#" CodeFile="myLevel.aspx.cs" Inherits="myLevel" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>我的等级</title></head><body>
<uc:TopMyCenter ID="TopMyCenter1" runat="server" />
<iframe src="/web_deploy/Ajax/Ajax_GetConsumer.aspx" title="我的消费"></iframe>
<form method="get" action="/web_deploy/Ajax/Ajax_DoLevelUp.aspx"><input type="submit" value="升级" /></form>
</body></html>
