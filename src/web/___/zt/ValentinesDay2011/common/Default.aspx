<%@ Page Language="C#" CodeFile="Default.aspx.cs" Inherits="zt_ValentinesDay2011_common_Default" %>
<html><head><title>情人节</title></head><body>
<h1>情人节活动</h1>
</body></html>
