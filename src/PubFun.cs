/*
 * Static helpers shared across the program: a hand-written numeric-string check, conversions
 * between '\0'-terminated char arrays and strings, BinaryFormatter serialization to byte arrays,
 * fixed-length record files built on that serialization, a reflection dump of an object's fields,
 * and marshalling between structs and unmanaged memory. WriteObj appends records serialized by
 * ObjectToBytes, and ReadObj reads them back in equal-sized chunks through BytesToObject. The Len
 * given to ReadObj must match the size each written record occupies. GetArrChar and
 * EqualsCharArray treat the first '\0' as the end of the text, and CharArrayCopy pads with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace RalveBex
{
    public class PubFun
    {
        static public object obj = new object();        //文件访问锁
        /// <summary>
        /// 判断是否是数值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsNumeric(string value)
        {
            // The three flags track a leading sign, a decimal point and at least one digit before
            // the point; for example "-12.5" passes, while "+" or "" never sets hadNumber and
            // returns false.
            bool hadSymbol = false;
            bool hasDot = false;
            bool hadNumber = false;
            for (int i = 0; i < value.Length; i++)
            {
                // A sign is accepted once and only before any digit, so "1+2" fails here, and a
                // second sign such as "--1" falls through to the final else.
                if (hadSymbol == false && (value[i] == '+' || value[i] == '-'))
                {
                    if (hadNumber == true) { return false; }//不应该跨越数值，形如：1+2这种
                    hadSymbol = true;
                }
                else if (hasDot == false && value[i] == '.' && i < value.Length - 1)
                {
                    // The point is accepted once, only after a digit and never as the last
                    // character, so ".5" and "-.5" fail here, while "5." falls to the final else
                    // because i is the last index.
                    if (hadNumber == false) { return false; }//不应该跨越数值，形如：1+.2.1这种 最后一位不能是.
                    hasDot = true;
                }
                else if (hasDot == false && (value[i] >= '0' && value[i] <= '9'))
                {
                    hadNumber = true;
                }
                else if (hasDot == true && (value[i] >= '0' && value[i] <= '9'))
                {
                    // Digits after the point do not set hadNumber; a digit before the point is
                    // already required by the point check.
                    continue;
                }
                else
                {
                    // Any other character ends the check, including a second point, e.g. "1.2.3"
                    // stops at the second '.'.
                    return false;
                }
            }
            if (hadNumber == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //重新自己封裝字符數組字符串
        public static string GetArrChar(char[] vs)
        {
            // Copies characters until the first '\0' or the array end, so {'a','b','\0','c'}
            // yields "ab" and an array without '\0' yields all its characters.
            int nLen = vs.Length;
            string Str = "";
            for (int i = 0; i < nLen; i++)
            {
                if (vs[i] == '\0')
                {
                    break;
                }
                else
                {
                    Str += vs[i].ToString();
                }
            }
            return Str;
        }
        
        //將對象序列化到字節數組
        public static byte[] ObjectToBytes(object obj)
        {
            // GetBuffer returns the stream's whole internal array, whose length is the buffer
            // capacity rather than the bytes written, so the result can be longer than the
            // serialized data and end in zero bytes.
            using (MemoryStream ms = new MemoryStream())
            {
                IFormatter iFormatter = new BinaryFormatter();
                iFormatter.Serialize(ms, obj);
                return ms.GetBuffer();
            }
        }

        //將字節數組反序列化到對象
        public static object BytesToObject(byte[] Bytes)
        {
            // Deserialize reads from the start of Bytes and stops at the end of the first
            // serialized graph, leaving any trailing bytes unread.
            using (MemoryStream ms = new MemoryStream(Bytes))
            {
                IFormatter iFormatter = new BinaryFormatter();
                return iFormatter.Deserialize(ms);
            }
        }

        //寫單個對象或帶二進制的數據文件
        public static bool WriteObj(object obj, string filepath, int type = 0)   // type=0 單個對象 
        {
            // IsSuccess only turns false when a write inside the try throws.
            bool IsSuccess = true;
            // The directory is everything before the last backslash, so filepath must contain a
            // '\\'; otherwise LastIndexOf returns -1 and Substring throws.
            if (!System.IO.Directory.Exists(filepath.Substring(0, filepath.LastIndexOf("\\"))))
            {
                System.IO.Directory.CreateDirectory(filepath.Substring(0, filepath.LastIndexOf("\\")));
            }
            // FileMode.Append creates the file if missing and writes at its end, so each call adds
            // records after earlier ones.
            FileStream writerFileStream = new FileStream(filepath, FileMode.Append);
            if (type == 1)  //批量對象
            {
                // With type 1, obj must be a non-empty List<CThostFtdcInstrumentField>; the first
                // element's serialized size only presizes the stream, e.g. 3 items of 600 bytes
                // give an initial length of 1800.
                List<CThostFtdcInstrumentField> MyObjList = (List<CThostFtdcInstrumentField>)obj;
                byte[] Bytes = ObjectToBytes(MyObjList[0]);
                MemoryStream ms = new MemoryStream();
                ms.SetLength(MyObjList.Count * Bytes.Length);
                try
                {
                    // Writing starts at position 0 and overwrites the presized bytes; a longer
                    // later item grows the stream, while unused presized bytes stay as zeros in
                    // the output.
                    for (int i = 0; i < MyObjList.Count; i++)
                    {
                        byte[] Bytes1 = ObjectToBytes(MyObjList[i]);
                        ms.Write(Bytes1, 0, Bytes1.Length);
                    }
                    writerFileStream.Write(ms.ToArray(), 0, (int)ms.Length);
                }
                catch
                {
                    IsSuccess = false;
                }
                writerFileStream.Close();
                return IsSuccess;
            }
            else if (type == 0)
            {
                byte[] Bytes = PubFun.ObjectToBytes(obj);
                try
                {
                    writerFileStream.Write(Bytes, 0, Bytes.Length);
                }
                catch
                {
                    IsSuccess = false;
                }
                writerFileStream.Close();
                return IsSuccess;
            }
            // Any type other than 0 or 1 writes nothing and returns false, though Append has
            // already created the file.
            writerFileStream.Close();
            return false;
        }

        //读文件，按固定长度逐条反序列化
        public static object ReadObj(string filepath, int Len)
        {
            // The directory is created even when only reading; a missing file then returns null,
            // while an existing empty file returns an empty list.
            if (!System.IO.Directory.Exists(filepath.Substring(0, filepath.LastIndexOf("\\"))))
            {
                System.IO.Directory.CreateDirectory(filepath.Substring(0, filepath.LastIndexOf("\\")));
            }
            if (!System.IO.File.Exists(filepath))
            {
                return null;
            }
            FileStream readerFileStream = new FileStream(filepath, FileMode.Open);
            List<object> ObjList = new List<object>();
            try
            {
                // Each pass reads exactly Len bytes as one record, e.g. a 1800-byte file with Len
                // 600 gives three objects.
                while (readerFileStream.Position < readerFileStream.Length)
                {
                    byte[] Bytes = new byte[Len];
                    readerFileStream.Read(Bytes, 0, Len);//循环读取，每次读取一条数据
                    object Obj = BytesToObject(Bytes);
                    if (Obj == null) { break; }
                    ObjList.Add(Obj);
                }
            }
            catch (Exception)
            {
            }
            // A deserialization error ends the loop without reporting, and the objects read before
            // it are still returned as a List<object>.
            readerFileStream.Close();
            return ObjList;
        }

        //將對象的字段名和值拼接成字符串
        public static string mtstr(object obj)
        {
            // Appends each public field's name followed by its value; GetType is called on every
            // field's value, so a null field value throws.
            FieldInfo[] FI = obj.GetType().GetFields();
            string mt = "";
            for (int i = 0; i < FI.Length; i++)
            {
                mt += FI[i].Name;
                // '\0' characters become '.', so {'a','\0','\0'} adds "a.." and the text keeps the
                // array's full length.
                if (FI[i].GetValue(obj).GetType().Name == "Char[]")
                {
                    char[] chars = (char[])FI[i].GetValue(obj);
                    for (int j = 0; j < chars.Length; j++)
                    {
                        if (chars[j] == '\0')
                        {
                            mt += ".";
                        }
                        else
                        {
                            mt += chars[j].ToString();
                        }
                    }
                }
                else if (FI[i].GetValue(obj).GetType().Name == "Char")
                {
                    char ch = (char)FI[i].GetValue(obj);
                    if (ch == '\0')
                    {
                        mt += ".";
                    }
                    else
                    {
                        mt += ch.ToString();
                    }
                }
                else if (FI[i].GetValue(obj).GetType().Name == "Double")
                {
                    // Numbers are left padded with '0' to at least eight characters, e.g. 3.5
                    // becomes "000003.5".
                    mt += Convert.ToDouble(FI[i].GetValue(obj)).ToString().PadLeft(8, '0');
                }
                else
                {
                    mt += Convert.ToDouble(FI[i].GetValue(obj)).ToString().PadLeft(8, '0');
                }
            }
            return mt;
        }

        //比較兩个char數組是否相等
        public static bool EqualsCharArray(char[] c1, char[] c2)
        {
            // Compares only up to the shorter length and treats '\0' as the end of text, so
            // content after a shared terminator is ignored.
            int nLen1 = c1.Length;
            int nLen2 = c2.Length;
            int nLen = (nLen1 < nLen2) ? nLen1 : nLen2;
            int i = 0;
            for (i = 0; i < nLen; i++)
            {
                if (c1[i] != c2[i])
                {
                    return false;
                }
                // A match on '\0' means both strings end here, e.g. "ab\0x" and "ab\0y" are equal.
                if (c1[i] == c2[i] && c2[i] == '\0')
                {
                    return true;
                }
            }
            // When all shared positions match, a longer array is equal only if its next character
            // is '\0': "ab" vs "ab\0z" is true, "ab" vs "abc" is false, and equal lengths are
            // equal.
            if (nLen1 > nLen2)
            {
                if (c1[nLen] == '\0')
                {
                    return true;
                }
            }
            else if (nLen1 < nLen2)
            {
                if (c2[nLen] == '\0')
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
            return false;
        }


        //複製char數組，不足部分補'\0'
        public static void CharArrayCopy(ref char[] src, char[] des)
        {
            // Fills src from des over src's full length, truncating des when longer and padding
            // with '\0' when shorter, e.g. src of length 5 and des "abc" gives a, b, c, \0, \0.
            int Len1 = src.Length;
            int Len2 = des.Length;
            for (int i = 0; i < Len1; i++)
            {
                if (i < Len2)
                {
                    src[i] = des[i];
                }
                else
                {
                    src[i] = '\0';
                }
            }
        }


        #region 结构体和IntPtr相互转换
        //结构体转IntPtr
        public static IntPtr structtoIntPtr<T>(T p)
        {
            // The block comes from AllocHGlobal and is not freed here, so the caller owns it and
            // releases it with Marshal.FreeHGlobal.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(p));
            //判断是否复制成功
            try
            {
                Marshal.StructureToPtr(p, ptr, false);
            }
            catch (Exception e)
            {
                // If StructureToPtr throws, only the message is printed and the allocated block is
                // still returned.
                Console.WriteLine(e.Message);
            }
            return ptr;
        }

        //指针操作
        public static unsafe void* memcpy(void* dst, void* src, uint count)
        {
            void* ret = dst;
            // Copies count 16-bit units, not bytes, so n bytes need a count of n/2; the original
            // dst is returned.
            while (count-- > 0)
            {
                *(ushort*)dst = *(ushort*)src;
                dst = (short*)dst + 1;
                src = (short*)src + 1;
            }
            return ret;
        }


        public static T IntPtrtostruct<T>(IntPtr pnt)
        {
            // pnt must point to memory laid out as T is marshalled, such as a block from
            // structtoIntPtr.
            return (T)Marshal.PtrToStructure(pnt, typeof(T));
        }


        #endregion
    }
}
