/*
 * Handles the payment gateway's notice for an SMS order. It checks an MD5 signature over mobile
 * number, order id and a key. Then, by the IS_SUB flag, it activates a monthly subscription, ends
 * one, or settles a single order. It answers with the bare text OK or NO and nothing else.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Mob_MobBack : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // These settings stop any cache from replaying an earlier answer, because Expires 0 and an
        // absolute expiry one second in the past both mark the response as already stale.
        Response.AddHeader("Pragma", "No-Cache");
        Response.Buffer = true;
        Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";
        //返回的参数

        string mobile = Request["mobile"]; // 手机号码
        string orderid = Request["orderid"]; //订单号 
        string md5paras = Request["md5"]; //加密参数 

        string is_sub = Request["IS_SUB"]; //是否包月 
        string succ = Request["succ"]; //返回状态，仅包月使用  

        string key = "YOUR_SIGN_KEY";
        //加密串的串接顺序：手机号码+ 订单号+ key 
        string v_strvar = mobile + orderid + key;
        //加密并进行转换成小写的MD5串 

        string md5 = FormsAuthentication.HashPasswordForStoringInConfigFile(v_strvar, "md5").ToLower();

        // Both sides are lowercased, so the comparison ignores hex case. Any mismatch writes NO
        // and touches no order.
        if (md5paras.ToLower() == md5)
        {
            //1. 包月
            string ostep;
            // For subscriptions the step is looked up by phone number, not by order id. A step
            // above 2 is itself passed to UpMobVip, and OK is written whatever that call returns.
            // A step of "2" or "0" is acknowledged without an update, and any other step writes
            // nothing.
            if (is_sub == "1")
            {
                ostep = Facade.MobileSystem.GetMobStepTell(mobile);
                // Convert.ToInt32 turns a null step into 0 and throws on non-numeric text.
                if (Convert.ToInt32(ostep) > 2)
                {
                    if (Facade.MobileSystem.UpMobVip(Convert.ToInt32(ostep)) == true)
                    {
                        Response.Write("OK");

                    }
                    else 
                    {
                        Response.Write("OK");
                    }
                }
                if (ostep == "2" || ostep == "0")
                {
                    Response.Write("OK");                  
                }
            }
            //2. 退定
            else if (is_sub == "3")
            {
                // The count returned into dim is never read, and OK is written regardless.
                int dim = Facade.MobileSystem.OrverOrderMob(mobile);
                Response.Write("OK");

            }
            //3. 单次
            else
            {
                // Single orders look up the step by order id. Step "1" calls UpMobVip with that
                // order id, and OK follows either way. Step "2" is acknowledged without calling
                // it, and other steps write nothing.
                ostep = Facade.MobileSystem.GetMobStep(Convert.ToInt32(orderid));
                if (ostep == "1")
                {
                    if (Facade.MobileSystem.UpMobVip(Convert.ToInt32(orderid)) == true)
                    {
                        Response.Write("OK");
                       
                    }
                    else
                    {
                        Response.Write("OK");
                    }
                }
                if (ostep == "2")
                {
                    Response.Write("OK");                   
                }
            }


        }
        else
        {
            Response.Write("NO");
        }
    }
    /// <summary> 返回已登录用户的信息 </summary>
    new protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        { return (global::System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    /// <summary> 返回包含此页的应用程序实例 </summary>
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        { return (global::ASP.global_asax)this.Context.ApplicationInstance; }
    }
}
