using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.IO;
using System.Web.Caching;
using System.Data;

public partial class zt_9yin_Default : System.Web.UI.Page
{
    #region 随机数
    Random r = new Random();
    #endregion

    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            DataTable dt = new DataTable();
            if (Cache["picList"] == null)
            {
                dt = new ADtg().GetInfo10(GetAL());
                // Absolute 30-second expiry with no sliding, so every visitor shares one list for
                // that time.
                Cache.Insert("picList", dt, null, DateTime.Now.AddSeconds(30), TimeSpan.Zero);
            }
            else 
            {
                dt = (DataTable)Cache["picList"]; 
            }
            Repeater1.DataSource = dt;
            Repeater1.DataBind();
            hidOther.Value = OtherID();
            
        }
    }
    #endregion

    #region 取得展示otheruid
    private string OtherID()
    {
        string uid = "";
        if (Cache["ad_ouid"] == null)
        {
            uid = new ADtg().GetSuiJiOneUid(5);
            // Every visitor sees the same uid for up to 20 seconds.
            Cache.Insert("ad_ouid", uid, null, DateTime.Now.AddSeconds(20), TimeSpan.Zero);
        }
        else 
        {
            uid = (string)Cache["ad_ouid"]; 
        }
        return uid;
    }

    #endregion

    #region 取得文件列表
    private ArrayList GetAL()
    {
        
        ArrayList al = new ArrayList();
        string path = Server.MapPath("../adtg/imgofno9");
        if (Cache["folder"] == null)
        {
            // The dependency on the folder drops the cached list when the folder's contents
            // change. There is no time-based expiry.
            CacheDependency cd = new CacheDependency(path);
            DirectoryInfo folder = new DirectoryInfo(path);
            FileInfo[] files = folder.GetFiles();

            string filename = "";

            for (int i = 0; i < files.Length; i++)
            {
                filename = files[i].Name;
                if (filename.IndexOf("915") >= 0)
                {
                    // Keeps the first seven characters of each name containing "915", so such
                    // names must be at least 7 characters long.
                    filename = filename.Substring(0, 7);
                    al.Add(filename);
                }
            }
            Cache.Insert("folder", al, cd);
        }
        else 
        {
            al = (ArrayList)Cache["folder"]; 
        }
        return al;
    }
    #endregion

    #region 截取字符串
    protected string MysubStr(string str, int len)
    {
        // Shorter strings are returned whole. For example, "abc" with len 5 gives "abc".
        if (str.Length < len)
        {
            len = str.Length;
        }
        return str.Substring(0, len);
    }
    #endregion

    #region 取得最近开播时间
    /// <summary>
    /// 取得最近开播时间
    /// </summary>
    /// <returns></returns>
    protected string GetSuiJinShiJian()
    {
        // The upper bound of Next is exclusive, so the value is 10–58.
        return "开播时间：" + r.Next(10,59) + "分钟前";
    }
    #endregion
}
