<%@ Page Language="C#" CodeFile="CatchFish.aspx.cs" Inherits="Games_CatchFish" %>
<html><head><title>捕鱼</title></head><body>
<div class="game" id="CatchFish"></div>
</body></html>
