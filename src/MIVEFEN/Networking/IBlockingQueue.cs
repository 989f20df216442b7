/*
 * Contract for a queue of class-typed messages. It offers blocking, timed and non-blocking
 * dequeue, closing, per-peer copies and a shutdown wait handle.
 */
using System.Threading;

namespace MIVEFEN.Networking
{
    public interface IBlockingQueue<T> where T : class
    {
        void Enqueue(T message);

        T Dequeue();

        T Dequeue(int timeout);

        T DequeueNonBlocking();

        void Close();

        IBlockingQueue<T> GetForNewPeer();

        void SetShutdownWaitHandle(EventWaitHandle shutdownHandle);
    }
}
