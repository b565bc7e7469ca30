/*
 * Appends text lines to one log file in either of two modes. With LockingAlways, the StreamWriter
 * from File.AppendText stays open from construction until Dispose or ChangeSetting. Otherwise each
 * write opens, appends and closes the file, so the file is not held between calls. Write errors
 * are caught and discarded.
 */
using System;
using System.Collections;
using System.IO;

namespace DSS.DSSLogger
{
	internal class FileWriter: ILogWriter
	{
		/// <summary>
		/// The output path.
		/// </summary>
		private string		outputFileName;
		/// <summary>
		/// The file locking model.
		/// </summary>
		private LockingModelType	lockingModel;
		/// <summary>
		/// Locking always type flag.
		/// </summary>
		private bool		alwaysLocking;
		/// <summary>
		/// The stream var.
		/// </summary>
		private StreamWriter		stream;

		internal FileWriter(string outputFileName, LockingModelType lockingModel)
		{
			this.outputFileName		= outputFileName;
			this.lockingModel		= lockingModel;
			// Only LockingAlways sets alwaysLocking; any other model means open-per-write.
			if(this.lockingModel == LockingModelType.LockingAlways)
			{
				this.alwaysLocking	= true;
			}

			if(alwaysLocking == true)
			{
				stream				= File.AppendText(this.outputFileName);
			}
		}

		~FileWriter()
		{
			this.Dispose();
		}

		/// <summary>
		/// If the file name is the same, only the mode switches, closing the held stream or opening
		/// one. If the name is new, the old held stream is closed, then the new file is opened only
		/// if the new model is LockingAlways.
		/// </summary>
		internal void ChangeSetting(string newOutputFileName, LockingModelType newLockingModel)
		{
			if(outputFileName.Equals(newOutputFileName))
			{
				//locking type , not changed.
				if(lockingModel == newLockingModel)
				{
					return;
				}
				if(lockingModel == LockingModelType.LockingAlways)
				{
					stream.Close();
					alwaysLocking	= false;
				}
				else
				{
					stream			= File.AppendText(outputFileName);
					alwaysLocking	= true;
				}
				lockingModel		= newLockingModel;
				return;
			}

			outputFileName	= newOutputFileName;

			if(lockingModel == LockingModelType.LockingAlways)
			{
				stream.Close();
			}
			lockingModel	= newLockingModel;
			if(lockingModel == LockingModelType.LockingAlways)
			{
				alwaysLocking	= true;
			}
			else
			{
				alwaysLocking	= false;
			}

			if(alwaysLocking == true)
			{
				stream			= File.AppendText(outputFileName);
			}
		}

		#region LogWriter
		public void WriteLine(string line)
		{
			if(alwaysLocking == false)
			{
				try
				{
					stream	= File.AppendText(outputFileName);
					stream.WriteLine(line);
					stream.Close();
				}
				catch
				{
				}
			}
			else
			{
				try
				{
					stream.WriteLine(line);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// The whole list is written under one open and close, so its lines stay together.
		/// </summary>
		public void WriteLines(System.Collections.ArrayList list)
		{
			if(alwaysLocking == false)
			{
				try
				{
					stream	= File.AppendText(outputFileName);
					foreach(string line in list)
					{
						stream.WriteLine(line);
					}
					stream.Close();
				}
				catch
				{
				}
			}
			else
			{
				try
				{
					foreach(string line in list)
					{
						stream.WriteLine(line);
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Closes the held stream, or the last per-write stream, which is already closed.
		/// </summary>
		public void Dispose()
		{
			if(stream != null)
			{
				stream.Close();
			}
		}
		#endregion
	}
}
