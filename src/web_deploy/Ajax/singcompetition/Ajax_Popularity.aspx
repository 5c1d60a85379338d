<%@ Page Language="C#" CodeFile="Ajax_Popularity.aspx.cs" Inherits="Tg_singcompition_Popularity" %>
