/*
 * Defines an exception whose only constructor just forwards its message to Exception.
 */
using System;

namespace FileViewer.FileParser
{
	public class FileCollectionException : Exception
	{
		public FileCollectionException(string message) : base(message) { }
	}
}
