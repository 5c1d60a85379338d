<%@ Page Language="C#" CodeFile="Ajax_UserBlog.aspx.cs" Inherits="Ajax_UserBlog" %>
