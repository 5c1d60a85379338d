<%@ Page Language="C#" CodeFile="fish.aspx.cs" Inherits="Fish" %>
<%@ Register Src="~/web/___/zt/Bar_Header.ascx" TagPrefix="uc" TagName="Header" %>
<html><head><title>捕鱼</title></head><body>
<uc:Header ID="Header1" runat="server" />
<script type="text/javascript">var fishing = <%= FishingStr %>;</script>
</body></html>
