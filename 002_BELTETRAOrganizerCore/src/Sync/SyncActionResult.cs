/*
 * Immutable outcome entry for one sync action, holding its type, category and message, which are
 * set only in the constructor.
 */
using System;

namespace BELTETRA.Organizer.Core.Sync
{
	public class SyncActionResult
	{
		public SyncActionResult(SyncActionResultType type, string category, string message)
		{
			this.Type = type;
			this.Category = category;
			this.Message = message;
		}

		public string Message { get; private set; }

		public string Category { get; private set; }

		public SyncActionResultType Type { get; private set; }
	}
}
