// Stand-in: the audio engine's player/recorder object (IPlayControl, IRecControl) for PCM WAV files.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using DSS.PlayerLib;

namespace AudioProc
{
	/// <summary>
	/// There is no sound device: the position moves with the clock (times the speed) while playing,
	/// winding or recording, and recording adds silence as long as it runs. Edits (recording,
	/// partial erase) work on the samples in memory and are written by Save; a recording in
	/// progress is also kept in the engine's working folder, so that it can be recovered after a
	/// crash. States and open states use the engine's numbers.
	/// </summary>
	public sealed class PlayControl
	{
		private const uint NotOpen = 0, Opend = 2;
		// the channel separator values the player sends (its CSParam): both channels, left, right, mixed
		private const int LeftChannel = 1, RightChannel = 2, MonoChannel = 3;
		private const uint Stopped = 0, Playing = 1, Paused = 3, Recording = 8, Rewinding = 16, Forwarding = 32, Reviewing = 17, Cueing = 33;

		private readonly bool recorder;
		private readonly Callback callback = new Callback();
		private readonly Stopwatch clock = new Stopwatch();
		private Timer monitor;

		private PcmAudio audio;
		private string filePath;
		private uint openState = NotOpen;
		private uint state = Stopped;
		private double basePosition;
		private double rate;
		private double speed = 1.0;
		private double seekSpeed = 1.0;
		private int volume = EngineSettings.DefaultVolume;
		private bool mute;
		private string speaker = EngineSettings.DefaultSpeaker;
		private string microphone = EngineSettings.DefaultMicrophone;
		private int microphoneLevel = EngineSettings.DefaultMicrophoneLevel;
		private int toneValue, noiseCancel, channelSeparator, vcvaLevel;

		// recording and editing
		private bool insertRecording;
		private byte[] recordBase;
		private int recordOffset;
		private long lastFlush;
		private string workingId;
		private uint selectionStart = uint.MaxValue, selectionEnd = uint.MaxValue;
		private readonly Stack<byte[]> undo = new Stack<byte[]>();
		private readonly Stack<byte[]> redo = new Stack<byte[]>();
		private bool edited;
		// when this file's recording began and last stopped (none yet: MinValue)
		private DateTime recStart, recEnd;

		internal PlayControl(bool recorder)
		{
			this.recorder = recorder;
		}

		#region open
		public int OpenFile(string path, string password, bool sync)
		{
			lock (this)
			{
				StopMoving();
				PcmAudio loaded;
				int hr = PcmAudio.Load(path, out loaded);
				if (hr != Hr.S_OK)
				{
					openState = NotOpen;
					return hr;
				}
				audio = loaded;
				filePath = path;
				openState = Opend;
				basePosition = 0;
				undo.Clear();
				redo.Clear();
				edited = false;
				recStart = recEnd = DateTime.MinValue;
			}
			if (!sync)
			{
				callback.Post("OnProgress", 0, 100);
				callback.Post("OnOpenProcessEnded");
			}
			return Hr.S_OK;
		}

		public int CreateNew(ref AUDIOFORMAT format, string path)
		{
			PcmAudio created;
			int hr = PcmAudio.FromFormat(format, out created);
			if (hr != Hr.S_OK)
			{
				return hr;
			}
			lock (this)
			{
				StopMoving();
				audio = created;
				filePath = path;
				openState = Opend;
				basePosition = 0;
				edited = false;
				recStart = recEnd = DateTime.MinValue;
			}
			return Hr.S_OK;
		}

		public int WaitOpen(int timeout)
		{
			return openState == Opend ? Hr.S_OK : Hr.AP_E_FILE_NOT_OPEN;
		}

		public int GetOpenState(out uint openState)
		{
			openState = this.openState;
			return Hr.S_OK;
		}

		public int GetAudioFormat(out AUDIOFORMAT format)
		{
			format = new AUDIOFORMAT();
			if (audio == null) return Hr.AP_E_FILE_NOT_OPEN;
			format = audio.ToFormat();
			return Hr.S_OK;
		}
		#endregion

		#region transport
		public int GetState(out PlayState state)
		{
			lock (this)
			{
				Update();
				state = new PlayState(this.state);
			}
			return Hr.S_OK;
		}

		public int Play() { return Move(Playing, speed); }
		public int Cue() { return Move(Cueing, seekSpeed); }
		public int FastForward() { return Move(Forwarding, seekSpeed); }
		public int Review() { return Move(Reviewing, -seekSpeed); }
		public int Rewind() { return Move(Rewinding, -seekSpeed); }

		public int Pause()
		{
			lock (this)
			{
				if (audio == null) return Hr.AP_E_FILE_NOT_OPEN;
				StopMoving();
				state = Paused;
			}
			return Hr.S_OK;
		}

		public int Stop()
		{
			lock (this)
			{
				StopMoving();
			}
			return Hr.S_OK;
		}

		public int GetDuration(out uint duration)
		{
			lock (this)
			{
				Update();
				duration = audio == null ? 0 : audio.Duration;
			}
			return Hr.S_OK;
		}

		public int GetPosition(out uint position)
		{
			lock (this)
			{
				Update();
				position = (uint)Position();
			}
			return Hr.S_OK;
		}

		public int SetPosition(uint position)
		{
			lock (this)
			{
				if (audio == null) return Hr.AP_E_FILE_NOT_OPEN;
				if (state == Recording) return Hr.AP_E_PROCESSING;
				basePosition = Math.Min(position, audio.Duration);
				clock.Restart();
			}
			return Hr.S_OK;
		}

		public int SetSeekSpeed(double speed)
		{
			lock (this)
			{
				Rebase();
				seekSpeed = speed;
				if (state == Forwarding || state == Cueing) rate = speed;
				if (state == Rewinding || state == Reviewing) rate = -speed;
			}
			return Hr.S_OK;
		}

		public int SetSpeedControlValue(double value)
		{
			lock (this)
			{
				Rebase();
				speed = value;
				if (state == Playing) rate = value;
			}
			return Hr.S_OK;
		}

		/// <summary>
		/// The highest sample of each channel played in the 50 ms at the position, 0-100: as the channel
		/// separator sends them (both ways the left channel, the right one, or the two mixed into mono).
		/// </summary>
		public int GetPeakLevel(out int left, out int right)
		{
			left = right = 0;
			lock (this)
			{
				if (audio == null || (state != Playing && state != Cueing && state != Reviewing)) return Hr.S_OK;
				int start = audio.Offset((uint)Position()) / audio.BlockAlign;
				int end = Math.Min(audio.Data.Length / audio.BlockAlign, start + audio.SampleRate / 20);
				for (int f = start; f < end; f++)
				{
					int l = audio.Sample(f, 0), r = audio.Sample(f, audio.Channels - 1);
					if (channelSeparator == LeftChannel) r = l;
					else if (channelSeparator == RightChannel) l = r;
					else if (channelSeparator == MonoChannel) l = r = (l + r) / 2;
					left = Math.Max(left, Math.Abs(l));
					right = Math.Max(right, Math.Abs(r));
				}
			}
			left = left * 100 / 32768;
			right = right * 100 / 32768;
			return Hr.S_OK;
		}
		#endregion

		#region settings
		/// <summary>
		/// The volume, mute, tone, noise cancel and VCVA values set in this region are only stored,
		/// and the tone range argument is ignored, so none of them changes any sound. In the
		/// engine, these values act on what it plays or records.
		/// </summary>
		public int GetVolume(out int volume) { volume = this.volume; return Hr.S_OK; }
		public int SetVolume(int volume) { this.volume = volume; return Hr.S_OK; }
		public int GetMute(out bool mute) { mute = this.mute; return Hr.S_OK; }
		public int SetMute(bool mute) { this.mute = mute; return Hr.S_OK; }
		public int GetSpeakerDevice(out string deviceName) { deviceName = speaker; return Hr.S_OK; }

		public int SetSpeakerDevice(string deviceName)
		{
			if (!EngineSettings.IsSpeaker(deviceName)) return Hr.AP_E_DEVICE_NOT_FOUND;
			speaker = deviceName;
			return Hr.S_OK;
		}

		public int GetMicrophoneDevice(out string deviceName) { deviceName = microphone; return Hr.S_OK; }

		public int SetMicrophoneDevice(string deviceName)
		{
			if (!EngineSettings.IsMicrophone(deviceName)) return Hr.AP_E_DEVICE_NOT_FOUND;
			microphone = deviceName;
			return Hr.S_OK;
		}

		public int GetMicrophoneLevel(out int level) { level = microphoneLevel; return Hr.S_OK; }
		public int SetMicrophoneLevel(int level) { microphoneLevel = level; return Hr.S_OK; }
		public int SetToneControlValue(int value, int range) { toneValue = value; return Hr.S_OK; }
		public int SetNoiseCancelValue(int value) { noiseCancel = value; return Hr.S_OK; }
		public int SetChannelSeparatorValue(int value) { channelSeparator = value; return Hr.S_OK; }
		public int SetVCVALevel(int level) { vcvaLevel = level; return Hr.S_OK; }
		public int SetInsertRecording(bool insert) { insertRecording = insert; return Hr.S_OK; }

		public int SetNotification(IPlayNotificationCB callback)
		{
			this.callback.Sink = callback;
			return Hr.S_OK;
		}
		#endregion

		#region recording and editing
		public int Rec()
		{
			lock (this)
			{
				if (!recorder) return Hr.E_UNEXPECTED;
				if (audio == null) return Hr.AP_E_FILE_NOT_OPEN;
				StopMoving();
				Remember();
				recordBase = audio.Data;
				recordOffset = audio.Offset((uint)Position());
				basePosition = recordOffset * 1000.0 / audio.BytesPerSec;
				state = Recording;
				rate = 1.0;
				edited = true;
				if (recStart == DateTime.MinValue) recStart = DateTime.Now;
				clock.Restart();
				lastFlush = 0;
				StartMonitor();
				Flush();
			}
			return Hr.S_OK;
		}

		public int Save(string path, string password)
		{
			int hr;
			lock (this)
			{
				if (audio == null) return Hr.AP_E_FILE_NOT_OPEN;
				StopMoving();
				// The header block written into the file since it was opened (comments, marks, job data) is kept.
				PcmAudio onDisk;
				if (PcmAudio.Load(filePath, out onDisk) == Hr.S_OK) audio.Trailer = onDisk.Trailer;
				hr = audio.Save(path);
				if (hr == Hr.S_OK && recStart != DateTime.MinValue)
				{
					RecordingHeader.Write(path, recStart, recEnd, audio.Duration);
				}
				if (hr == Hr.S_OK)
				{
					filePath = path;
					edited = false;
					DeleteWorkingFiles();
				}
			}
			callback.Post("OnProgress", 1, 100);
			return hr;
		}

		public int Cancel()
		{
			lock (this)
			{
				StopMoving();
				DeleteWorkingFiles();
			}
			return Hr.S_OK;
		}

		public int SetSelection(uint start, uint end)
		{
			selectionStart = Math.Min(start, end);
			selectionEnd = Math.Max(start, end);
			return Hr.S_OK;
		}

		public int PartialErase()
		{
			lock (this)
			{
				if (audio == null) return Hr.AP_E_FILE_NOT_OPEN;
				if (selectionStart == uint.MaxValue || selectionStart >= audio.Duration) return Hr.AP_E_NOT_SELECTION;
				StopMoving();
				Remember();
				int s = audio.Offset(selectionStart), e = audio.Offset(selectionEnd);
				byte[] data = new byte[audio.Data.Length - (e - s)];
				Buffer.BlockCopy(audio.Data, 0, data, 0, s);
				Buffer.BlockCopy(audio.Data, e, data, s, audio.Data.Length - e);
				audio.Data = data;
				basePosition = Math.Min(basePosition, audio.Duration);
				edited = true;
			}
			return Hr.S_OK;
		}

		public int Undo() { return Swap(undo, redo); }
		public int Redo() { return Swap(redo, undo); }
		public bool CanUndo() { return undo.Count > 0; }
		public bool CanRedo() { return redo.Count > 0; }
		public bool IsEdited() { return edited; }

		private int Swap(Stack<byte[]> from, Stack<byte[]> to)
		{
			lock (this)
			{
				if (from.Count == 0) return Hr.S_FALSE;
				StopMoving();
				to.Push(audio.Data);
				audio.Data = from.Pop();
				basePosition = Math.Min(basePosition, audio.Duration);
				edited = true;
			}
			return Hr.S_OK;
		}

		private void Remember()
		{
			undo.Push(audio.Data);
			redo.Clear();
		}
		#endregion

		#region clock
		private int Move(uint newState, double newRate)
		{
			lock (this)
			{
				if (audio == null) return Hr.AP_E_FILE_NOT_OPEN;
				StopMoving();
				state = newState;
				rate = newRate;
				clock.Restart();
				StartMonitor();
			}
			return Hr.S_OK;
		}

		private double Position()
		{
			double pos = basePosition + (clock.IsRunning ? clock.Elapsed.TotalMilliseconds * rate : 0);
			return Math.Max(0, Math.Min(pos, audio == null ? 0 : audio.Duration));
		}

		private void Rebase()
		{
			if (audio == null) return;
			Update();
			basePosition = Position();
			if (clock.IsRunning) clock.Restart();
			if (state == Recording)
			{
				recordBase = audio.Data;
				recordOffset = audio.Offset((uint)basePosition);
			}
		}

		/// <summary>Brings the samples up to the clock while recording.</summary>
		private void Update()
		{
			if (state != Recording || audio == null) return;
			int block = audio.BlockAlign;
			long bytes = (long)(clock.Elapsed.TotalMilliseconds * audio.BytesPerSec / 1000) / block * block;
			int tail = insertRecording ? recordBase.Length - recordOffset : (int)Math.Max(0, recordBase.Length - recordOffset - bytes);
			byte[] data = new byte[recordOffset + bytes + tail];
			Buffer.BlockCopy(recordBase, 0, data, 0, recordOffset);
			Buffer.BlockCopy(recordBase, recordBase.Length - tail, data, (int)(recordOffset + bytes), tail);
			audio.Data = data;
			basePosition = recordOffset * 1000.0 / audio.BytesPerSec;
		}

		private void StopMoving()
		{
			if (audio != null && clock.IsRunning)
			{
				Update();
				basePosition = Position();
				if (state == Recording)
				{
					basePosition = recordOffset * 1000.0 / audio.BytesPerSec + clock.Elapsed.TotalMilliseconds;
					basePosition = Math.Min(basePosition, audio.Duration);
					Flush();
					recEnd = DateTime.Now;
				}
			}
			clock.Reset();
			state = Stopped;
			rate = 0;
			if (monitor != null)
			{
				monitor.Dispose();
				monitor = null;
			}
		}

		private void StartMonitor()
		{
			monitor = new Timer(OnMonitor, null, 50, 50);
		}

		/// <summary>Stops at either end, and keeps the working file of a recording up to date.</summary>
		private void OnMonitor(object unused)
		{
			bool ended = false;
			lock (this)
			{
				if (monitor == null || audio == null) return;
				if (state == Recording)
				{
					if (clock.ElapsedMilliseconds - lastFlush >= 1000)
					{
						Update();
						Flush();
					}
					return;
				}
				double pos = basePosition + clock.Elapsed.TotalMilliseconds * rate;
				if ((rate > 0 && pos >= audio.Duration) || (rate < 0 && pos <= 0))
				{
					StopMoving();
					ended = true;
				}
			}
			if (ended)
			{
				callback.Post("OnPlayStoped");
			}
		}
		#endregion

		#region working files
		private void Flush()
		{
			if (workingId == null)
			{
				workingId = Guid.NewGuid().ToString("N");
			}
			try
			{
				Directory.CreateDirectory(EngineSettings.WorkingFolder);
				audio.Save(Path.Combine(EngineSettings.WorkingFolder, workingId + ".wav"));
				File.WriteAllText(Path.Combine(EngineSettings.WorkingFolder, workingId + ".path"), filePath ?? string.Empty);
				RecordingFileRecover.Active(workingId, true);
			}
			catch (IOException)
			{
			}
			lastFlush = clock.ElapsedMilliseconds;
		}

		private void DeleteWorkingFiles()
		{
			if (workingId == null) return;
			RecordingFileRecover.Delete(workingId);
			RecordingFileRecover.Active(workingId, false);
			workingId = null;
		}
		#endregion
	}
}
