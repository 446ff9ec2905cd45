namespace Zalnodor.Music.Types
{
	/// <summary>
	/// 再生停止の理由
	/// </summary>
	public enum PlaybackStopState
	{
		MediaEnded,
		UserStop
	}
}
