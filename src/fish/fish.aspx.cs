/*
 * Sets FishingStr, a protected field the page can render, to a one-element JavaScript-style array
 * about the current user for the fishing game. It uses state 0 with the nickname, coin and game
 * coin from FishingSystem.FishingInit, state 1 when that returns no row, -1 when the member id is
 * 0, and 2 with the exception message on any error.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class Fish : System.Web.UI.Page
{
    /**
     *  String 
     *   state:'0'  state  0正常登录, 1未登录, 2系统出问题(请在detail中显示错误信息)。
     *   useridx '用户ID',
     *    username '昵称',
     *    coin '钻石余额',
     *    gamecoin '游戏货币余额'
     */
    protected string FishingStr = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        Header1.Attributes.Add("TabIndex", "3");
        try
        {
            StringBuilder openStr = new StringBuilder();   
            int userId = Common.MediaUtil.ReturnMemberId();            
            // A member id of 0 gets state -1, a value the comment above does not list, and a
            // default game coin of 100, without querying the database.
            if (userId == 0)
            {
                FishingStr = "[{state:'-1',"
                  + "useridx:'0',"
                  + "username:'',"
                  + "coin:'0',"
                  + "gamecoin:'100'}]";  
                return;
            }
           
            System.Data.DataTable dtUsers = Facade.FishingSystem.FishingInit(userId);
            
            openStr.Append("[{");
            if (dtUsers != null && dtUsers.Rows.Count > 0)
            {
                // Only the first returned row is used.
                System.Data.DataRow dr = dtUsers.Rows[0];
 
                // Only the nickname is escaped, and a space inside the quote puts a leading space
                // in front of it.
                openStr.Append("state:'0',"
                  + "useridx:'" + userId + "',"
                  + "username:' " + HttpUtility.JavaScriptStringEncode(dr["nickname"].ToString()) + "',"
                  + "coin:'" + dr["usercoin"] + "',"
                  + "gamecoin:'" + dr["gamecoin"] + "'"
                      );
            }
            else
            {
                openStr.Append("state:'1',"
                    + "useridx:'0',"
                    + "username:'',"
                    + "coin:'0',"
                    + "gamecoin:'100'");
               
            }
            openStr.Append("}]");
            FishingStr = openStr.ToString();
        }
        catch (Exception ex)
        {
            // Any exception still yields a parseable-looking object with defaults, and detail
            // carries the raw exception message.
            FishingStr = "[{state:'2',"
                     + "useridx:'0',"
                     + "username:'',"
                     + "coin:'0',"
                     + "gamecoin:'100',"+
            "detail:'"+ex.Message+"'}]";
        }
    }
}
