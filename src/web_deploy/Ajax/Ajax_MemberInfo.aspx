<%@ Page Language="C#" CodeFile="Ajax_MemberInfo.aspx.cs" Inherits="Ajax_MemberInfo" %>
