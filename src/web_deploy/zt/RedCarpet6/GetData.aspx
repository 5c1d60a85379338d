<%@ Page Language="C#" CodeFile="GetData.aspx.cs" Inherits="zt_RedCarpet6_GetData" %>
