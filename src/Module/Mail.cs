/*
 * Thin data-access wrappers for admin statistics pages. Each static method packs its arguments
 * into SqlParameter objects through SqlHelper.MakeInParam and runs one stored procedure on the
 * shared connection string, returning a DataTable, or running without a result in the one insert.
 * No state is held beyond the connection string, so the methods can be called in any order;
 * filtering, date handling and aggregation all happen inside the procedures.
 */
using System.Data;
using System.Data.SqlClient;
using DataAccess;

/// <summary>
/// Summary description for Mail
/// </summary>
public class Mail
{
    /// <summary>
    /// Read once when the class is first used, so every method shares this value; a later change to
    /// Conn.VConns is not seen here.
    /// </summary>
    static string sqlCon = Conn.VConns;

    #region 取得活动的充值统计数据
    public static DataTable Select_PayStat(string sdate,string tdate)
    {
        SqlParameter[] param = {
            SqlHelper.MakeInParam("@BDate",System.Data.SqlDbType.VarChar,20,sdate),
            SqlHelper.MakeInParam("@EDate",System.Data.SqlDbType.VarChar,20,tdate)
        };
        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "Valvizo_Select_PayStat",param);
    }
    #endregion

    #region 注册来源
    public static DataTable Select_member_regsource(string BDate, string EDate, int rs)
    {
        SqlParameter[] param = { 
                                   SqlHelper.MakeInParam("@BDate",SqlDbType.VarChar,20,BDate),
                                   SqlHelper.MakeInParam("@EDate",SqlDbType.VarChar,20,EDate),
                                   SqlHelper.MakeInParam("@RS",SqlDbType.Int,20,rs)
                            };

        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "Select_member_regsource", param);
    }
    #endregion

    #region 在线统计
    /// <summary>
    /// Month is the only filter, sent as text of up to 10 characters.
    /// </summary>
    public static DataTable OnlineStats(string Month)
    {
        SqlParameter[] param = { SqlHelper.MakeInParam("@Month",SqlDbType.VarChar,10,Month)};
        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "Valvizo_Select_OnlineStat",param);
    }
    #endregion

    #region 礼物统计查询
    public static DataTable GiftStatistics(string BeginDate, string EndDate)
    {
        SqlParameter[] param = { 
                                   SqlHelper.MakeInParam("@BDate",SqlDbType.VarChar,20,BeginDate),
                                   SqlHelper.MakeInParam("@EDate",SqlDbType.VarChar,20,EndDate)
                            };

        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "Valvizo_Select_GiftStat", param);
    }
    #endregion

    #region 获取礼物排行
    /// <summary>
    /// The gift id travels as text of up to 2000 characters here, unlike the int giftid in
    /// Select_MemberStateOfStar.
    /// </summary>
    public static DataTable GiftTopInItemByGiftId(string Giftid, int topnum)
    {
        SqlParameter[] param = { 
                                   SqlHelper.MakeInParam("@gift_id",SqlDbType.VarChar,2000,Giftid),
                                   SqlHelper.MakeInParam("@topnum",SqlDbType.Int,4,topnum)
                                                                            };

        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "Valvizo_select_GiftTop1InItemByGiftId2", param);
    }
    #endregion

    #region 新统计页面的跟新统计
    /// <summary>
    /// 新统计，跟【房间人气榜】相关
    /// </summary>
    /// <returns></returns>
    public static DataTable GiftSelect_RoomRank()
    {
        // Takes no parameters, like the two ranking methods after it; each call reruns the
        // procedure, with no caching on this side.
        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "Valvizo_NewSelect_RoomRank");
    }

    /// <summary>
    /// 新统计，跟【礼物榜】相关
    /// </summary>
    /// <returns></returns>
    public static DataTable GiftSelect_GiftRank()
    {
        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "Valvizo_NewSelect_GiftRank");
    }

    /// <summary>
    /// 新统计，跟【消费榜】相关
    /// </summary>
    /// <returns></returns>
    public static DataTable GiftSelect_ConsumeRank()
    {
        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "Valvizo_NewSelect_ConsumeRank");
    }
    #endregion

    #region 在线主持人统计
    public static void InsertTop(string name, string inserttime)
    {
        SqlParameter[] param ={ 	
							SqlHelper.MakeInParam("@name",SqlDbType.VarChar,1000,name),
                            SqlHelper.MakeInParam("@inerttime",SqlDbType.VarChar,100,inserttime)
				 };
        SqlHelper.ExecuteNonQuery(sqlCon, CommandType.StoredProcedure, "Valvizo_insert_Top1ByTtem", param);

    }

    /// <summary>
    /// Start and end times are sent as text of up to 100 characters each.
    /// </summary>
    public static DataTable SelectTop(string starttime, string endtime)
    {
        SqlParameter[] param ={ 	
							SqlHelper.MakeInParam("@starttime",SqlDbType.VarChar,100,starttime),
                            SqlHelper.MakeInParam("@endttime",SqlDbType.VarChar,100,endtime)
				 };
        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "Valvizo_select_Top1ByTtem", param);

    }
    #endregion

    #region 总管理――会员信息搜索
    /// <summary>
    /// Both ids are sent as 4-byte ints.
    /// </summary>
    public static DataTable Select_MemberStateOfStar(int idx, int giftid)
    {
        SqlParameter[] param ={ 
							SqlHelper.MakeInParam("@idx",SqlDbType.Int,4,idx),
                            SqlHelper.MakeInParam("@giftid",SqlDbType.Int,4,giftid)
							};
        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "Valvizo_Select_MemberStateOfStar", param);
    }
    #endregion
}
