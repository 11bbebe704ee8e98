/*
 * Checks the Sudoku game logic directly, reading state such as the solution from the text that
 * Save writes. Helpers turn that text into cell digits and pick cells in row-major order. Each
 * test builds its own game, usually with Generate("Lätt"), changes it and compares the result with
 * the saved solution.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Sudoku.Net.Tests {
	// The board jobs, through the Sudoku class as Form1 calls it.
	public class SudokuTests {
		// The grids as Save writes them (format above Grid.FromFile).
		internal static string[] Lines(Sudoku s) {
			// Save takes a path, so the grids go through a temp file that is deleted once it has
			// been read.
			string file = Path.GetTempFileName();
			s.Save(file);
			string[] lines = File.ReadAllLines(file);
			File.Delete(file);
			return lines;
		}

		internal static byte Cell(string[] lines, string grid, Position p) {
			// The prefix "grid;y;" is grid.Length+3 characters long. For "solution" and (2, 4)
			// that is 11, so index 13 holds the digit. This relies on y being a single digit.
			return (byte)(lines.First(l => l.StartsWith(grid+";"+p.y+";"))[grid.Length+3+p.x]-'0');
		}

		static Position[] Cells() {
			// Row-major order: index 13 gives (4, 1).
			return Enumerable.Range(0, 81).Select(i => new Position(i%9, i/9)).ToArray();
		}

		internal static Position Open(Sudoku s, int n) {
			// The nth non-given cell in row-major order; ElementAt throws if there are fewer than
			// n+1 such cells.
			return Cells().Where(p => !s.IsGiven(p)).ElementAt(n);
		}

		internal static Position Given(Sudoku s) {
			return Cells().First(p => s.IsGiven(p));
		}

		static void AssertValidSolution(string[] lines) {
			for(int i=0; i<9; i++) {
				// Row i, column i and box i, where box 5 holds columns 6..8 of rows 3..5; each
				// must hold 1..9 exactly once.
				var units = new[] {
					Cells().Where(p => p.y==i), Cells().Where(p => p.x==i),
					Cells().Where(p => p.x/3==i%3 && p.y/3==i/3) };
				foreach(var unit in units) {
					Assert.Equal(Enumerable.Range(1, 9), unit.Select(p => (int)Cell(lines, "solution", p)).OrderBy(v => v));
				}
			}
		}

		static Sudoku NewGame() {
			Sudoku s = new Sudoku();
			s.Generate("Lätt");
			return s;
		}

		[Fact]
		public void NewGameHasSolutionGivensAndOpenCells() {
			Sudoku s = new Sudoku();
			s.Generate("Svårare");
			string[] lines = Lines(s);
			AssertValidSolution(lines);
			// Every given must match the solution, and at least one open cell must start empty.
			Assert.All(Cells().Where(p => s.IsGiven(p)), p => Assert.Equal(Cell(lines, "solution", p), s.GetValue(p)));
			Assert.Contains(Cells(), p => !s.IsGiven(p) && s.GetValue(p)==Grid.NONSET);
		}

		[Fact]
		public void PlaceWritesOpenCellAndKeepsGiven() {
			Sudoku s = NewGame();
			Position open = Open(s, 0), given = Given(s);
			byte g = s.GetValue(given);
			s.Set(open, 5);
			// g%9+1 is always another digit in 1..9 (9 becomes 1), so the assertion would show if
			// Set wrote into the given.
			s.Set(given, (byte)(g%9+1));
			Assert.Equal(5, s.GetValue(open));
			Assert.False(s.IsGiven(open));
			Assert.Equal(g, s.GetValue(given));
		}

		[Fact]
		public void MoveLeavesSourceEmptyButCopiesGiven() {
			Sudoku s = NewGame();
			Position from = Open(s, 0), to = Open(s, 1), given = Given(s);
			s.Set(from, 3);
			s.Move(from, to);
			Assert.Equal(3, s.GetValue(to));
			Assert.Equal(Grid.NONSET, s.GetValue(from));
			// from is empty again here, so moving the given into it copies its digit while the
			// given stays in place.
			s.Move(given, from);
			Assert.Equal(s.GetValue(given), s.GetValue(from));
			Assert.True(s.IsGiven(given));
		}

		[Fact]
		public void DeleteEmptiesPlayerDigitAndKeepsGiven() {
			Sudoku s = NewGame();
			Position open = Open(s, 0), given = Given(s);
			byte g = s.GetValue(given);
			s.Set(open, 4);
			s.Delete(open);
			s.Delete(given);
			Assert.Equal(Grid.NONSET, s.GetValue(open));
			Assert.Equal(g, s.GetValue(given));
		}

		[Fact]
		public void FinishOnlyWhenEveryOpenCellIsRight() {
			Sudoku s = NewGame();
			string[] lines = Lines(s);
			// The first open cell is the one set wrong at the end, so it alone can block the
			// finish.
			Position last = Open(s, 0);
			Assert.False(s.CheckForFinish());
			foreach(Position p in Cells().Where(p => !s.IsGiven(p))) {
				s.Set(p, Cell(lines, "solution", p));
			}
			byte right = Cell(lines, "solution", last);
			s.Set(last, (byte)(right%9+1));
			Assert.False(s.CheckForFinish());
			s.Set(last, right);
			Assert.True(s.CheckForFinish());
		}

		[Fact]
		public void SaveThenOpenGivesBackTheGame() {
			Sudoku s = NewGame();
			s.Set(Open(s, 0), 7);
			string[] saved = Lines(s);
			string file = Path.GetTempFileName();
			s.Save(file);
			Sudoku opened = new Sudoku();
			opened.Open(file);
			Assert.Equal(saved, Lines(opened));

			// A line without three fields is skipped; the empty row of the solution is filled.
			File.WriteAllLines(file, new[] { "not;a line" }.Concat(saved.Select(l => l.StartsWith("solution;0;") ? "solution;0;000000000" : l)));
			opened.Open(file);
			File.Delete(file);
			Assert.Equal(saved, Lines(opened));
		}

		[Fact]
		public void RecallBringsBackRememberedDigits() {
			Sudoku s = NewGame();
			Position a = Open(s, 0), b = Open(s, 1);
			s.Set(a, 1);
			s.Remember();
			s.Set(a, 2);
			s.Set(b, 3);
			// b was empty when remembered, so Recall empties it again.
			s.Recall();
			Assert.Equal(1, s.GetValue(a));
			Assert.Equal(Grid.NONSET, s.GetValue(b));
		}

		[Fact]
		public void TestHintAndSolve() {
			Sudoku s = NewGame();
			string[] lines = Lines(s);
			Position open = Open(s, 0), given = Given(s);
			byte right = Cell(lines, "solution", open);
			// A given reports GIVEN even when the digit is wrong.
			Assert.Equal(Grid.CORRECT, s.Test(open, right));
			Assert.Equal(Grid.FAULTY, s.Test(open, (byte)(right%9+1)));
			Assert.Equal(Grid.GIVEN, s.Test(given, (byte)(s.GetValue(given)%9+1)));

			// Hint leaves the digits that neither a given nor a player digit in the row, column and box holds.
			var peers = Cells().Where(p => p.x==open.x || p.y==open.y || (p.x/3==open.x/3 && p.y/3==open.y/3));
			// Puts the first digit Hint offers into a non-given peer other than open, so that
			// digit must drop out of the next hint.
			s.Set(peers.First(p => (p.x!=open.x || p.y!=open.y) && !s.IsGiven(p)), s.Hint(open).First(v => v!=Grid.NONSET));
			// peers and seen are lazy and are read only at the assertion, after the Set, so the
			// new digit counts.
			var seen = peers.Select(p => (int)s.GetValue(p));
			// Except keeps the order 1..9, so Hint must list its digits in ascending order.
			Assert.Equal(Enumerable.Range(1, 9).Except(seen), s.Hint(open).Where(v => v!=Grid.NONSET).Select(v => (int)v));

			// Solve: the player's digits, here the givens of s, become the givens of a solution that agrees.
			Sudoku player = new Sudoku();
			foreach(Position p in Cells().Where(p => s.IsGiven(p))) {
				// player has no Generate, so the givens of s go in only through Set.
				player.Set(p, s.GetValue(p));
			}
			Assert.True(player.Solve());
			string[] solved = Lines(player);
			AssertValidSolution(solved);
			Assert.All(Cells(), p => Assert.Equal(s.IsGiven(p), player.IsGiven(p)));
			Assert.All(Cells().Where(p => s.IsGiven(p)), p => Assert.Equal(s.GetValue(p), Cell(solved, "solution", p)));
		}
	}
}
