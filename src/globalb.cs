/*
 * Process-wide static state: flags for instrument setup and order cancelling, the trading day,
 * lists of instruments, market data and display pages, and the subscription list with per-index
 * flags. AddConcern and ResetConcern lock ConcernList itself, so other code touching that list
 * needs the same lock to stay consistent with them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace RalveBex
{
    public class GlobalParamb
    {
        public static bool bInitInstrument = false;        //合约是否有初始化
        public static int TradeDay = 0;             //系统交易日期 yyyyMMdd
        public static bool AutoCanelTimeOutOrder = false;      //自动撤销迟单
        public static bool AutoFilterParentCanelOrder = false;  //过滤开仓或全部撤销报单
        public static List<ConcernState> ConcernList = new List<ConcernState>();  //订阅列表 
        public static List<CThostFtdcInstrumentField> Instruments = new List<CThostFtdcInstrumentField>();             //初始化合约信息
        public static DateTime dtForGetInstrument;//线程中 获取合约信息时间标志
        public static List<CThostFtdcDepthMarketDataField> MDList = new List<CThostFtdcDepthMarketDataField>();             //订阅合约行情
        public static List<ShowMdPage> showMdPages = new List<ShowMdPage>();               //实时行情界面
        /// <summary>
        /// Adds an entry only when no entry has the same InstrumentID, so repeated calls are
        /// ignored; the new entry is built with false.
        /// </summary>
        public static void AddConcern(string InstrumentID)
        {
            lock (GlobalParamb.ConcernList)
            {
                int index = GlobalParamb.ConcernList.FindIndex(x => x.InstrumentID == InstrumentID);
                if (index < 0)
                {
                    ConcernState cc = new ConcernState(false);
                    cc.InstrumentID = InstrumentID;
                    GlobalParamb.ConcernList.Add(cc);
                }
            }
        }

        /// <summary>
        /// Clears the three flags at MdIndex in every entry, leaving other indices untouched;
        /// MdIndex must lie within each entry's flag arrays or indexing throws.
        /// </summary>
        public static void ResetConcern(int MdIndex)
        {
            lock (GlobalParamb.ConcernList)
            {
                for (int i = 0; i < GlobalParamb.ConcernList.Count; i++)
                {
                    ConcernState cs = GlobalParamb.ConcernList[i];
                    cs.是否订阅[MdIndex] = false;
                    cs.订阅失败[MdIndex] = false;
                    cs.订阅成功[MdIndex] = false;
                }
            }
        }

        public static object requestObj = new object();
        public static int RequestID = 100000000;   //请求编号     
        public static bool bDataFromShow = false;   //数据来源于显示界面
    }
}
