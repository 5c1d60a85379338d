<%@ Page Language="C#" CodeFile="Default.aspx.cs" Inherits="Tg_pay20110524_Default" %>
