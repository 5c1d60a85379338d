<%@ Page Language="C#" CodeFile="addGL.aspx.cs" Inherits="zt_NewYear2011_m_addGL" %>
<html><head><title>添加概率</title></head><body>
<form runat="server">
锤子 <asp:DropDownList ID="DropDownList_cuizi" runat="server"><asp:ListItem Value="1">一等锤</asp:ListItem><asp:ListItem Value="2">二等锤</asp:ListItem><asp:ListItem Value="3">三等锤</asp:ListItem></asp:DropDownList><br />
概率(%) <asp:TextBox ID="TextBox_gailu" runat="server" /><br />
奖品 <asp:DropDownList ID="DropDownList1" runat="server" /><br />
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
</form>
</body></html>
