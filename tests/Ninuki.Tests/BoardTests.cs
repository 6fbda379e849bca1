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
			Assert.True(board.HandleClick(Click(130, 60)));
			board.Paint();
			Assert.True(board.BoardIsBlack(GameContext.XY(3, 1)));
			Assert.True(board.IsSpace(GameContext.XY(1, 3)));
			Assert.Equal(GameContext.XY(3, 1), board.lastMove);
			Bitmap image = (Bitmap)pic.Image;
			Assert.Equal(Color.Black.ToArgb(), image.GetPixel(3 * 40 + 10, 1 * 40 + 10).ToArgb());
			Assert.Equal(Color.Olive.ToArgb(), image.GetPixel(1 * 40 + 10, 3 * 40 + 10).ToArgb());
			Assert.False(board.HandleClick(Click(130, 60)));
		}

		[Fact]
		public void MainFormPlacesAClickedStone()
		{
			using(MainForm form = new MainForm())
			{
				form.BoardClick(null, Click(180, 180));
				Assert.True(form.board.BoardIsBlack(GameContext.XY(4, 4)));
				int spaces = form.board.NumSpace;
				form.BoardClick(null, Click(180, 180));
				Assert.Equal(spaces, form.board.NumSpace);
			}
		}
	}
}
