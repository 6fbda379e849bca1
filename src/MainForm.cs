using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ninuki
{
	/// <summary>
	/// Main window: the board, played by clicking.
	/// </summary>
	internal class MainForm : Form
	{
		protected PictureBox pic;
		internal GrafixBoard board;

		public MainForm()
		{
			Text = "Ninuki";
			ClientSize = new Size(560, 380);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;

			pic = new PictureBox();
			pic.SetBounds(10, 10, 360, 360);
			pic.MouseClick += new MouseEventHandler(BoardClick);
			Controls.Add(pic);

			board = new GrafixBoard(pic);
			board.Init(0);
			board.Paint();
		}

		internal void BoardClick(object sender, MouseEventArgs e)
		{
			if(board.HandleClick(e))
				board.Paint();
		}
	}
}
