using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace BELTETRA.Organizer.Core.Threading
{
	/// <summary>
	/// Items enqueued with priority sit on a stack and always come out before the FIFO queue. Among
	/// themselves they come out last-in, first-out.
	/// </summary>
	public class ConcurrentPriorityQueue<T> : IEnumerable<T>
	{
		public ConcurrentPriorityQueue()
		{
			priorityStack = new ConcurrentStack<T>();
			queue = new ConcurrentQueue<T>();
		}

		/// <summary>
		/// Perform a peek on both the stack and the queue.
		/// </summary>
		/// <returns>
		/// If the the stack contains elements, peek the stack, else peek the queue.
		/// </returns>
		public Maybe<T> TryPeek()
		{
			lock (this)
			{
				T value;
				if (priorityStack.TryPeek(out value))
				{
					return new Maybe<T>(value);
				}
				else
				{
					if (queue.TryPeek(out value))
					{
						return new Maybe<T>(value);
					}
					return Maybe<T>.Empty;
				}
			}
		}

		/// <summary>
		/// Perform a dequeue from both the stack and the queue.
		/// </summary>
		/// <returns>
		/// If the the stack contains elements, dequeue the stack, else dequeue the queue.
		/// </returns>
		public Maybe<T> TryDequeue()
		{
			lock (this)
			{
				T value;
				if (priorityStack.TryPop(out value))
				{
					return new Maybe<T>(value);
				}
				else
				{
					if (queue.TryDequeue(out value))
					{
						return new Maybe<T>(value);
					}
					return Maybe<T>.Empty;
				}
			}
		}

		/// <summary>
		/// Add a value to the queue.
		/// </summary>
		/// <param name="value">The value to add to the queue</param>
		public void Enqueue(T value)
		{
			lock (this)
			{
				queue.Enqueue(value);
			}
		}

		/// <summary>
		/// Place a value on the priority stack so that it will be the first to be dequeued.
		/// </summary>
		/// <param name="value">The value to place on the priority stack.</param>
		public void EnqueueWithPriority(T value)
		{
			lock (this)
			{
				priorityStack.Push(value);
			}
		}

		/// <summary>
		/// If the value exists in the queue, move it to the priority stack, so that it will be dequeued next.
		/// </summary>
		/// <param name="value">The value to priorize</param>
		/// <returns>True if the value was in the queue, false otherwise.</returns>
		public bool TryPriorize(T value)
		{
			// Drains the whole queue and refills it under the lock, which keeps the relative order
			// of the items that are not prioritized. Enqueue and the dequeue methods take the same
			// lock, so they can't interleave with the refill.
			lock (this)
			{
				bool priorized = false;

				//Clone the queue since we wont be able to iterate the queue.
				Queue<T> localQueue = new Queue<T>();
				// Every equal occurrence is pushed onto the priority stack, not only the first one
				// found.
				DequeueAllWith(v =>
				{
					if (v.Equals(value))
					{
						priorityStack.Push(v);
						priorized = true;
					}
					else
					{
						localQueue.Enqueue(v);
					}
				});

				EnqueueAll(localQueue);
				return priorized;
			}
		}

		/// <summary>
		/// Dequeues the specified value from the stack and/or queue.
		/// </summary>
		/// <param name="value">The value to dequeue.</param>
		/// <returns>True if the value existed in the either/both the stack or queue, false otherwise.</returns>
		public bool TryDequeue(T value)
		{
			lock (this)
			{
				//Since ConcurrentStack doesn't support removing from the middle of the stack we'll need to clear
				//the stack out and only push back those values that don't match the input value - not the most efficient way but
				//there's really no way around it....
				bool removed = RemoveFromStack(value);
				// When the value is found on the stack, the queue is not searched, so a copy still
				// waiting in the queue stays there.
				return removed ? true : RemoveFromQueue(value);
			}
		}

		private bool RemoveFromQueue(T value)
		{
			bool removed = false;

			//Clone the queue since we wont be able to iterate the queue.
			Queue<T> localQueue = new Queue<T>();
			DequeueAllWith(v =>
			{
				if (v.Equals(value))
				{
					removed = true;
				}
				else
				{
					localQueue.Enqueue(v);
				}
			});

			EnqueueAll(localQueue);
			return removed;
		}

		private bool RemoveFromStack(T value)
		{
			bool removed = false;
			T item;

			// The local stack reverses the popped order, and PushAll reverses it again, so the
			// survivors keep their original stack order.
			Stack<T> localStack = new Stack<T>();

			while(priorityStack.TryPop(out item))
			{
				if (item.Equals(value))
				{
					//Item removed from stack
					removed = true;
				}
				else
				{
					//Item pushed ot the local stack, so only one value get pushed back to the priority stack
					localStack.Push(item);
				}
			}

			PushAll(localStack);
			return removed;
		}

		/// <summary>
		/// Clear the priority queue. Threadsafe.
		/// </summary>
		public void Clear()
		{
			lock (this)
			{
				priorityStack.Clear();
				DequeueAllWith(value => { });
			}
		}


		/// <summary>
		/// Determine whether the queue is empty. Threadsafe.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				lock (this)
				{
					// Writers take the same lock, so the two reads give a consistent total.
					return priorityStack.IsEmpty && queue.Count == 0;
				}
			}
		}

		/// <summary>
		/// Returns the number of elements in the queue. Threadsafe.
		/// </summary>
		public int Count
		{
			get
			{
				lock (this)
				{
					return priorityStack.Count + queue.Count;
				}
			}
		}

		/// <summary>
		/// Returns an enumerator that iterates through the queue. Threadsafe.
		/// </summary>
		/// <returns>An enumerator for the queue.</returns>
		/// <remarks>
		/// The enumeration represents a moment-in-time snapshot of the queue.  
		/// It does not reflect any updates to the collection after 
		/// GetEnumerator was called.  The enumerator is safe to use
		/// concurrently with reads from and writes to the queue.
		/// </remarks>
		public IEnumerator<T> GetEnumerator()
		{
			lock (this)
			{
				// The snapshot lists stack items first, in pop order, then queue items: the same
				// order in which they would be dequeued.
				List<T> list = priorityStack.ToList();
				list.AddRange(queue);
				return list.GetEnumerator();
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private void DequeueAllWith(Action<T> action)
		{
			T value;
			while (queue.TryDequeue(out value))
			{
				action(value);
			}
		}

		private void PushAll(Stack<T> stack)
		{
			while (stack.Count > 0)
			{
				priorityStack.Push(stack.Pop());
			}
		}

		private void EnqueueAll(Queue<T> queue)
		{
			while (queue.Count > 0)
			{
				this.queue.Enqueue(queue.Dequeue());
			}
		}

		ConcurrentStack<T> priorityStack;
		ConcurrentQueue<T> queue;
	}
}
