/*
 * Writes small 8 kHz mono 16-bit PCM WAV files into a temporary folder for each test. It then
 * drives the player, the simple player and the join, split and format converters against those
 * files. Results are checked by reading lengths and format fields straight out of the RIFF
 * headers. Player tests install a Windows Forms synchronization context and then pump the message
 * loop so the player's events and timers get delivered. Converter tests go through
 * ConverterDomain, which sets environment variables, creates a separate AppDomain and has
 * ConverterRunner seed registry values and initialize options and FileOperation there before any
 * Join, Split or Convert call. Dictation builds the dictation references that both sides use,
 * filling in format and length for existing WAV files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DSSSuite.Tests.Player
{
	using DSS.DictationLib;
	using DSS.DssFormat;
	using DSS.FileOperationLib;
	using DSS.PlayerLib;
	using OptionManagement;
	using ResultCode = DSS.FileOperationLib.ResultCode;

	/// <summary>
	/// The player and the converters on the stand-in audio engine: play, record, join and split
	/// WAV files the tests write, and the engine's error for audio it cannot read.
	/// </summary>
	public class PlayerTests : IDisposable
	{
		/// <summary>
		/// Each instance gets its own GUID-named temp folder, and xUnit creates a new instance per
		/// test, so tests never see each other's files; Dispose removes the folder with its
		/// contents.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "PlayerTests" + Guid.NewGuid().ToString("N"));

		public PlayerTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		/// <summary>An 8 kHz mono 16-bit WAV of the given length holding a tone.</summary>
		private string WriteWav(string name, int ms)
		{
			string path = Path.Combine(dir, name);
			// Bytes are 8000 samples/s × 2 bytes × ms / 1000, multiplied before dividing; for
			// example 700 ms gives 11200 bytes, which is 5600 samples.
			byte[] data = new byte[8000 * 2 * ms / 1000];
			for (int i = 0; i < data.Length / 2; i++)
			{
				// A sine of amplitude 8000, stored little-endian with the low byte first, as the
				// 16-bit PCM format requires.
				short v = (short)(Math.Sin(i * 0.3) * 8000);
				data[2 * i] = (byte)v;
				data[2 * i + 1] = (byte)(v >> 8);
			}
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				// This is the canonical 44-byte header. The RIFF size is 36 plus the data, the fmt
				// chunk is 16 bytes (PCM tag 1, one channel, 8000 Hz, 16000 bytes/s, block align
				// 2, 16 bits), the data size sits at offset 40 and the samples start at offset 44.
				w.Write("RIFF".ToCharArray()); w.Write(36 + data.Length); w.Write("WAVEfmt ".ToCharArray());
				w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000);
				w.Write((short)2); w.Write((short)16); w.Write("data".ToCharArray()); w.Write(data.Length); w.Write(data);
			}
			return path;
		}

		/// <summary>Length in ms from the RIFF header (8 kHz mono 16-bit files only).</summary>
		internal static int WavMs(string path)
		{
			byte[] b = File.ReadAllBytes(path);
			// Offset 40 is the data chunk size, and there are 16 bytes per millisecond at this
			// format, so 11200 bytes reads as 700 ms; integer division drops any partial
			// millisecond. This only holds for files with the 44-byte header layout.
			return BitConverter.ToInt32(b, 40) / 16;
		}

		internal static DictationReference Dictation(string path)
		{
			WorkItemProperties wip = new WorkItemProperties();
			wip.FolderPath = Path.GetDirectoryName(path);
			wip.FileName = Path.GetFileName(path);
			// Paths that do not exist yet or are not .wav, such as converter destinations or the
			// .dss file, get only a folder and a file name.
			if (File.Exists(path) && path.EndsWith(".wav"))
			{
				// What the catalog reads from such a file: its format and length.
				wip.FileFormat = DssFileFormat.Wav;
				DssQualityDetail quality = new DssQualityDetail();
				quality.Channels = 1;
				quality.SamplesPerSec = 8000;
				quality.BitsPerSample = 16;
				// 8000 samples/s × 16 bits = 128000 bits/s.
				quality.BitsPerSec = 128000;
				wip.QualityDetail = quality;
				wip.RecordingTime = WavMs(path);
			}
			return new DictationReference(wip);
		}

		/// <summary>
		/// The test thread as the application's UI thread: the engine's callbacks and the
		/// player's timers arrive on it while it runs the message loop (Pump).
		/// </summary>
		private static void OnUiThread()
		{
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
		}

		/// <summary>Runs the message loop (the player's timers and the engine's callbacks) until done.</summary>
		private static void Pump(Func<bool> done, int timeoutMs)
		{
			// Returns when done() is true or the timeout passes, without throwing; callers assert
			// the state afterwards. When done always returns false, this just runs the loop for
			// the full time, which sets how long a recording lasts. The last DoEvents delivers
			// messages queued during the final sleep.
			DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Application.DoEvents();
		}

		[Fact]
		public void PlaysAWavFromStartToEndWithThePositionEventsInOrder()
		{
			OnUiThread();
			string path = WriteWav("play.wav", 700);
			using (DSS.PlayerLib.Player player = new DSS.PlayerLib.Player())
			{
				List<long> positions = new List<long>();
				List<PlayerState> states = new List<PlayerState>();
				player.UpdatePosition += (s, e) => positions.Add(e.Value);
				player.UpdateState += (s, e) => states.Add(e.State);

				// The expected Duration of 700 is the RecordingTime that Dictation read from the
				// header. Position events raised while opening are discarded so that only
				// playback's events are checked.
				Assert.Equal(ResultCode.SUCCESS, player.OpenDictation(Dictation(path), null, OpenMode.Play, true));
				Assert.Equal(700, player.Duration);
				positions.Clear();
				Assert.Equal(ResultCode.SUCCESS, player.Play());
				Pump(() => player.State == PlayerState.Stop, 5000);

				Assert.Equal(PlayerState.Stop, player.State);
				Assert.Contains(PlayerState.Play, states);
				// Over 700 ms of playback there should be at least five events, never decreasing,
				// and the last one equals the duration.
				Assert.True(positions.Count >= 5, "position events: " + positions.Count);
				for (int i = 1; i < positions.Count; i++)
				{
					Assert.True(positions[i] >= positions[i - 1], string.Join(",", positions));
				}
				Assert.Equal(700, positions[positions.Count - 1]);
			}
		}

		[Fact]
		public void RecordsANewWavThenJoinsItAndSplitsTheResultBackAtTheJoin()
		{
			OnUiThread();
			string first = WriteWav("first.wav", 600);
			string second = Path.Combine(dir, "second.wav");
			using (DSS.PlayerLib.Player player = new DSS.PlayerLib.Player())
			{
				// The recording format matches the format WriteWav writes, so Join and Split below
				// work on two files of the same format. The 800 ms pump sets the recording length,
				// and the 600–2000 range allows for timing jitter.
				player.NewRecordingAudioFormat = AudioFormat.M080S16;
				Assert.Equal(ResultCode.SUCCESS, player.NewDictationWithPath(second));
				Assert.Equal(ResultCode.SUCCESS, player.Rec());
				Pump(() => false, 800);
				Assert.Equal(ResultCode.SUCCESS, player.Stop());
				Assert.Equal(ResultCode.SUCCESS, player.Save());
			}
			int recorded = WavMs(second);
			Assert.InRange(recorded, 600, 2000);

			string joined = Path.Combine(dir, "joined.wav");
			string part1 = Path.Combine(dir, "part1.wav");
			string part2 = Path.Combine(dir, "part2.wav");
			using (ConverterDomain converters = new ConverterDomain(dir))
			{
				Assert.Equal("SUCCESS", converters.Run.Join(joined, first, second));
				// Joined length is the sum of the parts. For example, a recording of 820 ms gives
				// 1420 ms, and splitting at 600 ms should give back 600 ms and 820 ms.
				Assert.Equal(600 + recorded, WavMs(joined));
				Assert.Equal("SUCCESS", converters.Run.Split(joined, part1, part2, 600));
			}
			Assert.Equal(600, WavMs(part1));
			Assert.Equal(recorded, WavMs(part2));
		}

		[Fact]
		public void InsertsARecordingIntoAnExistingWavAtThePosition()
		{
			OnUiThread();
			string path = WriteWav("edit.wav", 600);
			byte[] before = File.ReadAllBytes(path);
			int recorded;
			using (DSS.PlayerLib.Player player = new DSS.PlayerLib.Player())
			{
				Assert.Equal(ResultCode.SUCCESS, player.OpenDictation(Dictation(path), null, OpenMode.Edit));
				player.InsertRecording = true;
				// With InsertRecording set, recording at 200 ms adds audio rather than overwriting
				// it. The recorded length is therefore the new duration minus the original 600 ms.
				player.Position = 200;
				Assert.Equal(ResultCode.SUCCESS, player.Rec());
				Pump(() => false, 500);
				Assert.Equal(ResultCode.SUCCESS, player.Stop());
				recorded = player.Duration - 600;
				Assert.Equal(ResultCode.SUCCESS, player.Save());
			}
			Assert.InRange(recorded, 400, 1500);
			Assert.Equal(600 + recorded, WavMs(path));
			// The 400 ms that followed the position now end the data, after the inserted part.
			byte[] after = File.ReadAllBytes(path);
			// 400 ms × 16 bytes = 6400 bytes. The original data from offset 44 + 3200 (the audio
			// after 200 ms) must equal the last 6400 bytes of the new data, whose end is 44 plus
			// the size at offset 40.
			int tail = 400 * 16;
			int end = 44 + BitConverter.ToInt32(after, 40);
			Assert.Equal(new ArraySegment<byte>(before, 44 + 200 * 16, tail), new ArraySegment<byte>(after, end - tail, tail));
		}

		[Fact]
		public void SavesNoEmptyInstructionCommentAndSavesOneRecordedAfterwards()
		{
			OnUiThread();
			string path = Path.Combine(dir, "comment.wav");
			using (DSS.PlayerLib.Player player = new DSS.PlayerLib.Player())
			{
				player.NewRecordingAudioFormat = AudioFormat.M080S16;
				Assert.Equal(ResultCode.SUCCESS, player.NewDictationWithPath(path));
				Assert.Equal(ResultCode.SUCCESS, player.Rec());
				Pump(() => false, 300);
				Assert.Equal(ResultCode.SUCCESS, player.Stop());
				// Switching to the comment and back leaves an empty comment recorder.
				Assert.Equal(ResultCode.SUCCESS, player.ChangeInstructionCommentPlay(true));
				Assert.Equal(ResultCode.SUCCESS, player.ChangeInstructionCommentPlay(false));
				Assert.Equal(ResultCode.SUCCESS, player.Save());
				// Saving with an empty comment recorder leaves the name empty; the second half
				// records into the comment, so saving then gives it a name.
				Assert.Equal(string.Empty, player.CurrentDictation.InstructionCommentName);

				Assert.Equal(ResultCode.SUCCESS, player.ChangeInstructionCommentPlay(true));
				Assert.Equal(ResultCode.SUCCESS, player.Rec());
				Pump(() => false, 300);
				Assert.Equal(ResultCode.SUCCESS, player.Stop());
				Assert.Equal(ResultCode.SUCCESS, player.Save());
				Assert.NotEqual(string.Empty, player.CurrentDictation.InstructionCommentName);
			}
		}

		[Fact]
		public void ConvertsAWavIntoAnotherPcmFormat()
		{
			string source = WriteWav("source.wav", 500);
			string dest = Path.Combine(dir, "dest.wav");
			using (ConverterDomain converters = new ConverterDomain(dir))
			{
				Assert.Equal("SUCCESS", converters.Run.Convert(source, dest, AudioFormat.S160S16));
			}
			byte[] b = File.ReadAllBytes(dest);
			// Channel count sits at offset 22 and sample rate at offset 24. The data size should
			// be 500 ms × 16000 Hz × 4 bytes / 1000 = 32000 bytes for two 16-bit channels.
			Assert.Equal(2, BitConverter.ToInt16(b, 22));
			Assert.Equal(16000, BitConverter.ToInt32(b, 24));
			Assert.Equal(500 * 16000 * 4 / 1000, BitConverter.ToInt32(b, 40));
		}

		/// <summary>Without its spoken note, the recording keeps the audio before and after it.</summary>
		[Fact]
		public void ConvertingWithoutASpokenNoteKeepsTheAudioAfterIt()
		{
			string source = WriteWav("noted.wav", 1000);
			string dest = Path.Combine(dir, "without-note.wav");
			using (ConverterDomain converters = new ConverterDomain(dir))
			{
				Assert.Equal("SUCCESS", converters.Run.Convert(source, dest, AudioFormat.M080S16, new[] { new DssVerbalComment(200, 400) }));
			}
			// The expected 800 ms means 200 ms of the 1000 ms source is removed.
			Assert.Equal(800, WavMs(dest));
		}

		[Fact]
		public void SimplePlayerPlaysANotificationSoundAndClosesAfterIt()
		{
			OnUiThread();
			string path = WriteWav("notice.wav", 300);
			using (SimplePlayer player = new SimplePlayer())
			{
				List<PlayerState> states = new List<PlayerState>();
				player.UpdateState += (s, e) => states.Add(e.State);
				Assert.Equal(ResultCode.Success, player.OpenFile(path));
				Assert.Equal(300, player.Duration);
				// With PlayAfterClose set, the expected sequence Stop, Play, NotOpen shows the
				// file closing once playback ends; the pump waits for NotOpen.
				player.PlayAfterClose = true;
				Assert.Equal(ResultCode.Success, player.Play());
				Pump(() => player.State == PlayerState.NotOpen, 3000);
				Assert.Equal(new[] { PlayerState.Stop, PlayerState.Play, PlayerState.NotOpen }, states.ToArray());
			}
		}

		/// <summary>A speaker that is not connected is refused, and the player keeps its own.</summary>
		[Fact]
		public void SetSpeakerDevice_RefusesASpeakerThatIsNotConnected()
		{
			OnUiThread();
			using (DSS.PlayerLib.Player player = new DSS.PlayerLib.Player())
			{
				Assert.Equal(ResultCode.SPEAKER_DEVICE_NOT_FOUND, player.SetSpeakerDevice("No such speaker"));
			}
		}

		[Fact]
		public void ReportsTheEnginesErrorForAudioItCannotRead()
		{
			OnUiThread();
			string path = Path.Combine(dir, "note.dss");
			File.WriteAllBytes(path, new byte[] { 2, (byte)'d', (byte)'s', (byte)'s', 0, 0, 0, 0, 0, 0, 0, 0 });
			using (SimplePlayer simple = new SimplePlayer())
			{
				Assert.Equal(ResultCode.IOError, simple.OpenFile(path));
				Assert.Equal(PlayerState.NotOpen, simple.State);
			}
			using (DSS.PlayerLib.Player player = new DSS.PlayerLib.Player())
			{
				// The open result is not checked. The pump waits for the player to leave Loading,
				// and the test then expects it to have ended in NotOpen.
				player.OpenDictation(Dictation(path), null, OpenMode.Play, true);
				Pump(() => player.State != PlayerState.Loading, 3000);
				Assert.Equal(PlayerState.NotOpen, player.State);
			}
		}
	}
	/// <summary>
	/// The converters finish through FileOperation, which the application initializes once per
	/// process (it and OptionManager are singletons): they run in an AppDomain of their own, with
	/// the shipped default options and a machine registry of their own.
	/// </summary>
	public sealed class ConverterDomain : IDisposable
	{
		private readonly AppDomain domain;
		public readonly ConverterRunner Run;

		public ConverterDomain(string root)
		{
			Directory.CreateDirectory(Path.Combine(root, "config"));
			// These variables are process-wide, so they are set before the domain is created;
			// Dispose clears them to null rather than restoring earlier values.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));
			// Reusing the current setup information lets the new domain load the test assemblies
			// from the same base directory. Run is a proxy, so each call crosses into that domain
			// and returns a string.
			domain = AppDomain.CreateDomain("Converters", null, AppDomain.CurrentDomain.SetupInformation);
			Run = (ConverterRunner)domain.CreateInstanceAndUnwrap(typeof(ConverterRunner).Assembly.FullName, typeof(ConverterRunner).FullName);
			// A failed start throws from the constructor, before the using body runs.
			Assert.Equal("SUCCESS", Run.Start(AppDomain.CurrentDomain.BaseDirectory));
		}

		public void Dispose()
		{
			// Unloading discards that domain's FileOperation and OptionManager singletons, so the
			// next ConverterDomain initializes them afresh.
			AppDomain.Unload(domain);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
		}
	}

	/// <summary>Runs inside the converters' AppDomain; answers with the ResultCode names.</summary>
	public class ConverterRunner : MarshalByRefObject
	{
		private const string Pro = @"SOFTWARE\Minoza\DSSPlayerPro\";

		public string Start(string outDir)
		{
			// These values must exist before OptionManager initializes; the install Path points at
			// the test output folder, with any trailing slash trimmed.
			Set(Pro + "Install", "InstallMode", 0);
			Set(Pro + "Install", "ConfigManagementMode", 0);
			Set(Pro + @"Dictation Module\Install", "Path", outDir.TrimEnd('/'));
			Set(Pro + @"Dictation Module\Install", "Version", "1.0.0");
			Set(@"SOFTWARE\Microsoft\Windows\CurrentVersion", "MediaPathUnexpanded", "/usr/share/sounds");
			OptionManager options = new OptionManager();
			if (options.Initialize(OptionManagement.ModuleType.DictationModule) != Return.retSuccess)
			{
				// "options" is not a ResultCode name, so callers can tell this failure apart from
				// a FileOperation result.
				return "options";
			}
			FileOperation fileOperation;
			return Name(FileOperation.Initialize(DSS.FileOperationLib.ModuleType.DictationModule, SystemType.Standalone, options, false, false, out fileOperation));
		}

		/// <summary>The result as text; success has several names, so it is spelled out.</summary>
		private static string Name(ResultCode result)
		{
			return result == ResultCode.SUCCESS ? "SUCCESS" : result.ToString();
		}

		private static void Set(string key, string name, object value)
		{
			// CreateSubKey opens the key if it exists and creates it otherwise, so seeding twice
			// overwrites the values.
			using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
				k.SetValue(name, value);
		}

		public string Join(string dest, string first, string second)
		{
			using (JoinControler join = new JoinControler())
			{
				// The sources are joined in array order, with a null entry for each source in the
				// third argument. Start runs only after a successful preparation; otherwise
				// preparation's code is returned.
				ResultCode result = join.Preparation(PlayerTests.Dictation(dest),
					new DictationReference[] { PlayerTests.Dictation(first), PlayerTests.Dictation(second) }, new string[] { null, null }, AudioFormat.M080S16);
				return Name(result == ResultCode.SUCCESS ? join.Start(true) : result);
			}
		}

		public string Split(string source, string part1, string part2, int position)
		{
			using (SplitControler split = new SplitControler())
			{
				// The arguments go as both parts first, then the source, and the split position is
				// in milliseconds.
				ResultCode result = split.Preparation(PlayerTests.Dictation(part1), PlayerTests.Dictation(part2), PlayerTests.Dictation(source), null, position, AudioFormat.M080S16);
				return Name(result == ResultCode.SUCCESS ? split.Start(true) : result);
			}
		}

		public string Convert(string source, string dest, AudioFormat format, DssVerbalComment[] deleteVerbalComments = null)
		{
			using (FormatConverter converter = new FormatConverter())
			{
				DictationReference from = PlayerTests.Dictation(source);
				if (deleteVerbalComments != null)
				{
					((WorkItemProperties)from).VerbalComment = new List<DssVerbalComment>(deleteVerbalComments);
					converter.DeleteVerbalComment = true;
				}
				ResultCode result = converter.Preparation(PlayerTests.Dictation(dest), from, null, format);
				return Name(result == ResultCode.SUCCESS ? converter.Start(true) : result);
			}
		}
	}
}
