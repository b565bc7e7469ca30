/*
 * Runs FileOperation's dictation file jobs against real folders under a fresh temporary root, with
 * one instance of this class per test. The constructor points the registry, config and data
 * locations at that root through environment variables. It then creates a separate AppDomain and a
 * FileOperationRunner inside it, whose Start writes the install keys, loads the dictation module's
 * options, moves the folders and initializes FileOperation. Each test calls the runner across the
 * domain boundary and compares plain strings. Dispose stops FileOperation, unloads the domain and
 * deletes the root, so the registry, options and folders of one test are gone before the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DSS.DeviceOperation;
using DSS.DictationLib;
using DSS.DssFormat;
using DSS.FileOperationLib;
using DSS.FileOperationLib.CommandParams;
using DSS.FolderLib;
using Microsoft.Win32;
using OptionManagement;
using Xunit;
using FolderType = DSS.FileOperationLib.FolderType;
using ModuleType = DSS.FileOperationLib.ModuleType;
using ResultCode = DSS.FileOperationLib.ResultCode;

namespace DSSSuite.Tests.FileOperation
{
	/// <summary>
	/// The dictation file jobs through FileOperation, as the modules' menus call them: in an AppDomain of their own (FileOperation
	/// and OptionManager are singletons), with the shipped default options, the folders of the dictation module moved under a
	/// temporary folder, and a recorder stand-in whose storage is a folder there too.
	/// </summary>
	public class FileOperationTests : IDisposable
	{
		// The PC folders lie on another volume (mount point) than the recorder's folder, as a recorder's storage does.
		readonly string root = Path.Combine(Directory.Exists("/dev/shm") ? "/dev/shm" : Path.GetTempPath(), "dss-fileop-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Holds FileOperation and OptionManager; unloading it in Dispose drops their singleton
		/// state, so each test starts from a new instance.
		/// </summary>
		readonly AppDomain domain;
		/// <summary>
		/// A proxy: every call crosses into the other domain and its arguments and results are
		/// marshalled, which is why the runner answers with strings and enum values.
		/// </summary>
		readonly FileOperationRunner run;

		public FileOperationTests()
		{
			Directory.CreateDirectory(Path.Combine(root, "config"));
			// Environment variables are process-wide and are set before the domain is created, so
			// code running in it uses the folders under root for the registry and the per-user
			// settings.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));
			// The new domain reuses this domain's setup information, so it finds the test assembly
			// and the libraries in the same base directory.
			domain = AppDomain.CreateDomain("FileOperation", null, AppDomain.CurrentDomain.SetupInformation);
			// CreateInstanceAndUnwrap constructs the runner inside the new domain and returns a
			// proxy; the cast works because FileOperationRunner derives from MarshalByRefObject.
			run = (FileOperationRunner)domain.CreateInstanceAndUnwrap(typeof(FileOperationRunner).Assembly.FullName, typeof(FileOperationRunner).FullName);
			// The base directory goes to Start as the install path; a failure of the options or of
			// FileOperation comes back as text other than SUCCESS and fails the constructor, and
			// so the test.
			Assert.Equal("SUCCESS", run.Start(AppDomain.CurrentDomain.BaseDirectory, root));
		}

		public void Dispose()
		{
			// FileOperation is terminated while the runner can still be reached, before its domain
			// is unloaded.
			run.Stop();
			AppDomain.Unload(domain);
			// Clearing the variables keeps later tests in this process from using a root that is
			// about to be deleted.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
			// The recursive delete removes the registry file, the options and every folder the
			// test wrote.
			Directory.Delete(root, true);
		}

		/// <summary>Disposing the progress while its dialog is open closes the dialog without waiting out the 3 s limit.</summary>
		[Fact]
		public void Progress_DisposedWhileOpen_ClosesAtOnce()
		{
			// The progress dialog is made in the test's own domain; it needs no FileOperation
			// instance.
			var progress = new DSS.FileOperationLib.CommandProc.ShowProgress(AsyncCommand.ImportFile);
			progress.Visible = true;
			Assert.True(progress.Visible);
			var watch = System.Diagnostics.Stopwatch.StartNew();
			progress.Dispose();
			// The 2000 ms bound sits below the 3 s limit, so passing shows Dispose did not wait
			// the limit out.
			Assert.InRange(watch.ElapsedMilliseconds, 0, 2000);
			Assert.False(progress.Visible);
		}

		[Fact]
		public void NewFolder_UnderFolderA_IsCreatedAndListedAsSubFolder()
		{
			// The answer holds the result code, whether the directory exists under FolderA, and
			// whether GetAllFolders lists a sub folder of that name.
			Assert.Equal("SUCCESS exists listed", run.NewSubFolder(FolderType.FolderA, "Client"));
		}

		[Fact]
		public void NewFolder_NameOfAnExistingSubFolder_IsRefused()
		{
			Assert.Equal("SUCCESS exists listed", run.NewSubFolder(FolderType.FolderA, "Client"));
			// The second call fails with Folder_Exist while the first folder still exists and
			// stays listed.
			Assert.Equal(ResultCode.Folder_Exist + " exists listed", run.NewSubFolder(FolderType.FolderA, "Client"));
		}

		[Fact]
		public void Import_Copy_Move_PutTheDictationWhereAsked()
		{
			string file = run.MakeDictation("JOB10001.DSS");
			Assert.Equal("SUCCESS", run.Import(file, FolderType.FolderA));
			// The copy leaves the original in FolderA; the move out of FolderB then empties
			// FolderB and puts the dictation in FolderC, as the three listings check.
			Assert.Equal("SUCCESS", run.Paste(FolderType.FolderA, "JOB10001.DSS", FolderType.FolderB, CopyEffect.EFFECT_COPY));
			Assert.Equal("SUCCESS", run.Paste(FolderType.FolderB, "JOB10001.DSS", FolderType.FolderC, CopyEffect.EFFECT_MOVE));
			Assert.Equal("JOB10001.DSS", run.List(FolderType.FolderA));
			Assert.Equal("", run.List(FolderType.FolderB));
			Assert.Equal("JOB10001.DSS", run.List(FolderType.FolderC));
		}

		[Fact]
		public void Import_MovingADictationOntoItself_KeepsIt()
		{
			run.Import(run.MakeDictation("JOB10009.DSS"), FolderType.FolderA);
			// A moving import whose source and destination are the same folder must not delete the
			// file it imports, so one copy remains.
			Assert.Equal("SUCCESS", run.ImportMoving(FolderType.FolderA, "JOB10009.DSS", FolderType.FolderA));
			Assert.Equal("JOB10009.DSS", run.List(FolderType.FolderA));
		}

		[Fact]
		public void Copy_OntoAnExistingName_IsRenamedByTheResolveOption()
		{
			run.Import(run.MakeDictation("JOB10002.DSS"), FolderType.FolderA);
			run.Import(run.MakeDictation("JOB10002.DSS"), FolderType.FolderB);
			// FolderB already holds the name; the paste still succeeds and adds a second file
			// under another name beside the old one.
			Assert.Equal("SUCCESS", run.Paste(FolderType.FolderA, "JOB10002.DSS", FolderType.FolderB, CopyEffect.EFFECT_COPY));
			string names = run.List(FolderType.FolderB);
			Assert.Equal(2, names.Split(' ').Length);
			Assert.Contains("JOB10002.DSS", names.Split(' '));
		}

		/// <summary>An empty entry in the additional formats (a trailing ";") is skipped (the import threw on it).</summary>
		[Fact]
		public void Import_WithATrailingSeparatorInTheAdditionalFormats_PutsTheDictationInTheFolder()
		{
			// Written to the same OptionManager instance that FileOperation was given in Start.
			run.SetAdditionalFormats("XYZ;");
			Assert.Equal("SUCCESS", run.Import(run.MakeDictation("JOB10009.DSS"), FolderType.FolderA));
			Assert.Equal("JOB10009.DSS", run.List(FolderType.FolderA));
		}

		[Fact]
		public void CopyWithProgress_FromASourceInUse_LeavesTheExistingDestination()
		{
			// Both files are plain files under root, outside any managed folder; only
			// FileCopyWithProgress is exercised.
			string source = Path.Combine(root, "JOB10009.DSS");
			string dest = Path.Combine(root, "JOB10009_old.DSS");
			File.WriteAllText(source, "new");
			File.WriteAllText(dest, "old");
			// FileShare.None keeps the source locked while Copy runs, which must then fail with
			// UNKNOWN_ERROR.
			using (new FileStream(source, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			{
				Assert.Equal(ResultCode.UNKNOWN_ERROR, FileCopyWithProgress.Copy(dest, source, null));
			}
			// The destination still holding "old" shows the failed copy neither truncated nor
			// replaced it.
			Assert.Equal("old", File.ReadAllText(dest));
		}

		[Fact]
		public void Delete_GoesToTheRecycleBox_AndRestoreBringsItBack()
		{
			run.Import(run.MakeDictation("JOB10003.DSS"), FolderType.FolderA);
			// The delete takes the dictation out of FolderA and into RecycleBox; Restore puts it
			// back in FolderA.
			Assert.Equal("SUCCESS", run.Delete(FolderType.FolderA, "JOB10003.DSS"));
			Assert.Equal("", run.List(FolderType.FolderA));
			Assert.Equal("JOB10003.DSS", run.List(FolderType.RecycleBox));
			Assert.Equal("SUCCESS", run.Restore("JOB10003.DSS"));
			Assert.Equal("JOB10003.DSS", run.List(FolderType.FolderA));
		}

		[Fact]
		public void Export_WritesTheDictationToTheChosenDirectory()
		{
			run.Import(run.MakeDictation("JOB10004.DSS"), FolderType.FolderA);
			string dest = Path.Combine(root, "export");
			Directory.CreateDirectory(dest);
			Assert.Equal("SUCCESS", run.Export(FolderType.FolderA, "JOB10004.DSS", dest));
			Assert.True(File.Exists(Path.Combine(dest, "JOB10004.DSS")));
		}

		[Fact]
		public void EncryptingFolder_EncryptsOnImport_DecryptAndEncryptUseItsPassword()
		{
			// FolderD was set in Start to encrypt with a password, so the import gives the $DSS
			// name and the encrypted flag; decrypt and encrypt switch name and flag back and
			// forth.
			run.Import(run.MakeDictation("JOB10005.DSS"), FolderType.FolderD);
			Assert.Equal("JOB10005.$DSS:encrypted", run.Encryption(FolderType.FolderD));
			Assert.Equal("SUCCESS", run.Decrypt(FolderType.FolderD, "JOB10005.$DSS"));
			Assert.Equal("JOB10005.DSS:plain", run.Encryption(FolderType.FolderD));
			Assert.Equal("SUCCESS", run.Encrypt(FolderType.FolderD, "JOB10005.DSS"));
			Assert.Equal("JOB10005.$DSS:encrypted", run.Encryption(FolderType.FolderD));
		}

		[Fact]
		public void JobData_ChangedAuthorAndWorkType_AreReadBackFromTheFile()
		{
			run.Import(run.MakeDictation("JOB10006.DSS"), FolderType.FolderA);
			// The answer holds the result and the author and work type read back from a fresh
			// listing of the folder.
			Assert.Equal("SUCCESS SMITH LETTER", run.EditJobData(FolderType.FolderA, "JOB10006.DSS", "SMITH", "LETTER"));
		}

		[Fact]
		public void Split_ThenJoin_GiveTheNamedDictations()
		{
			// The audio stand-in cuts and joins PCM WAV.
			run.Import(run.MakeWav("JOB10007.WAV", 2), FolderType.FolderA);
			// A 2 s WAV is split into two named parts, which are then joined into a third.
			Assert.Equal("SUCCESS", run.Split(FolderType.FolderA, "JOB10007.WAV", "PART1.WAV", "PART2.WAV"));
			Assert.Equal("SUCCESS", run.Join(FolderType.FolderA, "PART1.WAV", "PART2.WAV", "WHOLE.WAV"));
			// the joined file takes the audio format's own (lower case) extension
			Assert.Contains("WHOLE.WAV", run.List(FolderType.FolderA).Split(' '), StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>The parts of a split dictation keep its edit history (they kept only their own).</summary>
		[Fact]
		public void Split_KeepsTheEditHistoryInTheParts()
		{
			run.Import(run.MakeWav("JOB10010.WAV", 2), FolderType.FolderA);
			// The source must already carry a history, or the check on the part below would prove
			// nothing.
			string history = run.History(FolderType.FolderA, "JOB10010.WAV");
			Assert.NotEqual("", history);
			Assert.Equal("SUCCESS", run.Split(FolderType.FolderA, "JOB10010.WAV", "PART3.WAV", "PART4.WAV"));
			// StartsWith lets the part add entries of its own after the copied history.
			Assert.StartsWith(history, run.History(FolderType.FolderA, "PART3.WAV"));
		}

		[Fact]
		public void Recorder_DownloadTwo_UploadOne()
		{
			// This folder lies outside root, which Dispose removes, so the finally block deletes
			// it.
			string recorder = Path.Combine(Path.GetTempPath(), "dss-recorder-" + Guid.NewGuid().ToString("N"));
			try
			{
				foreach (string folder in new[] { "DSS_FLDA", "DSS_FLDB", "DSS_FLDC" })
				{
					Directory.CreateDirectory(Path.Combine(recorder, folder));
				}
				File.Copy(run.MakeDictation("REC00001.DSS"), Path.Combine(recorder, "DSS_FLDA", "REC00001.DSS"));
				File.Copy(run.MakeDictation("REC00002.DSS"), Path.Combine(recorder, "DSS_FLDA", "REC00002.DSS"));
				// The device folder is made known to FileOperation before the download reads from
				// it.
				Assert.Equal("SUCCESS", run.ConnectRecorder(recorder));
				Assert.Equal("SUCCESS", run.Download(Path.Combine(recorder, "DSS_FLDA"), FolderType.FolderA));
				// List sorts ordinally, so the two downloads come in this order whatever order
				// they were copied in.
				Assert.Equal("REC00001.DSS REC00002.DSS", run.List(FolderType.FolderA));

				run.Import(run.MakeDictation("JOB10008.DSS"), FolderType.FolderB);
				Assert.Equal("SUCCESS", run.Upload(FolderType.FolderB, "JOB10008.DSS", Path.Combine(recorder, "DSS_FLDB")));
				Assert.True(File.Exists(Path.Combine(recorder, "DSS_FLDB", "JOB10008.DSS")));
			}
			finally
			{
				Directory.Delete(recorder, true);
			}
		}
	}

	/// <summary>Runs inside the test's AppDomain; answers in plain strings.</summary>
	public class FileOperationRunner : MarshalByRefObject
	{
		/// <summary>
		/// Prefix of the machine registry keys that Start writes before the options are loaded.
		/// </summary>
		const string Pro = @"SOFTWARE\Minoza\DSSPlayerPro\";
		/// <summary>
		/// Upper bound for Wait; a job that sends no completion notice within 60 s yields
		/// "timeout".
		/// </summary>
		const int WaitMilliseconds = 60000;
		const string FolderPassword = "folderpw";
		string root;
		OptionManager options;
		DSS.FileOperationLib.FileOperation fileOperation;
		/// <summary>
		/// Set by the completion handler and cleared by Wait; holds the notice of the job being
		/// waited for.
		/// </summary>
		AsyncCommandCompletedEventArgs completed;

		public string Start(string outDir, string root)
		{
			this.root = root;
			// The install keys are written before OptionManager.Initialize, which runs after them,
			// so it can find the dictation module installed at outDir.
			Set(Pro + "Install", "InstallMode", 0);
			Set(Pro + "Install", "ConfigManagementMode", 0);
			// TrimEnd drops the trailing separator that BaseDirectory carries.
			Set(Pro + @"Dictation Module\Install", "Path", outDir.TrimEnd('/'));
			Set(Pro + @"Dictation Module\Install", "Version", "1.0.0");
			Set(@"SOFTWARE\Microsoft\Windows\CurrentVersion", "MediaPathUnexpanded", "/usr/share/sounds");
			options = new OptionManager();
			// An initialization failure is returned as text so the constructor's assertion shows
			// it.
			Return initResult = options.Initialize(OptionManagement.ModuleType.DictationModule);
			if (initResult != Return.retSuccess)
			{
				return "options " + initResult;
			}
			// The dictation module's folders are moved under the test folder; folder D encrypts with a password.
			ArrayList folders;
			options.GetCfgFdFolderList(out folders);
			foreach (CfgFdFolder folder in folders)
			{
				// Folders without a path are left as they are, and no directory is made for them.
				if (string.IsNullOrEmpty(folder.strPath))
				{
					continue;
				}
				// Each folder gets a directory named after its numeric type, so the folders stay
				// apart under root.
				folder.strPath = Path.Combine(root, "folders", folder.uiType.ToString());
				folder.uiFormatConversion = 0;
				Directory.CreateDirectory(folder.strPath);
				if (folder.uiType == 6)
				{
					// Folder D encrypts what comes in, with its password.
					folder.strPassword = FolderPassword;
					folder.uiEncryption = 1;
				}
				// Each changed folder is written back before FileOperation.Initialize receives the
				// options.
				options.SetCfgFdFolder(folder);
			}
			CfgWfGeneral general;
			options.GetCfgWfGeneral(out general);
			general.uiResolveFilename = 1;
			general.uiDeleteOption = 2;	// delete moves to the recycle box
			options.SetCfgWfGeneral(general);

			ResultCode result = DSS.FileOperationLib.FileOperation.Initialize(ModuleType.DictationModule, SystemType.Standalone, options, false, false, out fileOperation);
			if (result == ResultCode.SUCCESS)
			{
				// The handler only stores the notice; Wait polls for it on this thread while
				// pumping messages.
				fileOperation.AsyncCommandConmpleted += (sender, e) => completed = e;
			}
			return Name(result);
		}

		/// <summary>Success has several spellings; they all read "SUCCESS".</summary>
		static string Name(ResultCode result)
		{
			// Comparing by value rather than by ToString makes an alias of SUCCESS read the same;
			// other codes keep the enum's own name.
			return result == ResultCode.SUCCESS ? "SUCCESS" : result.ToString();
		}

		public void Stop()
		{
			// Null when Initialize failed, so Stop then does nothing.
			if (fileOperation != null)
			{
				fileOperation.Terminate();
			}
		}

		static void Set(string key, string name, object value)
		{
			// CreateSubKey opens the key or creates it with any missing parents; the value
			// replaces an earlier one.
			using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
				k.SetValue(name, value);
		}

		/// <summary>A DSS file outside the managed folders (the header is kept by the DSS library).</summary>
		public string MakeDictation(string name)
		{
			// A new directory per call lets one name be made twice, as the copy test does, without
			// the second overwriting the first.
			string dir = Path.Combine(root, "source", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string path = Path.Combine(dir, name);
			byte[] audio = new byte[4096];
			// Seeding with the name's hash gives random-looking contents that repeat for the same
			// name within one process.
			new Random(name.GetHashCode()).NextBytes(audio);
			File.WriteAllBytes(path, audio);
			// The header a recorder writes: author, job number, recording times and length.
			using (DssHeaderControl header = DssHeaderControl.GetHeaderControl(path, false))
			{
				DssHeaderInfo info;
				header.GetHeaderInfo(out info);
				info.AuthorID = "AUTHOR";
				info.JobNumber = 1;
				info.RecStartDateTime = new DateTime(2026, 1, 2, 9, 0, 0);
				info.RecEndDateTime = new DateTime(2026, 1, 2, 9, 1, 0);
				// The length of 60 s equals the minute between the start and end times.
				info.RecTimeLength = 60;
				header.SetHeaderInfo(info);
			}
			DSSSuite.Tests.Core.MakerRecording.StampRecordingStart(path);
			return path;
		}

		/// <summary>A 16 kHz mono 16 bit PCM WAV of the given length outside the managed folders.</summary>
		public string MakeWav(string name, int seconds)
		{
			string dir = Path.Combine(root, "source", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string path = Path.Combine(dir, name);
			// For 2 s: 16000 samples/s × 2 bytes × 2 s = 64000 data bytes, so the RIFF size field
			// below is 36 + 64000 = 64036.
			int rate = 16000, bytes = rate * 2 * seconds;
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				// BinaryWriter's default UTF-8 encoding writes each of these chars as one byte,
				// giving four-byte chunk tags.
				w.Write(new[] { 'R', 'I', 'F', 'F' }); w.Write(36 + bytes); w.Write(new[] { 'W', 'A', 'V', 'E' });
				// The fmt chunk: a 16-byte body, format 1 (PCM), one channel.
				w.Write(new[] { 'f', 'm', 't', ' ' }); w.Write(16); w.Write((short)1); w.Write((short)1);
				// Byte rate is rate × 2 because each mono 16-bit sample takes two bytes; block
				// align 2, 16 bits per sample.
				w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
				w.Write(new[] { 'd', 'a', 't', 'a' }); w.Write(bytes);
				// bytes / 2 samples fill the data chunk exactly; the amplitude of 8000 keeps the
				// sine inside the 16-bit range.
				for (int i = 0; i < bytes / 2; i++) w.Write((short)(8000 * Math.Sin(i * 0.05)));
			}
			DSSSuite.Tests.Core.MakerRecording.MarkMakerId(path);
			return path;
		}

		/// <summary>The recorder stand-in shows its folder; the modules tell FileOperation of it as of a plugged recorder.</summary>
		public string ConnectRecorder(string folder)
		{
			// The static folder is set before GetDeviceList so the listed device shows it.
			DeviceController.RecorderFolder = folder;
			Device[] devices;
			DeviceController.GetInstance().GetDeviceList(out devices);
			// The first device listed is taken, and its folders are made known to FileOperation.
			return Name(fileOperation.GetDeviceFolderProperty(devices[0]));
		}

		FolderReference Folder(FolderType type)
		{
			FolderReference folder;
			fileOperation.GetFolder(out folder, type);
			return folder;
		}

		List<DictationReference> Dictations(FolderType type)
		{
			List<DictationReference> list;
			FolderReference folder = Folder(type);
			// Refreshing first lets the listing see files written since the last read.
			fileOperation.RefreshFolder(folder);
			fileOperation.GetAllDictations(folder, null, out list);
			// A null list becomes empty, so List returns an empty string for a folder without
			// dictations.
			return list ?? new List<DictationReference>();
		}

		DictationReference Dictation(FolderType type, string name)
		{
			// Names are matched ignoring case; the result is null when no file matches.
			return Dictations(type).Find(d => string.Equals(d.FileName, name, StringComparison.OrdinalIgnoreCase));
		}

		public string List(FolderType type)
		{
			List<string> names = Dictations(type).ConvertAll(d => d.FileName);
			// The ordinal sort makes the joined string independent of the listing order and of
			// culture.
			names.Sort(StringComparer.Ordinal);
			return string.Join(" ", names.ToArray());
		}

		/// <summary>Starts a job and pumps the window messages until its completion notice.</summary>
		string Wait(ResultCode started)
		{
			if (started != ResultCode.SUCCESS)
			{
				return Name(started);
			}
			DateTime end = DateTime.Now.AddMilliseconds(WaitMilliseconds);
			// DoEvents lets this thread's message loop run while waiting, and an open
			// FinishDownloadDialog is answered so a download can finish.
			while (completed == null && DateTime.Now < end)
			{
				PressOk("FinishDownloadDialog");
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			AsyncCommandCompletedEventArgs e = completed;
			// Clearing the field readies it for the next job's notice.
			completed = null;
			if (e == null)
			{
				return "timeout";
			}
			string errors = string.Empty;
			if (e.ErrorDictaions != null)
			{
				// Each failed dictation adds " NAME:CODE", so a partial failure shows which files
				// failed.
				e.ErrorDictaions.ForEach(error => errors += " " + error.dictation.FileName + ":" + Name(error.code));
			}
			return Name(e.ResultCode) + errors;
		}

		/// <summary>Presses OK on an open dialog of this kind, as the user does (the jobs show them from their own threads).</summary>
		static void PressOk(string dialogType)
		{
			// A copy of OpenForms is iterated, since the collection can change while dialogs
			// close.
			foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
			{
				if (form.GetType().Name == dialogType && form.Visible && form.AcceptButton != null)
				{
					// BeginInvoke queues the click to the thread that owns the form instead of
					// clicking from this one.
					form.BeginInvoke((MethodInvoker)(() => form.AcceptButton.PerformClick()));
				}
			}
		}

		public string NewSubFolder(FolderType parent, string name)
		{
			CommandSpecification spec;
			FolderReference parentFolder = Folder(parent);
			ResultCode result = fileOperation.NewFolder(parentFolder, name, string.Empty, out spec);
			// The expected directory is derived from the parent's path, whatever the result code
			// says.
			string path = Path.Combine(parentFolder.TargetPath.PathIs, name);
			List<FolderReference> all;
			fileOperation.GetAllFolders(out all);
			bool listed = false;
			// The delegate is declared before it is assigned so that its body can call itself for
			// nested sub folders.
			Action<FolderReference> find = null;
			find = f =>
			{
				// The |= keeps a match found at any depth.
				listed |= f.FolderType == FolderType.SubFolder && f.TargetName != null && f.TargetName.NameIs == name;
				if (f.SubFolders != null)
				{
					f.SubFolders.ForEach(find);
				}
			};
			all.ForEach(find);
			return Name(result) + (Directory.Exists(path) ? " exists" : " missing") + (listed ? " listed" : " unlisted");
		}

		public string Import(string file, FolderType dest)
		{
			CommandSpecification spec;
			// False here leaves the source in place; ImportMoving passes true.
			return Wait(fileOperation.ImportFile(new List<string> { file }, Folder(dest), false, out spec));
		}

		public void SetAdditionalFormats(string formats)
		{
			UsrOtherSettings other;
			options.GetUsrOtherSettings(out other);
			other.strAdditionalFormat = formats;
			options.SetUsrOtherSettings(other);
		}

		/// <summary>Imports a dictation of a folder and deletes the original (no confirmation asked).</summary>
		public string ImportMoving(FolderType from, string name, FolderType dest)
		{
			CfgWfImport import;
			options.GetCfgWfImport(out import);
			import.uiDeleteDisplayConfirmationDialog = 0;
			options.SetCfgWfImport(import);
			CommandSpecification spec;
			// The source is the dictation's path in its managed folder, looked up by name.
			return Wait(fileOperation.ImportFile(new List<string> { Dictation(from, name).FilePath }, Folder(dest), true, out spec));
		}

		public string Paste(FolderType from, string name, FolderType to, CopyEffect effect)
		{
			CommandSpecification spec;
			return Wait(fileOperation.PasteFile(Folder(to), new List<string> { Dictation(from, name).FilePath }, effect, out spec));
		}

		public string Delete(FolderType from, string name)
		{
			CommandSpecification spec;
			return Wait(fileOperation.DeleteDictation(Folder(from), new List<DictationReference> { Dictation(from, name) }, false, out spec));
		}

		public string Restore(string name)
		{
			CommandSpecification spec;
			// The restore runs at once (no job on the command thread).
			return Name(fileOperation.Restore(Folder(FolderType.RecycleBox), new List<DictationReference> { Dictation(FolderType.RecycleBox, name) }, out spec));
		}

		public string Export(FolderType from, string name, string dest)
		{
			CommandSpecification spec;
			return Wait(fileOperation.ExportFile(Folder(from), new List<DictationReference> { Dictation(from, name) }, dest, false, DeleteKinds.Unknown, out spec));
		}

		/// <summary>The folder's dictations with their encryption: "NAME:encrypted" or "NAME:plain".</summary>
		public string Encryption(FolderType folder)
		{
			// Encryption shows in both the name and the flag, as the encryption test checks.
			List<string> names = Dictations(folder).ConvertAll(d => d.FileName + (d.IsEncrypted ? ":encrypted" : ":plain"));
			names.Sort(StringComparer.Ordinal);
			return string.Join(" ", names.ToArray());
		}

		public string Encrypt(FolderType folder, string name)
		{
			CommandSpecification spec;
			return Wait(fileOperation.DoEncryptFile(Folder(folder), new List<DictationReference> { Dictation(folder, name) }, out spec));
		}

		public string Decrypt(FolderType folder, string name)
		{
			CommandSpecification spec;
			return Wait(fileOperation.DoDecryptFile(Folder(folder), new List<DictationReference> { Dictation(folder, name) }, out spec));
		}

		public string EditJobData(FolderType folder, string name, string author, string workType)
		{
			CommandSpecification spec;
			// The work type is changed only after the author change succeeded; its result then
			// replaces the author change's.
			ResultCode result = fileOperation.ChangeDictationAuthorID(Dictation(folder, name), author, out spec);
			if (result == ResultCode.SUCCESS)
			{
				result = fileOperation.ChangeDictationWorkTypeID(Dictation(folder, name), workType, out spec);
			}
			// A fresh lookup reads both values back from the folder after the changes.
			DictationReference read = Dictation(folder, name);
			return Name(result) + " " + read.AuthorID + " " + read.WorkTypeID;
		}

		public string Split(FolderType folder, string name, string first, string second)
		{
			CommandSpecification spec;
			// The queue hands out the part names in order: the first part gets first, the second
			// gets second.
			Queue<string> names = new Queue<string>(new[] { first, second });
			return Wait(fileOperation.SplitDictation(Folder(folder), Dictation(folder, name), names, 1000, AudioFormat.PCM1600kHz16bitMono, out spec));
		}

		/// <summary>The kinds of the dictation's edit history, oldest first.</summary>
		public string History(FolderType folder, string name)
		{
			var history = Dictation(folder, name).EditHistory;
			// A null history reads as empty, which the split test rejects for the source.
			return history == null ? "" : string.Join(" ", history.Select(h => h.Kind.ToString()).ToArray());
		}

		public string Join(FolderType folder, string first, string second, string whole)
		{
			CommandSpecification spec;
			List<DictationReference> parts = new List<DictationReference> { Dictation(folder, first), Dictation(folder, second) };
			return Wait(fileOperation.JoinDictation(Folder(folder), parts, whole, AudioFormat.PCM1600kHz16bitMono, out spec));
		}

		public string Download(string recorderFolder, FolderType dest)
		{
			CommandSpecification spec;
			FolderReference source;
			// The recorder directory is turned into a FolderReference by its path, since it is
			// none of the managed folder types.
			fileOperation.GetFolderReferenceFromPath(out source, recorderFolder, false);
			List<DictationReference> files;
			// Every dictation found in the recorder folder is passed to the download.
			fileOperation.GetAllDictations(source, null, out files);
			return Wait(fileOperation.DownloadFilesFromDevice(source, files, Folder(dest), out spec));
		}

		public string Upload(FolderType from, string name, string recorderFolder)
		{
			CommandSpecification spec;
			FolderReference dest;
			// The upload target is the recorder directory, looked up by path as in Download.
			fileOperation.GetFolderReferenceFromPath(out dest, recorderFolder, false);
			return Wait(fileOperation.UploadToDevice(Folder(from), new List<DictationReference> { Dictation(from, name) }, dest, out spec));
		}
	}
}
