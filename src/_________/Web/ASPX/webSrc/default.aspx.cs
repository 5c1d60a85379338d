/*
 * Builds the home page. It reads the type, keyword and sourceUrl query values into fields, binds
 * the bulletin list and a one-minute cached live activity table to repeaters, and prepares the top
 * banner markup from a ten-second cached image table. GetDynamic, GetTime and GetDw are formatting
 * helpers for bound values. GetDynamic turns an activity row into a live notice or a gift notice,
 * asking GetDw for the gift's measure word, and GetTime turns a timestamp into a relative age.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Facade;

using System.Web.SessionState;

public partial class _Default : System.Web.UI.Page, IRequiresSessionState
{
    protected string livetype = "0";
    protected string searchString = "";
    protected string sourceUrl = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Header1's TabIndex receives the raw type value, or "0" when absent, before the cleaned
        // copy below is made.
        Header1.Attributes.Add("TabIndex", Request.QueryString["type"] ?? "0");
        if (Request.QueryString["sourceUrl"] != null)
            sourceUrl = Request.QueryString["sourceUrl"];
        // Only the four characters %, ', " and ; are removed from type and keyword, so "a'b;c"
        // becomes "abc".
        if (Request.QueryString["type"] != null)
        {
            //防止sql注入
            livetype = Request.QueryString["type"].Replace("%", "").Replace("'", "").Replace("\"", "").Replace(";", "");
        }

        if (Request.QueryString["keyword"] != null)
        {
            //防止sql注入
            searchString = Request.QueryString["keyword"].Replace("%", "").Replace("'", "").Replace("\"", "").Replace(";", "");
        }


        // Bulletins are fetched on every request; only the activity table is cached.
        Repeater1.DataSource = InteractiveSystem.TopBulletin();
        Repeater1.DataBind();

        if (Cache["default_dtLiveDynamic"] == null)
        {
            Cache.Insert("default_dtLiveDynamic", InteractiveSystem.LiveDynamic(), null, DateTime.Now.AddMinutes(1), System.Web.Caching.Cache.NoSlidingExpiration);
        }
        DataTable dt = (DataTable)Cache["default_dtLiveDynamic"];
        repLiveDynamic.DataSource = dt;
        repLiveDynamic.DataBind();
        UpdateImg();
    }

    /// <summary>
    /// Holds the banner anchor from UpdateImg; it stays empty when the image table is null or has
    /// no rows.
    /// </summary>
    public string topimg = string.Empty;
    /// <summary>
    /// The image table is cached for ten seconds under ADCah. The first row's img_info becomes the
    /// link target and img_path the image source.
    /// </summary>
    private void UpdateImg()
    {
        DataTable dtad = null;
        if (Cache["ADCah"] == null)
        {

            dtad = changephoto.TopPhotoUrl();
            Cache.Insert("ADCah", dtad, null, System.DateTime.Now.AddSeconds(10), System.Web.Caching.Cache.NoSlidingExpiration);
        }
        else
        {

            dtad = (DataTable)Cache["ADCah"];
        }
        if (dtad != null && dtad.Rows.Count > 0)
            topimg = string.Format("<a href=\"{0}\" target=\"_blank\"><img style=\"margin-bottom:10px;\"  alt=\" \" src=\"{1}\" /></a>", dtad.Rows[0]["img_info"], dtad.Rows[0]["img_path"]);
    }

    /// <summary>
    /// Inserts only when the key is absent, with a five-minute absolute expiry; an entry already
    /// present is left untouched.
    /// </summary>
    private void setCache(string cacheName, DataTable sourceData)
    {
        if (Cache[cacheName] == null)
        {
            Cache.Insert(cacheName, sourceData, null, DateTime.Now.AddMinutes(5), System.Web.Caching.Cache.NoSlidingExpiration);
        }
    }

    /// <summary>
    /// o must be a DataRowView. An empty toIdx marks a live notice from nickName and roomIdx, so
    /// nickName A with roomIdx 12 gives "A(12)正在直播。". Otherwise nickName is the receiver, and the
    /// row supplies sender, gift name, count and picture. The count goes in the unusual span, and
    /// the picture is appended only for a non-empty URL. Both names are HTML-encoded.
    /// </summary>
    public string GetDynamic(object o)
    {
        //0:“roomIdx用户开启房间2:fromIdxfromName送toIdxtoName 礼品gift_name*gif_num”

        string actionType = ((DataRowView)o).Row["toIdx"].ToString();//判断真正的活动类型
        string toname = HttpUtility.HtmlEncode(((DataRowView)o).Row["nickName"].ToString());
        if (actionType.Length == 0)
        {
            string roomIdx = ((DataRowView)o).Row["roomIdx"].ToString();
            return String.Format("{0}({1})正在直播。", toname, roomIdx);
        }
        else
        {
            string fromname = HttpUtility.HtmlEncode(((DataRowView)o).Row["fromName"].ToString());
            string fromidx = ((DataRowView)o).Row["fromIdx"].ToString();
            string gift_name = ((DataRowView)o).Row["gift_name"].ToString();
            string gif_num = ((DataRowView)o).Row["gif_num"].ToString();
            string gift_picurl = ((DataRowView)o).Row["gift_picurl"].ToString();
            string dw = GetDw(gift_name);
            string html = "<p class=\"fleft\">{0}({1})送给{2}{3}<span class=\"unusual\">{4}</span>{5}</p>";
            string nameAndNum = string.Format(html, fromname, fromidx, toname, gift_name, gif_num, dw);

            if (gift_picurl.Length > 0)
            {
                nameAndNum += "<img src=\"" + gift_picurl + "\" height=\"30\" />";
            }

            return nameAndNum;
        }
    }

    /// <summary>
    /// o must box a DateTime. The tiers run from oldest down with strict comparisons: 45 days gives
    /// 1个月前, 20 days gives 2周前, 3.7 days gives 3天前, and exactly one day falls through to 24小时前.
    /// Past 60 days, the culture's short date is returned. Spans under one second, including future
    /// times, give 1秒前.
    /// </summary>
    public static string GetTime(object o)
    {
        DateTime t = (DateTime)o;
        TimeSpan sp = DateTime.Now - t;

        if (sp.TotalDays > 60)
        {
            //60天以外的，按标准格式显示日期即可。
            return t.ToShortDateString();
        }
        else if (sp.TotalDays > 30)
        {
            return "1个月前";
        }
        else if (sp.TotalDays > 14)
        {
            return "2周前";
        }
        else if (sp.TotalDays > 7)
        {
            return "1周前";
        }
        else if (sp.TotalDays > 1)
        {
            return string.Format("{0}天前", (int)Math.Floor(sp.TotalDays));
        }
        else if (sp.TotalHours > 1)
        {
            return string.Format("{0}小时前", (int)Math.Floor(sp.TotalHours));
        }
        else if (sp.TotalMinutes > 1)
        {
            return string.Format("{0}分钟前", (int)Math.Floor(sp.TotalMinutes));
        }
        else if (sp.TotalSeconds >= 1)
        {
            return string.Format("{0}秒前", (int)Math.Floor(sp.TotalSeconds));
        }
        else
        {
            return "1秒前";
        }

    }
    //送出的礼物动态的礼物单位
    public string GetDw(string giftname)
    {

        string result = string.Empty;
        switch (giftname)
        {
            case "鲜花":
            case "蓝玫瑰":
                result = "朵";
                break;
            case "氢气球":
            case "圣诞苹果":
            case "香唇":
            case "猪头":
            case "蛋蛋":
            case "蛋糕":
            case "月饼":
            case "梦郎":
            case "梦姑":
            case "丘比特":
            case "喜糖":
            case "红包":
            case "粽子":
            case "娃娃":
            case "美女":
            case "帅哥":
            case "喜羊羊":
            case "丘比特之箭":
            case "银麦克":
            case "LV包":
                result = "个";
                break;
            case "掌声":
                result = "次";
                break;
            case "棒棒糖":
            case "荧光棒":
                result = "支";
                break;
            case "啤酒":
            case "洋酒":
            case "香水":
                result = "瓶";
                break;
            case "圣诞袜":
                result = "双";
                break;
            case "奶牛":
            case "狼":
                result = "头";
                break;
            case "乌龟":
            case "千纸鹤":
                result = "只";
                break;
            case "砖头":
                result = "块";
                break;
            case "鞭炮":
                result = "响";
                break;
            case "龙戒":
            case "凤戒":
            case "钻戒":
                result = "枚";
                break;
            case "雪茄":
                result = "根";
                break;
            case "佛":
            case "观音":
                result = "尊";
                break;
            case "喜烟":
                result = "包";
                break;
            case "轿车":
                result = "辆";
                break;
            case "岛屿":
                result = "座";
                break;
            case "黄金袋":
                result = "袋";
                break;
            case "豪华游艇":
                result = "艘";
                break;
            case "飞机":
                result = "架";
                break;
            case "好好先生":
            case "做我男朋友吧":
            case "做我女朋友吧":
            case "我们结婚吧":
            case "谢谢你":
            case "你真牛":
                result = "次";
                break;
            case "玉兔迎春":
                result = "次";
                break;
            case "黄金万两":
                result = "次";
                break;
            case "欢迎你":
                result = "次";
                break;
            case "新年发财":
            case "快乐多多":
                result = "次";
                break;
            case "豪宅":
            case "玫瑰花园":
                result = "套";
                break;
            default:
                result = "个";
                break;
        }
        return result;

    }
}
