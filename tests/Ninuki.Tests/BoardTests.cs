/*
 * Tests the drawn board, the main window and the replay on the 81-point board. Clicks are
 * left-button mouse events at pixel positions, which the board maps to points through 40-pixel
 * cells. The window tests rely on the form's defaults (handicap 0, level 2, the human as black),
 * so the computer answers as white and results count under H0L2.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Ninuki.Tests
{
	public class BoardTests
	{
		internal static MouseEventArgs Click(int x, int y)
		{
			return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
		}

		[Fact]
		public void ClickPutsTheStoneUnderThePixelAndPaintDrawsIt()
		{
			PictureBox pic = new PictureBox();
			GrafixBoard board = new GrafixBoard(pic);
			board.Init(0);
			// (130,60) falls in column 3, row 1 of the 40-pixel cells, and the stone is black
			// because nothing has been played yet.
			Assert.True(board.HandleClick(Click(130, 60)));
			board.Paint();
			Assert.True(board.BoardIsBlack(GameContext.XY(3, 1)));
			Assert.True(board.IsSpace(GameContext.XY(1, 3)));
			Assert.Equal(GameContext.XY(3, 1), board.lastMove);
			Bitmap image = (Bitmap)pic.Image;
			// The pixel 10 inside the stone's cell is black, while the mirrored empty point keeps
			// the olive background.
			Assert.Equal(Color.Black.ToArgb(), image.GetPixel(3 * 40 + 10, 1 * 40 + 10).ToArgb());
			Assert.Equal(Color.Olive.ToArgb(), image.GetPixel(1 * 40 + 10, 3 * 40 + 10).ToArgb());
			// A click on an occupied point is refused.
			Assert.False(board.HandleClick(Click(130, 60)));
			// White's five on row 7, put through Put(x, y), ends the game.
			for(int i = 0; i < 4; i++)
			{
				// White puts (i,7) and black answers on row 5, so white reaches (0,7) to (4,7)
				// first.
				board.Put(i, 7);
				board.Put(i, 5);
			}
			board.Put(4, 7);
			Assert.True(board.IsLosed);
		}

		[Fact]
		public void MainFormAnswersAClickWithTheComputersStone()
		{
			using(MainForm form = new MainForm())
			{
				// Pixel (180,180) is point (4,4); the computer's reply leaves 81 - 2 = 79 empty
				// points.
				form.BoardClick(null, Click(180, 180));
				Assert.True(form.board.BoardIsBlack(GameContext.XY(4, 4)));
				Assert.Equal(79, form.board.NumSpace);
				Assert.Equal("Black (you) to move.", form.status.Text);
				// Clicking the taken point again changes nothing, so the count stays 79.
				form.BoardClick(null, Click(180, 180));
				Assert.Equal(79, form.board.NumSpace);
			}
		}

		[Theory]
		// Black's click at (5,1) makes five.
		[InlineData(new int[] {1,1, 0,8, 2,1, 2,8, 3,1, 4,8, 4,1, 6,8}, 5, 1, "Black (you) wins.")]
		// Black's click at (5,6) makes a second open four: the computer's GetMove() gives 0.
		[InlineData(new int[] {2,1, 8,0, 3,1, 8,2, 4,1, 8,4, 5,1, 0,8, 2,6, 2,8, 3,6, 4,8, 4,6, 8,8}, 5, 6,
			"White (computer) resigns. Black (you) wins.")]
		public void MainFormEndsAndLogsTheGame(int[] moves, int x, int y, string result)
		{
			int win = PlayerTests.Logged("H0L2", "Win");
			int total = PlayerTests.Logged("H0L2", "Total");
			using(MainForm form = new MainForm())
			{
				// Setup stones go straight to the board, alternating colours from black, without
				// entering the replay log.
				for(int i = 0; i < moves.Length; i += 2)
					form.board.Put(GameContext.XY(moves[i], moves[i + 1]));
				// x * 40 + 20 clicks the centre of the cell.
				form.BoardClick(null, Click(x * 40 + 20, y * 40 + 20));
				Assert.Equal(result, form.status.Text);
				Assert.Equal(win + 1, PlayerTests.Logged("H0L2", "Win"));
				Assert.Equal(total + 1, PlayerTests.Logged("H0L2", "Total"));
				Assert.True(form.replay.BwdEnabled);
				// Once the game is over, clicks are ignored, so (4,4) stays empty.
				form.BoardClick(null, Click(180, 180));
				Assert.True(form.board.IsSpace(GameContext.XY(4, 4)));
			}
		}

		[Fact]
		public void ReplayStepsThroughTheFinishedGame()
		{
			GrafixBoard board = new GrafixBoard(new PictureBox());
			board.Init(0);
			ReplayControl replay = new ReplayControl(board);
			replay.Clear();
			int[] moves = {GameContext.XY(4, 4), GameContext.XY(4, 5), GameContext.XY(3, 3)};
			foreach(int move in moves)
			{
				board.Put(move);
				replay.AddLog(move);
			}
			// Replay stays disabled until GameEnd, even with moves logged.
			Assert.False(replay.BwdEnabled || replay.FwdEnabled);
			replay.GameEnd();
			Assert.True(replay.BwdEnabled && !replay.FwdEnabled);
			// Back undoes only black's (3,3), leaving two stones.
			replay.Back();
			Assert.Equal(81 - 2, board.NumSpace);
			Assert.True(board.IsSpace(GameContext.XY(3, 3)) && board.BoardIsWhite(GameContext.XY(4, 5)));
			Assert.True(replay.BwdEnabled && replay.FwdEnabled);
			replay.ToBegin();
			Assert.Equal(81, board.NumSpace);
			Assert.True(!replay.BwdEnabled && replay.FwdEnabled);
			replay.Fwd();
			Assert.True(board.BoardIsBlack(GameContext.XY(4, 4)) && board.NumSpace == 80);
			replay.ToEnd();
			Assert.Equal(81 - 3, board.NumSpace);
			Assert.True(replay.BwdEnabled && !replay.FwdEnabled);
		}
	}
}
