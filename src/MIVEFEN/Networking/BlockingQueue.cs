using System;
using System.Collections.Generic;
using System.Threading;

namespace MIVEFEN.Networking
{
	/// <summary>
	/// A thread-safe queue which enables a thread to dequeue messages in a blocking or
	/// non-blocking fashion
	/// </summary>
	sealed class BlockingQueue<T> : IBlockingQueue<T>, IDisposable where T : class
	{
		private bool disposed = false;

		private Queue<T> _queue = new Queue<T>();
		private object _lock = new object();

		private AutoResetEvent _waitHandle = new AutoResetEvent(false);
		private EventWaitHandle _defaultShutdownHandle = new ManualResetEvent(false);
		private EventWaitHandle _shutdownHandle;

		internal BlockingQueue() { _shutdownHandle = _defaultShutdownHandle; }

		/// <summary>
		/// Enqueue a message on the queue
		/// </summary>
		public void Enqueue(T message)
		{
			// Every public operation throws once Close has run.
			if (this.disposed)
				throw new ObjectDisposedException("MessageQueue.waitHandle");

			lock (_lock)
			{
				_queue.Enqueue(message);
			}

			// Signalled outside the lock; a blocked Dequeue wakes and retries under the lock.
			_waitHandle.Set();
		}

		/// <summary>
		/// Non blocking dequeue. If there are no messages on the queue, returns null.
		/// </summary>
		public T DequeueNonBlocking()
		{
			if (this.disposed)
				throw new ObjectDisposedException("MessageQueue.waitHandle");

			lock (_lock)
			{
				// An empty Queue throws InvalidOperationException; it is turned into a null result
				// here.
				try { return _queue.Dequeue(); }
				catch (InvalidOperationException) { return null; }
			}
		}

		/// <summary>
		/// Blocking dequeue. Will block forever until a message is available.
		/// Returns null if the queue is shutdown.
		/// </summary>
		public T Dequeue()
		{
			if (this.disposed)
				throw new ObjectDisposedException("MessageQueue.waitHandle");

			WaitHandle[] handles = new WaitHandle[] {
				_waitHandle,
				_shutdownHandle
			};

			T message = null;

			while (true)
			{
				lock (_lock)
				{
					try { message = _queue.Dequeue(); }
					catch (InvalidOperationException) { }
				}

				// Wait index 1 is the shutdown handle, so a shutdown signal ends the wait with
				// null.
				if (message != null)
					return message;
				else if (WaitHandle.WaitAny(handles) == 1)
					return null;
			}
		}

		/// <summary>
		/// Blocking dequeue with timeout. Will block for up to 'timeout' milliseconds
		/// until a message on the queue is available. Returns null if the queue
		/// has been shutdown or the timeout expires
		/// </summary>
		public T Dequeue(int timeout)
		{

			if (this.disposed)
				throw new ObjectDisposedException("MessageQueue.waitHandle");

			WaitHandle[] handles = new WaitHandle[] {
				_waitHandle,
				_shutdownHandle
			};

			T message = null;
			while (true)
			{
				lock (_lock)
				{
					try { message = _queue.Dequeue(); }
					catch (InvalidOperationException) { }
				}

				if (message != null)
					return message;
				else
				{
					// The timeout restarts on each loop pass, so total waiting can exceed it if
					// the queue is signalled but emptied by another reader.
					int result = WaitHandle.WaitAny(handles, timeout);
					if (result == 1 || result == WaitHandle.WaitTimeout)
						return null;
				}
			}
		}

		public IBlockingQueue<T> GetForNewPeer()
		{
			return this;
		}

		/// <summary>
		/// Replaces the default shutdown handle; set it before any thread starts waiting, as the
		/// handle list is captured when Dequeue begins.
		/// </summary>
		public void SetShutdownWaitHandle(EventWaitHandle shutdownHandle)
		{
			_shutdownHandle = shutdownHandle;
		}

		public void Close()
		{
			_defaultShutdownHandle.Set();
			_waitHandle.Reset();
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		void IDisposable.Dispose()
		{
			Close();
		}

		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.disposed = true;
				try { _waitHandle.Close(); }
				catch (Exception) { }
			}
		}
	}
}
