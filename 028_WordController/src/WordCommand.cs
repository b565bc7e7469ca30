/*
 * Creates a new .docx or .docm file from an empty Word template or document by driving Word
 * through late-bound COM calls. The one static method first checks both file extensions against
 * fixed lists. It then starts Word, opens the template, saves it to the new path in a format
 * chosen from the new extension, and closes the document and quits Word. It returns false when an
 * extension is rejected or the template cannot be opened, and true after a save that did not
 * throw.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using static Microsoft.VisualBasic.Conversion;
using static Microsoft.VisualBasic.Information;
using static Microsoft.VisualBasic.Interaction;
using static Microsoft.VisualBasic.Strings;

namespace WordController {
    /// <summary>
    /// Has only a static method, so no state is kept between calls.
    /// </summary>
    public class WordCommand {
        /// <summary>
        /// 空のテンプレート文書ファイルから、入力文書ファイルを作成する
        /// </summary>
        /// <param name="templateFilePath">指定したテンプレート（雛形）になる空のWord文書ファイルのパス</param>
        /// <param name="newFilePath">新規作成したWord文書ファイルのパス</param>
        /// <returns>成否</returns>
        public static bool CreateNewXmlDocWordFile(string templateFilePath, string newFilePath) {
            // These are passed to SaveAs as the format argument, chosen by the new file's
            // extension.
            const int wdFormatXMLDocument = 12;
            const int wdFormatXMLDocumentMacroEnabled = 13;
            // Holds a plain placeholder until both extension checks pass, so a rejected call never
            // starts Word.
            object WordApplication = RuntimeHelpers.GetObjectValue(new object());
            int SaveFormat;
            bool success = false;
            // Both lists are uppercase because the extensions below are uppercased before an
            // ordinal comparison; for example, "Report.docx" gives ".DOCX" and matches. A path
            // with no extension gives an empty string and matches neither list.
            string[] _DocExtArray = { ".DOCM", ".DOCX" };
            string[] _DotExtArray = { ".DOTM", ".DOTX", ".DOCM", ".DOCX" };
            string templateDocExtName = Path.GetExtension(templateFilePath).ToUpper();
            string newDocExtName = Path.GetExtension(newFilePath).ToUpper();
            bool found;

            {
                // The template may be a .dotm, .dotx, .docm or .docx file; any other extension
                // returns false before Word is started.
                string loopString = templateDocExtName;
                string loopString1 = string.Empty;
                found = false;
                var forEndVariable = _DotExtArray;
                for (int sc = 0; sc < forEndVariable.Length; sc++)
                {
                    loopString1 = forEndVariable[sc];
                    if ((string.Equals(loopString1, loopString, StringComparison.Ordinal))) {
                        found = true;
                        break;
                    }
                }
            }

            if ((found == false)) {
                return false;
            }

            {
                // The new file must end in .docm or .docx, so a new path such as "out.dotx" is
                // rejected here.
                string loopString = newDocExtName;
                string loopString1 = string.Empty;
                found = false;
                var forEndVariable1 = _DocExtArray;
                for (int sc = 0; sc < forEndVariable1.Length; sc++)
                {
                    loopString1 = forEndVariable1[sc];
                    if ((string.Equals(loopString1, loopString, StringComparison.Ordinal))) {
                        found = true;
                        break;
                    }
                }
            }

            if ((found == false)) {
                return false;
            }

            // Always true at this point, because every false case has already returned.
            if ((found == true)) {
                object ret;

                // Word アプリケーションオブジェクトを作成します。
                WordApplication = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("WORD.Application", ""));

                try {
                    // このコードでは、テンプレートファイルを開きます。
                    // Opens templateFilePath=文書ファイルパス
                    ret = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(RuntimeHelpers.GetObjectValue(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(RuntimeHelpers.GetObjectValue(WordApplication), null, "Documents", new object[] { }, null, null, null)), null, "Open", new object[] { templateFilePath }, null, null, null));
                }
                catch (Exception ex) {
                    // If Open fails, the error is recorded and then cleared in the VB error state,
                    // Word is quit, and false is returned without any save being attempted.
                    ProjectData.SetProjectError(ex);
                    Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(WordApplication), null, "Quit", new object[] { }, null, null, null, true);
                    WordApplication = RuntimeHelpers.GetObjectValue(null);
                    success = false;
                    ProjectData.ClearProjectError();
                    return success;
                }

                // Sets the default first; the switch only refines it. For "out.docm" the result is
                // 13, and for "out.docx" it is 12.
                SaveFormat = wdFormatXMLDocument;
                switch (((string)newDocExtName)) {
                    case ".DOCX":
                        {
                            SaveFormat = wdFormatXMLDocument;
                            break;
                        }
                    case ".DOCM":
                        {
                            SaveFormat = wdFormatXMLDocumentMacroEnabled;
                            break;
                        }
                }

                // この時点で、WordApplication オブジェクトが存在し、
                // その文書ファイルが開いています。
                try {
                    // File format: https://learn.microsoft.com/en-us/office/vba/api/word.wdsaveformat

                    // このコードでは、
                    // 新規ファイルを指定した SaveFormat で保存し、
                    // Word アプリケーションを終了します。
                    // document.SaveAs(fileName, SaveFormat)
                    Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(ret, null, "SaveAs", new object[] { newFilePath, SaveFormat }, null, null, null, true);
                }
                finally {
                    // https://learn.microsoft.com/en-us/office/vba/api/word.documents.close
                    Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(ret), null, "Close", new object[] { }, null, null, null, true);
                    // This cleanup runs even when SaveAs throws. In that case the document is
                    // closed and Word quit, and the exception then reaches the caller instead of
                    // the method returning false.
                    ret = RuntimeHelpers.GetObjectValue(null);

                    // https://learn.microsoft.com/en-us/office/vba/api/word.application.quit
                    Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(RuntimeHelpers.GetObjectValue(WordApplication), null, "Quit", new object[] { }, null, null, null, true);
                    WordApplication = RuntimeHelpers.GetObjectValue(null);
                }

            }

            // Reached only after SaveAs returned without throwing.
            success = true;
            return success;
        }
    }
}
