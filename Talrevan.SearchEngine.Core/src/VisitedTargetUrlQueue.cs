/*
 * Keeps two thread-safe collections: a set of target pages already analysed, shared process-wide
 * through one static instance, and a first-in first-out queue of page groups still waiting. Add on
 * the visited set checks and marks in one step.
 */
using System.Collections;
using System.Collections.Generic;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core
{
    /// <summary>
    /// The target pages already analysed in this process, so that no page is read twice.
    /// </summary>
    public class VisitedTargetUrlQueue
    {
        public static readonly VisitedTargetUrlQueue SingletonInstance = new VisitedTargetUrlQueue();
        private Hashtable visited = Hashtable.Synchronized(new Hashtable());

        public int Count
        {
            get { return visited.Count; }
        }

        public void Reset()
        {
            visited.Clear();
        }

        /// <summary>
        /// Only the group's first URL counts. For example, path /a with post data x=1 gives
        /// "/a?x=1", so groups that agree there count as one page. A group with no URLs makes the
        /// indexing throw.
        /// </summary>
        internal static string Key(TargetUrlGroup group)
        {
            return group.TargetUrls[0].Path + "?" + group.TargetUrls[0].PostData;
        }

        internal bool Contains(TargetUrlGroup group)
        {
            return visited.ContainsKey(Key(group));
        }

        /// <summary>Marks the group visited; false when it already was.</summary>
        internal bool Add(TargetUrlGroup group)
        {
            // The check and the insert share one lock, so when two threads add the same key only
            // one gets true. The synchronized table by itself makes each call atomic, but not the
            // pair.
            lock (visited.SyncRoot)
            {
                if (visited.ContainsKey(Key(group))) return false;
                visited.Add(Key(group), null);
                return true;
            }
        }
    }

    /// <summary>
    /// Target page groups waiting to be analysed.
    /// </summary>
    public class TargetUrlQueue
    {
        private Queue<TargetUrlGroup> queue = new Queue<TargetUrlGroup>();

        public int Count
        {
            get { lock (queue) return queue.Count; }
        }

        public void Reset()
        {
            lock (queue) queue.Clear();
        }

        internal void Enqueue(TargetUrlGroup group)
        {
            lock (queue) queue.Enqueue(group);
        }

        internal TargetUrlGroup Dequeue()
        {
            // An empty queue gives null rather than an exception.
            lock (queue) return queue.Count == 0 ? null : queue.Dequeue();
        }
    }
}
