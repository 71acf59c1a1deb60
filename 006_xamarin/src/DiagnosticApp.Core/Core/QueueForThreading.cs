using System.Collections.Generic;

namespace QuavaRel.MenuProtocol.Threading
{
	/// <summary>
	/// Bounded queue of work items shared between the callers and the commander thread.
	/// </summary>
	internal class QueueForThreading<T> where T : class
	{
		private readonly Queue<T> _queue = new Queue<T>();
		private readonly int _maxItems;
		private readonly object _lock = new object();
		private bool _running;

		public QueueForThreading(int maxItems)
		{
			_maxItems = maxItems;
		}

		public void Run()
		{
			lock (_lock)
			{
				_running = true;
			}
		}

		public void Exit()
		{
			lock (_lock)
			{
				_running = false;
				System.Threading.Monitor.PulseAll(_lock);
			}
		}

		public void Enqueue(T item)
		{
			lock (_lock)
			{
				while (_running && _queue.Count >= _maxItems)
				{
					System.Threading.Monitor.Wait(_lock);
				}
				if (!_running)
				{
					return;
				}
				_queue.Enqueue(item);
			}
		}

		public T Dequeue()
		{
			lock (_lock)
			{
				if (_queue.Count == 0)
				{
					return null;
				}
				T item = _queue.Dequeue();
				System.Threading.Monitor.PulseAll(_lock);
				return item;
			}
		}

		public void RemoveAllItems()
		{
			lock (_lock)
			{
				_queue.Clear();
				System.Threading.Monitor.PulseAll(_lock);
			}
		}
	}
}
