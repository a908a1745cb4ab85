/*
 * Appends one timestamped line per call to a single log file in the program's base directory, laid
 * out as time, [level], [source] and then the message. Exceptions are written with their full
 * ToString text, stack trace included, after the message and a colon.
 */
using System;
using System.IO;

namespace RENROZA
{
	public class Logger
	{
		// One log file for the program, next to its executable.
		private static readonly string LogFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RENROZA.log");

		public static void LogInfo(string message, string source)
		{
			WriteLine("INFO", source, message);
		}

		public static void LogException(Exception ex, string message, string source)
		{
			WriteLine("ERROR", source, message + ": " + ex);
		}

		private static void WriteLine(string level, string source, string message)
		{
			File.AppendAllText(LogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + level + "] [" + source + "] " + message + Environment.NewLine);
		}
	}
}
