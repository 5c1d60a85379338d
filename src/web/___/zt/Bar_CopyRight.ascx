<%@ Control Language="C#" Inherits="Bar_CopyRight" %>
<div class="copyright">Copyright &copy; 视频秀 版权所有</div>
