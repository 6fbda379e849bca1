/*
 * Counts games per handicap-and-level string in the current user's registry; each Log adds one to
 * Total and, for a win, one to Win.
 */
using Microsoft.Win32;

namespace Ninuki
{
	internal class GameLog
	{
		private const string registryKeyPath = @"Software\Ninuki\Result";
		private const string sWin = "Win";
		private const string sTotal = "Total";
		private enum Result {win,draw,loss}
		private RegistryKey regkey;

		public GameLog()
		{
			regkey = Registry.CurrentUser.CreateSubKey(registryKeyPath);
		}

		public void Log(string handicapAndLevel,bool winFlag)
		{
			RegistryKey k = regkey.CreateSubKey(handicapAndLevel);
			if(winFlag)
			{
				// A missing value reads as 0; SetValue with an int stores a DWORD that reads back
				// as an int.
				int win = (int)k.GetValue(sWin,0);
				k.SetValue(sWin,win+1);
			}
			int total = (int)k.GetValue(sTotal,0);
			k.SetValue(sTotal,total+1);
			k.Close();
		}
	}
}
