<%@ Page Language="C#" CodeFile="toupiao.aspx.cs" Inherits="Tg_singcompition_toupiao" %>
<html><head><title>投票</title></head><body>
<h1>歌唱比赛投票</h1>
</body></html>
