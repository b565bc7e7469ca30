/*
 * Reads and builds MIME messages through Module1 and keeps one current message handle in
 * m_hMessage, where 0xFFFFFFFF means none. The IMAP and POP fetch calls replace that handle
 * through SetMessageHandle. GetRecvMailParams then reads the headers, body, date and attachment
 * names of the current message, and ExtractAttatchFile saves one of its attachments. In
 * GetPartHeader, part 0 is the message itself and parts 1 and up are its sub-parts.
 */
using System;
using System.Collections.Generic;

namespace DSS.Mail.EMail
{
    partial class SOLLATRAMailMimeApi
    {
        /// <summary>処理中のメッセージ(m_hMessage)を置き換える（前のものは削除）</summary>
        protected void SetMessageHandle(uint hMessage)
        {
            // The old handle is deleted before the new one is stored, so each fetch frees the
            // previous message; the sentinel itself is never passed to MimeDeleteMessage.
            uint h = m_hMessage;
            if (0xFFFFFFFF != h)
            {
                Module1.MimeDeleteMessage(h);
            }
            m_hMessage = hMessage;
        }

        /// <summary>指定パートのヘッダ値（エンコードされたまま）。無ければ空文字</summary>
        private unsafe string GetPartHeader(int nPart, string strHeader)
        {
            string strRet = string.Empty;
            fixed (char* lpzHeader = strHeader)
            {
                if (nPart == 0)
                {
                    return GetMessageHeader(lpzHeader);
                }
                // The first call passes no buffer and returns the header length in characters; a
                // length of 0 or less means the header is missing, and the empty string is
                // returned.
                int nChar = Module1.MimeGetMessageHeaderExW(m_hMessage, nPart, lpzHeader, (char*)0, 0, 0);
                if (nChar > 0)
                {
                    // Allocates two bytes per UTF-16 character plus two for the terminator: for
                    // nChar 5 that is 12 bytes, and the buffer size passed next is 6 characters.
                    char* pstr = (char*)Module1.LocalAlloc(0x40, (uint)(nChar * 2 + 2));
                    Module1.MimeGetMessageHeaderExW(m_hMessage, nPart, lpzHeader, pstr, nChar + 1, 0);
                    strRet = new String(pstr);
                    Module1.LocalFree((void*)pstr);
                }
            }
            return strRet;
        }

        /// <summary>"名前 &lt;addr&gt;" 形式を MailAddress に</summary>
        private MailAddress ParseAddress(string strValue)
        {
            string address = strValue.Trim();
            string name = string.Empty;
            int lt = address.LastIndexOf('<');
            int gt = address.LastIndexOf('>');
            // Without a '<' followed later by a '>', the whole trimmed value becomes the address
            // and the name stays empty. For "A <x>", lt is 2 and gt is 4, which gives the name "A"
            // and the address "x".
            if (lt >= 0 && gt > lt)
            {
                name = DecodeHeaderStr(address.Substring(0, lt).Trim()).Trim('"', ' ');
                address = address.Substring(lt + 1, gt - lt - 1).Trim();
            }
            return new MailAddress(address, name);
        }

        private MailAddresses ParseAddresses(string strValue)
        {
            MailAddresses list = new MailAddresses();
            // Splits on commas and drops empty or all-blank pieces, so a missing header gives an
            // empty list.
            foreach (string s in strValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (s.Trim().Length > 0)
                {
                    list.Add(ParseAddress(s));
                }
            }
            return list;
        }

        /// <summary>受信メッセージの一覧用情報（差出人、宛先、件名、日時、添付ファイル名）</summary>
        public RecvMailParams GetRecvMailParams()
        {
            RecvMailParams param = new RecvMailParams();
            param.From = ParseAddress(GetPartHeader(0, "From"));
            param.to = ParseAddresses(GetPartHeader(0, "To"));
            param.cc = ParseAddresses(GetPartHeader(0, "Cc"));
            param.subject = DecodeHeaderStr(GetPartHeader(0, "Subject"));
            param.text = Module1.MimeGetMessageText(m_hMessage);
            DateTime date;
            // The date is set only when the native call finds one; otherwise it keeps the value
            // new RecvMailParams gives it.
            if (Module1.MimeGetMessageDate(m_hMessage, out date))
            {
                param.date = date;
            }
            foreach (KeyValuePair<int, string> file in GetAttachFiles())
            {
                param.Files.Add(file.Value);
            }
            return param;
        }

        /// <summary>添付ファイルのパート番号とファイル名</summary>
        private List<KeyValuePair<int, string>> GetAttachFiles()
        {
            List<KeyValuePair<int, string>> files = new List<KeyValuePair<int, string>>();
            int nCount = MimeGetMessagePartCount();
            // Starts at 1 because part 0 is the message as a whole.
            for (int nPart = 1; nPart < nCount; nPart++)
            {
                string disposition = GetPartHeader(nPart, "Content-Disposition");
                // A part whose Content-Disposition has no "filename", in any letter case, is not
                // treated as an attachment.
                int pos = disposition.IndexOf("filename", StringComparison.OrdinalIgnoreCase);
                if (pos < 0)
                {
                    continue;
                }
                string name = AttachedFileNameDecoder.DecodeAttachFileName(disposition.Substring(pos));
                if (!string.IsNullOrEmpty(name))
                {
                    files.Add(new KeyValuePair<int, string>(nPart, name));
                }
            }
            return files;
        }

        /// <summary>添付ファイル strFileName を strFilePath に保存する</summary>
        public bool ExtractAttatchFile(string strFilePath, string strFileName)
        {
            foreach (KeyValuePair<int, string> file in GetAttachFiles())
            {
                // Names are compared exactly; the first match is extracted and later duplicates
                // are ignored.
                if (file.Value == strFileName)
                {
                    return Module1.MimeExtractFile(m_hMessage, file.Key, strFilePath) != -1;
                }
            }
            return false;
        }
    }
}
