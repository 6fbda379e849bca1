/*
 * Tests the computer player, move sorting and the result log. MoveOf drives a non-human player
 * through StartThinking, Think and GetMove, the order the window uses, and returns the chosen
 * point. Logged reads a counter from the current user's registry under Software\Ninuki\Result plus
 * the key. The log tests therefore compare before and after values rather than absolute counts.
 */
using Microsoft.Win32;
using Xunit;

namespace Ninuki.Tests
{
	public class PlayerTests
	{
		internal static int MoveOf(GameContext gc, int level)
		{
			PlayerBase player = new PlayerBase("Computer", false, level);
			player.StartThinking(gc);
			player.Think();
			return player.GetMove();
		}

		[Fact]
		public void OpensAtTheCentreAndTakesItsFive()
		{
			Assert.Equal(GameContext.XY(4, 4), MoveOf(GameContextTests.Play(0), 2));
			// Black holds (1,1)-(4,1); white's stones lie two apart on row 8.
			AccumulatedGC gc = GameContextTests.Play(0, 1,1, 0,8, 2,1, 2,8, 3,1, 4,8, 4,1, 6,8);
			int move = MoveOf(gc, 2);
			// Either end of black's four, (0,1) or (5,1), completes five.
			Assert.True(move == GameContext.XY(0, 1) || move == GameContext.XY(5, 1));
			gc.Put(move);
			Assert.True(gc.IsLosed);
		}

		[Fact]
		public void SortOrdersScoresFromHighToLow()
		{
			long[] scores = {3, 9, -5, 9, 0, 7, long.MinValue, 1, long.MaxValue, 3};
			SortedMove sm = new SortedMove();
			for(int i = 0; i < scores.Length; i++)
				sm.Add(scores[i], i);
			sm.Sort();
			Assert.Equal(scores.Length, sm.Count);
			for(int i = 0; i < sm.Count; i++)
			{
				// sm[i] returns the index given to Add, so each sorted score must match its
				// source.
				Assert.Equal(scores[sm[i]], sm.Score(i));
				if(i > 0)
					Assert.True(sm.Score(i - 1) >= sm.Score(i));
			}
		}

		internal static int Logged(string key, string name)
		{
			using(RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\Ninuki\Result\" + key))
				return (int)k.GetValue(name, 0);
		}

		[Fact]
		public void LogCountsWinsAndGames()
		{
			int win = Logged("H9L9", "Win");
			int total = Logged("H9L9", "Total");
			GameLog log = new GameLog();
			log.Log("H9L9", true);
			log.Log("H9L9", false);
			Assert.Equal(win + 1, Logged("H9L9", "Win"));
			Assert.Equal(total + 2, Logged("H9L9", "Total"));
		}
	}
}
