/*
 * Local stand-in for the Bmob SDK and its cloud: the refusal exception, the update answer and the
 * SDK's debug log, which writes through the printer the game registers.
 */
using System;

namespace cn.bmob.exception
{
	/// <summary>A refusal by the cloud, handed to the callback.</summary>
	public class BmobException : Exception
	{
		public BmobException(string message) : base(message) { }
	}
}

namespace cn.bmob.response
{
	/// <summary>The answer to an update.</summary>
	public class UpdateCallbackData
	{
		public string updatedAt { get; set; }
	}
}

namespace cn.bmob.tools
{
	/// <summary>The SDK's log: messages at or above level go to the registered printer.</summary>
	public static class BmobDebug
	{
		public enum Level { TRACE, DEBUG, INFO, WARN, ERROR }

		public static Level level = Level.INFO;

		static Action<object> printer;

		public static void Register(Action<object> print) { printer = print; }

		internal static void Log(Level at, string message)
		{
			if (printer != null && at >= level) printer("[Bmob] " + message);
		}
	}
}
