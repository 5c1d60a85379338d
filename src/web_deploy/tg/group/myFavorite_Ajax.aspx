<%@ Page Language="C#" CodeFile="myFavorite_Ajax.aspx.cs" Inherits="Ajax_myFavorite_DelFavorite" %>
