// Stands in for the result types of Yeepay's card payment component (com.yeepay.cmbn) that the DK card pages use.
namespace com.yeepay.cmbn
{
    /// <summary>Yeepay's answer to a card payment request.</summary>
    public class SZXResult
    {
        public string R0_Cmd, R1_Code, R6_Order, Rq_ReturnMsg, Hmac;
        /// <summary>The answer as received.</summary>
        public string ReqResult;
    }

    /// <summary>A card payment notice; ErrMsg is empty when its HMAC is right.</summary>
    public class SZXCallbackResult
    {
        public string R0_Cmd, R1_Code, P1_MerId, P2_Order, P3_Amt, P4_FrpId, P5_CardNo, P6_confirmAmount, P7_realAmount, P8_cardStatus, P9_MP, Pb_BalanceAmt, Pc_BalanceAct, Hmac;
        public string ErrMsg = "";
    }
}
