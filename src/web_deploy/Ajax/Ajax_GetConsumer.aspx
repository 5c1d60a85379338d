<%@ Page Language="C#" CodeFile="Ajax_GetConsumer.aspx.cs" Inherits="Ajax_GetConsumer" %>
