using System;
using System.Windows.Forms;

namespace Sudoku.Net {
	static class Program {
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Runs the message loop on this STA thread until Form1 closes.
			Application.Run(new Form1());
		}
	}
}
