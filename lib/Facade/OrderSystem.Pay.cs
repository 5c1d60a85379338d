using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;
using DataAccess;

namespace Facade
{
    /// <summary>Payment orders of every channel (bank, mobile card, game card, SMS) and the payer's area.</summary>
    public static partial class OrderSystem
    {
        /// <summary>A new unpaid order; paytype "1" recharge, "3" VIP upgrade. Gives the order id, 0 when the member does not exist.</summary>
        public static int CreateOrder(string userid, int amount, string paycontent, string paytype)
        {
            // Orders other than card orders have no orderno or mobile, and sub is 0.
            return NewOrder(userid, amount, paycontent, paytype, "", "", 0);
        }

        /// <summary>A mobile recharge card order (amount in yuan); 0 on failure.</summary>
        public static int CreateSZXOrder(string userid, int szx, string paycontent, string paytype)
        {
            return NewOrder(userid, szx, paycontent, paytype, "", "", 0);
        }

        /// <summary>A game card order: gives its order number (dtime and the order id), "001" on failure; idx is the order id.</summary>
        public static string CreateOrderNum(string dtime, int paytype, string userid, float amount, string payName, int ntype, string continfo, out int idx)
        {
            // The float amount is truncated, e.g. 49.9 becomes 49. dtime goes in as @orderno.
            idx = NewOrder(userid, (int)amount, "充值", paytype.ToString(), dtime, "", 0);
            // With dtime "x" and order id 57, the order number is "x57".
            return idx == 0 ? "001" : dtime + idx;
        }

        /// <summary>
        /// The new order id. A null scalar gives 0, while DBNull would throw.
        /// </summary>
        internal static int NewOrder(string userid, int amount, string paycontent, string paytype, string orderno, string mobile, int sub)
        {
            // A null userid, paycontent or mobile is sent as "". paytype and orderno are passed as
            // given.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Insert_PayOrder", new SqlParameter[] {
                SqlHelper.MakeInParam("@userid", SqlDbType.VarChar, 50, userid ?? ""),
                SqlHelper.MakeInParam("@amount", SqlDbType.Int, 4, amount),
                SqlHelper.MakeInParam("@paycontent", SqlDbType.NVarChar, 20, paycontent ?? ""),
                SqlHelper.MakeInParam("@paytype", SqlDbType.VarChar, 20, paytype),
                SqlHelper.MakeInParam("@orderno", SqlDbType.VarChar, 30, orderno),
                SqlHelper.MakeInParam("@mobile", SqlDbType.VarChar, 20, mobile ?? ""),
                SqlHelper.MakeInParam("@sub", SqlDbType.Int, 4, sub) }));
        }

        /// <summary>The order by id, by card order number, or the latest SMS monthly order of a mobile; null when none.</summary>
        internal static DataRow Order(int orderid, string orderno, string mobile)
        {
            DataTable dt = SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_PayOrder", new SqlParameter[] {
                SqlHelper.MakeInParam("@orderid", SqlDbType.Int, 4, orderid),
                SqlHelper.MakeInParam("@orderno", SqlDbType.VarChar, 30, orderno ?? ""),
                SqlHelper.MakeInParam("@mobile", SqlDbType.VarChar, 20, mobile ?? "") });
            // Only the first row is used when several match.
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        /// <summary>
        /// One column of the order as text; "" when the order does not exist, so callers compare
        /// strings.
        /// </summary>
        internal static string OrderValue(int orderid, string column)
        {
            DataRow dr = Order(orderid, "", "");
            return dr == null ? "" : dr[column].ToString();
        }

        /// <summary>Settles an unpaid order: state 1 pays it (the member gets its coins and VIP, once), 2 fails it; amount &gt; 0 replaces the order's amount first. True when the order changed.</summary>
        internal static bool SettleOrder(int orderid, int amount, int state, string retcode)
        {
            // amount 0 keeps the order's amount. The result is true only when the procedure
            // reports at least one changed row.
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Update_PayOrder", new SqlParameter[] {
                SqlHelper.MakeInParam("@orderid", SqlDbType.Int, 4, orderid),
                SqlHelper.MakeInParam("@amount", SqlDbType.Int, 4, amount),
                SqlHelper.MakeInParam("@state", SqlDbType.Int, 4, state),
                SqlHelper.MakeInParam("@retcode", SqlDbType.VarChar, 50, retcode ?? "") })) > 0;
        }

        /// <summary>
        /// The userid that placed the order, or "".
        /// </summary>
        public static string getPayUser(int orderid)
        {
            return OrderValue(orderid, "userid");
        }

        /// <summary>
        /// The order's amount as text, or "".
        /// </summary>
        public static string returnmount(int orderid)
        {
            return OrderValue(orderid, "amount");
        }

        /// <summary>The amount of a game card order, by its order number.</summary>
        public static string returnmount(string orderno)
        {
            DataRow dr = Order(0, orderno, "");
            return dr == null ? "" : dr["amount"].ToString();
        }

        /// <summary>
        /// Same lookup as returnmount(int); mobile card orders live in the same table.
        /// </summary>
        public static string returnmount_szx(int orderid)
        {
            return OrderValue(orderid, "amount");
        }

        /// <summary>What the order buys: "充值" or "vip升级".</summary>
        public static string returncontent(int orderid)
        {
            return OrderValue(orderid, "paycontent");
        }

        /// <summary>The order's paytype: "1" recharge, else VIP upgrade.</summary>
        public static string getPaystep(string orderid)
        {
            int id;
            // A non-numeric id gives "" without querying.
            return int.TryParse(orderid, out id) ? OrderValue(id, "paytype") : "";
        }

        /// <summary>The bank's return: pays the order once when succ is "Y"; true when the order is paid.</summary>
        public static bool OrderPay(int orderid, string succ, string msg, string ipsbillno)
        {
            // Only "Y" counts, in any case and with spaces trimmed. A repeated return relies on
            // SettleOrder paying an order only once.
            if ((succ ?? "").Trim().ToUpper() == "Y") SettleOrder(orderid, 0, 1, ipsbillno);
            // Read back from the order, so a repeated return for a paid order still gives true.
            return OrderValue(orderid, "state") == "1";
        }

        /// <summary>A game card order's state: "0" waiting, "1" paid, "2" failed.</summary>
        public static string getCardStep(string orderno)
        {
            DataRow dr = Order(0, orderno, "");
            return dr == null ? "" : dr["state"].ToString();
        }

        /// <summary>The gateway's failure code of a game card order.</summary>
        public static string getFailidx(string orderno)
        {
            DataRow dr = Order(0, orderno, "");
            return dr == null ? "" : dr["retcode"].ToString();
        }

        /// <summary>Yeepay's result for a card order: the amount charged and the card status; a failed card fails the order.</summary>
        public static bool updateCradpay(float amt, int r1Code, string orderno, string cardStatus)
        {
            DataRow dr = Order(0, orderno, "");
            if (dr == null) return false;
            // A good card (r1Code 1 and status "0") settles with state 0, which neither pays nor
            // fails. It records amt and the status as retcode; addCoin pays later. Any other
            // result fails the order.
            return SettleOrder(Convert.ToInt32(dr["orderid"]), (int)amt, r1Code == 1 && cardStatus == "0" ? 0 : 2, cardStatus);
        }

        /// <summary>Pays a card order whose card went through (coins and VIP, once); "1" when it is paid, else "0".</summary>
        public static string addCoin(string orderno)
        {
            DataRow dr = Order(0, orderno, "");
            // Only orders whose stored retcode is "0" are paid. That is what updateCradpay stores
            // for a good card.
            if (dr == null || dr["retcode"].ToString() != "0") return "0";
            SettleOrder(Convert.ToInt32(dr["orderid"]), 0, 1, "0");
            // Read back, so calling again for an already paid order still gives "1".
            return OrderValue(Convert.ToInt32(dr["orderid"]), "state") == "1" ? "1" : "0";
        }

        /// <summary>
        /// Lowercase hex md5, the same form as the stored passwords and signs.
        /// </summary>
        public static string Md5Encrypt(string s)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(s, "MD5").ToLower();
        }

        /// <summary>The QQ and phone (qq, tell) the member last gave on a payment.</summary>
        public static DataTable Select_UserInfo_qqtel(string userid)
        {
            return SqlHelper.ExecuteDataTable(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Select_UserInfo_qqtel", new SqlParameter[] {
                SqlHelper.MakeInParam("@userid", SqlDbType.VarChar, 50, userid ?? "") });
        }

        /// <summary>Records the payer's area, QQ and phone for an order (kind: 15 bank, 17 game card).</summary>
        public static void Insert_UserArea(int pid, string proname, string orderid, int kind, string qq, string tel, string ip)
        {
            // No userid is recorded for these rows.
            UserArea(orderid, "", pid, proname, kind, qq, tel, ip);
        }

        /// <summary>Records a payer's area, QQ and phone posted by the pay pages' script.</summary>
        public static void Insert_UserArea2(string ip, string userid, int pid, string proname, string billno, string qq, string tel)
        {
            // kind 0 marks rows from the pay pages' script; billno is stored as the order id.
            UserArea(billno, userid, pid, proname, 0, qq, tel, ip);
        }

        /// <summary>Records the payer's IP for an order.</summary>
        public static void CreateUserIp(string orderid, string ip, int kind)
        {
            // The province comes from GetThePidByID on the IP. Name, QQ and phone are left empty.
            UserArea(orderid, "", GetThePidByID(ip), "", kind, "", "", ip);
        }

        /// <summary>
        /// Null texts are stored as "".
        /// </summary>
        private static void UserArea(string orderid, string userid, int pid, string proname, int kind, string qq, string tel, string ip)
        {
            SqlHelper.ExecuteNonQuery(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Insert_UserArea", new SqlParameter[] {
                SqlHelper.MakeInParam("@orderid", SqlDbType.VarChar, 50, orderid ?? ""),
                SqlHelper.MakeInParam("@userid", SqlDbType.VarChar, 50, userid ?? ""),
                SqlHelper.MakeInParam("@pid", SqlDbType.Int, 4, pid),
                SqlHelper.MakeInParam("@proname", SqlDbType.NVarChar, 20, proname ?? ""),
                SqlHelper.MakeInParam("@kind", SqlDbType.Int, 4, kind),
                SqlHelper.MakeInParam("@qq", SqlDbType.VarChar, 20, qq ?? ""),
                SqlHelper.MakeInParam("@tell", SqlDbType.VarChar, 20, tel ?? ""),
                SqlHelper.MakeInParam("@ip", SqlDbType.VarChar, 50, ip ?? "") });
        }
    }
}
