/*
 * Data-access methods for sign-up entries of an activity: submitting an entry, registering an
 * activity, listing, editing and reviewing entries, and reading ranking tables. Each database
 * method packs its arguments into a SqlParameter array through SqlHelper and runs one stored
 * procedure on Conn.VConns. The methods share no state, so they can be called in any order. Most
 * of them catch every exception and return a fallback value ("-1", 0 or null) that callers must
 * check; singAuditList lets errors through. Alert is a page helper that shows a browser alert box.
 */
using System.Data;
using System.Data.SqlClient;
using DataAccess;
/// <summary>
///singcompetition 的摘要说明
/// </summary>
public class singcompetition
{
	public singcompetition()
	{
		
	}

/// <summary>
/// 提交报名信息
/// </summary>
/// <returns>存储过程返回的结果，异常时为-1</returns>
    public string activityApplyResult(long idx, string realname, string phone, string address, string qq, string Email, int activity_id, string Card, string nettype, string result, string txt_pic_url)

    
    {
        // The result is the first column of the first returned row, as text. An empty result set
        // leaves it as the empty string, and any exception, including a failed connection, becomes
        // "-1".
        string count = "";
        try
        {
            // Parameter names must match the procedure's names, not the C# argument names. For
            // example, txt_pic_url is sent as @img_Url.
            SqlParameter[] paramters ={

				                     SqlHelper.MakeInParam("@idx", SqlDbType.BigInt, 64, idx),
                                     SqlHelper.MakeInParam("@realname", SqlDbType.VarChar, 64, realname),
                                     SqlHelper.MakeInParam("@phone", SqlDbType.VarChar, 32, phone),
                                      SqlHelper.MakeInParam("@address", SqlDbType.VarChar, 128, address),
                                      SqlHelper.MakeInParam("@qq", SqlDbType.VarChar, 16, qq),
                                      SqlHelper.MakeInParam("@Email", SqlDbType.VarChar, 64, Email),

                                      SqlHelper.MakeInParam("@activity_id", SqlDbType.Int, 16, activity_id),
                                      SqlHelper.MakeInParam("@Card", SqlDbType.VarChar, 32, Card),
                                      SqlHelper.MakeInParam("@nettype", SqlDbType.VarChar, 32, nettype),

                                     SqlHelper.MakeInParam("@result", SqlDbType.VarChar, 16, result),
                                      SqlHelper.MakeInParam("@img_Url", SqlDbType.VarChar, 256, txt_pic_url)
                                     

                                     };


            DataTable dt = SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Tg_Insert_ActivityApply", paramters);
            if (dt.Rows.Count > 0)
            {
                count = dt.Rows[0][0].ToString();
            }
            return count;

        }
        catch
        {
            return "-1";
        }
    }



 /// <summary>
 /// 用来接收提交活动官方接口信息
 /// </summary>
 /// <param name="name"></param>  活动名称
 /// <param name="organizer"></param>活动主办方
 /// <param name="roomid"></param>  房间信息
 /// <param name="start"></param> 开始时间
 /// <param name="stop"></param>   结束时间
 /// <param name="Select1"></param> 往期活动
 /// <param name="activity"></param> 活动简介
 /// <returns></returns>
    public int activityType(string name, string organizer, string roomid, string start, string stop, int Select1, string activity)

    
    {
        // Returns what SqlHelper.ExecuteNonQuery reports. It also returns 0 when an exception is
        // caught, so a result of 0 can come from either case.
        int count = 0;
        try
        {
            // start and stop are sent as VarChar text. No date parsing happens here, so their
            // format is whatever the procedure accepts.
            SqlParameter[] paramters ={

				                     SqlHelper.MakeInParam("@name", SqlDbType.VarChar, 256, name),
                                     SqlHelper.MakeInParam("@organizer", SqlDbType.VarChar, 256,organizer),
                                     SqlHelper.MakeInParam("@roomid", SqlDbType.VarChar, 256, roomid),
                                     SqlHelper.MakeInParam("@start", SqlDbType.VarChar, 100, start),
                                     SqlHelper.MakeInParam("@stop", SqlDbType.VarChar, 100,stop ),
                                     SqlHelper.MakeInParam("@Select1", SqlDbType.Int, 8,Select1 ),
                                     SqlHelper.MakeInParam("@activity", SqlDbType.VarChar, 4000, activity)
                                     };
                                     

                                    
     

            count = SqlHelper.ExecuteNonQuery(Conn.VConns, CommandType.StoredProcedure, "[Valvizo_Tg_Insert_ActivityType]", paramters);
            return count;

        }
        catch
        {
            return count;
        }
    }




/// <summary>
/// 获取报名信息
/// </summary>
/// <param name="Status">状态：-1全部，0未审核，1通过, -2拒绝</param>
/// <param name="STime">历程范围_开始时间（不传为全部）</param>
/// <param name="ETime">历程范围_结束时间（不传为全部）</param>
/// <param name="UserIdx">会员Idx（不传为全部）</param>
/// <param name="PageIndex">当前页</param>
/// <param name="PageSize">每页的记录数</param>
/// <returns></returns>
    public DataTable singAuditList(int Status, string STime, string ETime, string UserIdx, int PageIndex, int PageSize)
    {
        // @OutCount must stay at index 6, because its value is read back through paramters[6]
        // after the call. Adding a parameter before it shifts the index. UserIdx is sent under the
        // name @UserId.
        SqlParameter[] paramters ={
				                     SqlHelper.MakeInParam("@Status", SqlDbType.Int,4,Status),
                                     SqlHelper.MakeInParam("@STime", SqlDbType.VarChar,20,STime),
                                     SqlHelper.MakeInParam("@ETime", SqlDbType.VarChar,20,ETime),
                                     SqlHelper.MakeInParam("@UserId", SqlDbType.VarChar,20,UserIdx),
                                     SqlHelper.MakeInParam("@PageIndex", SqlDbType.Int,4,PageIndex),
                                     SqlHelper.MakeInParam("@PageSize", SqlDbType.Int,4,PageSize),
                                     SqlHelper.MakeOutParam("@OutCount", SqlDbType.Int,4)
                                     };
        // There is no try/catch here, so database errors reach the caller.
        DataTable dt = SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "[Valvizo_Tg_Select_singApply]", paramters);
        // The total record count is attached to the table as the OutCount extended property, for
        // callers that page the list. An empty page records 0 instead of reading the output
        // parameter.
        if (dt.Rows.Count > 0)
        {
            dt.ExtendedProperties.Add("OutCount", paramters[6].Value);
        }
        else
        {
            dt.ExtendedProperties.Add("OutCount", 0);
        }

        return dt;
    }


    /// <summary>
    /// 后台编辑报名信息
    /// </summary>
    /// <param name="Idx"></param>报名编号
    /// <param name="RealName"></param> 姓名
    /// <param name="QQ"></param>   QQ 号
    /// <param name="Phone"></param>  手机号码
    /// <param name="Card"></param> 身份证
    /// <returns></returns>
    public int UpdatesingAudit(int Idx,string RealName, string QQ,string Phone, string Card)
    {
        // Idx is sent as @Id. The method returns the ExecuteNonQuery result, or 0 when an
        // exception is caught.
        int count = 0;
        try
        {
            SqlParameter[] paramters ={
				                     SqlHelper.MakeInParam("@Id", SqlDbType.Int,4,Idx),
                                     SqlHelper.MakeInParam("@RealName", SqlDbType.VarChar,64,RealName),
                                     SqlHelper.MakeInParam("@QQ", SqlDbType.VarChar,16,QQ),
                                     SqlHelper.MakeInParam("@Phone", SqlDbType.VarChar,32,Phone),
                                     SqlHelper.MakeInParam("@Card", SqlDbType.VarChar,32,Card)
                                     };
            count= SqlHelper.ExecuteNonQuery(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Tg_Update_singApply", paramters);
            return count;

        }
        catch
        {
            return count;
        }
    }


/// <summary>
/// 审核报名
/// </summary>
/// <param name="Id">记录Id</param>
/// <param name="MemberIdx">审核人</param>
/// <param name="Status">状态：未审核[0]、通过[1]、拒绝[2]</param>
/// <returns></returns>
    public int UpdateSingAuditStatus(int Id, int MemberIdx,  int Status)
    {
        int count = 0;
        try
        {
            // Status is sent as TinyInt along with the reviewer in @MemberIdx. The method follows
            // the same 0-on-exception convention as UpdatesingAudit.
            SqlParameter[] paramters ={
				                     SqlHelper.MakeInParam("@Id", SqlDbType.Int,4,Id),
                                     SqlHelper.MakeInParam("@MemberIdx", SqlDbType.Int,4,MemberIdx),
                                     SqlHelper.MakeInParam("@Status", SqlDbType.TinyInt,1,Status)
                                     };
            count = SqlHelper.ExecuteNonQuery(Conn.VConns, CommandType.StoredProcedure, "[Valvizo_Tg_Insert_singApplyStatus]", paramters);
            return count;

        }
        catch
        {
            return count;
        }
    }



    public void Alert(System.Web.UI.Page page, string msg)
    {
        // JavaScriptStringEncode escapes quotes, backslashes and control characters, so the
        // message stays inside the single-quoted string. The script is registered with the page's
        // type and the same fixed key on every call. ClientScriptManager keeps only the first
        // script for a given type and key, so only the first Alert per request appears.
        page.ClientScript.RegisterStartupScript(page.GetType(), "", string.Format("<script type=\"text/javascript\">alert('{0}');</script>", System.Web.HttpUtility.JavaScriptStringEncode(msg)));
    }



    /// <summary>
    /// 接口排行榜
    /// </summary>
    /// <param name="gift_id"></param >礼物ID
    /// <param name="timestart"></param >  活动开始时间
    /// <param name="timeoff"></param> 活动截止时间
    /// <returns></returns>
    public DataTable SelectSingRanking(int gift_id, string timestart, string timeoff)
    {
        // dt is never assigned, so any exception makes this method return null. Callers must check
        // for null before reading rows.
        DataTable dt = null;
        try
        {
            SqlParameter[] paramters ={
				                     SqlHelper.MakeInParam("@gift_id",SqlDbType.Int,4,gift_id),
                                     SqlHelper.MakeInParam("@timestart", SqlDbType.VarChar,50,timestart),
                                    SqlHelper.MakeInParam("@timeoff", SqlDbType.VarChar,50,timeoff)
                                     };
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "[Valvizo_Tg_Select_singRanking]", paramters);
        }
        catch { return dt; }
    }
    /// <summary>
    /// 接口排行榜
    /// </summary>
    /// <param name="gift_id"></param >礼物ID
    /// <param name="activity_id"></param >  活动ID
    /// <param name="activity_states"></param>  活动状态
    /// <param name="type"></param >海选type=0 复赛type=1
    /// <returns></returns>
    public DataTable SelectSingRanking2(int gift_id, int activity_id, int activity_states,string type)
    {
        // Returns null on exception, like SelectSingRanking. type is passed as text rather than a
        // number.
        DataTable dt = null;
        try
        {
            SqlParameter[] paramters ={
				                   SqlHelper.MakeInParam("@gift_id",SqlDbType.Int,6,gift_id),
                                   SqlHelper.MakeInParam("@activity_id",SqlDbType.Int,6,activity_id),
                                   SqlHelper.MakeInParam("@activity_states",SqlDbType.Int,6,activity_states),
                                   SqlHelper.MakeInParam("@type",SqlDbType.VarChar,20,type)
                                     };
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "[Valvizo_Tg_Select_singRanking2]", paramters);
        }
        catch { return dt; }
    }


    /// <summary>
    /// 查询排名
    /// </summary>
    /// <param name="idx"></param>
    /// <param name="state"></param>
    /// <param name="activity_id"></param>
    /// <returns></returns>
    public DataTable SelectSingResult(string idx, int state, int activity_id)
    {
        // idx is sent as VarChar of up to 256 characters, and the method returns null on
        // exception.
        DataTable dt = null;
        try
        {
            SqlParameter[] paramters ={
				                     SqlHelper.MakeInParam("@idx",SqlDbType.VarChar,256,idx),
                                     SqlHelper.MakeInParam("@state",SqlDbType.Int,6,state),
                                     SqlHelper.MakeInParam("@activity_id",SqlDbType.Int,6,activity_id)
                                     };
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "[Valvizo_Tg_Select_singResult]", paramters);
        }
        catch { return dt; }
    }
}
