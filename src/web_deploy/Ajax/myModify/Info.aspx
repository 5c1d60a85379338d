<%@ Page Language="C#" CodeFile="Info.aspx.cs" Inherits="Ajax_myModify_Info" %>
