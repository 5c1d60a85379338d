<%@ Page Language="C#" CodeFile="Default.aspx.cs" Inherits="zt_advise_Default" %>
<html><head><title>意见反馈</title></head><body>
<form runat="server">
会员号 <asp:TextBox ID="TextBox_Idx" runat="server" ReadOnly="true" /> 昵称 <asp:TextBox ID="TextBox_nickName" runat="server" ReadOnly="true" /><br />
类型 <asp:DropDownList ID="DropDownList1" runat="server" /><br />
内容 <asp:TextBox ID="TextBox_Content" runat="server" TextMode="MultiLine" /><br />
QQ <asp:TextBox ID="TextBox_QQ" runat="server" /> 邮箱 <asp:TextBox ID="TextBox_Email" runat="server" /> 电话 <asp:TextBox ID="TextBox_Tel" runat="server" /><br />
图片 <input type="text" id="txt_pic_url" runat="server" /><br />
验证码 <asp:TextBox ID="TextBox_validateNum" runat="server" /> <img src="/web_deploy/ValidateNum.aspx" alt="验证码" /><br />
<asp:Button ID="Button1" runat="server" Text="提交" OnClick="Button1_Click" />
</form>
</body></html>
