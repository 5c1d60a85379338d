<%@ Page Language="C#" CodeFile="change.aspx.cs" Inherits="Change" %>
<%@ Register Src="~/web/___/zt/Bar_TopMyCenter.ascx" TagPrefix="uc" TagName="TopMyCenter" %>
<html><head><title>兑换礼品</title></head><body>
<uc:TopMyCenter ID="Header1" runat="server" />
<p>我的货币: <span class="coins"><%= dtMemberInfo.Rows.Count > 0 ? dtMemberInfo.Rows[0]["ownbill"] : 0 %></span></p>
<form method="post" action="change.aspx" id="f">
<input type="hidden" name="totalScore" value="0" /><input type="hidden" name="totalstrname" value="" />
<asp:Repeater ID="rptItemsList" runat="server"><ItemTemplate>
<label><input type="radio" name="totalstrid" value="<%# Eval("id") %>" onclick="f.totalScore.value='<%# Eval("coins") %>';f.totalstrname.value='<%# Eval("name") %>'" />
<%# Eval("name") %> <%# Eval("coins") %></label><br />
</ItemTemplate></asp:Repeater>
姓名 <input name="realname" /> 地址 <input name="address" /> 电话 <input name="phoneNo" /> QQ <input name="QQ" />
<input type="submit" value="兑换" />
</form>
<asp:Repeater ID="rptItemLog" runat="server"><HeaderTemplate><table class="log"></HeaderTemplate>
<ItemTemplate><tr><td><%# HttpUtility.HtmlEncode(Eval("nickname")) %></td><td><%# Eval("itemnames") %></td><td><%# Eval("coins") %></td><td><%# Eval("applytime") %></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate></asp:Repeater>
</body></html>
