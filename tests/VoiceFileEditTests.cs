using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TORNEVAN;
using Xunit;

namespace Tests
{
	/// <summary>Voice File Edit (outlook item 5): the WAV tools on made WAV files, through the screen's own handlers.</summary>
	public class VoiceFileEditTests
	{
		/// <summary>
		/// Set by Run for each test; Wav and the edits write here.
		/// </summary>
		private string _dir;

		// Silence (a faint +-100 hiss) around a tone of amp for half a second, 16-bit PCM.
		private string Wav(string name, int rate, int ch, double freq, int amp)
		{
			// pad is a fifth of a second of hiss on each side; at 44100, pad = 8820 and n = 2 ×
			// 8820 + 22050 = 39690 frames.
			int pad = rate / 5, n = pad * 2 + rate / 2;
			string path = Path.Combine(_dir, name);
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				// The RIFF size is 36 header bytes plus the data, which is the file length minus
				// 8.
				w.Write("RIFF".ToCharArray()); w.Write(36 + n * ch * 2); w.Write("WAVEfmt ".ToCharArray());
				// A 16-byte fmt chunk: format 1 (PCM), byte rate = rate × ch × 2, block align = ch
				// × 2, 16 bits.
				w.Write(16); w.Write((short)1); w.Write((short)ch); w.Write(rate); w.Write(rate * ch * 2);
				w.Write((short)(ch * 2)); w.Write((short)16); w.Write("data".ToCharArray()); w.Write(n * ch * 2);
				for (int i = 0; i < n; i++)
					for (int c = 0; c < ch; c++)
						w.Write(i >= pad && i < n - pad ? (short)(amp * Math.Sin(2 * Math.PI * freq * i / rate)) : (short)(i % 2 == 0 ? 100 : -100));
			}
			return path;
		}

		// Header values and 16-bit samples (bytes for other sizes) of a canonical WAV.
		private class Info { public int Format, Channels, Rate, Bits; public short[] S; public byte[] Data; }

		private static Info Read(string path)
		{
			byte[] b = File.ReadAllBytes(path);
			Assert.Equal("RIFFWAVE", System.Text.Encoding.ASCII.GetString(b, 0, 4) + System.Text.Encoding.ASCII.GetString(b, 8, 4));
			// These fixed offsets hold only while fmt is the first chunk at byte 12, as Wav writes
			// it.
			Info r = new Info { Format = BitConverter.ToInt16(b, 20), Channels = BitConverter.ToInt16(b, 22), Rate = BitConverter.ToInt32(b, 24), Bits = BitConverter.ToInt16(b, 34) };
			int p = 12;
			while (System.Text.Encoding.ASCII.GetString(b, p, 4) != "data") p += 8 + BitConverter.ToInt32(b, p + 4);
			r.Data = new byte[BitConverter.ToInt32(b, p + 4)];
			Array.Copy(b, p + 8, r.Data, 0, r.Data.Length);
			// S reads data as 16-bit samples; for 8-bit output only Data is meaningful.
			r.S = new short[r.Data.Length / 2];
			Buffer.BlockCopy(r.Data, 0, r.S, 0, r.S.Length * 2);
			return r;
		}

		private static int Peak(short[] s, int from, int to)
		{
			int m = 0;
			for (int i = from; i < to; i++) m = Math.Max(m, Math.Abs((int)s[i]));
			return m;
		}

		private static object Get(object o, string name)
		{
			// Unlike StartUi.Get, this does not search base types.
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		// Opens a new project from the program's default set, then outlook item 5.
		private void Run(Action<MainForm, VoiceFileEdit> job)
		{
			_dir = Ui.NewWorkDir();
			// The relative path resolves against the current directory, so the copy lands in the
			// new working folder.
			Directory.CreateDirectory("Default");
			foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default")))
				File.Copy(f, Path.Combine("Default", Path.GetFileName(f)));
			MainForm main = new MainForm();
			main.Show();
			Application.DoEvents();
			// The finally answers No to any prompt on Close, so a failed assertion still closes
			// the form without saving.
			try
			{
				main.CreateProject("VFE", "PA-DA300", _dir);
				((Framework.Controls.OLBar.OLBar)Get(main, "_outlookBar")).Select(5);
				// DoEvents lets the switch to item 5 finish before _activeForm is read.
				Application.DoEvents();
				job(main, Assert.IsType<VoiceFileEdit>(Get(main, "_activeForm")));
			}
			finally { Ui.Answer(main.Close, DialogResult.No); }
		}

		// Sets the files and the function (its option's handler sets the level controls), then Edit; returns the newest log line.
		private static string Edit(VoiceFileEdit v, string input, string output, string option, Action<VoiceFileEdit> level = null)
		{
			((TextBox)Get(v, "txtInputWave")).Text = input;
			((TextBox)Get(v, "txtOutputWave")).Text = output;
			((RadioButton)Get(v, option)).Checked = true;
			// The level is set after the option, because the option's handler resets the level
			// controls.
			if (level != null) level(v);
			Call(v, "btnEdit_Click", v, EventArgs.Empty);
			// Item 0 is taken as the newest line.
			return (string)((ListBox)Get(v, "lstOutput")).Items[0];
		}

		[Fact]
		public void EachFunctionWritesTheChangedWav()
		{
			Run((main, v) =>
			{
				string ok = AppUtil.GetMessage("MSG_RIFF_EDIT_SUCCESS");
				string mono = Wav("mono.wav", 44100, 1, 440, 8000), stereo = Wav("stereo.wav", 44100, 2, 440, 8000);
				string high = Wav("high.wav", 44100, 1, 4000, 8000), low = Wav("low.wav", 22050, 1, 440, 8000);
				Info src = Read(mono);
				// The tone starts after pad = 8820 frames and lasts 22050, so toneEnd = 30870.
				int tone = 8820, toneEnd = tone + 22050;

				Assert.Equal(ok, Edit(v, mono, Path.Combine(_dir, "cut.wav"), "OptSilentDetection"));
				// Cutting the silence leaves about the 22050 tone frames.
				Assert.InRange(Read(Path.Combine(_dir, "cut.wav")).S.Length, 21950, 22050);

				Assert.Equal(ok, Edit(v, mono, Path.Combine(_dir, "gain.wav"), "optGainCorrection", f => ((TrackBar)Get(f, "trcLevelGain")).Value = 6));
				// The peak is expected near twice the source 8000.
				Assert.InRange(Peak(Read(Path.Combine(_dir, "gain.wav")).S, 0, src.S.Length), 15800, 16000);

				Assert.Equal(ok, Edit(v, mono, Path.Combine(_dir, "gate.wav"), "optNoiseGate"));
				short[] gate = Read(Path.Combine(_dir, "gate.wav")).S;
				// The ±100 hiss is gated to zero up to 500 frames before the tone.
				Assert.Equal(0, Peak(gate, 0, tone - 500));
				Assert.InRange(Peak(gate, tone, toneEnd), 7990, 8000);

				Assert.Equal(ok, Edit(v, mono, Path.Combine(_dir, "range.wav"), "optDRange"));
				short[] range = Read(Path.Combine(_dir, "range.wav")).S;
				// The ratio of tone peak to hiss peak must fall below 0.75 of the source's 8000 /
				// 100 = 80, that is, under 60.
				Assert.True((double)Peak(range, tone, toneEnd) / Peak(range, 0, 4410) < 0.75 * 8000 / 100);

				Assert.Equal(ok, Edit(v, high, Path.Combine(_dir, "lpf.wav"), "optLowPassFilter"));
				Assert.InRange(Peak(Read(Path.Combine(_dir, "lpf.wav")).S, tone + 2000, toneEnd), 1, 1000);

				Assert.Equal(ok, Edit(v, mono, Path.Combine(_dir, "hpf.wav"), "optHighPassFilter", f => ((ComboBox)Get(f, "cboHPFilter")).SelectedIndex = 10));
				Assert.InRange(Peak(Read(Path.Combine(_dir, "hpf.wav")).S, tone + 2000, toneEnd), 1, 2000);

				Assert.Equal(ok, Edit(v, mono, Path.Combine(_dir, "mu.wav"), "optLPCMToMew"));
				Info mu = Read(Path.Combine(_dir, "mu.wav"));
				// Format 7, 8 bits, one byte per sample, so the data length equals the source's
				// 39690 samples.
				Assert.Equal(new[] { 7, 8, src.S.Length }, new[] { mu.Format, mu.Bits, mu.Data.Length });

				Assert.Equal(ok, Edit(v, Path.Combine(_dir, "mu.wav"), Path.Combine(_dir, "pcm.wav"), "optMewToLPCM"));
				Info pcm = Read(Path.Combine(_dir, "pcm.wav"));
				Assert.Equal(new[] { 1, 16, src.S.Length }, new[] { pcm.Format, pcm.Bits, pcm.S.Length });
				// One sample inside the tone must survive the round trip within ±300.
				Assert.InRange(pcm.S[tone + 100] - src.S[tone + 100], -300, 300);

				Assert.Equal(ok, Edit(v, mono, Path.Combine(_dir, "down.wav"), "opt44To22"));
				Info down = Read(Path.Combine(_dir, "down.wav"));
				// The rate and the frame count both halve.
				Assert.Equal(new[] { 22050, src.S.Length / 2 }, new[] { down.Rate, down.S.Length });

				Assert.Equal(ok, Edit(v, low, Path.Combine(_dir, "up.wav"), "opt22To44"));
				Info up = Read(Path.Combine(_dir, "up.wav"));
				Assert.Equal(new[] { 44100, Read(low).S.Length * 2 }, new[] { up.Rate, up.S.Length });

				Assert.Equal(ok, Edit(v, stereo, Path.Combine(_dir, "mono2.wav"), "optStereoToMonaural"));
				Info m2 = Read(Path.Combine(_dir, "mono2.wav"));
				Assert.Equal(new[] { 1, src.S.Length }, new[] { m2.Channels, m2.S.Length });
				// One log line per edit: 11 edits.
				Assert.Equal(11, ((ListBox)Get(v, "lstOutput")).Items.Count);
			});
		}

		[Fact]
		public void MissingAndNonWavInputAreLoggedAndClearEmptiesTheLog()
		{
			Run((main, v) =>
			{
				File.WriteAllText(Path.Combine(_dir, "text.wav"), "not a wave file");
				Assert.Equal(AppUtil.GetMessage("MSG_RIFF_EDIT_FILENOTFOUND"), Edit(v, Path.Combine(_dir, "none.wav"), Path.Combine(_dir, "o.wav"), "optGainCorrection"));
				Assert.Equal(AppUtil.GetMessage("MSG_RIFF_EDIT_NOTAVAILABLE"), Edit(v, Path.Combine(_dir, "text.wav"), Path.Combine(_dir, "o.wav"), "optGainCorrection"));
				// Neither failure writes an output file.
				Assert.False(File.Exists(Path.Combine(_dir, "o.wav")));
				((MenuItem)Get(v, "mnuClear")).PerformClick();
				Assert.Empty(((ListBox)Get(v, "lstOutput")).Items);
			});
		}

		[Fact]
		public void OutputTakesTheInputExtensionWhenItDiffers()
		{
			Run((main, v) =>
			{
				string input = Wav("in.wav", 44100, 1, 440, 8000);
				foreach (string name in new[] { "a", "b.WAV", "c.mp3" })
					Edit(v, input, Path.Combine(_dir, name), "optGainCorrection");
				// "a" gains .wav, "b.WAV" is kept as its extension matches apart from case, and
				// "c.mp3" gets .wav appended.
				Assert.True(File.Exists(Path.Combine(_dir, "a.wav")) && File.Exists(Path.Combine(_dir, "b.WAV")) && File.Exists(Path.Combine(_dir, "c.mp3.wav")));
				Assert.False(File.Exists(Path.Combine(_dir, "a")) || File.Exists(Path.Combine(_dir, "c.mp3")));
			});
		}

		[Fact]
		public void ResultCodesGiveTheirMessages()
		{
			Run((main, v) =>
			{
				string silent = Wav("silent.wav", 44100, 1, 440, 0);
				// With amp 0 the file is hiss throughout, so there is nothing to cut.
				Assert.Equal(AppUtil.GetMessage("MSG_RIFF_EDIT_NOTSEGMENTABLE"), Edit(v, silent, Path.Combine(_dir, "o.wav"), "OptSilentDetection"));
				Assert.Equal(AppUtil.GetMessage("MSG_RIFF_EDIT_NOTAVAILABLE"), Edit(v, silent, Path.Combine(_dir, "o.wav"), "optStereoToMonaural"));
				// The output folder does not exist.
				Assert.Equal(AppUtil.GetMessage("MSG_RIFF_EDIT_UNKNOWNERR"), Edit(v, silent, Path.Combine(_dir, "no/such/dir.wav"), "optGainCorrection"));
				// The not-segmentable code means that only for the silence cut; any other code is an unknown error.
				Assert.Equal(AppUtil.GetMessage("MSG_RIFF_EDIT_UNKNOWNERR"), Call(v, "GetResultString", -2));
				Assert.Equal(AppUtil.GetMessage("MSG_RIFF_EDIT_UNKNOWNERR"), Call(v, "GetResultString", 7));
			});
		}
	}
}
