/*
 * Holds scored moves in two parallel 81-slot arrays and sorts them by score, highest first, so the
 * search can try the best-looking moves first. Moves are stored as bytes, so a move value must lie
 * in 0–255.
 */
using System;

namespace Ninuki
{
    class SortedMove
    {
        public const long maxLongValue = long.MaxValue;
        public const long minLongValue = long.MinValue;
        private const int nRo = GameContext.nRo;
        protected long[] scores;
        protected byte[] moves;
        public int count;
        public int Count { get { return count; } }
        public SortedMove()
        {
            scores = new long[81];
            moves = new byte[81];
            scores[0] = maxLongValue;
            moves[0] = 0; // 番兵
            count = 0;
        }
        /// <summary>
        /// The indexer, Score and ReviseScore all throw once an index reaches count.
        /// </summary>
        public byte this[int ix]
        {
            get
            {
                if (ix >= count) throw new Exception("Panic!");
                return moves[ix];
            }
        }
        public long Score(int ix)
        {
            if (ix >= count) throw new Exception("Panic!");
            return scores[ix];
        }
        public void ReviseScore(int ix, long score)
        {
            if (ix >= count) throw new Exception("Panic");
            scores[ix] = score;
        }
        /// <summary>
        /// Writes at index count with no check of its own; an 82nd Add overruns the arrays and
        /// throws.
        /// </summary>
        public void Add(long score, int move)
        {
            scores[count] = score;
            moves[count] = (byte)move;
            count++;
        }
        
        /// <summary>
        /// With count 0 or 1, QuickSort returns at once.
        /// </summary>
        public void Sort()
        {
            QuickSort(0, count - 1);
        }
        /// <summary>
        /// Partitions around the middle score: r skips scores above the pivot, l skips scores below
        /// it, and each out-of-place pair is swapped together with its move. For example, scores 3,
        /// 9, 5 take pivot 9, swap to 9, 3, 5 and split at l = 0. The right part then takes pivot 3
        /// and swaps to 9, 5, 3. Equal scores may end in any order.
        /// </summary>
        void QuickSort(int ix1, int ix2)
        {
            if (ix1 >= ix2) return;
            long pivot = scores[(ix1 + ix2) / 2];
            int r = ix1;
            int l = ix2;
            while (true)
            {
				while (r < ix2 && scores[r] > pivot) r++;		// 降順
				while (l > ix1 && scores[l] < pivot) l--;		// 降順
                if (r >= l)
                {
                    break;
                }
                else
                {
                    long tmp = scores[r];
                    byte mtmp = moves[r];
                    scores[r] = scores[l];
                    moves[r] = moves[l];
                    scores[l] = tmp;
                    moves[l] = mtmp;
                    ++r;
                    --l;
                }
            }
            QuickSort(ix1, l);
            QuickSort(l + 1, ix2);
        }
    }
}
