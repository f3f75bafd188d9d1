/*
 * Produces the k-element combinations of an array by rank. GetCombination(n) turns a rank from 0
 * to C(items, k) - 1 into one combination without generating the earlier ones, using the
 * combinatorial number system. The object is its own enumerator, so GetEnumerator resets the
 * single cursor held in current. Choose computes binomial coefficients and throws
 * OverflowException when an intermediate product exceeds a long.
 */
using System;
using System.Collections;

namespace Kutuphanem.Matematiksel
{
    public class Combination<T> : IEnumerable, IEnumerator
    {
        private T[] items;
        private int atATime;
        private long count;
        private int current = -1;

        public Combination(T[] list, int n)
        {
            items = list;
            atATime = n;
            // count is fixed at construction; the array is kept by reference, so later changes to
            // its elements show up in later combinations.
            count = Choose(items.Length, atATime);
        }

        public T[] GetCombination(long n)
        {
            // Valid ranks run from 0 to count - 1.
            if (n >= count)
            {
                throw new System.ArgumentOutOfRangeException(
                    string.Format("Requested combination ({0}) exceeds number of combinations ({1})", n, count));
            }

            T[] combination = new T[atATime];
            int[] indices = new int[atATime];

            int x = items.Length;
            int y = atATime;

            // The rank is inverted (count - 1 - n) and the indices are mirrored (Length - 1 -
            // index), so rank 0 is the first items in order. Example with {A,B,C,D} and k=2: n=0
            // gives i=5, then indices 3 and 2, which mirror to positions 0 and 1, giving {A,B};
            // n=5 gives i=0, then indices 1 and 0, giving {C,D}.
            long i = Choose(x, y) - 1 - n;
            for (int j = 0; j < atATime; j++)
            {
                indices[j] = LargestV(x, y, i);
                i -= Choose(indices[j], y);
                x = indices[j];
                y--;
            }

            for (int j = 0; j < atATime; j++)
            {
                combination[j] = items[items.Length - 1 - indices[j]];
            }

            return combination;
        }

        /// <summary>
        /// The int index is widened to long for GetCombination.
        /// </summary>
        public T[] this[int n]
        {
            get { return GetCombination(n); }
        }

        private int LargestV(int a, int b, long x)
        {
            // Finds the largest v below a with C(v, b) <= x; because C(v, b) is 0 for any v < b,
            // the loop stops there at the latest.
            int v = a - 1;

            while (Choose(v, b) > x)
            {
                v--;
            }

            return v;
        }

        // 從n次取k次的所有組合的個數
        private long Choose(int n, int k)
        {
            long result = 0;

            if (n < 0 || k < 0)
            {
                throw new System.ArgumentOutOfRangeException("Invalid negative parameter in Choose()");
            }

            if (n < k)
            {
                result = 0; 
            }
            else if (n == k || k == 0)
            {
                result = 1;
            }
            else
            {
                int j, l;

                if (k < (n - k))
                {
                    j = (n - k);
                    l = k;
                }
                else
                {
                    j = k;
                    l = n - k;
                }

                // j is the larger of k and n-k, so the loop runs min(k, n-k) - 1 times. After step
                // i the running value equals C(j+i, i), so each division is exact. Example C(5,2):
                // j=3, l=2, the start value is 4, then 4*5/2 = 10.
                result = j + 1;

                for (int i = 2; i <= l; ++i)
                {
                    // checked makes a product too large for long throw OverflowException instead
                    // of wrapping.
                    result = checked((result * (j + i)) / i);
                }
            }

            return result;
        }

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Resetting here lets foreach run again over the same instance.
            current = -1;
            return this;
        }

        #endregion

        #region IEnumerator Members

        object System.Collections.IEnumerator.Current
        {
            // The combination is recomputed each time Current is read.
            get { return GetCombination(current); }
        }

        bool System.Collections.IEnumerator.MoveNext()
        {
            current++;

            // Enumeration stops when current reaches count; when k exceeds the item count, count
            // is 0 and nothing is yielded.
            return (current < count);
        }

        void System.Collections.IEnumerator.Reset()
        {
            current = -1;
        }

        #endregion
    }
}
