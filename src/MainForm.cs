using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ninuki
{
	/// <summary>
	/// Main window: the board played by clicking against the computer, the New game options and
	/// the replay buttons.
	/// </summary>
	internal class MainForm : Form
	{
		protected PictureBox pic;
		protected ComboBox handicapBox;
		protected ComboBox levelBox;
		protected ComboBox colorBox;
		internal Label status;
		protected Button toBeginButton;
		protected Button backButton;
		protected Button fwdButton;
		protected Button toEndButton;
		internal GrafixBoard board;
		internal ReplayControl replay;
		/// <summary>
		/// One player per colour, indexed by GameContext.black and GameContext.white.
		/// </summary>
		protected PlayerBase[] players;
		protected GameLog gameLog;
		/// <summary>
		/// The GameLog key of the current game: its handicap and the computer's level.
		/// </summary>
		protected string logKey;
		protected bool playing;
		protected bool resigned;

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

			handicapBox = AddChoice("Handicap", 10, new string[] {"0", "1", "2", "3"}, 0);
			levelBox = AddChoice("Level", 60, new string[] {"0", "1", "2", "3", "4"}, 2);
			colorBox = AddChoice("You play", 110, new string[] {"Black", "White"}, 0);
			Button newGameButton = new Button();
			newGameButton.Text = "New game";
			newGameButton.SetBounds(385, 165, 120, 28);
			newGameButton.Click += delegate { NewGame(); };
			Controls.Add(newGameButton);
			status = new Label();
			status.SetBounds(385, 210, 165, 80);
			Controls.Add(status);

			board = new GrafixBoard(pic);
			replay = new ReplayControl(board);
			toBeginButton = AddReplayButton("<<", 0, replay.ToBegin);
			backButton = AddReplayButton("<", 1, replay.Back);
			fwdButton = AddReplayButton(">", 2, replay.Fwd);
			toEndButton = AddReplayButton(">>", 3, replay.ToEnd);
			gameLog = new GameLog();
			NewGame();
		}

		protected ComboBox AddChoice(string caption, int top, string[] items, int selected)
		{
			Label label = new Label();
			label.Text = caption;
			label.SetBounds(385, top, 120, 18);
			Controls.Add(label);
			ComboBox box = new ComboBox();
			box.DropDownStyle = ComboBoxStyle.DropDownList;
			box.Items.AddRange(items);
			box.SelectedIndex = selected;
			box.SetBounds(385, top + 20, 120, 24);
			Controls.Add(box);
			return box;
		}

		protected Button AddReplayButton(string caption, int index, MethodInvoker action)
		{
			Button button = new Button();
			button.Text = caption;
			button.SetBounds(385 + index * 42, 342, 40, 28);
			button.Click += delegate { action(); UpdateReplayButtons(); };
			Controls.Add(button);
			return button;
		}

		protected void UpdateReplayButtons()
		{
			toBeginButton.Enabled = replay.BwdEnabled;
			backButton.Enabled = replay.BwdEnabled;
			fwdButton.Enabled = replay.FwdEnabled;
			toEndButton.Enabled = replay.FwdEnabled;
		}

		/// <summary>
		/// Starts a game with the handicap, level and colour chosen on the window.
		/// </summary>
		internal void NewGame()
		{
			int handicap = handicapBox.SelectedIndex;
			int level = levelBox.SelectedIndex;
			bool humanIsBlack = (colorBox.SelectedIndex == GameContext.black);
			players = new PlayerBase[2];
			players[GameContext.black] = new PlayerBase(humanIsBlack ? "Black (you)" : "Black (computer)", humanIsBlack, level);
			players[GameContext.white] = new PlayerBase(humanIsBlack ? "White (computer)" : "White (you)", !humanIsBlack, level);
			logKey = "H" + handicap + "L" + level;
			playing = true;
			resigned = false;

			board.Init(handicap);
			replay.Clear();
			board.Paint();
			UpdateReplayButtons();
			CheckEnd();
			ComputerMove();
		}

		internal void BoardClick(object sender, MouseEventArgs e)
		{
			if(!playing || !players[board.NextTurn].IsHuman)
				return;
			if(board.HandleClick(e))
			{
				replay.AddLog(board.lastMove);
				board.Paint();
				CheckEnd();
				ComputerMove();
			}
		}

		/// <summary>
		/// Plays the computer's move when it is its turn; with no move that does not lose it
		/// resigns.
		/// </summary>
		protected void ComputerMove()
		{
			PlayerBase player = players[board.NextTurn];
			if(!playing || player.IsHuman)
				return;
			player.StartThinking(board);
			player.Think();
			int move = player.GetMove();
			if(move == 0)
			{
				resigned = true;
				board.Resign();
			}
			else
			{
				board.lastMove = move;
				board.Put(move);
				replay.AddLog(move);
			}
			board.Paint();
			CheckEnd();
		}

		/// <summary>
		/// After a move IsLosed means that the side to move has lost; a full board without it is a
		/// draw. At the end the result is logged and the replay opens.
		/// </summary>
		protected void CheckEnd()
		{
			PlayerBase toMove = players[board.NextTurn];
			PlayerBase other = players[(board.NextTurn == GameContext.black) ? GameContext.white : GameContext.black];
			if(board.IsLosed)
				status.Text = (resigned ? toMove.Name + " resigns. " : "") + other.Name + " wins.";
			else if(board.NumSpace == 0)
				status.Text = "Draw.";
			else
			{
				status.Text = toMove.Name + " to move.";
				return;
			}
			playing = false;
			gameLog.Log(logKey, board.IsLosed && other.IsHuman);
			if(replay.AcceptsGameEnd)
				replay.GameEnd();
			UpdateReplayButtons();
		}
	}
}
