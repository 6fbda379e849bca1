/*
 * Keeps, beside the board, the stone sums of every five-cell window in four directions, and uses
 * them to detect five in a row. Each Put or CopyFrom rebuilds all four arrays through Accmulate,
 * which ends by setting loseFlag from IsGameEnd. A black stone adds 0x10 and a white stone 0x01,
 * so a window byte holds the black count in its high nibble and the white count in its low nibble.
 */
namespace Ninuki
{
	internal class AccumulatedGC : GameContext
	{
		/// <summary>
		/// Each array is indexed by the board index of a window's start cell; only those start
		/// cells are written.
		/// </summary>
		protected byte[] accNanameHidari;
		protected byte[] accNanameMigi;
		protected byte[] accYoko;
		protected byte[] accTate;

		/// <summary>
		/// Set by Resign and by every Accmulate, so a Put recomputes it and a resignation lasts
		/// only until the next move.
		/// </summary>
		private bool loseFlag;
		
		public AccumulatedGC()
		{
			accNanameHidari = new byte[boardSize];
			accNanameMigi = new byte[boardSize];
			accYoko = new byte[boardSize];
			accTate = new byte[boardSize];
		}

		public void Init(int hc)
		{
			base.Init(hc);
			loseFlag = false;
		}
		
		public void Resign()
		{
			loseFlag = true;
		}

		public bool IsLosed{get{return loseFlag;}}
		
		// bw,nanametoriOK,turn,numSpace,[Win]ÇÕçléÊÇ∑ÇÈ
		public void CopyFrom(GameContext gc)
		{
			// Init resets from this object's handicap, then base.CopyFrom overwrites board, turn,
			// capture flags and space count; handicap itself is not copied.
			Init();
			base.CopyFrom(gc);
			loseFlag = false;
			Accmulate();
		}
		
		/// <summary>
		/// Hides GameContext.Put rather than overriding it, so a call through a GameContext
		/// reference places the stone without rebuilding the sums.
		/// </summary>
		public void Put(int loc)
		{
			base.Put(loc);
			Accmulate();
		}
		
		protected void Accmulate()
		{
            int zi;
            // Horizontal windows: rows 0-8 and start columns 0-4, so cells x..x+4 stay inside the
            // 9-wide row; the first pass stores the first cell and the next adds the other four.
            int x = ulc;
            int y = 0;
			for(;y<nRo;y++)
			{
				for(int j=0; j<5; j++)
                {
					accYoko[x+j] = board[x+j];
                }
				x+=10;
			}
			x = ulc;
			y = 0;
			for(;y<nRo;y++)
			{
                zi = 1;
				for(int i=0;i<4;i++)
				{
				for(int j=0; j<5; j++)
                {
						accYoko[x+j] += board[x+j+zi];
                }
					zi++;
				}
				x+=10;
			}
			x = ulc;
			y = 0;
			for(;y<5;y++)
			{
				for(int j=0; j<nRo; j++)
                {
						accTate[x+j] = board[x+j];
                }
				x+=10;
			}
            // A step of 10 is one row down; windows start on rows 0-4 in all 9 columns.
            zi = 10;
			for(int i=0;i<4;i++)
			{
				x = ulc;
				y = 0;
				for(;y<5;y++)
				{
				for(int j=0; j<nRo; j++)
                {
						accTate[x+j] += board[x+j+zi];
                }
					x+=10;
				}
				zi += 10;
			}
			// 15 is XY(4,0); step 9 is down-left, so the window from XY(4+j,y) ends at XY(j,y+4).
			x = 15;
			y = 0;
			for(;y<5;y++)
			{
				for(int j=0; j<5; j++)
                {
						accNanameHidari[x+j] = board[x+j];
                }
				x+=10;
			}
            zi = 9;
			for(int i=0;i<4;i++)
			{
				x = 15;
				y = 0;
				for(;y<5;y++)
				{
				for(int j=0; j<5; j++)
                {
						accNanameHidari[x+j] += board[x+j+zi];
                }
					x+=10;
				}
				zi += 9;
			}
			// Step 11 is down-right: each window runs from XY(j,y) to XY(j+4,y+4).
			x = ulc;
			y = 0;
			for(;y<5;y++)
			{
				for(int j=0; j<5; j++)
                {
						accNanameMigi[x+j] = board[x+j];
                }
				x+=10;
			}
            zi = 11;
			for(int i=0;i<4;i++)
			{
				x = ulc;
				y = 0;
				for(;y<5;y++)
				{
					for(int j=0; j<5; j++)
					{
						accNanameMigi[x+j] += board[x+j+zi];
					}
					x+=10;
				}
				zi += 11;
			}
			// After Put the turn has already passed, so Evaluate treats a five found here as a
			// loss for the side now to move.
			loseFlag = IsGameEnd();
		}

		/// <summary>
		/// Scans the same start cells Accmulate wrote and returns on the first window holding five
		/// of one colour and none of the other; shorter or mixed windows fall to default.
		/// </summary>
		private bool IsGameEnd()
		{
            int x = ulc;
            int y = 0;
			for(; y<nRo; y++)
			{
				int i=0;
				while(i<5)
				{
					switch(accYoko[x+i])
					{
						case 0x05:
						case 0x50:
							return true;
						default:
							i++;
							break;
					}
				}
				x+=10;
			}
			x = ulc;
			y = 0;
			for(; y<5; y++)
			{
				int i=0;
				while(i<nRo)
				{
					switch(accTate[x+i])
					{
					case 0x05:
					case 0x50:
						return true;
					default:
						i++;
						break;
					}
				}
				x+=10;
			}
			x = 15;
			y = 0;
			for(; y<5; y++)
			{
				int i=0;
				while( i<5)
				{
					switch(accNanameHidari[x+i])
					{
					case 0x05:
					case 0x50:
						return true;
					default:
						i++;
						break;
					}
				}
				x+=10;
			}
			x = ulc;
			y = 0;
			for(; y<5; y++)
			{
				int i=0;
				while( i<5)
				{
					switch(accNanameMigi[x+i])
					{
					case 0x05:
					case 0x50:
						return true;
					default:
						i++;
						break;
					}
				}
				x+=10;
			}
			return false;
		}
	}
}
