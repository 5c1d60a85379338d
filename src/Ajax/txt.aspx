<%@ Page Language="C#" CodeFile="txt.aspx.cs" Inherits="uploadFile" %>
