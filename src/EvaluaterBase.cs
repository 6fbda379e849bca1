/*
 * Scores a position from the window sums kept by AccumulatedGC. Evaluate zeroes both totals, feeds
 * each horizontal, vertical and diagonal window byte to scoring, and returns the side to move's
 * total times 256 minus the opponent's, or -maxScore when a five already stands.
 */
namespace Ninuki
{
	internal class EvaluaterBase : AccumulatedGC
	{
		public const long maxScore = 1L<<62;
        protected long score_black;	// çåÇÃï]âøã…
        protected long score_white;
		/// <summary>
		/// Indexed by stone count 0-5; each count is worth 2^16 windows of the count below, and
		/// five jumps to 2^62.
		/// </summary>
		private readonly long[] scoreTable =
		{0, 1, 0x0000000000010000, 0x0000000100000000, 0x0001000000000000, 0x4000000000000000 };
		
		public EvaluaterBase()
		{}
		protected void scoring(int sc_in)
		{
			long scw = 0;
			long scb = 0;
			// A window counts for a colour only when the other colour is absent. Example: 0x30
			// (three black, no white) gives black scoreTable[3] = 2^32; 0x21 gives nothing; 0x00
			// adds 0 to both.
			if((sc_in & whiteMask) == 0)
			{
				scb = scoreTable[sc_in >> 4];
			}
			// åªÇÍë±ÇØÇÈãCÇ…ÇËÇ»Ç¡ÇƒÇµÇ‹Ç¡ÇΩÅBélÇ¶Ç¢ÇÈì‡Ç…ÉuÉçÉbÉNÉåÉXÇ∆ÇÕì¸ÇÍä∑Ç¶ÇÈÇ◊Ç´Ç©íçà”
			if((sc_in & blackMask) == 0)
			{
				// The black nibble is zero here, so sc_in is the white count itself.
				scw = scoreTable[sc_in];
			}
            
            // Ç±ÇÍÇà»â∫ÇÃÇ™beutifyÇ∑Ç◊Ç´Ç©ÇæÇ™éüÇÃÇÊÇ§Ç…éûä‘ÇâΩÇ”ÇÆ
			score_white += scw;
			score_black += scb;
		}
		
		public void CopyFrom(GameContext gc)
		{
			base.CopyFrom(gc);
			Accmulate();
		}
		
		/// <summary>
		/// The copy gets board, turn, capture flags and space count and rebuilds its sums; its
		/// handicap field is not copied.
		/// </summary>
		public EvaluaterBase NewCopy()
		{
			EvaluaterBase gc = new EvaluaterBase();
			gc.CopyFrom(this);
			return gc;
		}
		public long Evaluate()
		{
			if(IsLosed)
				return -maxScore;

			score_black = 0;
			score_white = 0;

            int x = ulc;
            int y = 0;
            for(;y<nRo;y++)
			{
				for(int j=0; j<5; j++)
				{
					scoring(accYoko[x+j]);
				}
				x+=10;
			}
			x = ulc;
			for(y=0; y<5; y++)
			{
				for(int j = 0; j<nRo; j++)
				{
					scoring(accTate[x+j]);
				}
				x+=10;
			}
			x = ulc;
			for(y=0; y<5; y++)
			{
				for(int j = 0; j<5; j++)
				{
					scoring(accNanameMigi[x+j]);
					// Hidari windows are stored at XY(4+j,y), so x+j+4 reaches the same 25 start
					// cells Accmulate filled.
					scoring(accNanameHidari[x+j+4]);
				}
				x+=10;
			}
			if(turn == black)
				return (score_black<<8) - score_white;
			else
				return (score_white<<8) - score_black;
		}
    }
}
