/*
 * Draws the board into a 360-pixel square bitmap shown in a PictureBox and turns mouse clicks into
 * moves. Each Put first saves the position in prev, and Paint compares prev with the current board
 * to mark the newest stone and outline the stones just captured.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ninuki
{
	internal class GrafixBoard : AccumulatedGC
	{
		protected const int XYStep = 40;
		protected Image imageBuffer;
		protected Graphics graphicsBuffer;
		protected PictureBox pic;
		/// <summary>
		/// Position before the latest Put; it is null after construction or Init, which turns both
		/// markings off.
		/// </summary>
		protected GameContext prev;
		public int lastMove;
		
		public GrafixBoard(PictureBox picBox)
		{
			pic = picBox;
			imageBuffer = new System.Drawing.Bitmap(XYStep*nRo,XYStep*nRo);
			graphicsBuffer = System.Drawing.Graphics.FromImage(imageBuffer);
			prev = null;
		}

		public void Init()
		{
			// Reuses the handicap stored by an earlier Init(int).
			base.Init(handicap);
			prev = null;
		}

		public void Put(int x,int y)
		{
			// Snapshot taken before moving, so Paint can tell which cells changed.
			prev = new GameContext();
			prev.CopyFrom(this);
			base.Put(GameContext.XY(x,y));
		}
		public void Put(int loc)
		{
			prev = new GameContext();
			prev.CopyFrom(this);
			base.Put(loc);
		}
		public bool HandleClick(EventArgs e)
		{
			// Throws InvalidCastException if e is not a MouseEventArgs.
			MouseEventArgs me = (MouseEventArgs) e;
			// Divides by the 40 px cell size.
			int x = me.Location.X / XYStep;
			int y = me.Location.Y / XYStep;
			// Example: a click at (95,130) gives column 2, row 3 and loc 43. Column 9 or row 9
			// maps to a border cell, which IsSpace rejects.
			int loc = GameContext.XY(x,y);
			if(this.IsSpace(loc))
			{
				lastMove= loc;
				Put(loc);
				return true;
			}
			else
				return false;
		}
		
		/// <summary>
		/// ç≈å„Ç…í®éËÇï`âÊ
		/// </summary>
		private void markLast(int col, int row)
		{
			if(prev == null)
				return;
			int ij = GameContext.XY(col,row);
			if(prev.IsSpace(ij) && (IsSpace(ij)==false))
			{
				Brush brush;
				// After Put the turn has passed, so turn is the colour opposite the new stone: a
				// white stone gets a black mark, and a black stone a white one.
				if(turn == black)
				{
					brush = Brushes.Black;
				}
				else
				{
					brush = Brushes.White;
				}

				// A 6x6 square centred on the cell centre at col*40+20.
				graphicsBuffer.FillRectangle(brush,col*XYStep+20-3,row*XYStep+20-3, 6,6);
			}
		}
		
		public void Paint()
		{
			graphicsBuffer.Clear(Color.Olive);

			int i=0;
			for(;i<nRo;i++)
			{
				// Grid lines, 2 px wide, run through the cell centres from pixel 20 to pixel 340.
				graphicsBuffer.FillRectangle(Brushes.Black, XYStep*i+20-1, 19,2,322);
				graphicsBuffer.FillRectangle(Brushes.Black, 19, XYStep*i+20-1,322,2);
			}

			i=0;
			for(;i<nRo;i++)
			{
				for(int j=0;j<nRo;j++)
				{
					switch(board[GameContext.XY(i,j)])
					{
						case blackLSB:
							graphicsBuffer.FillEllipse(Brushes.Black, i*XYStep+1,j*XYStep+1,38,38);
							markLast(i,j);
							break;
						case whiteLSB:
							graphicsBuffer.FillEllipse(Brushes.White, i*XYStep+1,j*XYStep+1,38,38);
							markLast(i,j);
							break;
						default:
							// A cell that is empty now but held a stone in prev was just captured,
							// so it is drawn as an outline in the stone's former colour.
							if((prev!=null) && prev.BoardIsBlack(GameContext.XY(i,j)) && IsSpace(GameContext.XY(i,j)))
							{
								graphicsBuffer.DrawEllipse(Pens.Black, i*XYStep+1,j*XYStep+1,38,38);
							}
							else if((prev !=null) && prev.BoardIsWhite(GameContext.XY(i,j)) && IsSpace(GameContext.XY(i,j)))
							{
								graphicsBuffer.DrawEllipse(Pens.White, i*XYStep+1,j*XYStep+1,38,38);
							}
							break;
					}
				}
			}

			pic.Image = imageBuffer;
		}
	}
	
}
