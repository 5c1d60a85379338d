<%@ Page Language="C#" CodeFile="Pay_qqtel.aspx.cs" Inherits="Ajax_Pay_qqtel" %>
