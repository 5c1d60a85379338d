<%@ Page Language="C#" CodeFile="linshifq.aspx.cs" Inherits="linshifq" %>
<html><head><title>修改分区</title></head><body>
<form id="form1" runat="server">
IDX <asp:TextBox ID="txtidx" runat="server" />
<asp:RadioButton ID="RadioButton1" runat="server" GroupName="type" Text="分区1" Checked="true" />
<asp:RadioButton ID="RadioButton2" runat="server" GroupName="type" Text="分区2" />
<asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
</form>
</body></html>
