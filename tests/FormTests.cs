/*
 * Drives Form1 through its mouse and menu handlers and its private fields rather than real input,
 * with UserForm holding those hooks. Tests that need a board first start a game with the "Lätt"
 * choice. They then check pixels, exceptions or cells.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Sudoku.Net.Tests {
	// The jobs that go through the window, run under Xvfb.
	public class FormTests {
		class UserForm : Form1 {
			/// <summary>
			/// A left-button press and release with no move in between.
			/// </summary>
			public void Drag(int fromX, int fromY, int toX, int toY) {
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, fromX, fromY, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, toX, toY, 0));
			}

			public void Choose(string text) {
				MenuHandler(new ToolStripMenuItem(text), EventArgs.Empty);
			}

			public void Recall() {
				((ToolStripMenuItem)typeof(Form1).GetField("menuRecall", BindingFlags.NonPublic|BindingFlags.Instance).GetValue(this)).PerformClick();
			}

			internal Sudoku Game {
				get { return (Sudoku)typeof(Form1).GetField("s", BindingFlags.NonPublic|BindingFlags.Instance).GetValue(this); }
			}
		}

		[Fact]
		public void StartDrawsThePalette() {
			using(Form1 form = new Form1()) {
				Bitmap shot = new Bitmap(form.Width, form.Height);
				form.DrawToBitmap(shot, new Rectangle(0, 0, form.Width, form.Height));
				// Passes if any pixel with x in 0..239 and y in 30..49 has a brightness below 0.3.
				Assert.Contains(Enumerable.Range(0, 240), x => Enumerable.Range(30, 20).Any(y => shot.GetPixel(x, y).GetBrightness() < 0.3));
			}
		}

		[Fact]
		public void DropJustRightOfTheBoardIsIgnored() {
			using(UserForm form = new UserForm()) {
				form.Choose("Lätt");
				// By the next test's spacing the board covers x 20..224 and y 75..279, so x 225
				// and y 280 lie just outside it.
				Assert.Null(Record.Exception(() => form.Drag(15, 40, 225, 150)));
				Assert.Null(Record.Exception(() => form.Drag(15, 40, 100, 280)));
			}
		}

		[Fact]
		public void PaletteDigitDroppedOffTheBoardDoesNotFollowAMove() {
			using(UserForm form = new UserForm()) {
				form.Choose("Lätt");
				Sudoku s = form.Game;
				Position given = SudokuTests.Given(s), open = SudokuTests.Open(s, 0);
				// Palette digit v sits at x 15+(v%9)*25, so 9 is at 15 and 1 is at 40.
				form.Drag(15+(s.GetValue(given)%9)*25, 40, 100, 290);
				// Cells are about 22.7 px apart from the board's corner at (20, 75).
				form.Drag(30+given.x*204/9, 85+given.y*204/9, 30+open.x*204/9, 85+open.y*204/9);
				Assert.Equal(s.GetValue(given), s.GetValue(open));
			}
		}

		[Fact]
		public void RecallBringsBackRememberedDigitsUntilANewGame() {
			using(UserForm form = new UserForm()) {
				form.Choose("Lätt");
				Sudoku s = form.Game;
				Position open = SudokuTests.Open(s, 0);
				s.Set(open, 1);
				form.RememberState(null, EventArgs.Empty);
				form.RememberState(null, EventArgs.Empty);
				s.Set(open, 2);
				form.Recall();
				Assert.Equal(1, s.GetValue(open));
				// A new game drops what was remembered, so Recall leaves the 3 in place.
				form.Choose("Lätt");
				open = SudokuTests.Open(s, 0);
				s.Set(open, 3);
				form.Recall();
				Assert.Equal(3, s.GetValue(open));
			}
		}

		[Fact]
		public void QuitClosesTheWindow() {
			// There is no using block, since choosing "Avsluta" should dispose the form.
			UserForm form = new UserForm();
			form.Show();
			form.Choose("Avsluta");
			Assert.True(form.IsDisposed);
		}
	}
}
