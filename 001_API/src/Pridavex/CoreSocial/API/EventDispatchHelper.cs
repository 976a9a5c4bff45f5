using System;

namespace Pridavex.CoreSocial.API
{
	internal static class EventDispatchHelper
	{
		/// <summary>
		/// A null handler (no subscribers) raises nothing. The handler arrives as a copy, so a
		/// subscriber leaving meanwhile does not matter.
		/// </summary>
		public static void Raise<T>(EventHandler<T> handler, object sender, T args) where T : EventArgs
		{
			if (handler != null)
				handler(sender, args);
		}
	}
}
