using System;
using Xunit;

namespace Ninuki.Tests
{
	public class GameContextTests
	{
		/// <summary>
		/// Plays the moves given as x,y pairs, black first, on a board with the given handicap.
		/// </summary>
		internal static AccumulatedGC Play(int handicap, params int[] xy)
		{
			AccumulatedGC gc = new AccumulatedGC();
			gc.Init(handicap);
			for(int i = 0; i < xy.Length; i += 2)
				gc.Put(GameContext.XY(xy[i], xy[i + 1]));
			return gc;
		}

		[Fact]
		public void StraightPairIsCapturedAndOccupiedPointThrows()
		{
			// Black (2,4) and (5,4) enclose the white pair (3,4),(4,4).
			AccumulatedGC gc = Play(0, 2,4, 3,4, 8,8, 4,4, 5,4);
			Assert.True(gc.IsSpace(GameContext.XY(3, 4)));
			Assert.True(gc.IsSpace(GameContext.XY(4, 4)));
			Assert.Equal(81 - 5 + 2, gc.NumSpace);
			Assert.Throws<Exception>(() => gc.Put(GameContext.XY(2, 4)));
		}

		[Theory]
		[InlineData(0, true, false)]
		[InlineData(0, false, true)]
		[InlineData(1, true, true)]
		[InlineData(2, false, false)]
		public void DiagonalPairIsCapturedOnlyWithTheRight(int handicap, bool byBlack, bool captured)
		{
			// The capturer holds (2,2) and plays (5,5) around the opponent's (3,3),(4,4).
			AccumulatedGC gc = byBlack
				? Play(handicap, 2,2, 3,3, 0,8, 4,4, 5,5)
				: Play(handicap, 3,3, 2,2, 4,4, 5,5);
			Assert.Equal(captured, gc.IsSpace(GameContext.XY(3, 3)) && gc.IsSpace(GameContext.XY(4, 4)));
		}

		[Theory]
		[InlineData(2, true)]
		[InlineData(3, false)]
		public void DiagonalCaptureResetsTheVictimsRight(int handicap, bool whiteGainsRight)
		{
			// Black takes the white pair (3,3),(4,4); then white plays (3,8) against the black
			// pair (1,6),(2,7) that white's (0,5) closes from the other end.
			AccumulatedGC gc = Play(handicap, 2,2, 3,3, 0,8, 4,4, 5,5, 0,5, 1,6, 8,0, 2,7, 3,8);
			Assert.True(gc.IsSpace(GameContext.XY(4, 4)));
			Assert.Equal(whiteGainsRight, gc.IsSpace(GameContext.XY(1, 6)) && gc.IsSpace(GameContext.XY(2, 7)));
		}

		[Theory]
		[InlineData(2, 2, 1, 0, false)]
		[InlineData(2, 2, 0, 1, false)]
		[InlineData(2, 2, 1, 1, false)]
		[InlineData(6, 0, -1, 1, false)]
		[InlineData(2, 2, 1, 0, true)]
		public void FiveInARowLoses(int x, int y, int dx, int dy, bool white)
		{
			AccumulatedGC gc = new AccumulatedGC();
			gc.Init(0);
			if(white)
				gc.Put(GameContext.XY(0, 0));
			for(int i = 0; i < 5; i++)
			{
				Assert.False(gc.IsLosed);
				gc.Put(GameContext.XY(x + dx * i, y + dy * i));
				// The other side passes along row 8, its stones two apart.
				if(i < 4)
					gc.Put(GameContext.XY(i * 2, 8));
			}
			Assert.True(gc.IsLosed);
		}
	}
}
