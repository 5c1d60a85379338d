<%@ Page Language="C#" CodeFile="PIC.aspx.cs" Inherits="Ajax_myModify_PIC" %>
