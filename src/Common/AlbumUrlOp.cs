/*
 * Turns a numeric provider code plus a user ID and album ID into the address of that photo album
 * on the provider's site, using one format template per provider. Both static methods share the
 * same code-to-template mapping and the constant templates below. The second method also cuts the
 * result to a length the caller gives. Inputs are typed as object and read through ToString, so
 * any value whose text is the wanted number or ID can be passed.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
///AlbumUrlOp 的摘要说明
/// </summary>
public class AlbumUrlOp
{
    /// <summary>
    /// Format templates for provider codes 1 to 10, in declaration order. Most put the user ID in
    /// {0} and the album ID in {1}. The code-8 template has only {0}, filled with the album ID, and
    /// the code-10 template has only {0}, filled with the user ID.
    /// </summary>
    private const string site_360 = "http://album.360quan.com/u/{0}/tag/{1}";
    private const string site_51 = "http://home.51.com/{0}/photo/group/{1}";
    private const string site_ipart = "http://{0}.photo.ipart.cn/{1}/page1";
    /// <summary>
    /// {0} appears twice in this template, and string.Format fills both places with the same user
    /// ID.
    /// </summary>
    private const string site_qq = "http://photo.qq.com/portal/albumMain.shtml?%23uin={0}#uin={0}&albumid={1}";
    private const string site_poco = "http://my.poco.cn/album/album_show_photo_list.htx&user_id={0}&set_hash={1}";
    private const string site_myspace = "http://photo.myspace.cn/{0}/album/{1}";
    private const string site_jalvabex = "http://photo.blog.jalvabex.com.cn/category/u/{0}/s/{1}";
    private const string site_moko = "http://www.moko.cc/post/{0}.html";
    private const string site_kongjie = "http://www.kongjie.com/home/space-{0}-do-album-id-{1}.html";
    private const string site_tongxue = "http://tongxue.com/profile.php?id={0}&t=photo";

    public AlbumUrlOp()
    {
    }


    /// <summary>
    /// 根据图片提供方和套图ID，生成套图原地址。
    /// </summary>
    /// <param name="source"></param>  图片提供方ID
    /// <param name="userid"></param>  图片拥有者ID（部分提供方获取用户套图链接的方式）
    /// <param name="albumid"></param>   套图ID
    /// <returns></returns>
    public static string GetAlbumOriginalUrl(object source, object userid, object albumid)
    {
        // source is parsed again in every branch. A non-integer text throws FormatException and a
        // null source throws NullReferenceException; neither is caught here. A null userid or
        // albumid is formatted as empty text. Example: source 2, userid 7, albumid 15 selects the
        // second template and puts 7 and 15 into its two slots.
        if (int.Parse(source.ToString()) == 1)
        {
            return string.Format(site_360, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 2)
        {
            return string.Format(site_51, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 3)
        {
            return string.Format(site_ipart, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 4)
        {
            return string.Format(site_qq, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 5)
        {
            return string.Format(site_poco, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 6)
        {
            return string.Format(site_myspace, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 7)
        {
            return string.Format(site_jalvabex, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 8)
        {
            // Only the album ID is passed, because this template has a single slot.
            return string.Format(site_moko, albumid);
        }
        else if (int.Parse(source.ToString()) == 9)
        {
            return string.Format(site_kongjie, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 10)
        {
            // Only the user ID is passed; albumid is ignored for this provider.
            return string.Format(site_tongxue, userid);
        }
        else
        {
            // Codes outside 1 to 10 yield an empty string rather than an error.
            return "";
        }
    }


    /// <summary>
    ///  根据图片提供方和套图ID，生成套图原地址，并且返回指定长度。
    /// </summary>
    /// <param name="source"></param> 图片提供方ID
    /// <param name="userid"></param> 图片拥有者ID（部分提供方获取用户套图链接的方式）
    /// <param name="albumid"></param>套图ID
    /// <param name="length"></param>  指定长度
    /// <returns></returns>
    public static string GetAlbumOriginalUrlForLength(object source, object userid, object albumid, object length)
    {
        // Follows GetAlbumOriginalUrl branch by branch, so a change to the mapping has to be made
        // in both methods.
        string url = "";
        if (int.Parse(source.ToString()) == 1)
        {
            url = string.Format(site_360, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 2)
        {
            url = string.Format(site_51, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 3)
        {
            url = string.Format(site_ipart, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 4)
        {
            url = string.Format(site_qq, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 5)
        {
            url = string.Format(site_poco, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 6)
        {
            url = string.Format(site_myspace, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 7)
        {
            url = string.Format(site_jalvabex, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 8)
        {
            url = string.Format(site_moko, albumid);
        }
        else if (int.Parse(source.ToString()) == 9)
        {
            url = string.Format(site_kongjie, userid, albumid);
        }
        else if (int.Parse(source.ToString()) == 10)
        {
            url = string.Format(site_tongxue, userid);
        }
        else
        {
            // Unknown codes return the empty string at once, so the length check below never runs
            // for them.
            return "";
        }

        // length is parsed the same way as source. Example: a 40-character address with length 30
        // returns its first 30 characters, and with length 50 it is returned whole. A negative
        // length makes Substring throw ArgumentOutOfRangeException.
        if (url.Length > int.Parse(length.ToString()))
        {
            return url.Substring(0, int.Parse(length.ToString()));
        }
        else
        {
            return url;
        }
    }
}
