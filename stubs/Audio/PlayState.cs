// Stand-in: the audio engine's state object (IPlayState), a snapshot of a control's state.
namespace AudioProc
{
	public sealed class PlayState
	{
		private readonly uint state;

		internal PlayState(uint state)
		{
			this.state = state;
		}

		public uint GetState()
		{
			return state;
		}
	}
}
