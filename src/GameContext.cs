/*
 * Holds a 9x9 board inside a 111-byte array, with border cells around it so that neighbour reads
 * in Put and NeedCheck stay inside the array. Put places the current player's stone, removes enemy
 * pairs it encloses along the eight directions, and passes the turn. Diagonal captures depend on
 * per-player flags that Init sets from the handicap and Put updates. NeedCheck picks out empty
 * cells within two steps of a stone.
 */
using System;

namespace Ninuki
{
	internal class GameContext
	{
		public const int nRo = 9;

		protected const int down = 10;	// Vector Ç≠ÇÎ
		protected const int up = -10;	// Vector à™ÇÎÅ@
		protected const int left = -1;	// Vector ç∂(è¨)
		protected const int right = 1;	// Vector âE(ëÂ)
		// yx
		// +70
		// 06-

		public const int black = 0;	// ï∂éöëê = 0
		public const int white = 1;

		public const byte space = 0x00;
		/// <summary>
		/// outside differs from space and from both stone values, so a read past the edge never
		/// matches a stone or an empty cell.
		/// </summary>
		public const byte blackMask = 0x70;
		public const byte whiteMask = 0x07;
		public const byte blackLSB = 0x10;
		public const byte whiteLSB = 0x01;
		public const byte outside = 0x77;
        
		/// <summary>
		/// 111 is 11 leading border cells, 9 rows of 9 cells plus one border cell each, and 10
		/// trailing border cells; ulc is XY(0,0).
		/// </summary>
		protected const int boardSize = 111;
        protected const int ulc = 11;
		
		protected byte turn;
		protected byte[] board;
		/// <summary>
		/// Indexed by black or white: nanametoriOK says whether that player may capture diagonally
		/// now; nanametoriAri is the value it receives once the opponent captures one of its pairs
		/// diagonally.
		/// </summary>
		protected bool[] nanametoriOK;
		protected bool[] nanametoriAri;
		protected int numSpace;
		protected int handicap;

		/// <summary>
		/// Odd DirectionTable indices are the four diagonal steps.
		/// </summary>
		protected bool NanameIndex(int i){return ((i & 1) != 0);}	// ÉsÉìÉ`ÇÃïsãKçè

		public byte NextTurn{get{return turn;}}
		protected static byte EnemyOf(byte player)
		{
			if (player != black)
				return black;
			else
				return white;
		}

		// board[] ÇçléÊÇ∑ÇÈÉCÉìÉfÉbÉNÉXÇìæÇÈ ñÃâ§Ç†ÇËÇ™ÇΩÇ≠çdóvÇ»ãCÇ∆Ç∑ÇÈ
		// çlÇ¶ï˚Ç™ó«Ç≠Ç»Ç¢ÇÕìÆìIÇ…RowÇ»Ç«Çëùñßìôìô
		public static int XY(int x,int y)
		{
			// Example: XY(2,3) = 30 + 2 + 11 = 43. There is no range check; x = 9 lands on the
			// border cell that ends the row.
			return y*GameContext.down + x + GameContext.ulc;
		}

		public int NumSpace{get{return numSpace;}}

		public bool BoardIsBlack(int loc)
		{
			return board[loc] == blackLSB;
		}
		public bool BoardIsWhite(int loc)
		{
			return board[loc] == whiteLSB;
		}
		
		protected readonly int[] DirectionTable = {
			GameContext.up,		// XY(0,-1) - XY(0,0)
			GameContext.up+GameContext.left,	// XY(-1,-1) - XY(0,0)
			GameContext.left,		// XY(-1,0) - XY(0,0)
			GameContext.down+GameContext.left,		// XY(-1,1) - XY(0,0)
			GameContext.down,		// XY(0,1) - XY(0,0)
			GameContext.down+GameContext.right,		// XY(1,1) - XY(0,0)
			GameContext.right,	// XY(1,0) - XY(0,0)
			GameContext.up+GameContext.right,	// XY(1,-1) - XY(0,0)
		};

		public GameContext()
		{
			board = new byte[boardSize];
			
			nanametoriOK = new bool[2];
			nanametoriAri = new bool[2];
			
		}
		
		public void Init(int handicap)
		{
			this.handicap = handicap;
			Init();
		}

		/// <summary>
		/// Handicap 1 lets black capture diagonally from the start, 2 also takes that right from
		/// white, and 3 further stops white from regaining it; any other value leaves the base
		/// setup.
		/// </summary>
		public void Init()
		{
			nanametoriOK[black] = false;
			nanametoriOK[white] = true;
			nanametoriAri[black] = true;
			nanametoriAri[white] = true;

			int i;
			// Every cell becomes outside first, then the 81 playing cells are cleared.
			for(i=0; i<boardSize ; i++)	// Borderè„Ç…ÇÕmarker Boarderì‡ïîÇ«Ç§ÇµÇƒÇ‡tranceãzÇ¶Ç…ÇÕ
				board[i] = GameContext.outside;
			for(int y=0;y<nRo;y++)
				for(i=0; i<nRo; i++)
					board[GameContext.XY(i,y)] = GameContext.space;

			numSpace = nRo*nRo;
			turn = GameContext.black;
			
			switch(handicap)
			{
				case 0:
					break;
				case 1:
					nanametoriOK[black] = true;
					break;
				case 2:
					nanametoriOK[black] = true;
					nanametoriOK[white] = false;
					break;
				case 3:
					nanametoriOK[black] = true;
					nanametoriOK[white] = false;
					nanametoriAri[white] = false;
					break;
			}
		}
		
		public void CopyFrom(GameContext gc)
		{
			// Copies into the existing array, so both boards keep their own storage; handicap is
			// not copied.
			gc.board.CopyTo(board,0);
			this.turn = gc.turn;
			nanametoriOK[black] = gc.nanametoriOK[black];
			nanametoriOK[white] = gc.nanametoriOK[white];
			nanametoriAri[black] = gc.nanametoriAri[black];
			nanametoriAri[white] = gc.nanametoriAri[white];
			this.numSpace = gc.numSpace;
		}
		
		// bw,turn ÇÕçléÊÇ∑ÇÈ
		public bool IsSpace(int location)
		{
			return (board[location] == space);
		}
		
		// bw,turn ÇÕçléÊÇ∑ÇÈ
		public void Put(int location)
		{
			// Throws on an occupied or border cell, so the caller must pass an empty playing cell.
			if(board[location] != space)
			{
				throw new Exception("Unexpceted precondition");
			}
			board[location] = (turn == black)? blackLSB : whiteLSB;
			numSpace--;
			
			byte enemy = EnemyOf(turn);
			byte player = (turn == black)? blackLSB : whiteLSB;
			byte enemyBit = (enemy == black)? blackLSB : whiteLSB;
			for(int i=0;i<8;i++)
			{
				int zi = DirectionTable[i];
				// NanameIndex(i) == true of diagonal direction
				if( NanameIndex(i) == false || nanametoriOK[turn]== true) 
				{
					int w = location+zi;
					int x = w+zi;
					// delete atari stone from board
					if( board[w] == enemyBit &&		// w is atari stone
						board[x] == enemyBit && 	// x is atari stone
						board[x+zi] == player)
					{
						numSpace+=2;
						board[w] = space;
						board[x] = space;
						if(NanameIndex(i)) // if touching stone is diagonal
						{
							// A diagonal capture gives the captured side its nanametoriAri value
							// as its diagonal right.
							nanametoriOK[enemy] = nanametoriAri[enemy];
						}
					}
				}

			}
			
			turn = enemy;
		}
		
		public void Put( int x, int y){
			Put(GameContext.XY(x,y));
		}
		
		/// <summary>
		/// False for any non-empty cell; otherwise true when a stone lies one step away, or two
		/// steps away behind an empty cell, in any direction. The second read follows only an empty
		/// first cell, which lies inside the board.
		/// </summary>
		public bool NeedCheck(int location)
		{
			if(board[location] != GameContext.space)
				return false;
			for(int i=0; i<8; i++)
			{
				int w = location+DirectionTable[i];
				byte b = board[w];
				if((b == blackLSB) || (b == whiteLSB))
					return true;
				if(b == GameContext.space)
				{
					b = board[w+DirectionTable[i]];
					if((b == blackLSB) || (b == whiteLSB))
						return true;
				}
			}
			return false;
		}
	}
}
