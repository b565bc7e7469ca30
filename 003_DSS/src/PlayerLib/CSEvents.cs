/*
 * Defines event argument types that each carry one snapshot of player or converter data: a numeric
 * value, a volume with its mute flag, left and right levels, a player state, or a converter
 * status. Every value is set once in a constructor and exposed only through a get-only property,
 * so handlers cannot change what the raiser passed.
 */
using System;

namespace DSS.PlayerLib
{
	public class NumericValueEventArgs : EventArgs
	{
		private long value;

		/// <summary>
		/// The parameterless form reports a value of zero, the same as passing 0 to the other
		/// constructor.
		/// </summary>
		public NumericValueEventArgs()
		{
			this.value = 0;
		}

		/// <param name="value"></param>
		public NumericValueEventArgs(long value)
		{
			this.value = value;
		}

		/// <summary>
		/// Value プロパティ
		/// </summary>
		public long Value
		{
			get { return value; }
		}
	}

	public class UpdateVolumeEventArgs : EventArgs
	{
		private int volume;
		private bool mute;

		/// <param name="volume"></param>
		/// <param name="mute"></param>
		public UpdateVolumeEventArgs(int volume, bool mute)
		{
			this.volume = volume;
			this.mute = mute;
		}

		/// <summary>
		/// Volume プロパティ
		/// </summary>
		public int Volume
		{
			get { return volume; }
		}

		/// <summary>
		/// Mute プロパティ
		/// </summary>
		public bool Mute
		{
			get { return mute; }
		}
	}

	public class UpdateLevelEventArgs : EventArgs
	{
		private int left;
		private int right;

		/// <param name="left"></param>
		/// <param name="right"></param>
		public UpdateLevelEventArgs(int left, int right)
		{
			// Left and right are stored as given, with no range check, so the raiser decides the
			// scale of Lch and Rch.
			this.left = left;
			this.right = right;
		}

		/// <summary>
		/// Lch プロパティ
		/// </summary>
		public int Lch
		{
			get { return left; }
		}

		/// <summary>
		/// Rch プロパティ
		/// </summary>
		public int Rch
		{
			get { return right; }
		}
	}


	public class UpdateStateEventArgs : EventArgs
	{
		private PlayerState state;

		/// <param name="state"></param>
		public UpdateStateEventArgs(PlayerState state)
		{
			this.state = state;
		}

		public PlayerState State
		{
			get { return state; }
		}
	}

	public class UpdateConvertStatusEventArgs : EventArgs
	{
		private ConverterStatus status;

		/// <param name="status"></param>
		public UpdateConvertStatusEventArgs(ConverterStatus status)
		{
			this.status = status;
		}


		public ConverterStatus Status
		{
			get { return status; }
		}
	}
}
