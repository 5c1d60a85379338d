<%@ Control Language="C#" Inherits="Bar_Bottom" %>
<div class="bottom"><a href="/_________/Web/Contact/AboutUs.aspx">关于我们</a></div>
