using System;
using System.Windows.Forms;

using ZenvaTia.Data;

namespace ZenvaTia
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			globals.All.InitAll();
			Application.Run(new frmMain());
		}
	}
}
