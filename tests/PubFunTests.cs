/*
 * Tests PubFun's helpers for instrument records: numeric text, NUL-ended char arrays, byte round
 * trips, a record file, the mtstr text form and copying through unmanaged memory. Instrument
 * builds each sample record with a fixed class, multiplier and tick, so only the ID varies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

namespace RalveBex
{
    public class PubFunTests
    {
        static CThostFtdcInstrumentField Instrument(string InstrumentID)
        {
            CThostFtdcInstrumentField inst = new CThostFtdcInstrumentField();
            // Padding with NULs fills all 31 slots the layout declares, so the ID ends like a C
            // string.
            inst.InstrumentID = InstrumentID.PadRight(31, '\0').ToCharArray();
            inst.ProductClass = '1';
            inst.VolumeMultiple = 10;
            inst.PriceTick = 5;
            return inst;
        }

        [Fact]
        public void IsNumeric()
        {
            Assert.True(PubFun.IsNumeric("-12.5"));
            Assert.True(PubFun.IsNumeric("+3"));
            // A decimal point needs a digit after it and a sign is allowed only in front, so "1."
            // and "1+2" fail, as does empty text.
            Assert.False(PubFun.IsNumeric("1."));
            Assert.False(PubFun.IsNumeric("1+2"));
            Assert.False(PubFun.IsNumeric(""));
        }

        [Fact]
        public void CharArraysEndAtNul()
        {
            Assert.Equal("ab", PubFun.GetArrChar("ab\0c".ToCharArray()));
            Assert.True(PubFun.EqualsCharArray("ab\0".ToCharArray(), "ab".ToCharArray()));
            // Arrays count as equal when their text up to the first NUL matches, so "x" after the
            // NUL is ignored.
            Assert.True(PubFun.EqualsCharArray("ab".ToCharArray(), "ab\0x".ToCharArray()));
            Assert.False(PubFun.EqualsCharArray("ab".ToCharArray(), "ac\0".ToCharArray()));
            char[] src = "xyzw".ToCharArray();
            PubFun.CharArrayCopy(ref src, "ab".ToCharArray());
            // The source is copied in and the rest of the destination is filled with NULs, keeping
            // its length of 4.
            Assert.Equal("ab\0\0", new string(src));
        }

        [Fact]
        public void BytesGiveBackTheRecord()
        {
            CThostFtdcInstrumentField inst = Instrument("rb2601");
            CThostFtdcInstrumentField back = (CThostFtdcInstrumentField)PubFun.BytesToObject(PubFun.ObjectToBytes(inst));
            Assert.Equal(inst.InstrumentID, back.InstrumentID);
            Assert.Equal(inst.ProductClass, back.ProductClass);
            Assert.Equal(inst.VolumeMultiple, back.VolumeMultiple);
            Assert.Equal(inst.PriceTick, back.PriceTick);
        }

        [Fact]
        public void RecordFileWritesAndReadsBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string path = dir + "/data\\Instruments.dat";
            List<CThostFtdcInstrumentField> list = new List<CThostFtdcInstrumentField> { Instrument("rb2601"), Instrument("au2512"), Instrument("cu2602") };
            try
            {
                // The folder does not exist yet, so ReadObj gives null, and the WriteObj that
                // follows succeeds on the new path.
                Assert.Null(PubFun.ReadObj(path, 10));
                Assert.True(PubFun.WriteObj(list, path, 1));
                // The single-record overload appends, which is why the read-back order puts ag2606
                // after the first three.
                Assert.True(PubFun.WriteObj(Instrument("ag2606"), path));
                // With mode 2 the call reports false here and adds nothing, since exactly four
                // records come back.
                Assert.False(PubFun.WriteObj(list, path, 2));
                // ReadObj splits the file into chunks of one record's byte size: four chunks for
                // four records.
                List<object> back = (List<object>)PubFun.ReadObj(path, PubFun.ObjectToBytes(list[0]).Length);
                Assert.Equal(new[] { "rb2601", "au2512", "cu2602", "ag2606" }, back.Select(x => PubFun.GetArrChar(((CThostFtdcInstrumentField)x).InstrumentID)));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void mtstr()
        {
            // Each field name is followed by its value; the 25 NULs after "rb2601" in the 31-char
            // ID show as dots, and the multiplier 10 and tick 5 are padded to eight digits.
            Assert.Equal("InstrumentIDrb2601" + new string('.', 25) + "ProductClass1VolumeMultiple00000010PriceTick00000005", PubFun.mtstr(Instrument("rb2601")));
        }

        [Fact]
        public unsafe void StructToUnmanagedMemoryAndBack()
        {
            CThostFtdcInstrumentField inst = Instrument("rb2601");
            int size = Marshal.SizeOf(inst);
            // structtoIntPtr hands back unmanaged memory, which the finally block releases with
            // FreeHGlobal.
            IntPtr ptr = PubFun.structtoIntPtr(inst);
            IntPtr copy = Marshal.AllocHGlobal(size);
            try
            {
                PubFun.memcpy((void*)copy, (void*)ptr, (uint)size / 2);
                CThostFtdcInstrumentField back = PubFun.IntPtrtostruct<CThostFtdcInstrumentField>(copy);
                Assert.Equal("rb2601", PubFun.GetArrChar(back.InstrumentID));
                Assert.Equal(inst.VolumeMultiple, back.VolumeMultiple);
                Assert.Equal(inst.PriceTick, back.PriceTick);
            }
            finally
            {
                // Both blocks are freed even when an assertion fails.
                Marshal.FreeHGlobal(ptr);
                Marshal.FreeHGlobal(copy);
            }
        }
    }
}
