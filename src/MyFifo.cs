/*
 * Keeps at most maxDepth items, dropping the oldest when an Add goes over; a negative depth means
 * no limit.
 */
using DebugStuff;

namespace FenvaTra
{
    //=======================================================================
    public class MyFifo<T> : MyArrayList<T>
    {
        public int maxDepth = -1;

        public MyFifo(int max_size = -1)
        {
            this.maxDepth = max_size;
        }
        public new void Add(T t)
        {
            base.Add(t);

            if (this.maxDepth >= 0 && this.Count > this.maxDepth)
                this.RemoveAt(0);
        }
     }
}
