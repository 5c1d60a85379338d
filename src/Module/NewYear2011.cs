/*
 * Supports a timed event where a user's count of turns in three tiers comes from their sends of
 * gift 17, grouped into three quantity bands within the event window. Both GetCuiZi overloads
 * combine GetUserGiftSendInfo, which returns the number for a band, with GetUserYiZaDan, which
 * holds the turns already used per tier, and the difference is what is left. AddUserYiZaDan and
 * VidAdd1 record a used turn with its prize text, while the GaiLu and JiangPin methods read and
 * edit the odds and prize tables. Every database call goes through SqlHelper on the connection
 * string set in the constructor.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DataAccess;

/// <summary>
///1月29日2:00-2:22进行活动
 
///2月12日2:00-2:22进行活动
 
///2月14日2:00-2:22进行活动
/// </summary>
public class NewYear2011
{
    /// <summary>
    /// Empty until the constructor fills it from Conn.VConns, once per instance.
    /// </summary>
    string sqlCon = string.Empty;

    /// <summary>
    /// The event window both GetCuiZi overloads pass as SDate and EDate to every gift query.
    /// </summary>
    public string ZaDanSDate = "2011-01-29";
    public string ZaDanEDate = "2011-02-21";

    /// <summary>
    /// Band thresholds: tier 1 covers 1314 up to 999999999, tier 2 covers 888 to 1313 and tier 3
    /// covers 99 to 887. Each upper bound is the next threshold minus one, so no value falls into
    /// two bands.
    /// </summary>
    private int giftLevel1 = 1314;
    private int giftLevel2 = 888;
    private int giftLevel3 = 99;
    /// <summary>
    /// The only gift id whose sends are counted toward the tiers.
    /// </summary>
    private int giftId = 17;//财神

    /// <summary>
    /// VIP7号
    /// </summary>
    private int[] vip7 = { 9944625,9944620,9944613,9922872,9900860};

    public NewYear2011()
    {
        sqlCon = Conn.VConns;
    }

    #region 获取礼物赠送信息
    /// <summary>
    /// Callers index Rows[0][0] of the result directly, so the procedure must return at least one
    /// row.
    /// </summary>
    public DataTable GetUserGiftSendInfo(int UIdx, int GiftId, int SendMinNum, int SendMaxNum, string SDate, string EDate)
    {
        SqlParameter[] param ={
            SqlHelper.MakeInParam("@UIdx",SqlDbType.Int,20,UIdx),
            SqlHelper.MakeInParam("@GiftId",SqlDbType.Int,20,GiftId),
            SqlHelper.MakeInParam("@SendMinNum",SqlDbType.Int,20,SendMinNum),
            SqlHelper.MakeInParam("@SendMaxNum",SqlDbType.Int,20,SendMaxNum),
            SqlHelper.MakeInParam("@SDate",SqlDbType.VarChar,20,SDate),
            SqlHelper.MakeInParam("@EDate",SqlDbType.VarChar,20,EDate)
        };
        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "[Valvizo_ZT_NewYear2011_SelectUserGiftByFrom]", param);
    }

    public DataTable GetUserPayInfo(string UserId, string SDate, string EDate)
    {
        SqlParameter[] param ={
			SqlHelper.MakeInParam("@UserId",SqlDbType.VarChar,20,UserId),
			SqlHelper.MakeInParam("@SDate",SqlDbType.VarChar,20,SDate),
            SqlHelper.MakeInParam("@EDate",SqlDbType.VarChar,20,EDate)
		};

        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "Valvizo_ZT_NewYear2011_SelectUserPayByUserId", param);
    }
    #endregion

    #region 获取用户已经消费过的锤子
    /// <summary>
    /// The GetCuiZi overloads read the cuizi1, cuizi2 and cuizi3 columns of the first row only,
    /// treating DBNull as zero.
    /// </summary>
    public DataTable GetUserYiZaDan(int uidx)
    {
        SqlParameter[] param ={
            SqlHelper.MakeInParam("@uidx",SqlDbType.Int,4,uidx)
        };

        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "[Valvizo_ZT_NewYear2011_GetYiZaDanByUidx]", param);
    }

    /// <summary>
    /// Returns the affected-row count; bi and cuizi go in as ints and the prize text as up to 200
    /// characters.
    /// </summary>
    public int AddUserYiZaDan(int uidx, string userid, int bi, int cuizi, string jiangpin)
    {
        SqlParameter[] param ={
            SqlHelper.MakeInParam("@uidx",SqlDbType.Int,4,uidx),
            SqlHelper.MakeInParam("@userid",SqlDbType.VarChar,20,userid),
            SqlHelper.MakeInParam("@bi",SqlDbType.Int,4,bi),
            SqlHelper.MakeInParam("@cuizi",SqlDbType.Int,4,cuizi),
            SqlHelper.MakeInParam("@jiangpin",SqlDbType.VarChar,200,jiangpin)
        };

        return SqlHelper.ExecuteNonQuery(sqlCon, CommandType.StoredProcedure, "[Valvizo_ZT_NewYear2011_AddYiZaDan]", param);
    }
    #endregion

    #region 配置概率
    public DataTable GetChouJiangGaiLuByCuizi(int cuizi)
    {
        SqlParameter[] param ={
            SqlHelper.MakeInParam("@cuizi",SqlDbType.Int,4,cuizi)
        };

        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "[Valvizo_ZT_NewYear2011_SelectZhongJiangGaiLuByCuiZi]", param);
    }

    /// <summary>
    /// 获得所有概率列表
    /// </summary>
    /// <returns></returns>
    public DataTable GetChouJiangGaiLu()
    {
        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "[Valvizo_ZT_NewYear2011_SelectAllGaiLu]");
    }

    public DataTable GetChouJiangGaiLu(int cuiziId)
    {
        SqlParameter[] param ={
            SqlHelper.MakeInParam("@id",SqlDbType.Int,4,cuiziId)
        };
        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "[Valvizo_ZT_NewYear2011_SelectZhongJiangGaiLuByid]", param);
    }

    /// <summary>
    /// 修改概率
    /// </summary>
    /// <param name="id"></param>
    /// <param name="cuizi"></param>
    /// <param name="gailu"></param>
    /// <returns></returns>
    public int UpdateChouJiangGaiLu(int id, int cuizi, string gailu, int dengJi)
    {
        // gailu travels as text of up to 20 characters. The level goes in as @dengJi here but as
        // @ZhongjiangDengJi in AddChouJiangGaiLu, each matching its own procedure.
        SqlParameter[] param ={
            SqlHelper.MakeInParam("@id",SqlDbType.Int,4,id),
            SqlHelper.MakeInParam("@cuizi",SqlDbType.Int,4,cuizi),
            SqlHelper.MakeInParam("@gailu",SqlDbType.VarChar,20,gailu),
            SqlHelper.MakeInParam("@dengJi",SqlDbType.Int,4,dengJi)
        };

        return SqlHelper.ExecuteNonQuery(sqlCon, CommandType.StoredProcedure, "[Valvizo_ZT_NewYear2011_UpdateZhongJiangGaiLuByid]", param);
    }

    public int AddChouJiangGaiLu(int cuizi, string gailu, int dengJi)
    {
        SqlParameter[] param ={
            SqlHelper.MakeInParam("@cuizi",SqlDbType.Int,4,cuizi),
            SqlHelper.MakeInParam("@gailu",SqlDbType.VarChar,20,gailu),
            SqlHelper.MakeInParam("@ZhongjiangDengJi",SqlDbType.Int,4,dengJi)
        };

        return SqlHelper.ExecuteNonQuery(sqlCon, CommandType.StoredProcedure, "Valvizo_ZT_NewYear2011_AddGaiLu", param);
    }
    #endregion

    #region 奖品库
    public DataTable GetJiangPinByDengJi(int id)
    {
        SqlParameter[] param ={
            SqlHelper.MakeInParam("@id",SqlDbType.Int,4,id),
        };
        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "[Valvizo_ZT_NewYear2011_SelectJiangPinByID]", param);
    }

    public DataTable GetJiangPin()
    {
        return SqlHelper.ExecuteDataTable(sqlCon, CommandType.StoredProcedure, "[Valvizo_ZT_NewYear2011_SelectJiangPin]");
    }
    #endregion

    /// <summary>
    /// Records a used turn through a separate procedure, without the bi value that AddUserYiZaDan
    /// takes, and returns the affected-row count.
    /// </summary>
    public int VidAdd1(int uidx, string userId, int cuizi, string jiangpin)
    {
        SqlParameter[] param ={
			SqlHelper.MakeInParam("@uidx",SqlDbType.Int,4,uidx),
            SqlHelper.MakeInParam("@userId",SqlDbType.VarChar,20,userId),
            SqlHelper.MakeInParam("@cuizi",SqlDbType.Int,4,cuizi),
			SqlHelper.MakeInParam("@jiangpin",SqlDbType.VarChar,200,jiangpin)
			
		};
        return SqlHelper.ExecuteNonQuery(sqlCon, CommandType.StoredProcedure, "Valvizo_ZT_NewYear2011_updateVIPAddLevel1", param);
    }

    /// <summary>
    /// 获取个人能敲的次数
    /// </summary>
    /// <param name="uidx"></param>
    /// <param name="userid"></param>
    /// <returns>1314|888|99</returns>
    public string GetCuiZi(int uidx, string userid)
    {
        // userid is not used; the result depends only on uidx and the event window.
        string strSDate = ZaDanSDate;
        string strEDate = ZaDanEDate;

        string strResult = "";

        // All three band queries run before the used turns are read, even if nothing turns out to
        // be left.
        int num_level1 = Convert.ToInt32(GetUserGiftSendInfo(uidx, giftId, giftLevel1, 999999999, strSDate, strEDate).Rows[0][0]);
        int num_level2 = Convert.ToInt32(GetUserGiftSendInfo(uidx, giftId, giftLevel2, giftLevel1 - 1, strSDate, strEDate).Rows[0][0]);
        int num_level3 = Convert.ToInt32(GetUserGiftSendInfo(uidx, giftId, giftLevel3, giftLevel2 - 1, strSDate, strEDate).Rows[0][0]);
        // When all three counts are zero the result is 0|0|0 and the used turns are never read.
        // When some count is positive but GetUserYiZaDan returns no row, strResult stays empty.
        if (num_level1 > 0 || num_level2 > 0 || num_level3 > 0)
        {
            DataTable dt = GetUserYiZaDan(uidx);
            if (dt.Rows.Count > 0)
            {
                // Remaining equals earned minus used per tier, with DBNull read as zero. For
                // example, 5 earned and 2 used in tier 1, 0 in tier 2, and 1 earned with none used
                // in tier 3 gives "3|0|1". A part goes negative if used exceeds earned.
                num_level1 = num_level1 - Convert.ToInt32(dt.Rows[0]["cuizi1"] == DBNull.Value ? 0 : dt.Rows[0]["cuizi1"]);
                num_level2 = num_level2 - Convert.ToInt32(dt.Rows[0]["cuizi2"] == DBNull.Value ? 0 : dt.Rows[0]["cuizi2"]);
                num_level3 = num_level3 - Convert.ToInt32(dt.Rows[0]["cuizi3"] == DBNull.Value ? 0 : dt.Rows[0]["cuizi3"]);

                strResult = num_level1 + "|" + num_level2 + "|" + num_level3;
            }
        }
        else
        {
            strResult = "0|0|0";
        }

        return strResult;
    }

    /// <summary>
    /// 是否能敲某一档次的炮竹
    /// </summary>
    /// <param name="uidx"></param>
    /// <param name="userid"></param>
    /// <param name="hammer">1,2,3</param>
    /// <returns></returns>
    public bool GetCuiZi(int uidx, string userid, int hammer)
    {
        // Returns true only if tier hammer (1, 2 or 3) has more earned than used. It returns false
        // when no used-turn row exists, and any other hammer value leaves both counts at zero,
        // which also gives false.
        int num_level = 0;
        int num_level_ya = 0;

        DataTable dt = GetUserYiZaDan(uidx);
        if (dt.Rows.Count == 0)
            return false;

        string temp = string.Empty;
        switch (hammer)
        {
            case 1:
                num_level = Convert.ToInt32(GetUserGiftSendInfo(uidx, giftId, giftLevel1, 999999999, ZaDanSDate, ZaDanEDate).Rows[0][0]);
                if (num_level > 0)
                {
                    // The used count is read as text and parsed, with DBNull or empty text giving
                    // 0. It is read only when the earned count is positive, because with nothing
                    // earned the comparison below cannot pass.
                    temp = dt.Rows[0]["cuizi1"] == DBNull.Value ? "0" : dt.Rows[0]["cuizi1"].ToString();
                    num_level_ya = temp.Length == 0 ? 0 : int.Parse(temp);
                }

                break;
            case 2:
                num_level = Convert.ToInt32(GetUserGiftSendInfo(uidx, giftId, giftLevel2, giftLevel1 - 1, ZaDanSDate, ZaDanEDate).Rows[0][0]);
                if (num_level > 0)
                {
                    temp = dt.Rows[0]["cuizi2"] == DBNull.Value ? "0" : dt.Rows[0]["cuizi2"].ToString();
                    num_level_ya = temp.Length == 0 ? 0 : int.Parse(temp);
                }

                break;
            case 3:
                num_level = Convert.ToInt32(GetUserGiftSendInfo(uidx, giftId, giftLevel3, giftLevel2 - 1, ZaDanSDate, ZaDanEDate).Rows[0][0]);
                if (num_level > 0)
                {
                    temp = dt.Rows[0]["cuizi3"] == DBNull.Value ? "0" : dt.Rows[0]["cuizi3"].ToString();
                    num_level_ya = temp.Length == 0 ? 0 : int.Parse(temp);
                }

                break;
        }

        // For example, 3 earned and 2 used gives true, while 2 earned and 2 used gives false.
        if (num_level > num_level_ya)
            return true;

        return false;
    }

    #region VIP7号
    /// <summary>
    /// 是否是VIP7号
    /// </summary>
    /// <param name="uidx"></param>
    /// <returns>true：是</returns>
    public bool IsVip7Account(int useridx)
    {
        // Linear scan of the fixed vip7 array that stops at the first match.
        bool result = false;

        for (int i = 0; i < vip7.Length; i++)
        {
            if (vip7[i] == useridx)
            {
                result = true;
                break;
            }
        }

        return result;
    }
    #endregion

    /// <summary>
    /// 剩余锤子数（三档合计）
    /// </summary>
    public int GetUserReTime(int uidx)
    {
        // Adds up the three pipe-separated parts of GetCuiZi's result; for example, "3|0|1" gives
        // 4, and a negative part lowers the total.
        int n = 0;
        foreach (string s in GetCuiZi(uidx, "").Split('|'))
            n += Convert.ToInt32(s);
        return n;
    }

    /// <summary>
    /// 记录当前登录会员的游戏得分，返回写入行数
    /// </summary>
    public int addScore(int score)
    {
        // The member id is not a parameter; it comes from Common.MediaUtil.ReturnMemberId() at
        // call time.
        SqlParameter[] param ={
            SqlHelper.MakeInParam("@uidx",SqlDbType.Int,4,Common.MediaUtil.ReturnMemberId()),
            SqlHelper.MakeInParam("@score",SqlDbType.Int,4,score)
        };
        return SqlHelper.ExecuteNonQuery(sqlCon, CommandType.StoredProcedure, "Valvizo_ZT_NewYear2011_AddScore", param);
    }

    public void SendMsg(string nickName, string count)
    {
        // Each @ in the nickname becomes a space before the nickname goes into the message, where
        // an @ already sits in front of the event link.
        nickName = nickName.Replace('@', ' ');

        string url = "http://www.liveshow.example/zt/newyear2011";
        string msg = "恭喜‘" + nickName + "’参与“炮竹除旧岁 得奖百分百”活动获得" + count + "！@" + url;

        // count is inserted exactly as the caller passes it, so it carries whatever prize wording
        // the caller chose.
        Message.SendMessage(msg);
    }
}
