<%@ Page Language="C#" CodeFile="myLivingOn.aspx.cs" Inherits="myLivingOn" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>我的直播时间</title></head><body>
<uc:TopMyCenter ID="TopMyCenter1" runat="server" />
<h2><%= nickname %> 的直播时间</h2>
<form id="form1" runat="server">
<asp:TextBox ID="TextBox_from" runat="server" /> 至 <asp:TextBox ID="TextBox_to" runat="server" />
<asp:Button ID="Button1" runat="server" Text="查询" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="明细" OnClick="Button2_Click" />
<asp:Repeater ID="Repeater1" runat="server" OnItemDataBound="Repeater1_ItemDataBound"><HeaderTemplate><table></HeaderTemplate>
<ItemTemplate><tr><td><%# Eval("liveday", "{0:yyyy-MM-dd}") %></td><td><%# Eval("LiveMinute") %>分钟</td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate></asp:Repeater>
<asp:Label ID="Label_Msg" runat="server" />
</form>
</body></html>
