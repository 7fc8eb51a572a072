using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BELTETRA.Organizer.Core.Threading
{
	/// <summary>
	/// Index 0 is always the next item. Prioritized items are inserted at the front, so the most
	/// recently prioritized one comes out first.
	/// </summary>
	public class LockingPriorityQueue<T> : IEnumerable<T>
	{
		public LockingPriorityQueue()
		{
			this.data = new List<T>();
		}
		
		public Maybe<T> TryPeek()
		{
			lock (this)
			{
				if (IsEmpty)
				{
					return Maybe<T>.Empty;
				}
				else
				{
					return new Maybe<T>(data[0]);
				}
			}
			
		}
		
		public Maybe<T> TryDequeue()
		{
			lock (this)
			{
				// This nests inside the outer lock, which is allowed because the monitor is
				// re-entrant, so peek and remove act as one atomic step.
				var result = TryPeek();
				if (result.HasValue)
				{
					data.RemoveAt(0);
				}
				return result;
			}
		}

		/// <summary>
		/// Add the specified value to the queue.
		/// </summary>
		/// <param name="value">The value to add to the queue.</param>
		public void Enqueue(T value)
		{
			lock(this)
			{
				data.Add(value);
			}
		}

		/// <summary>
		/// Place a value in the queue so that it will be dequeued next.
		/// </summary>
		/// <param name="value">The value to dequeue next.</param>
		public void EnqueueWithPriority(T value)
		{
			lock (this)
			{
				data.Insert(0, value);
			}
		}

		/// <summary>
		/// Place a value in the queue so that it will be dequeued next. If the value already exists in the queue, it will be removed from its current position.
		/// </summary>
		/// <param name="value">The value to dequeue next.</param>
		public void Priorize(T value)
		{
			lock (this)
			{
				// Remove drops only the first equal occurrence, so any later duplicates stay where
				// they are.
				data.Remove(value);
				data.Insert(0, value);
			}
		}

		/// <summary>
		/// If the value exists in the queue, it will be removed.
		/// </summary>
		/// <param name="value">The value to remove from the queue.</param>
		public void Dequeue(T value)
		{
			lock (this)
			{
				data.Remove(value);
			}
		}

		/// <summary>
		/// Clears the contents of the queue.
		/// </summary>
		public void Clear()
		{
			lock (this)
			{
				data.Clear();
			}
		}

		/// <summary>
		/// Whether the queue has 0 elements in it.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return Count == 0;
			}
		}

		/// <summary>
		/// The amount of items in the queue.
		/// </summary>
		public int Count
		{
			get
			{
				lock (this)
				{
					return data.Count;
				}
			}
		}

		/// <summary>
		/// This returns the live list enumerator without a lock. A concurrent change throws during
		/// enumeration.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			return data.GetEnumerator();
		}
	
		IEnumerator IEnumerable.GetEnumerator()
		{
			return data.GetEnumerator();
		}

		IList<T> data;
	}
}
