/*
 * Shifts each character of a string forward or back through a fixed character table by an amount
 * taken from a repeating key, so that decrypt reverses encrypt. NetDllSetting fills the shared
 * table and must be called before either method, or reading its length throws a
 * NullReferenceException.
 */
using System;
using UnityEngine;

namespace ProjectTDLL {
    public class UnitObj : MonoBehaviour
    {
        /// <summary>
        /// Shared table whose positions serve as character values for both methods.
        /// </summary>
        private static string _enc_chars;

        #region CSharp

        public static void NetDllSetting()
        {
            _enc_chars = "1234567890ABCDEFGHIJKLMNOPQRTSUVWXYZabcdefghijklmnopqrstuvwxyz-=/&)";
        }

        public static string encrypt(string strSource)
        {
            string result, strKey;
            string resOne, resTwo;

            int indexOne, i, k;
            int strLength = strSource.Length;
            int strEncCharsLen = _enc_chars.Length;

            strKey = "KeyPlaceholder";

            result = "";
            resOne = "";
            resTwo = "";

            k = 0;

            for (i = 0; i < strLength; i++, k++)
            {
                // The key index wraps so the key repeats over the whole input; it advances even
                // for characters that are skipped.
                if ((k > (strKey.Length - 1)))
                {
                    k = 0;
                }

                indexOne = _enc_chars.IndexOf(strSource.Substring(i, 1));
                if (indexOne >= 0)
                {
                    // Example with the table's 67 characters: a source at position 60 plus a key
                    // character at position 20 gives 80 % 67 = 13.
                    indexOne = (indexOne + _enc_chars.IndexOf(strKey.Substring(k, 1))) % strEncCharsLen;
                    resOne = _enc_chars.Substring(indexOne, 1);
                    resTwo += resOne;
                }
            }
            result = resTwo;
            return result;
        }

        public static string decrypt(string strEncData)
        {
            string strKey = "KeyPlaceholder";
            string result;

            int indexOne, i, k;
            int strKeyLen = strKey.Length;
            int strEncDataLen = strEncData.Length;
            int strEncCharsLen = _enc_chars.Length;

            result = "";

            k = 0;

            for (i = 0; i < strEncDataLen; i++, k++)
            {
                if ((k > strKeyLen - 1))
                {
                    k = 0;
                }

                string a_string = strEncData.Substring(i, 1);
                indexOne = _enc_chars.IndexOf(a_string);
                if (indexOne >= 0)
                {

                    // Adding the table length before the modulo keeps the result non-negative: (13
                    // - 20 + 67) % 67 = 60.
                    indexOne = ((indexOne - _enc_chars.IndexOf(strKey.Substring(k, 1))) + strEncCharsLen) % strEncCharsLen;

                    result += _enc_chars.Substring(indexOne, 1);
                }
                else
                {
                    // Characters not found in the table are copied unchanged, whereas encrypt
                    // leaves them out.
                    result += strEncData.Substring(i, 1);
                }

            }
            return result;
        }
        #endregion CSharp
    }

}
