using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using com.yeepay.cmbn;

namespace Common
{
    /// <summary>Yeepay card payment: the signed request (HMAC-MD5 with the merchant key) and the check of the notice's HMAC.</summary>
    public class SZX
    {
        private readonly string url, merchantID, key;

        public SZX(string url, string merchantID, string merchantKey)
        {
            this.url = url;
            this.merchantID = merchantID;
            key = merchantKey;
        }

        /// <summary>HMAC-MD5 of the values joined, in lower-case hex.</summary>
        public static string HmacSign(string key, params string[] values)
        {
            using (HMACMD5 h = new HMACMD5(Encoding.UTF8.GetBytes(key)))
            {
                byte[] b = h.ComputeHash(Encoding.UTF8.GetBytes(string.Concat(values)));
                return BitConverter.ToString(b).Replace("-", "").ToLower();
            }
        }

        /// <summary>Sends a card payment to Yeepay (ChargeCardDirect) and reads its key=value answer.</summary>
        public SZXResult AnnulCard(string orderID, string amt, string verifyAmt, string pid, string pcat, string pdesc, string backUrl, string mp,
            string cardAmt, string cardNo, string cardPwd, string frpId, string needResponse, string userId, string userRegTime)
        {
            string[] names = { "p0_Cmd", "p1_MerId", "p2_Order", "p3_Amt", "p4_verifyAmt", "p5_Pid", "p6_Pcat", "p7_Pdesc", "p8_Url", "pa_MP",
                "pa7_cardAmt", "pa8_cardNo", "pa9_cardPwd", "pd_FrpId", "pr_NeedResponse", "pz_userId", "pz1_userRegTime" };
            string[] values = { "ChargeCardDirect", merchantID, orderID, amt, verifyAmt, pid, pcat, pdesc, backUrl, mp,
                cardAmt, cardNo, cardPwd, frpId, needResponse, userId, userRegTime };
            StringBuilder q = new StringBuilder();
            for (int i = 0; i < names.Length; i++)
                q.Append(names[i]).Append('=').Append(HttpUtility.UrlEncode(values[i] ?? "")).Append('&');
            q.Append("hmac=").Append(HmacSign(key, values));

            SZXResult r = new SZXResult();
            using (WebClient wc = new WebClient())
            {
                wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                r.ReqResult = wc.UploadString(url, q.ToString());
            }
            foreach (string line in r.ReqResult.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq < 0) continue;
                string v = line.Substring(eq + 1).Trim();
                switch (line.Substring(0, eq).Trim())
                {
                    case "r0_Cmd": r.R0_Cmd = v; break;
                    case "r1_Code": r.R1_Code = v; break;
                    case "r6_Order": r.R6_Order = v; break;
                    case "rq_ReturnMsg": r.Rq_ReturnMsg = v; break;
                    case "hmac": r.Hmac = v; break;
                }
            }
            return r;
        }

        /// <summary>Checks a notice: the HMAC of the first thirteen values must equal hmac.</summary>
        public SZXCallbackResult VerifyCallback(string r0_Cmd, string r1_Code, string p1_MerId, string p2_Order, string p3_Amt, string p4_FrpId, string p5_CardNo,
            string p6_confirmAmount, string p7_realAmount, string p8_cardStatus, string p9_MP, string pb_BalanceAmt, string pc_BalanceAct, string hmac)
        {
            SZXCallbackResult r = new SZXCallbackResult { R0_Cmd = r0_Cmd, R1_Code = r1_Code, P1_MerId = p1_MerId, P2_Order = p2_Order, P3_Amt = p3_Amt,
                P4_FrpId = p4_FrpId, P5_CardNo = p5_CardNo, P6_confirmAmount = p6_confirmAmount, P7_realAmount = p7_realAmount, P8_cardStatus = p8_cardStatus,
                P9_MP = p9_MP, Pb_BalanceAmt = pb_BalanceAmt, Pc_BalanceAct = pc_BalanceAct, Hmac = hmac };
            string local = HmacSign(key, r0_Cmd, r1_Code, p1_MerId, p2_Order, p3_Amt, p4_FrpId, p5_CardNo, p6_confirmAmount, p7_realAmount, p8_cardStatus, p9_MP, pb_BalanceAmt, pc_BalanceAct);
            if (local != (hmac ?? "").ToLower()) r.ErrMsg = "HMAC mismatch";
            return r;
        }

        /// <summary>Logs the notice's URL.</summary>
        public void logURL(string rawUrl)
        {
            log.logstr("notice: " + rawUrl);
        }
    }

    /// <summary>The query string value, "" when absent.</summary>
    public static class FormatQueryString
    {
        public static string GetQueryString(string name)
        {
            return HttpContext.Current.Request.QueryString[name] ?? "";
        }
    }

    /// <summary>The payment log: pay.log in the start script's RUN_DIR.</summary>
    public static class log
    {
        public static void logstr(string s)
        {
            string dir = Environment.GetEnvironmentVariable("RUN_DIR") ?? Path.GetTempPath();
            lock (typeof(log)) File.AppendAllText(Path.Combine(dir, "pay.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + s + "\n");
        }
    }

    public static class MyDebug
    {
        public static void writeLn(string s)
        {
            log.logstr(s);
        }
    }

    public static class WriteData
    {
        public static void WriteLine(string s)
        {
            log.logstr(s);
        }
    }
}
