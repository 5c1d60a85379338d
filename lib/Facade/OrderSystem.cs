using System;
using System.Data;

namespace Facade
{
    /// <summary>Orders and payments, and the payer's area.</summary>
    public static partial class OrderSystem
    {
        /// <summary>The province id of an IP address, 0 when unknown.</summary>
        public static int GetThePidByID(string ip)
        {
            DataTable dt = AreaByIP(ip);
            return dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0]["pid"]) : 0;
        }

        /// <summary>The city id of an IP address, 0 when unknown.</summary>
        public static int GetTheCityByID(string ip)
        {
            DataTable dt = AreaByIP(ip);
            return dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0]["cid"]) : 0;
        }

        /// <summary>The province's name, "其他" when unknown.</summary>
        public static string GetThePidByName(int pid)
        {
            foreach (DataRow dr in MemeberSystem.ProvinceList().Rows)
                if (Convert.ToInt32(dr["pid"]) == pid) return dr["provincename"].ToString();
            return "其他";
        }

        private static DataTable AreaByIP(string ip)
        {
            long n = 0;
            string[] parts = (ip ?? "").Split('.');
            if (parts.Length != 4) return new DataTable();
            foreach (string s in parts)
            {
                int b;
                if (!int.TryParse(s, out b)) return new DataTable();
                n = n * 256 + b;
            }
            return MemeberSystem.GetPidCidByIP(n);
        }
    }
}
