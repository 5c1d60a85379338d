<%@ Page Language="C#" CodeFile="Ajax_AddFavorite.aspx.cs" Inherits="Ajax_AddFavorite" %>
