<%@ Page Language="C#" CodeFile="singApply.2.aspx.cs" Inherits="Tg_singcompition_singApply" %>
<html><head><title>歌手大赛报名</title></head><body>
<form method="post" action="addsingapply.aspx">
<input type="hidden" id="useridx" runat="server" /><input type="hidden" name="idx" value="<%= useridx.Value %>" /><input type="hidden" name="activity_id" value="1" />
真实姓名 <input name="realname" /><br />
手机 <input name="phone" /><br />
QQ <input name="QQ" /><br />
网络 <select name="nettype"><option>电信</option><option>网通</option></select><br />
身份证 <input name="Card" /><br />
照片 <input name="txt_pic_url" /><br />
<input type="submit" value="报名" />
</form>
</body></html>
