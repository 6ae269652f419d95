using System;

namespace Talrevan.Utils
{
	public sealed class CodingUtils
	{
		/// <summary>
		/// A precondition on the caller's arguments.
		/// </summary>
		public static void Ensure(bool condition, string message)
		{
			if (!condition)
				throw new ArgumentException(message);
		}

		/// <summary>
		/// An assertion on the state reached.
		/// </summary>
		public static void Require(bool condition, string message)
		{
			if (!condition)
				throw new InvalidOperationException(message);
		}
	}
}
