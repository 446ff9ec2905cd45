namespace Zalnodor.Music.File
{
	public interface IAvailableChecker
	{
		/// <summary>
		/// ムービーファイルであるか？
		/// </summary>
		bool CheckMovie(string filePath);
	}
}
