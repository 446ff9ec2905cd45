namespace Zalnodor.Music.File.QTML
{
	static class QTMLWrapper
	{
		/// <summary>
		/// The one lock for every call into QuickTime.
		/// </summary>
		public static readonly object LockObject = new object();
	}
}
