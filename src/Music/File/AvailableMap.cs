/*
 * Maps a key to the checker that decides whether a file is a movie. The only default entry tests
 * the file extension against a case-insensitive set, so "clip.MP4" counts as a movie while
 * "song.wav" does not.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Zalnodor.Music.File
{
	public static class AvailableMap
	{
		public static readonly IDictionary<string, IAvailableChecker> Default = new Dictionary<string, IAvailableChecker>
		{
			{ "11JJN", new MovieExtensionChecker() }
		};

		/// <summary>
		/// Tells a movie file from an audio file by its extension.
		/// </summary>
		private class MovieExtensionChecker : IAvailableChecker
		{
			private static readonly HashSet<string> MovieExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
			{
				".mov", ".qt", ".mp4", ".m4v", ".3gp", ".3g2", ".avi", ".mpg", ".mpeg"
			};

			public bool CheckMovie(string filePath)
			{
				return MovieExtensions.Contains(Path.GetExtension(filePath));
			}
		}
	}
}
