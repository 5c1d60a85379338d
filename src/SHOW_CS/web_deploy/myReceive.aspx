<%@ Page Language="C#" Src="myReceive.aspx.cs" Inherits="SHOW_CS.myReceive" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<html><head><title>我收到的礼物</title></head><body>
<uc:TopMyCenter ID="TopMyCenter1" runat="server" />
<h2><%= nickname %> 收到的礼物</h2>
<form id="form1" runat="server">
<asp:TextBox ID="TextBox_from" runat="server" /> 至 <asp:TextBox ID="TextBox_to" runat="server" />
<asp:Button ID="Button_Search" runat="server" Text="查询" OnClick="Button_Search_Click" />
<asp:Button ID="Button_returon" runat="server" Text="返回" OnClick="Button_returon_Click" />
<asp:Repeater ID="Repeater1" runat="server" OnItemDataBound="Repeater1_ItemDataBound"><HeaderTemplate><table></HeaderTemplate>
<ItemTemplate><tr><td><%# Eval("gift_name") %></td><td><%# Eval("gift_num") %></td><td><%# Eval("total_pic") %></td></tr></ItemTemplate>
<FooterTemplate><tr class="total"><td>合计</td><td><asp:Literal ID="litNum" runat="server" /></td><td><asp:Literal ID="litCoin" runat="server" /></td></tr></table></FooterTemplate>
</asp:Repeater>
</form>
<uc:CopyRight ID="CopyRight1" runat="server" />
</body></html>
