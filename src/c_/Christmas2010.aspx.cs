/*
 * On first load, binds six repeaters to gift rankings from Christmas2010 over one fixed time
 * window. Three come from Select_TopReceiveGift and three from Select_TopSendGift, and each set is
 * called with the same three platform codes. Postbacks run no queries.
 */
using System;
using System.Data;

public partial class zt_Christmas2010 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            Christmas2010 objC2010 = new Christmas2010();
            
            //  设置平台礼物查询时间
            string startDate = "2010-12-24 12:00:00";
            string endDate = "2010-12-30 23:59:59";

            //  礼物周星排行（所有平台）
            Repeater1.DataSource = objC2010.Select_TopReceiveGift(5, 31, startDate, endDate);
            Repeater1.DataBind();

            //  礼物周星排行（qq平台）
            Repeater2.DataSource = objC2010.Select_TopReceiveGift(5, 7, startDate, endDate);
            Repeater2.DataBind();

            //  礼物周星排行（配配平台）
            Repeater3.DataSource = objC2010.Select_TopReceiveGift(5, 6, startDate, endDate);
            Repeater3.DataBind();


            //  礼物赠送排行（所有平台）
            Repeater4.DataSource = objC2010.Select_TopSendGift(5, 31, startDate, endDate);
            Repeater4.DataBind();

            //  礼物赠送排行（qq平台）
            Repeater5.DataSource = objC2010.Select_TopSendGift(5, 7, startDate, endDate);
            Repeater5.DataBind();

            //  礼物赠送排行（配配平台）
            DataTable DTSend3 = objC2010.Select_TopSendGift(5,6, startDate, endDate);
            Repeater6.DataSource = DTSend3;
            Repeater6.DataBind();

            // Disposed after DataBind, which has already built the repeater items from its rows.
            DTSend3.Dispose();
        }
    }
}
