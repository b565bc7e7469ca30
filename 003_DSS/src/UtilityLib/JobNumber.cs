/*
 * Issues job numbers and serial numbers that persist in one data file under the common application
 * data folder. Each public call opens that file through a JobNumberFile, which locks it with
 * FileShare.None and reads the last issued pair. The call then advances, reads or overwrites the
 * pair in memory, and Dispose writes it back. The exclusive open, with its retry loop, makes
 * concurrent callers in other processes wait their turn. Job numbers wrap within 1..99999999 and
 * serial numbers within 1..9999.
 */
using System;
using System.IO;
using System.Threading;

namespace DSS.UtilityLib
{
	using ResultCode = DSS.FileOperationLib.ResultCode;
	/// <summary>
	/// ジョブ番号およびシリアル番号の採番 APIが含まれています
	/// </summary>
	public class JobNumber
	{
		/// <summary>
		/// 新しいJob番号とSerial番号を配列で取得する
		/// </summary>
		/// <param name="arJobNo">ジョブ番号配列（出力）</param>
		/// <param name="arSerialNo">シリアル番号配列（出力）</param>
		/// <param name="count">取得個数</param>
		/// <returns>結果</returns>
		public static ResultCode GetNewNumber(out int[] arJobNo, out int[] arSerialNo, int count)
		{
			arJobNo				= new int[] {};
			arSerialNo			= new int[] {};

			// A count of zero or less returns INVALID_PARAM with empty arrays and does not touch
			// the file.
			if( count <= 0 )
			{
				return ResultCode.INVALID_PARAM;
			}
			arJobNo				= new int[count];
			arSerialNo			= new int[count];

			// The using block makes Dispose write the advanced counters back even on an early
			// return from inside it.
			using (JobNumberFile file = new JobNumberFile(GetPath()))
			{
				if (!file.IsOpen)
				{
					return ResultCode.VALUE_ERR;
				}
				// Both counters advance together on each pass; with last values job 5 and serial
				// 9999 and a count of 2, the jobs are 6 and 7 and the serials wrap to 1 and 2.
				for(int i=0; i<count; i++ )
				{
					file.IncremanetJobNo();
					file.IncremanetSerialNo();
					// The cast to int is safe because MaxJobNo, 99999999, fits in an int.
					arJobNo[i]		= (int)file.JobNo;
					arSerialNo[i]	= (int)file.SerialNo;
				}
			}
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// 新しいJob番号を配列で取得する
		/// </summary>
		/// <param name="arJobNo">ジョブ番号配列（出力）</param>
		/// <param name="count">取得個数</param>
		/// <returns>結果</returns>
		public static ResultCode GetNewNumber(out int[] arJobNo, int count)
		{
			arJobNo				= new int[] {};

			if( count <= 0 )
			{
				return ResultCode.INVALID_PARAM;
			}
			arJobNo				= new int[count];

			using (JobNumberFile file = new JobNumberFile(GetPath()))
			{
				if (!file.IsOpen)
				{
					return ResultCode.VALUE_ERR;
				}
				for(int i=0; i<count; i++ )
				{
					file.IncremanetJobNo();
					arJobNo[i]		= (int)file.JobNo;
				}
			}
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// 新しいジョブ番号を取得する
		/// </summary>
		/// <param name="jobNo">ジョブ番号（出力）</param>
		/// <param name="serialNo">シリアル番号（出力）</param>
		/// <returns>結果</returns>
		public static ResultCode GetNewNumber(out int jobNo, out int serialNo)
		{
			jobNo			= 0;
			serialNo		= 0;

			using (JobNumberFile file = new JobNumberFile(GetPath()))
			{
				if (!file.IsOpen)
				{
					return ResultCode.VALUE_ERR;
				}
				file.IncremanetJobNo();
				file.IncremanetSerialNo();
				jobNo = (int)file.JobNo;
				serialNo = (int)file.SerialNo;
			}
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// 新しいジョブ番号を取得する
		/// </summary>
		/// <param name="jobNo">ジョブ番号（出力）</param>
		/// <returns>結果</returns>
		public static ResultCode GetNewNumber(out int jobNo)
		{
			jobNo			= 0;

			using (JobNumberFile file = new JobNumberFile(GetPath()))
			{
				if (!file.IsOpen)
				{
					return ResultCode.VALUE_ERR;
				}
				file.IncremanetJobNo();
				jobNo = (int)file.JobNo;
			}
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// 現在のジョブ番号とシリアル番号を取得する（採番しない）
		/// </summary>
		/// <param name="jobNo">ジョブ番号（出力）</param>
		/// <param name="serialNo">シリアル番号（出力）</param>
		/// <returns>結果</returns>
		public static ResultCode GetCurrentNumber(out int jobNo, out int serialNo)
		{
			jobNo			= 0;
			serialNo		= 0;
			// Nothing is advanced here, so the values written back on Dispose are the ones that
			// were read.
			using (JobNumberFile file = new JobNumberFile(GetPath()))
			{
				jobNo = (int)file.JobNo;
				serialNo = (int)file.SerialNo;
			}
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// 現在のジョブ番号を取得する
		/// </summary>
		/// <param name="jobNo">ジョブ番号（出力）</param>
		/// <returns>結果</returns>
		public static ResultCode GetCurrentNumber(out int jobNo)
		{
			jobNo = 0;
			using (JobNumberFile file = new JobNumberFile(GetPath()))
			{
				jobNo = (int)file.JobNo;
			}
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// 次に使用されるジョブ番号とシリアル番号を取得する
		/// </summary>
		/// <param name="jobNo">ジョブ番号（出力）</param>
		/// <param name="serialNo">シリアル番号（出力）</param>
		/// <returns>結果</returns>
		public static ResultCode GetNextNumber(out int jobNo, out int serialNo)
		{
			jobNo			= 0;
			serialNo		= 0;
			using (JobNumberFile file = new JobNumberFile(GetPath()))
			{
				// NextJobNo and NextSerialNo compute the wrapped successors without storing them,
				// so the file keeps its current values.
				jobNo		= (int)file.NextJobNo;
				serialNo	= (int)file.NextSerialNo;
			}
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// 次に使用されるジョブ番号を取得する
		/// </summary>
		/// <param name="jobNo">ジョブ番号（出力）</param>
		/// <returns>結果</returns>
		public static ResultCode GetNextNumber(out int jobNo)
		{
			jobNo			= 0;
			using (JobNumberFile file = new JobNumberFile(GetPath()))
			{
				jobNo = (int)file.NextJobNo;
			}
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// ラストジョブ番号とシリアル番号の強制変更を行う
		/// </summary>
		/// <param name="jobNo">ジョブ番号</param>
		/// <param name="serialNo">シリアル番号</param>
		/// <returns>結果</returns>
		public static ResultCode UpdateLastNumber(int jobNo, int serialNo)
		{
			// Checks the range on the int values first, so a negative argument is rejected instead
			// of being cast to a large uint.
			if( jobNo < JobNumberFile.MinJobNo || jobNo > JobNumberFile.MaxJobNo 
				|| serialNo < JobNumberFile.MinSerialNo || serialNo > JobNumberFile.MaxSerialNo )
			{
				return ResultCode.INVALID_PARAM;
			}
			ResultCode rc = ResultCode.VALUE_ERR;
			using (JobNumberFile file = new JobNumberFile(GetPath()))
			{
				// Both values are already range-checked, so each setter returns SUCCESS and
				// keeping only the last rc loses nothing.
				rc = file.SetLastJobNo((uint)jobNo);
				rc = file.SetLastSerialNo((uint)serialNo);
			}
			return rc;
		}

		/// <summary>
		/// ラストジョブ番号の強制変更を行う
		/// </summary>
		/// <param name="jobNo">ジョブ番号</param>
		/// <returns>結果</returns>
		public static ResultCode UpdateLastNumber(int jobNo)
		{
			if( jobNo < JobNumberFile.MinJobNo || jobNo > JobNumberFile.MaxJobNo )
			{
				return ResultCode.INVALID_PARAM;
			}
			ResultCode rc = ResultCode.VALUE_ERR;
			using (JobNumberFile file = new JobNumberFile(GetPath()))
			{
				rc = file.SetLastJobNo((uint)jobNo);
			}
			return rc;
		}

		/// <summary>
		/// 共有のジョブ番号ファイルパスを獲得する
		/// </summary>
		/// <returns>ファイルパス（失敗時String.Empty）</returns>
		private static string GetPath()
		{
			string result = "";
			try
			{
				// CreateDirectory does nothing if the folder exists; if any step throws, "" is
				// returned and JobNumberFile stays closed.
				string folderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				folderPath = Path.Combine(folderPath, @"Minoza\DSSPlayerProR5");
				Directory.CreateDirectory(folderPath);
				result = Path.Combine(folderPath, "DSSJobNo.Dat");
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// ジョブ番号ファイルへのアクセスを提供する
		/// </summary>
		private class JobNumberFile : IDisposable
		{
			/// <summary>
			/// Inclusive bounds that both NextNumber wrapping and the setters enforce.
			/// </summary>
			public const uint MinJobNo		= 1;
			public const uint MaxJobNo		= 99999999;
			public const uint MinSerialNo	= 1; 
			public const uint MaxSerialNo	= 9999; 

			/// <summary>
			/// Held open with FileShare.None from construction to Dispose, so every other opener
			/// blocks or retries for that whole time.
			/// </summary>
			private FileStream stream;
			private uint jobNo;
			private uint serialNo;
			private string filePath = String.Empty;

			public JobNumberFile(string path)
			{
				// An empty path skips OpenFile, so IsOpen is false and both counters stay 0.
				if (!String.IsNullOrEmpty(path))
				{
					this.filePath = path;
					OpenFile();
				}
			}

			public void Dispose()
			{
				CloseFile();
			}
			
			/// <summary>
			/// ジョブ番号を採番する
			/// </summary>
			public void IncremanetJobNo()
			{
				jobNo = NextNumber(jobNo, MinJobNo, MaxJobNo);
			}

			/// <summary>
			/// シリアル番号を採番する
			/// </summary>
			public void IncremanetSerialNo()
			{
				serialNo = NextNumber(serialNo, MinSerialNo, MaxSerialNo);
			}

			/// <summary>
			/// ジョブ番号の強制変更を行う
			/// </summary>
			/// <param name="jobNo">ジョブ番号</param>
			public ResultCode SetLastJobNo(uint jobNo)
			{
				if (jobNo >= MinJobNo && jobNo <= MaxJobNo)
				{
					this.jobNo = jobNo;
					return ResultCode.SUCCESS;
				}
				return ResultCode.INVALID_PARAM;
			}

			/// <summary>
			/// シリアル番号の強制変更を行う
			/// </summary>
			/// <param name="serialNo">シリアル番号</param>
			public ResultCode SetLastSerialNo(uint serialNo)
			{
				if (serialNo >= MinSerialNo && serialNo <= MaxSerialNo)
				{
					this.serialNo = serialNo;
					return ResultCode.SUCCESS;
				}
				return ResultCode.INVALID_PARAM;
			}

			/// <summary>
			/// ジョブ番号を取得する
			/// </summary>
			public uint JobNo { get { return jobNo; } }

			/// <summary>
			/// シリアル番号を取得する
			/// </summary>
			public uint SerialNo { get { return serialNo; } }

			/// <summary>
			/// ファイルが開かれているかを取得する
			/// </summary>
			public bool IsOpen { get { return stream != null; } }


			/// <summary>
			/// 次に使用されるジョブ番号を取得する
			/// </summary>
            public uint NextJobNo { get { return NextNumber(jobNo, MinJobNo, MaxJobNo); } }

			/// <summary>
			/// 次に使用されるシリアル番号を取得する
			/// </summary>
            public uint NextSerialNo { get { return NextNumber(serialNo, MinSerialNo, MaxSerialNo); } }


			private ResultCode OpenFile()
			{
				ResultCode result = ResultCode.VALUE_ERR;
				try
				{
					// retry runs 3000, 2900, …, 0, which is 31 attempts with 100 ms sleeps between
					// them, about 3 seconds in all; the IOException on the last attempt is
					// rethrown into the outer catch, leaving stream null.
					for (int retry = 3000; retry >= 0; retry -= 100)
					{
						try
						{
							stream = File.Open(this.filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
						}
						catch (IOException)
						{
							if (retry <= 0)
							{
								throw;
							}
						}

						if (stream != null)
						{
							break;
						}
						// 一定の時間すぎてもbreakされない場合、Exceptionの方へ飛ばされる
						Thread.Sleep(100);
					}

					if (stream != null)
					{
						// A new file gets 128 zero bytes, and the counters stay 0, so the first
						// increments give 1.
						if (stream.Length == 0)
						{
							// 新規ファイルの場合は128バイトの領域を書き込んでおく
							byte[] buffer = new byte[128];
							stream.Write(buffer, 0, buffer.Length);
						}
						else
						{
							// The first 8 bytes hold the job number and then the serial number as
							// two UInt32 values in BitConverter's machine byte order.
							byte[] buffer = new byte[8];
							stream.Read(buffer, 0, 8);
							this.jobNo = BitConverter.ToUInt32(buffer, 0);
							this.serialNo = BitConverter.ToUInt32(buffer, 4);
							// ファイル内の数値が範囲を超えた場合は1に
							if (this.jobNo > MaxJobNo)
							{
								// A stored job number of 100000000 resets to 1, so the next one
								// issued is 2.
								this.jobNo = 1;
							}
							if (this.serialNo > MaxSerialNo)
							{
								this.serialNo = 1;
							}
						}
						result = ResultCode.SUCCESS;
					}
				}
				catch (Exception)
				{
					if (stream != null)
					{
						stream.Dispose();
						stream = null;
					}
				}
				return result;
			}

			private ResultCode CloseFile()
			{
				ResultCode result = ResultCode.VALUE_ERR;
				try
				{
					if (stream != null)
					{
						byte[] buffer1 = BitConverter.GetBytes(jobNo);
						byte[] buffer2 = BitConverter.GetBytes(serialNo);

						// Only the first 8 bytes are rewritten; the rest of the 128-byte area is
						// left untouched.
						stream.Seek(0, SeekOrigin.Begin);
						stream.Write(buffer1, 0, buffer1.Length);
						stream.Write(buffer2, 0, buffer2.Length);
						stream.Close();
						stream.Dispose();
						stream = null;
						
						result = ResultCode.SUCCESS;
					}
				}
				catch (Exception)
				{
					if (stream != null)
					{
						stream.Dispose();
						stream = null;
					}
				}

				return result;
			}

			/// <summary>
			/// Wraps past the maximum; for serials, 9999 becomes 1, and a stored 0 also yields 1.
			/// </summary>
			private uint NextNumber(uint value, uint min, uint max)
			{
				// 採番上限値を超えた場合は採番下限値に
				value++;
				if (value > max)
				{
					value = min;
				}
				return value;
			}
		}

	}
}
