// Test helper, run under Mono with the site library: prints what Pager and AlbumUrlOp return, one call a line.
using System;

static class PagerAlbum
{
    static void Main()
    {
        Console.WriteLine(Pager.GetPaginationOld("list.aspx?type=2&pageIndex=1&x=3", 25, 3, 1));
        Console.WriteLine(AlbumUrlOp.GetAlbumOriginalUrl(2, "bob", 55));
        Console.WriteLine(AlbumUrlOp.GetAlbumOriginalUrlForLength("8", "bob", 99, 20));
        Console.WriteLine("[" + AlbumUrlOp.GetAlbumOriginalUrl(11, "bob", 1) + "]");
        Console.WriteLine(Pager.GetPaginationJs("7", 130, 12, 4));
    }
}
