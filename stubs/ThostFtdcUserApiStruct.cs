// Stand-in for the CTP futures API's records (ThostFtdcUserApiStruct), which no package registry serves:
// only the records and fields this library uses, laid out as CTP's C structs are.
using System;
using System.Runtime.InteropServices;

namespace RalveBex
{
    //合约
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct CThostFtdcInstrumentField
    {
        /// <summary>
        /// Far fewer fields than CTP's real record.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        public char[] InstrumentID;         //合约代码
        public char ProductClass;           //产品类型
        public int VolumeMultiple;          //合约数量乘数
        public double PriceTick;            //最小变动价位
    }

    //深度行情
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct CThostFtdcDepthMarketDataField
    {
    }
}
