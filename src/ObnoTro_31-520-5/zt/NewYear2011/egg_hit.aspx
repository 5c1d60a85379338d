<%@ Page Language="C#" CodeFile="egg_hit.aspx.cs" Inherits="zt_NewYear2011_egg_hit" %>
