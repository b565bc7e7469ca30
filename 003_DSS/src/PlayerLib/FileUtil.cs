using System;
using System.IO;
using DSS.DictationLib;
using DSS.FileOperationLib;

namespace DSS.PlayerLib
{
	/// <summary>
	/// 音声ファイルのパスに関するユーティリティ
	/// </summary>
	internal static class FileUtil
	{
		/// <summary>
		/// ファイルタイプの拡張子. An encrypted file keeps the extension of its type.
		/// </summary>
		internal static string GetExtension(FileType type)
		{
			switch (type)
			{
				case FileType.DSS: return ".dss";
				case FileType.DS2: return ".ds2";
				case FileType.WMA_DSS:
				case FileType.WMA_DRM:
				case FileType.WMA: return ".wma";
				case FileType.MP3: return ".mp3";
				case FileType.WAV: return ".wav";
				case FileType.Text: return ".txt";
				case FileType.OleDct: return ".dct";
				case FileType.Dr1: return ".dr1";
				case FileType.Dr3: return ".dr3";
				case FileType.Dr4: return ".dr4";
				default: return string.Empty;
			}
		}

		internal static string GetExtension(FileType type, bool encrypted)
		{
			return GetExtension(type);
		}

		internal static string ChangeExtension(string path, string extension)
		{
			// 大文字小文字だけ違う拡張子ならそのまま(.WAV を .wav にすると別のファイルになる)
			if (string.Equals(Path.GetExtension(path), extension, StringComparison.OrdinalIgnoreCase)) return path;
			return Path.ChangeExtension(path, extension);
		}

		/// <summary>
		/// 作業用一時フォルダ (created when missing)
		/// </summary>
		internal static string GetTempFolderPath()
		{
			string path = Path.Combine(Path.GetTempPath(), "DSSPlayer");
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// 一時ファイルのパス (a new name in the temporary folder with the type's extension)
		/// </summary>
		internal static string GetTempPath(FileType type)
		{
			return Path.Combine(GetTempFolderPath(), Guid.NewGuid().ToString("N") + GetExtension(type));
		}

		internal static string[] GetTempPath(FileType type, int count)
		{
			string[] paths = new string[count];
			for (int i = 0; i < count; i++)
			{
				paths[i] = GetTempPath(type);
			}
			return paths;
		}

		/// <summary>
		/// ディクテーションの指示コメントのパス (null when it has none)
		/// </summary>
		internal static string GetInstructionCommentPath(DictationReference dictation)
		{
			if (dictation == null || string.IsNullOrEmpty(dictation.InstructionCommentName))
			{
				return null;
			}
			return Path2.Combine(dictation.FolderPath, dictation.InstructionCommentName);
		}

		/// <summary>
		/// 新しい指示コメントのパス (beside the main file)
		/// </summary>
		internal static string GetNewInstructionCommentPath(string mainPath)
		{
			return FileOperationUtilities.GetInstructionCommentFileName(mainPath);
		}
	}
}
