/*
 * Base class of the POP, IMAP and SMTP wrappers. It owns one MIME message handle, where 0xFFFFFFFF
 * means none, and Dispose deletes that message and then uninitializes the MIME library.
 * MimeCreateMessage replaces any existing message, and the part and header methods act on
 * whichever message the handle names. DecodeHeaderStr decodes Base64 encoded words in header text,
 * while GetCodePageString builds UTF-8 Base64 encoded words from non-ASCII text. Derived
 * constructors call Dispose(true) if their own setup fails.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Text;

namespace DSS.Mail.EMail
{
    partial class SOLLATRAMailMimeApi : IDisposable
    {

        #region -フィールド--
        protected unsafe void* m_hgblMimeSendMessage;

        protected uint m_MessageSize;

        protected int m_bMimeInitialized;

        /// <summary>
        /// The current MIME message handle; 0xFFFFFFFF means no message is held.
        /// </summary>
        protected uint m_hMessage;

        #endregion

        #region -コンストラクタ・デストラクタ-
        public unsafe SOLLATRAMailMimeApi()
        {
            //ハンドル初期化
            m_hgblMimeSendMessage = null;
            m_MessageSize = 0;
            m_bMimeInitialized = 0;
            m_hMessage = 0xFFFFFFFF;   //MIME_INVALID_HANDLE

        }

        /// <summary>Releases objects.</summary>
        private void CleanUp()
        {
            // Uses the same release steps as Dispose(true): delete a valid message, mark the
            // handle invalid, then uninitialize.
            uint hMessage = m_hMessage;
            if (0xFFFFFFFF != hMessage)
            {
                Module1.MimeDeleteMessage(hMessage);
                m_hMessage = 0xFFFFFFFF;
            }

            Module1.MimeUninitialize();
        }

        #endregion

        #region -関数とプロシージャ-

        /// <summary>MIME 文書を作成する</summary>
        public void MimeCreateMessage()
        {
            try
            {
                //MimeCreateMessage
                uint hmessage;
                uint h = m_hMessage;
                // Any earlier message is deleted first, so only one message handle is held at a
                // time.
                if (0xFFFFFFFF != h)
                {
                    //MimeDeleteMessage
                    Module1.MimeDeleteMessage(h);
                }

                /*
                 * MIME 文書を作成する
                 */
                hmessage = Module1.MimeCreateMessage();
                // The result is stored even on failure, so the handle reads 0xFFFFFFFF afterwards
                // and later cleanup skips deletion.
                m_hMessage = hmessage;
                if (0xFFFFFFFF == hmessage)
                {
                    throw new SOLLATRAMailMimeException(EnumDSSMailResult.FC_MAIL_MIME_CREATE);
                }
            }
            finally
            {
            }
        }

        /// <summary>DecodeHeaderStr</summary>
        public string DecodeHeaderStr(string strValue)
        {
            int num;
            string[] strPart;
            StringBuilder builder = new StringBuilder();
            // Splitting on '?' yields one group of pieces per word: "=?UTF-8?B?QUJD?=" gives "=",
            // "UTF-8", "B", "QUJD", "=".
            strPart = strValue.Split(new char[] { '?' });

            //件名内部に?が含まれているとエンコード文字列と勘違いする
            //下記条件
            //適当に3つ目には「B」が来る

            bool decoded = false;
            if (strPart.Length > 3)
            {
                num = 3;
                // num-2+1 is index 2, the encoding letter; index num-2 is the charset and index
                // num is the encoded text.
                if (string.Equals(strPart[num - 2 + 1], "B", StringComparison.OrdinalIgnoreCase))
                {
                    decoded = true;
                    // Text before the first word is kept without the '=' that opened the word.
                    builder.Append(strPart[0].EndsWith("=") ? strPart[0].Substring(0, strPart[0].Length - 1) : strPart[0]);
                }
                // Only the "B" (Base64) form is decoded here; a "Q" word stops the loop.
                while (string.Equals(strPart[num - 2 + 1], "B", StringComparison.OrdinalIgnoreCase))
                {
                    string String2;
                    byte[] b = Convert.FromBase64String(strPart[num]);
                    String2 = Encoding.GetEncoding(strPart[num - 2]).GetString(b);
                    builder.Append(String2); //Decode
                    // Adding 4 moves to the next word; for "=?A?B?x?= =?A?B?y?=" the pieces go
                    // "x", "= =", "A", "B", "y", so num goes from 3 to 7, and the "= =" between
                    // the words is not appended.
                    num = num + 4;
                    if (num >= strPart.Length)
                    {
                        break;
                    }
                }
                if (decoded && num - 3 < strPart.Length)
                {
                    // The tail from the last closing piece is rejoined with '?' and its leading
                    // '=' removed: "=?UTF-8?B?QUJD?=abc" gives pieces ending in "=abc" and returns
                    // "ABCabc".
                    string rest = string.Join("?", strPart, num - 3, strPart.Length - num + 3);
                    builder.Append(rest.StartsWith("=") ? rest.Substring(1) : rest);
                }
            }
            // With fewer than 5 pieces, or when nothing was decoded, the raw text is
            // appended as it is.
            if (strPart.Length < 5 || !decoded)
            {
                builder.Append(strValue); //Original
            }

            return builder.ToString();
        }

        /// <summary>GetMessagePartCount</summary>
        public int MimeGetMessagePartCount()
        {
            return Module1.MimeGetMessagePartCount(m_hMessage);
        }

        /// <summary>MimeSetMessagePart</summary>
        public int MimeSetMessagePart(int nPart)
        {
            return Module1.MimeSetMessagePart(m_hMessage, nPart);
        }

        /// <summary>MimeGetMessagePart</summary>
        public int MimeGetMessagePart()
        {
            return Module1.MimeGetMessagePart(m_hMessage);
        }

        /// <summary>MimeGetMessageHeaderExW</summary>
        public unsafe string GetMessageHeader(char* lpzHeader)
        {
            char* pstr;
            int nChar;
            string strRet = string.Empty;
            // The first call, with no buffer and size 0, returns the needed character count; the
            // second fills a buffer of that size plus the terminator.
            nChar = Module1.MimeGetMessageHeaderExW(m_hMessage, 0, lpzHeader, (char*)0, 0, 0);
            if (nChar > 0)
            {
                // Allocates two bytes per UTF-16 character plus two for the terminating null, so
                // 10 characters need 22 bytes.
                pstr = (char*)Module1.LocalAlloc(0x40, (uint)(nChar * 2 + 2));
                Module1.MimeGetMessageHeaderExW(m_hMessage, 0, lpzHeader, pstr, nChar + 1, 0);
                if ((void*)pstr != null)
                {
                    // The string is copied before the buffer is freed.
                    strRet = new String(pstr);
                    Module1.LocalFree((void*)pstr);
                }
            }
            // Empty when the header count is zero or less.
            return strRet;
        }

        /// <summary> Cleans up the MIME library. </summary>
        protected void MimeUninitialize()
        {
            Module1.MimeUninitialize();
        }

        /// <summary>StrConv 使用不可。マルチバイト対応し無さそうだから</summary>
        private string GetCodePageString(string strBasestr)
        {
            if (string.IsNullOrEmpty(strBasestr))
            {
                return "";
            }

            int i;
            string str, strPart;
            int nBasestr;

            string[] strPartAry;
            StringBuilder strb = new StringBuilder();
            Encoding enc;

            int len = strBasestr.Length;
            bool hasMultiByte = false;
            for (i = 0; i < len; i++)
            {
                // The 0xff80 mask keeps every bit above the low seven, so a non-zero result means
                // a character of 0x80 or more: 'A' (0x41) gives 0, while 'あ' gives a non-zero
                // value.
                short chk = (short)(strBasestr[i] & 0xff80);
                if (chk != 0)
                {
                    hasMultiByte = true;
                    break;
                }
            }
            if (!hasMultiByte)
            {
                // Pure ASCII text is returned unchanged.
                return strBasestr;
            }

            //ここから先はUTF-8利用時はSTMP送信時のみを想定する。

            nBasestr = strBasestr.Length;

            //Base64
            strb = new StringBuilder();
            int cnt = 0;
            for (i = 0; i < nBasestr; i++)
            {
                str = strBasestr.Substring(i, 1);
                strb.Append(str);
                cnt++;
                // A CR goes in after every 41 characters, because cnt reaches 41 and then resets;
                // 90 characters become chunks of 41, 41 and 8.
                if (cnt > 40)
                {
                    strb.Append('\r');
                    cnt = 0;
                }
            }
            strPart = strb.ToString();

            //UTF-8
            //こちらしか今は使う予定ないです。文字コードの、送受信と未対応です
            enc = Encoding.GetEncoding(65001);

            str = String.Empty;
            string PART_UTF8 = "=?{0}?B?{1}?=";
            strPartAry = strPart.Split(new char[] { '\r' });
            for (i = 0; i < strPartAry.Length; i++)
            {
                string strPa = strPartAry[i];
                byte[] b = enc.GetBytes(strPa);
                if (i > 0)
                {
                    // Words after the first are separated by a tab.
                    str = str + "\t";
                }
                // Each chunk is encoded on its own: "あ" becomes =?UTF-8?B?44GC?=.
                str = str + string.Format(PART_UTF8, enc.WebName.ToUpper(), Convert.ToBase64String(b));
            }

            return str;
        }

        /// <summary>WideCharToMultiByte/MultiByteToWideChar の Code Page に渡す コードページの取得</summary>

        private uint GetSendCodepage()
        {
            //どうせBase64+UTF-8なんで、接続先メールサーバーの文字コードは
            //正常に文字列の取得ができるなら文字化けしないし、ほぼ無関係
            return (uint)65001;
        }

        #endregion


        #region IDisposable Support
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing false nothing is released.
            if (disposing)
            {
                //Mime解放
                uint hMessage = m_hMessage;
                if (0xFFFFFFFF != hMessage)
                {
                    Module1.MimeDeleteMessage(hMessage);
                    m_hMessage = 0xFFFFFFFF;
                }

                Module1.MimeUninitialize();

            }
        }


        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already released the message and the library, so finalization is
            // suppressed.
            GC.SuppressFinalize(this);
        }
        #endregion


    }
}
