/*
 * Obscures a string by XORing each character code with a cycling key character and adding a
 * position-dependent offset, then writes the results as comma-separated decimal numbers. Decrypt
 * splits that list and undoes both steps in reverse order, so it needs the same key that was
 * passed to Encrypt.
 */
using System;
using System.Collections.Generic;

namespace ZenleLia.Helper
{
    static class InnerCryptHelper
    {
        /// <summary>
        /// 加密字符串
        /// </summary>
        /// <param name="testStr">要加密的源字符串</param>
        /// <param name="strinfo">加密私钥字符串</param>
        public static string Encrypt(string testStr, string strinfo)
        {
            string tempStr = "";
            for (int i = 0; i < testStr.Length; ++i)
            {
                int strinfoLength = strinfo.Length;
                // Picks key characters cyclically, so position i uses key[i % key.Length] and the
                // key must be non-empty; with a three-character key, positions 0 to 4 use key[0],
                // key[1], key[2], key[0], key[1].
                int indexOfStrinfo = (i + 1 - 1) % strinfoLength + 1;
                int iSplit = (i + 1) % 3;
                int num = 0;
                // The offset repeats 4, 7, 1 for positions 0, 1, 2; e.g. 'A' (65) XOR key 'A' (65)
                // at position 0 gives 0 + 4, written as 4.
                switch (iSplit)
                {
                    case 0: num = 1; break;//余数为0(i+1能整除3)
                    case 1: num = 4; break;//余数为1(i+1余数为1)
                    case 2: num = 7; break;//余数为2(i+1余数为2)
                }

                tempStr = tempStr + ((Convert.ToInt32(testStr[i]) ^ Convert.ToInt32(strinfo[indexOfStrinfo - 1]))+num) + ",";
            }
            // Drops the trailing comma, which requires at least one input character.
            tempStr = tempStr.Remove(tempStr.Length - 1, 1);
            return tempStr;
        }

        /// <summary>
        /// 解密字符串
        /// </summary>
        /// <param name="detestStr">加密的源字符串</param>
        /// <param name="destrinfo">加密私钥字符串</param>
        public static string Decrypt(string detestStr, string destrinfo)
        {
            string reString = "";
            string[] sArray = detestStr.Split(new char[] { ',' });
            for (int i = 0; i < sArray.Length; ++i)
            {
                int iSplit = (i + 1) % 3;
                int num = 0;
                switch (iSplit)
                {
                    case 0: num = 1; break;//余数为0(i+1能整除3)
                    case 1: num = 4; break;//余数为1(i+1余数为1)
                    case 2: num = 7; break;//余数为2(i+1余数为2)
                }
                int destrinfoLength = destrinfo.Length;
                int destrinfoIndex = (i + 1 - 1) % destrinfoLength + 1;
                // Subtraction binds tighter than XOR, so the offset is removed before the XOR with
                // the key, mirroring Encrypt; each field must parse as an int.
                reString +=
                   Convert.ToChar(int.Parse(sArray[i])-num  ^ Convert.ToInt32(destrinfo[destrinfoIndex - 1]))
                       .ToString();
            }
            return reString;
        }
    }
}
