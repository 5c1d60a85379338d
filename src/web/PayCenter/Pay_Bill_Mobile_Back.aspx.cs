/*
 * Handles a payment notification for a member upgrade. Page_Load reads the posted fields and
 * builds the string to sign by joining them in a fixed order with the key appended. It compares
 * the MD5 of that string with Md5Sign, ignoring case. On a match it compares the reported amount
 * with the expected amount for the order id in additionalInfo and corrects the stored amount when
 * they differ. It then applies the upgrade with Result and answers OK; a failed signature answers
 * ERROR.
 */
namespace ASP
{
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.Security;
using System.Security.Cryptography;
using Common;
using Facade;

public partial class Pay_Bill_Mobile_Back : System.Web.UI.Page
{

        public string _Md5Key;  // md5密钥

        public string _WaitSign;      //状态串
        

        public string bussinessid;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        public string md5;
        public string orderid;
        public string suc_flag;
        public string true_money;
        public string userid;


        public string MerchantID;
        public string TransID;
        public string Result;
        public string resultDesc;
        public string factMoney;
        public string additionalInfo;
        public string SuccTime;
        public string Md5Sign;

    protected void Page_Load(object sender, System.EventArgs e)
{
            
            try
            {

                MerchantID = Request.Params["MerchantID"];             
                TransID = Request.Params["TransID"];
                Result = Request.Params["Result"];
                resultDesc = Request.Params["resultDesc"];
                factMoney = Request.Params["factMoney"];
                additionalInfo = Request.Params["additionalInfo"];
                SuccTime = Request.Params["SuccTime"];
                // If Md5Sign is absent, ToLower throws and the catch forces Result to 0; the later
                // check then fails because Md5Sign stays null.
                Md5Sign = Request.Params["Md5Sign"].ToLower();
                _Md5Key = "YOUR_MD5_KEY";
                
               

                // The fields must be joined in the same order the sender used, because any other
                // order gives a different digest.
                _WaitSign = MerchantID + TransID + Result + resultDesc + factMoney + additionalInfo + SuccTime + _Md5Key;

            }

            catch (Exception ex)
            {

                Common.MyDebug.writeLn(ex.Message);
                Result = "0";
            }


            if (MerchantID == null || TransID == null || Result == null || additionalInfo == null || Md5Sign == null)
            {
                Result = "0";
                Common.MyDebug.writeLn("空:" + System.DateTime.Now + "--" + Result);
            }

 
        if (Md5Sign != null && Md5Sign.ToLower()==Facade.OrderSystem.Md5Encrypt(_WaitSign).ToLower())
        {

            // Appending two zeros puts the expected amount on the same scale as factMoney; for
            // example, an expected 30 becomes "3000", which matches a factMoney of "3000".
            string select136 = OrderSystem.returnmount_szx(Convert.ToInt32(additionalInfo)) + "00";
            if (factMoney == select136)
            {
                Facade.VipSystem.UpSZXVip(Convert.ToInt32(additionalInfo), Result);
                Response.Write("OK");
            }
            else
            {
                // Integer division returns to the stored scale and drops any remainder, so a
                // factMoney of "5050" becomes 50.
                int factMoneyInt = Convert.ToInt32(factMoney) / 100;
                Facade.VipSystem.Modify_SzxInfo(Convert.ToInt32(additionalInfo), factMoneyInt);
                Facade.VipSystem.UpSZXVip(Convert.ToInt32(additionalInfo), Result);
                Response.Write("OK");
            }


        }
        else
        {
            Response.Write("ERROR");           
        }

}
#region Web 窗体设计器生成的代码
protected System.Web.Profile.DefaultProfile Profile
{
get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
}
protected ASP.global_asax ApplicationInstance
{
get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
}
#endregion
}
}
