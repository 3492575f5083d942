/*
 * Reads a file path, a price text and instrument IDs from the command line. It reports whether the
 * price is numeric, registers each ID as watched and as an instrument record, then rewrites the
 * file with those records and prints each one read back.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace RalveBex
{
    //示例：Example.exe 数据文件 价格 合约代码...
    class Program
    {
        static void Main(string[] args)
        {
            string filepath = args[0];
            Console.WriteLine(args[1] + (PubFun.IsNumeric(args[1]) ? " is a number" : " is not a number"));
            for (int i = 2; i < args.Length; i++)
            {
                GlobalParamb.AddConcern(args[i]);
                CThostFtdcInstrumentField inst = new CThostFtdcInstrumentField();
                inst.InstrumentID = new char[31];
                // The 31-slot array matches the record's fixed ID length, and CharArrayCopy pads
                // what "args[i]" leaves unused.
                PubFun.CharArrayCopy(ref inst.InstrumentID, args[i].ToCharArray());
                GlobalParamb.Instruments.Add(inst);
            }
            Console.WriteLine("subscribed: " + GlobalParamb.ConcernList.Count);
            if (File.Exists(filepath))
            {
                File.Delete(filepath);      //每次重写合约文件
            }
            PubFun.WriteObj(GlobalParamb.Instruments, filepath, 1);
            // At least one ID is required, because the length used to split the file into records
            // is the byte size of Instruments[0].
            List<object> ObjList = (List<object>)PubFun.ReadObj(filepath, PubFun.ObjectToBytes(GlobalParamb.Instruments[0]).Length);
            foreach (object Obj in ObjList)
            {
                Console.WriteLine(PubFun.mtstr(Obj));
            }
        }
    }
}
