<%@ Page Language="C#" Src="MobBack.aspx.cs" Inherits="Mob_MobBack" %>
