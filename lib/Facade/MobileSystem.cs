using System;
using System.Data;
using System.Data.SqlClient;
using DataAccess;

namespace Facade
{
    /// <summary>SMS billing orders: single payments and the monthly VIP.</summary>
    public static class MobileSystem
    {
        /// <summary>A new SMS order for the mobile; flag 1 is the monthly VIP, refused (0) while the mobile holds one.</summary>
        public static int CreateOrderMob(string userid, int amount, string paycontent, string mobile, int flag)
        {
            return OrderSystem.NewOrder(userid, amount, paycontent, flag == 1 ? "6" : "5", "", mobile, flag);
        }

        /// <summary>The order's step: "1" waiting, "2" paid, "3" failed.</summary>
        public static string GetMobStep(int orderid)
        {
            string state = OrderSystem.OrderValue(orderid, "state");
            return state == "" ? "0" : (Convert.ToInt32(state) + 1).ToString();
        }

        public static string GetMobPayStep(int orderid)
        {
            return GetMobStep(orderid);
        }

        /// <summary>The mobile's monthly order: its id while it waits, "2" once paid, "0" when there is none.</summary>
        public static string GetMobStepTell(string mobile)
        {
            DataRow dr = OrderSystem.Order(0, "", mobile);
            if (dr == null) return "0";
            return dr["state"].ToString() == "0" ? dr["orderid"].ToString() : "2";
        }

        /// <summary>Pays the SMS order (its coins or monthly VIP, once); true when it was paid now.</summary>
        public static bool UpMobVip(int orderid)
        {
            return OrderSystem.SettleOrder(orderid, 0, 1, "");
        }

        /// <summary>Ends the mobile's monthly VIP subscription; the orders ended.</summary>
        public static int OrverOrderMob(string mobile)
        {
            return Convert.ToInt32(SqlHelper.ExecuteScalar(Conn.VConns, CommandType.StoredProcedure, "Valvizo_Update_PayOrder_Unsub", new SqlParameter[] {
                SqlHelper.MakeInParam("@mobile", SqlDbType.VarChar, 20, mobile ?? "") }));
        }

        public static string returnmount(int orderid)
        {
            return OrderSystem.OrderValue(orderid, "amount");
        }
    }
}
