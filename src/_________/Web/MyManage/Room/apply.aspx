<%@ Page Language="C#" CodeFile="apply.aspx.cs" Inherits="Room_apply" %>
<html><head><title>申请房间</title></head><body>
<form method="post" action="/web_deploy/Ajax/Ajax_room_apply.aspx">
<input type="hidden" name="idx" value="<%= Common.MediaUtil.ReturnMemberId() %>" />
真实姓名 <input name="realname" /><br />
房间名 <input name="roomname" /><br />
电话 <input name="phone" /><br />
QQ <input name="QQ" /><br />
网络 <select name="nettype"><option value="1">电信</option><option value="2">网通</option><option value="3">其他</option></select><br />
<input type="submit" value="申请" />
</form>
</body></html>
