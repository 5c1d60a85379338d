<%@ Page Language="C#" CodeFile="PWD.aspx.cs" Inherits="Ajax_myModify_PWD" %>
