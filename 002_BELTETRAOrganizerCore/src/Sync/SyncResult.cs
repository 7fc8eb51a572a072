/*
 * Collects the SyncActionResults of a run and reports them as per-category counts and as message
 * lists for successes and errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BELTETRA.Organizer.Core.Sync
{
	public class SyncResult
	{
		public SyncResult()
		{
			results = new List<SyncActionResult>();
		}

		/// <summary>
		/// Groups the results by Category and emits one "Category: count" line per group. The lines
		/// are sorted as whole strings, which orders them by category name first. Example: two
		/// results in category A and one in B give "A: 2" then "B: 1". With no results the sequence
		/// is empty.
		/// </summary>
		public IEnumerable<string> Summary
		{
			get
			{
				List<string> summaryOutput = new List<string>();
				var classifiedResults = results.GroupBy(r => r.Category);

				foreach (var categoryResults in classifiedResults)
				{
					summaryOutput.Add(categoryResults.Key + ": " + categoryResults.Count().ToString());
				}

				return summaryOutput.OrderBy(r => r);
			}
		}

		public IEnumerable<string> Results
		{
			get
			{
				return GetMessagesByType(SyncActionResultType.Success);
			}
		}

		public IEnumerable<string> ErrorMessages
		{
			get
			{
				return GetMessagesByType(SyncActionResultType.Error);
			}
		}

		public void Add(SyncActionResult result)
		{
			results.Add(result);
		}
	
		/// <summary>
		/// Counts every result added, whatever its type or category.
		/// </summary>
		public int Count
		{
			get { return results.Count; }
		}

		/// <summary>
		/// Deferred query over the live list, so results added after a property is read still
		/// appear once the sequence is enumerated.
		/// </summary>
		private IEnumerable<string> GetMessagesByType(SyncActionResultType type)
		{
			return results
				.Where(r => r.Type == type)
				.Select(r => r.Message);
		}

		private IList<SyncActionResult> results;
	}
}
