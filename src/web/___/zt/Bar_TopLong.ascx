<%@ Control Language="C#" Inherits="Bar_TopLong" %>
<div class="toplong"><a href="/">视频秀</a></div>
