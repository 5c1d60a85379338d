<%@ Page Language="C#" CodeFile="addsingapply.aspx.cs" Inherits="Tg_singcompition_addsingapply" %>
