<%@ Page Language="C#" CodeFile="t.aspx.cs" Inherits="zt_9yin_t" %>
<html><head><title></title></head><body style="margin:0">
<iframe src="<%= HttpUtility.HtmlAttributeEncode(url) %>" style="width:100%;height:100%;border:0"></iframe>
</body></html>
