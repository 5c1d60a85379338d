using System;
using System.Data;

namespace Facade
{
    /// <summary>The payment polls and the VIP a paid order gives.</summary>
    public static partial class VipSystem
    {
        /// <summary>A bank order's state: "2" paid, "1" not yet.</summary>
        public static string getipsinfostate(string orderid)
        {
            return OrderState(orderid) == "1" ? "2" : "1";
        }

        /// <summary>A mobile card order's state: "4" paid, "0" not yet.</summary>
        public static string getszxinfostate(string orderid)
        {
            return OrderState(orderid) == "1" ? "4" : "0";
        }

        private static string OrderState(string orderid)
        {
            int id;
            return int.TryParse(orderid, out id) ? OrderSystem.OrderValue(id, "state") : "";
        }

        /// <summary>True when a member has this userid.</summary>
        public static bool IsUser(string userid)
        {
            return MemeberSystem.CheckUserid(userid) == 0;
        }

        /// <summary>The mobile card gateway's notice: Result "1" pays the order (once), another fails it.</summary>
        public static bool UpSZXVip(int orderid, string Result)
        {
            return OrderSystem.SettleOrder(orderid, 0, Result == "1" ? 1 : 2, Result);
        }

        /// <summary>Sets an unpaid mobile card order's amount to what the card paid (yuan).</summary>
        public static bool Modify_SzxInfo(int orderid, int amount)
        {
            return OrderSystem.SettleOrder(orderid, amount, 0, "");
        }

        /// <summary>Gives a paid-through game card order its coins and VIP, as addCoin does (both at most once).</summary>
        public static void UpWebChatDKVip(string orderno)
        {
            OrderSystem.addCoin(orderno);
        }
    }
}
