/*
 * Chooses a computer move by a negamax search with alpha-beta cutoffs over copies of the position.
 * StartThinking copies the game into topGC, Think fills best_moves with the moves that share the
 * best score, and GetMove picks one of them at random, so the three are called in that order.
 * Candidate squares come from NeedCheck. Each is scored one ply deep, sorted best first by
 * SortedMove, then searched level plies further. A move after which the opponent IsLosed ends the
 * search at once with maxScore.
 */
using System;
using System.Collections.Generic;

namespace Ninuki
{
    class PlayerBase
    {
        const int nRo = GameContext.nRo;
        const long maxScore = EvaluaterBase.maxScore;
        public int level;
        string name;
        bool isHuman;
        /// <summary>
        /// Position set by StartThinking; the search only works on NewCopy results of it and never
        /// calls Put on topGC itself.
        /// </summary>
        EvaluaterBase topGC;
        /// <summary>
        /// Keys are the moves tied at bestScore and the values are unused; the sorted keys let
        /// GetMove pick one by index.
        /// </summary>
        SortedList<int,object> best_moves;
        long bestScore;
        Random rand;
        public PlayerBase(string name, bool isHuman, int level)
        {
            rand = new Random();
            this.name = name;
            this.isHuman = isHuman;
            this.level = level;
            topGC=new EvaluaterBase();
            best_moves = new SortedList<int, object>();
        }
        public bool IsHuman { get { return isHuman; } }
        public string Name { get { return name; } }
        public void StartThinking(GameContext gc)
        {
            topGC.CopyFrom(gc);
        }
        /// <summary>
        /// Rebuilds best_moves and bestScore from topGC; the result is read through GetMove.
        /// </summary>
        public void Think()
        {
            best_moves.Clear();
            bestScore = -maxScore;
            // Fixed opening with no search: on a board with 81 empty squares play XY(4,4), and
            // when only that square is taken by black, answer at XY(4,5).
            if (topGC.NumSpace == 81)
            {
                best_moves.Clear();
                best_moves.Add(GameContext.XY(4, 4), null);
                bestScore = 0;
            }
            else if (topGC.NumSpace == 80 && topGC.BoardIsBlack(GameContext.XY(4, 4)))
            {
                best_moves.Clear();
                best_moves.Add(GameContext.XY(4, 5), null);
                bestScore = 0;
            }
            else
            {
                // 手を評価し、SortedMoveに加える
                SortedMove sm = new SortedMove();
                for (int i = 0; i < nRo; i++)
                {
                    for (int j = 0; j < nRo; j++)
                    {
                        int move = GameContext.XY(j, i);
                        if (topGC.NeedCheck(move))
                        {
                            EvaluaterBase nextGC = topGC.NewCopy();
                            nextGC.Put(move);
                            // Negated to give the score from this player's side, as at every level
                            // of the search below; these one-ply scores only set the search order.
                            long score = -nextGC.Evaluate();
                            if (nextGC.IsLosed)
                            {	// 相手を再起不能にする手がある時はそれで終了
                                bestScore = maxScore;
                                best_moves.Clear();
                                best_moves.Add(move, null);
                                return;
                            }
                            sm.Add(score, move);
                        }
                    }
                }
                // Descending order tries the most promising moves first, which makes cutoffs in
                // Max come sooner.
                sm.Sort();
                for (int i = 0; i < sm.Count; i++)
                {
                    EvaluaterBase nextGC = topGC.NewCopy();
                    nextGC.Put(sm[i]);
                    long score;
                    if (nextGC.IsLosed)
                        score = maxScore;	// 相手を再起不能にできる場合はそれを直ちに選択すべき
                    else
                        score = -Max(nextGC, -bestScore + 1, -maxScore, level, sm);
                    if (score > bestScore)
                    {
                        bestScore = score;
                        best_moves.Clear();
                        best_moves.Add(sm[i], null);
                    }
                    else if (score == bestScore)
                    {
                        best_moves.Add(sm[i], null);
                    }
                }
            }
        }
        public int GetMove()
        {
            // Nothing scored above -maxScore, either because there was no candidate or because
            // every move counts as lost, so 0 is returned instead of a listed move.
            if (bestScore <= -maxScore) return 0;
            int ix = rand.Next(best_moves.Count);
            return best_moves.Keys[ix];
        }
        /// <summary>
        /// Returns the value of gc for the player to move. low_limit is the score already secured
        /// and up_limit is the bound past which the caller stops caring, so the loop returns as
        /// soon as L reaches up_limit. Depth 0 gives the static Evaluate, a lost position gives
        /// -maxScore, and depth 1 is handed to Max1.
        /// </summary>
        protected long Max(EvaluaterBase gc, long up_limit, long low_limit, int depth, SortedMove prevSM)
        {
            if (depth == 0)
            {
                return gc.Evaluate();
            }
            else if (gc.IsLosed)
            {
                return -maxScore;
            }
            else if (depth == 1)
            {
                // Max1 scores only the still-empty squares of the parent's list prevSM instead of
                // scanning the board again.
                return Max1(gc, up_limit, low_limit, prevSM);
            }
            long L = low_limit;
            SortedMove sm = new SortedMove();
            for (int i = 0; i < nRo; ++i)
            {
                for (int j = 0; j < nRo; ++j)
                {
                    int move = GameContext.XY(j, i);
                    if (gc.NeedCheck(move))
                    {
                        EvaluaterBase nextGC = gc.NewCopy();
                        nextGC.Put(move);
                        if (nextGC.IsLosed)
                        {
                            // A move that leaves the opponent lost cannot be beaten, so this
                            // position returns maxScore before any deeper search.
                            return maxScore;
                        }
                        long next_score = -nextGC.Evaluate();
                        sm.Add(next_score, move);
                    }
                    else if (!gc.IsSpace(move))
                    {
                        // Occupied squares enter the list with maxScore, so the sort puts them
                        // first; the loop below skips them by IsSpace.
                        sm.Add(maxScore, move);
                    }
                }
            }
            sm.Sort();

            for (int i = 0; i < sm.Count; i++)
            {
                int move = sm[i];
                if (!gc.IsSpace(move)) continue;
                EvaluaterBase nextGC = gc.NewCopy();
                nextGC.Put(move);
                long score;
                if (nextGC.IsLosed)
                    score = maxScore;	// 相手を再起不能にできる場合はそれを直ちに選択すべき
                else
                    score = -Max(nextGC, -L, -up_limit, depth - 1, sm);
                if (score > L)
                {
                    L = score;
                    if (L >= up_limit) return L;
                }
            }
            return L;
        }
        /// <summary>
        /// Depth-1 form of Max: each still-empty square of smove is played in list order and scored
        /// by one negated Evaluate, with the same early return at up_limit.
        /// </summary>
        protected long Max1(EvaluaterBase gc, long up_limit, long low_limit, SortedMove smove)
        {
            long L = low_limit;
            for (int i = 0; i < smove.Count; ++i)
            {
                int move = smove[i];
                if (!gc.IsSpace(move)) continue;
                EvaluaterBase nextGC = gc.NewCopy();
                nextGC.Put(move);
                long score;
                if (nextGC.IsLosed)
                    score = maxScore;	// 相手を再起不能にできる場合はそれを直ちに選択すべき
                else
                    score = -nextGC.Evaluate();
                if (score > L)
                {
                    L = score;
                    if (L >= up_limit) return L;
                }
            }
            return L;
        }
    }
}
