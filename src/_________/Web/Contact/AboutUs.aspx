<%@ Page Language="C#" CodeFile="AboutUs.aspx.cs" Inherits="AboutUs" %>
<html><head><title>关于我们</title></head><body>
<h1>关于我们</h1>
<p>视频秀是一个在线视频直播秀场。</p>
</body></html>
