<%@ Page Language="C#" CodeFile="Reg.aspx.cs" Inherits="Reg" %>
