/*
 * Turns an encoded attachment file name parameter into plain text. DecodeAttachFileName tries the
 * RFC 2231 form first, such as filename*=charset''%XX. Only when that gives an empty string does
 * it fall back to MIME encoded words, such as =?charset?B?text?=. Both decoders collect raw bytes
 * and convert them with Encoding.GetEncoding on the charset named in the input, so an unknown
 * charset name or bad Base64 or hex text raises an exception to the caller.
 * GetBytesFromQuotedPrintableString serves the Q branch of the MIME decoder, and all members are
 * static with no shared state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace DSS.Mail.EMail
{
    static class AttachedFileNameDecoder
    {
        /// <summary>添付ファイルのデコードをします</summary>
        internal static string DecodeAttachFileName(string param)
        {
            // An empty result from the RFC 2231 path, not an exception, is what selects the MIME
            // decoder below.
            string retValue = DecodeRFC2231(param);
            if (string.IsNullOrEmpty(retValue))
            {
                retValue = DecodeMIME(param);
            }
            return retValue;
        }

        /// <summary>添付ファイルのデコード MIMEでやる</summary>
        private static string DecodeMIME(string param)
        {
            //  例　Content-Disposition: attachment;
            //       filename="=?ISO-8859-1?unknown-8BIT?KHRhbsO0?="」

            string tmp;

            // Each "?= " between adjacent encoded words becomes a line break, so the split below
            // puts every encoded word on its own piece; the "\r" left at the end of a piece does
            // not stop the regex from matching.
            tmp = param.Replace("?= ", "?=\r\n");

            string[] strPartAry;

            strPartAry = tmp.Split(new char[] { '\n' });
            Match reg;
            int i;
            StringBuilder strb = new StringBuilder();


            //[先頭文字列]チェック
            //UTF でない文字列が
            //入ってくるケースには対応できないチェック弾かれる
            if (!strPartAry[0].StartsWith("filename="))
            {
                // Anything whose first piece does not start with filename= gives an empty string,
                // which DecodeAttachFileName returns as the final result.
                return String.Empty;
            }
            // Replace removes every "filename=" in the first piece, not only the leading one.
            strPartAry[0] = strPartAry[0].Replace("filename=", "");


            //行単位で
            for (i = 0; i < strPartAry.Length; i++)
            {

                byte[] b;
                string encString;
                string SrcString;
                SrcString = strPartAry[i];

                // Matches the first encoded word in the piece: a charset, a single B or Q in
                // either case, and the text up to the next "?=". When it matches, only the decoded
                // word is appended and any other text on that piece is not kept.
                reg = Regex.Match(SrcString, @"=\?(?<charset>.*?)\?(?<encoding>[qQbB])\?(?<value>.*?)\?=");


                //エンコードされているなら
                if (reg.Success)
                {
                    string charset = reg.Groups["charset"].Value;
                    string encoding = reg.Groups["encoding"].Value.ToUpper();
                    encString = reg.Groups["value"].Value;

                    // The letter was upper-cased and is lower-cased again here, so "b" and "B"
                    // both select Base64; every other letter goes to the quoted-printable reader.
                    if (encoding.ToLower().Equals("b"))
                    {
                        b = Convert.FromBase64String(encString);
                    }
                    else
                    {
                        b = GetBytesFromQuotedPrintableString(encString);
                    }
                    strb.Append(Encoding.GetEncoding(charset).GetString(b));
                }
                else
                {
                    // A piece without an encoded word, such as a plain quoted name, is appended
                    // unchanged.
                    strb.Append(SrcString);
                }
            }

            // Double quotes are removed last, so filename="a.txt" yields a.txt.
            return strb.ToString().Replace("\"", "");
        }


        // ''' <summary>
        // ''' RFC2231エンコード方式で
        // ''' ファイル名 エンコードデコード
        // ''' </summary>
        // ''' <param name="param">添付ファイル名 エンコード文字列</param>
        private static string DecodeRFC2231(string param)
        {
            Match reg;

            // Splitting on "filename*" leaves each section's text after the marker; for
            // "filename*0*=UTF-8''ab; filename*1*=cd" the pieces are "0*=UTF-8''ab; " and "1*=cd",
            // and RemoveEmptyEntries drops the empty piece before a leading marker.
            string[] strPartAry = param.Split(new string[] { "filename*" }, StringSplitOptions.RemoveEmptyEntries);
            if (0 == strPartAry.Length)
            {
                // No pieces remain only when param is empty or holds nothing but the marker text.
                return String.Empty;
            }

            //ファイルの先に出てくる文字コード
            reg = Regex.Match(strPartAry[0], @"([0-9]|)(\*|)=(?<charset>.*?)'*'(?<value>.*?)(;|)\s$");
            // The first pattern ends in \s$, so the first section must end with whitespace;
            // "0*=UTF-8''ab; " gives charset UTF-8 and value ab, while a lone "=UTF-8''ab;" with
            // nothing after it fails and the MIME path is tried instead.
            if (reg.Success == false)
            {
                return String.Empty;
            }

            // 変数宣言。 
            //枠だけ用意
            string encString;
            string tmp;
            string strTmp1;

            // 変数代入。 
            //文字コード部分を代入
            string charset = reg.Groups["charset"].Value;

            //デコード対象の文字列
            encString = reg.Groups["value"].Value;


            int i;

            // 効率的に文字列を分割して格納するにはListが良い 

            for (i = 1; i < strPartAry.Length; i++)
            {

                //2位256情報、特殊ケース
                reg = Regex.Match(strPartAry[i].Trim(), @"(?<number>.[1-9]?)(?<asta>.\*?)(?<eq>.=?)(?<value>.*?)(;|)$");
                // The first three groups each take at least one character, so for "1*=cd" the
                // value is cd; sections are appended in the order they appear, not by their
                // number.
                if (reg.Success)
                {
                    tmp = reg.Groups["value"].Value;
                    encString = encString + tmp;
                }
            }


            //引用可能部分以外にこんな文字列
            //例：filename*=ISO-8859-1''F%81%5B%E3%82%8F%E3%81%8FSample.xls;
            string[] strarr = encString.Split(new char[] { '%' });

            //ここからレスキュー  遅い？

            List<byte> byt = new List<byte>();

            int j;
            for (j = 0; j < strarr.Length; j++)
            {
                string str = strarr[j];

                //エンコード不要
                if (string.IsNullOrEmpty(str))
                {
                    continue;
                }
                if (j == 0)
                {
                    //先頭の%より前はそのままの文字
                    for (i = 0; i < str.Length; i++)
                    {
                        // A literal char is cast to a byte, which keeps only its low 8 bits.
                        byt.Add(((byte)str[i]));
                    }
                    continue;
                }
                if (!string.IsNullOrEmpty(str))
                {
                    // The first two characters after each '%' are read as one hex byte; a piece
                    // shorter than two characters makes Substring throw.
                    strTmp1 = str.Substring(0, 2);
                    byt.Add(Convert.ToByte(strTmp1, 16));

                    //調整した文字を入れる
                    tmp = String.Empty;
                    if (str.Length > 2)
                    {
                        tmp = str.Substring(2, str.Length - 2);
                        for (i = 0; i < tmp.Length; i++)
                        {
                            char c;
                            c = tmp[i];
                            byt.Add(((byte)c));
                        }
                    }
                }
            }

            byte[] strByte = byt.ToArray();
            // The byte list is decoded with the charset from the first section.
            return Encoding.GetEncoding(charset).GetString(strByte);
        }


        //SybaseCode から移植
        private static byte[] GetBytesFromQuotedPrintableString(string param)
        {
            Match m;
            List<byte> l = new List<byte>();

            string NEWLINE = "\r";
            // CRLF and LF both become CR, then "=" followed by CR and a space is removed, which
            // joins a folded soft line break.
            string value = param.Replace("\r\n", NEWLINE).Replace("\n", NEWLINE).Replace("=\r" + " ", "");

            // Alternation order matters: '=' is tried first, then a hex pair, then any single
            // character. "A=41" yields the character A, then '=', then "41" as the byte 0x41.
            Regex r = new Regex(@"=|[0-9A-Fa-f]{2}|.");
            m = r.Match(value);
            if (m.Success)
            {
                do
                {
                    if (m.Value == "=")
                    {
                        m = m.NextMatch();
                        // The token right after '=' is read as a two-digit hex byte.
                        l.Add(Convert.ToByte(m.Value, 16));
                    }
                    else
                    {
                        var strParam = m.Value;
                        int i;
                        for (i = 0; i < strParam.Length; i++)
                        {
                            char c;
                            c = strParam[i];
                            // Characters outside an escape are stored by their low 8 bits.
                            l.Add(((byte)c));
                        }
                    }
                    m = m.NextMatch();
                } while (m.Success);
            }
            return l.ToArray();
        }

    }
}
