<%@ Page Language="C#" Src="myLivingOnDetail.aspx.cs" Inherits="ASP.myLivingOnDetail" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<%@ Register Src="~/web/___/zt/Bar_CopyRight.ascx" TagPrefix="uc" TagName="CopyRight" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Site" %>
<html><head><title>我的直播明细</title></head><body>
<uc:TopMyCenter ID="TopMyCenter1" runat="server" />
<h2><%= nickname %> 的直播明细</h2>
<form id="Form1" runat="server">
<asp:TextBox ID="TextBox_from" runat="server" /> 至 <asp:TextBox ID="TextBox_to" runat="server" />
<asp:Button ID="Button_Search" runat="server" Text="查询" OnClick="Button1_Click1" />
<asp:Button ID="Button_returon" runat="server" Text="返回" OnClick="Button2_Click1" />
<asp:Repeater ID="Repeater1" runat="server"><HeaderTemplate><table></HeaderTemplate>
<ItemTemplate><tr><td><%# Eval("liveid") %></td><td><%# HttpUtility.HtmlEncode(Eval("liveTitle")) %></td><td><%# Eval("starttime") %></td><td><%# Eval("endtime") %></td><td><%# Eval("LiveMinute") %>分钟</td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate></asp:Repeater>
<asp:Label ID="Label_Msg" runat="server" />
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
</form>
<uc:CopyRight ID="CopyRight1" runat="server" />
</body></html>
