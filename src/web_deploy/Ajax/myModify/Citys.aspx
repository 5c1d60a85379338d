<%@ Page Language="C#" CodeFile="Citys.aspx.cs" Inherits="Ajax_myModify_Citys" %>
