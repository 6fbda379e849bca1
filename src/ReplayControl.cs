using System;
using System.Collections.Generic;

namespace Ninuki
{
	class ReplayControl
	{
		private List<int> moveLog;	// 指した手の記録
		/// <summary>
		/// After AddLog this is the index of the last move; after GameEnd and during replay it is the
		/// number of moves shown on the board.
		/// </summary>
		private int current;	// 再生中の手番 = 記録された最新の手の番号+1
		// 再生する盤
		private GrafixBoard grafBd;
		// << ボタンを使ってスタート局面から再生可か
		private bool fwdEnabled;
		// >> ボタンを使って終了局面から再生可か
		private bool bwdEnabled;

		public bool FwdEnabled
		{
			get { return fwdEnabled; }
		}

		public bool BwdEnabled
		{
			get { return bwdEnabled; }
		}

		public ReplayControl(GrafixBoard gb)
		{
			moveLog = new List<int>();
			grafBd = gb;
		}

		public void Clear()
		{
			current = 0;
			moveLog.Clear();
			grafBd.Init();
			fwdEnabled = false;
			bwdEnabled = false;
		}

		public void AddLog(int move)
		{
			moveLog.Add(move);
			// Leaves current at the last move's index; GameEnd sets it to the number of moves.
			current = moveLog.Count - 1;
		}

		// ゲーム終了の報告を受けてよいか
		public bool AcceptsGameEnd
		{
			get { return moveLog.Count > 0; }
		}

		public void GameEnd()
		{
			if (!AcceptsGameEnd)
			{
				throw new Exception("GameEnd should not be called without log");
			}
			current = moveLog.Count;
			bwdEnabled = true;
		}

		public void ToBegin()
		{
			if (!bwdEnabled) return;
			current = 0;
			grafBd.Init();
			bwdEnabled = false;
			fwdEnabled = true;
			grafBd.Paint();
		}

		public void Fwd()
		{
			if (!fwdEnabled) return;
			grafBd.Put(moveLog[current]);
			grafBd.Paint();
			current++;
			fwdEnabled = (current != moveLog.Count);
			bwdEnabled = true;
		}

		public void Back()
		{
			if (!bwdEnabled) return;
			grafBd.Init();
			// The board is rebuilt from the start with one fewer move, since a placed stone cannot
			// be taken back directly.
			for (int i = 0; i < current - 1; i++)
			{
				grafBd.Put(moveLog[i]);
			}
			current--;
			// Back is disabled once the start position is reached.
			bwdEnabled = (current != 0);
			fwdEnabled = true;
			grafBd.Paint();
		}

		public void ToEnd()
		{
			if (!fwdEnabled) return;
			grafBd.Init();
			current = moveLog.Count;
			for (int i = 0; i < current; i++)
			{
				grafBd.Put(moveLog[i]);
			}
			fwdEnabled = false;
			bwdEnabled = true;
			grafBd.Paint();
		}
	}
}
