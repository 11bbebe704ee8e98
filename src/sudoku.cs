using System;
using System.Collections;
using System.IO;

namespace Sudoku.Net {
	/*					<<~Sudoku~>>

				### Simple version ###
The easiest way to begin with, is creating an object called
Sudoku. This object is basically your gateway to generating
and controlling a sudoku problem.

It is assumed that you create one instance of a sudoku problem
per thread and that you store unique difficulties in individual
instances of sudoku. If these two conditions are met you can
use all methods available for the sudoku class.

Note that the setting methods only change user set cells.

		<<~~~~~~~~~~~~~~~~~~~~~>>*/
	
	/// <summary>
	/// A class that holds 9x9 grids in a closed format.
	/// </summary>
	internal class Sudoku {
		/// <summary>
		/// Sudoku only forwards to one Grid; the form goes through it for every board operation.
		/// </summary>
		private Grid grid	;							// A grid to store all data
		
		/// <summary>
		/// Prepares a grid for use
		/// </summary>
		public Sudoku() {
			grid = new Grid();
		}
		
		/// <summary>
		/// Generates a random solvable sudoku and stores the data
		/// in the solution grid-variable
		/// using button name as difficulty
		/// </summary>
		/// <param name="difficulty">
		/// Button name as difficulty (|Lätt|Medium|Svår|Svårare|)
		/// </param>
		public void Generate(string difficulty) {
			// SetGiven derives the givens from the solution, so it must follow Generate.
			grid.Generate();
			grid.SetGiven(difficulty);
		}
		
		/// <summary>
		/// Opens a new sudoku
		/// </summary>
		/// <param name="filename">
		/// A <see cref="System.String"/>
		/// </param>
		public void Open(string filename) {
			// using closes the reader also when FromFile throws on a malformed file.
			using(StreamReader sr = new StreamReader(filename)) {
				grid.FromFile(sr);
			}
		}
		
		/// <summary>
		/// Saves a given sudoku
		/// </summary>
		/// <param name="filename">
		/// A <see cref="System.String"/>
		/// </param>
		public void Save(string filename) {
			// Close flushes the writer; without it buffered rows may never reach the file.
			StreamWriter sw = new StreamWriter(filename);
			grid.ToFile(sw);
			sw.Close();
		}
		
		/// <summary>
		/// Tests a given position with a given value
		/// </summary>
		/// <param name="p">
		/// A <see cref="Position"/>
		/// </param>
		/// <param name="v">
		/// A <see cref="System.Byte"/>
		/// </param>
		/// <returns>
		/// A <see cref="System.Int32"/>
		/// </returns>
		public int Test(Position p, byte v) {
			return grid.Test(p, v);
		}
		
		/// <summary>
		/// Returns an array of possible bytes on a given position
		/// </summary>
		/// <param name="p">
		/// A <see cref="Position"/>
		/// </param>
		/// <returns>
		/// A <see cref="System.Byte"/>
		/// </returns>
		public byte[] Hint(Position p) {
			// Ten-element array indexed by digit; nonzero entries are still allowed by both the
			// given and playfield layers.
			return grid.Hint(p);
		}
		
		/// <summary>
		/// Retrieves the value saved in a given position
		/// </summary>
		/// <param name="p">
		/// A <see cref="Position"/>
		/// </param>
		/// <returns>
		/// A <see cref="System.Byte"/>
		/// </returns>
		public byte GetValue(Position p) {
			return grid.Get(p);
		}
		
		/// <summary>
		/// Returns if a given position is a given value
		/// </summary>
		/// <param name="p">
		/// A <see cref="Position"/>
		/// </param>
		/// <returns>
		/// A <see cref="System.Boolean"/>
		/// </returns>
		public bool IsGiven(Position p) {
			return grid.IsGiven(p);
		}
		
		/// <summary>
		/// Checks if the game is finished
		/// </summary>
		/// <returns>
		/// A <see cref="System.Boolean"/>
		/// </returns>
		public bool CheckForFinish() {
			return grid.IsFinished();
		}
		
		/// <summary>
		/// Sets a value in the grid
		/// </summary>
		/// <param name="p">
		/// A <see cref="Position"/>
		/// </param>
		/// <param name="value">
		/// A <see cref="System.Byte"/>
		/// </param>
		public void Set(Position p, byte value) {
			// value is not range checked due to speed concerns
			grid.Set(p, value);
		}
		
		/// <summary>
		/// Moves a number in the grid
		/// </summary>
		/// <param name="from">
		/// A <see cref="Position"/> number from
		/// </param>
		/// <param name="to">
		/// A <see cref="Position"/> number to
		/// </param>
		public void Move(Position from, Position to) {
			grid.Move(from, to);
		}
		
		/// <summary>
		/// Deletes a number in the grid
		/// </summary>
		/// <param name="p">
		/// A <see cref="Position"/> number from
		/// </param>
		public void Delete(Position p) {
			grid.Delete(p);
		}
		
		/// <summary>
		/// Remembers a state of the grid in the buffer
		/// </summary>
		public void Remember() {
			grid.Remember();
		}
		
		/// <summary>
		/// Recalls the grid in the buffer as the playfield
		/// </summary>
		public void Recall() {
			grid.Recall();
		}
		
		public void Clear() {
			grid.Clear();
		}
		
		public bool Solve() {
			// On success the current playfield becomes the givens and the player layer is emptied.
			return grid.SolutionFromPlayfield();
		}
	}
	
	/*	The grid is an internal class that may be used in certain
		situations where the formal interface is too limited.
		
		It is assumed that the grid is of the same size in all cases
		(9x9).
		
		The Hint functions are not checked or protected as of yet.
		
		Also note that any use of the gets simply returns a byte addressed
			with the vector that is sent. For an explanation about the vector
			see below (Position).
		Hint always returns a byte[] consisting of empty spots and possible
			values.
	*/
	internal class Grid {

		// A bool to see if the grid has been solved successfully once
		private bool solved = false;

		// Bytes for answers
		public static byte NONSET = 0;
		
		/// <summary>
		/// All 9x9 arrays are indexed [x, y], column first, with 0 meaning empty.
		/// </summary>
		private byte[,] solution = new byte[9,9];

		// These are the values that are given from the beginning
		// byte 0 is used as an empty placeholder
		private byte[,] given = new byte[9,9];
		
		// This array is the playfield for the player
		// It may not change the given bytes
		private byte[,] playfield = new byte[9, 9];
		
		//Holds the playfield that Remember stores
		//and Recall brings back
		private byte[,] memory = new byte[9, 9];

		// These are the values to return when to find out
		// what happened to a given config
		public static int CORRECT = 0;
		public static int FAULTY = 1;
		public static int GIVEN = 2;
		
		public Grid() {
			for(int i=0; i<9; i++) {
				for(int j=0; j<9; j++) {
					solution[i, j] = NONSET;
					given[i, j] = NONSET;
					playfield[i, j] = NONSET;
				}
			}
		}
		
		// Clears all the 9*9 grids
		public void Clear() {
			// Resetting solved lets Generate's loop run again and lets RecursiveSolve store a
			// fresh solution.
			solved=false;
			for(int i=0; i<9; i++) {
				for(int j=0; j<9; j++) {
					solution[i, j] = NONSET;
					given[i, j] = NONSET;
					playfield[i, j] = NONSET;
					memory[i, j] = NONSET;
				}
			}
		}
		
		// Copies a 9*9 grid (all other methods are in parts)
		private byte[,] Copy(byte[,] orig) {
			byte[,] result = new byte[9, 9];
			for(int y=0; y<9; y++) {
				for(int x=0; x<9; x++) {
					result[x, y] = orig[x, y];
				}
			}
			return result;
		}

		// Generates a sudoku grid
		public void Generate() {
			Random r = new Random();
			
			// Loops until a solvable sudoku grid
			// has been generated from randomly filled
			// boxes on the diagonal
			Clear();
			// Boxes on the diagonal share no row, column or box, so any shuffle of 1..9 in each is
			// consistent; the solver fills the rest, and the loop retries when it cannot.
			while(!solved) {
				Clear();
				for(int i=0; i<3; i++) {
					// Set all possible values of the box
					byte[] values = new byte[] {1,2,3,4,5,6,7,8,9};
					ArrayList valuelist = new ArrayList(values);
					// Put the values in the nine spots
					// of the box in random order
					for(int y=0; y<3; y++) {
						for(int x=0; x<3; x++) {
							// Get a random value
							int index = r.Next(valuelist.Count);
							// Add this value
							byte tmp = (byte)valuelist[index];
							// Remove from future use
							valuelist.RemoveAt(index);
							// Set the value in the grid
							solution[x+i*3, y+i*3] = tmp;
						}
					}
				}
				// Generate grid from these values
				// Ignore result since we only make sure that
				// it is solved
				RecursiveSolve(solution);
			}
		}
		
		// Recursively fills a grid with values until it finds a solution or
		// none is found (and thus set as being solved)
		public bool RecursiveSolve(byte[,] state) {
			// Fills empty cells of state in place, always branching on the cell with fewest
			// candidates. Returns true with state complete, or false with state as it was. A grid
			// with no empty cell returns false.
			byte[] candidates;
			byte[] minCandidates = new byte[9];
			
			Position minPosition = new Position(-1, -1);
			int minCount = 10; //No possibility can get higher than 9
			int count;
			int remain = 0;
			// Find the spot with the least amount of possible numbers
			// This should help the algorithm to quit the function faster
			for(int y=0; y<9; y++) {
				for(int x=0; x<9; x++) {
					if(state[x, y] == NONSET) {
						remain++;
						count = 0;
						Position p = new Position(x, y);
						candidates=Hint(p, state);
						for(int i=1; i<10; i++) {
							if(candidates[i] != NONSET) count++;
						}
						if(minCount > count) {
							// Failsafe
							if(count==0) return false;
							minCandidates = candidates;
							minPosition = p;
							minCount = count;
						}
					}
				}
			}
			// No position at all possible
			if(minPosition.x==-1 && minPosition.y==-1) return false;

			// Decide what to try
			foreach(byte n in minCandidates) {
				if(n != NONSET) {
					state[minPosition.x, minPosition.y] = n;
					// Only spot, must be done
					if(remain == 1) {
						if(!this.solved) {
							// Only the first completed grid becomes the solution, by reference;
							// later solves, as in IsAdvancedUnique, leave it alone until Clear
							// resets solved.
							solution = state;
							solved = true;
						}
						return true;
					}
					// Nested recursive solver
					else if(RecursiveSolve(state)) {
						return true;
					}
					// Undo before the next candidate so a failed branch leaves no trace.
					state[minPosition.x, minPosition.y] = NONSET;
				}
			}
			return false;
		}

		// Calculates a solution from the playfield
		public bool SolutionFromPlayfield() {
			// Solving a copy keeps the playfield intact when no solution exists.
			byte[,] testing = Copy(playfield);
			if(RecursiveSolve(testing)) {
				solution = testing;
			}
			else {
				return false;
			}
			// The old playfield array becomes the givens; a fresh array replaces it so the two are
			// not shared.
			given = playfield;
			playfield = new byte[9,9];
			solved = true;
			return true;
		}
		
		// Sets the given from a solution
		/*
			This method is used to give the player a difficulty
			by taking away "given numbers" in an already generated
			sudoku problem.
			
			First numbers are removed that leave only one possible
			value on their spot.
			After that, depending on the difficulty, numbers are
			removed that have at most a certain amount of possible
			values, as long as only one of them leads to a solution.
		*/
		public void SetGiven(string difficulty) {
			Random r = new Random();
			
			// A list of all remaining possible spots for giving numbers
			ArrayList spots = new ArrayList(81);

			// How many values that may be taken away
			// by the advanced algorithm
			int advancedRemovals=0;
			
			// Tries left in the current stage
			int triesLeft;
			
			// The maximum amount of possible values
			// on a spot that is taken away
			int maxPossible=0;
			
			// Preserves the solution
			given = Copy(solution);
			
			// Then fills the list with all possible positions
			for(int i=0; i<9; i++)
				for(int j =0; j<9; j++)
					spots.Add(new Position(j, i));
			
			// advancedRemovals caps removals in the second stage: 10 for Lätt, 81 (no real cap)
			// otherwise. maxPossible is the most candidates a removed spot may have. An
			// unmatched name leaves both 0 and skips the second stage.
			switch(difficulty) {
				case "Lätt":
					advancedRemovals = 10;
					maxPossible = 4;
					break;
				case "Medium":
					advancedRemovals = 81;
					maxPossible = 4;
					break;
				case "Svår":
					advancedRemovals = 81;
					maxPossible = 6;
					break;
				case "Svårare":
					advancedRemovals = 81;
					maxPossible = 9;
					break;
			}
			
			// Remove the ones that are always available to remove
			// Take away maximum of 81 spots during this stage
			for(triesLeft=81; triesLeft>0; triesLeft--) {
				// 81 random draws; a spot can be drawn again until it is removed from the list.
				int index = r.Next(spots.Count);
				Position testPosition = (Position)spots[index];
				
				// Test
				if(IsSimpleUnique(given, testPosition)) {
					given[testPosition.x, testPosition.y] = NONSET;
					spots.RemoveAt(index);
				}
			}
			
			// The second stage gets one draw per spot still listed and stops early once
			// advancedRemovals spots are removed.
			triesLeft = spots.Count;
			// Remove the ones that needs a little bit more processing time
			for(; advancedRemovals>0 && triesLeft>0; triesLeft--) {
				int index = r.Next(spots.Count);
				Position testPosition = (Position)spots[index];
				
				// Test
				if(IsAdvancedUnique(given, testPosition, maxPossible)) {
					given[testPosition.x, testPosition.y] = NONSET;
					advancedRemovals--;
					spots.RemoveAt(index);
				}
			}
		}
		
		// Checks to see if there is not any weird values
		// inside a given playground <state>
		public bool IsSimpleUnique(byte[,] state, Position p) {
			// First see what we can reach - should be only one solution if
			// there is a solvable solution in the first place
			int possibilities = 0;
			
			// Empty the spot to test it
			state[p.x, p.y] = NONSET;
			
			// The spot is emptied first because Hint also strikes a cell's own value.
			byte[] reachable = Hint(p, state);
			foreach(byte b in reachable) {
				if(b != NONSET) possibilities++;
			}
			// On success the spot stays empty in state; otherwise it is refilled from solution, so
			// state must have been derived from solution.
			if(possibilities == 1) {
				return true;
			}
			
			// Return previous value
			state[p.x, p.y] = solution[p.x, p.y];
			return false;
		}
		
		/* IsAdvancedUnique
		
		<pre>
		The advanced version makes sure that we get a set with enough set possibilities
		by actually trying out the possible values on point <p>.
		
		If there are more possible values than <maxPossible> the spot is kept.
		Otherwise every value other than the solution is tried with the
		recursive solver; if any of them also leads to a solution the
		spot is not unique and is kept.

		The original value is retrieved from <solution> whenever the
		spot is kept.
		</pre>
		*/
		public bool IsAdvancedUnique(byte[,] state, Position p, int maxPossible) {
			// First see what we can reach - should be only one solution if
			// there is a solvable solution in the first place
			int possibilities = 0;
			
			// Empty the spot to test it
			state[p.x, p.y] = NONSET;
			byte[,] testing;
			
			byte[] reachable = Hint(p, state);
			
			foreach(byte c in reachable) {
				if(c != NONSET) possibilities++;
			}
			
			// Spots with more candidates than maxPossible are kept.
			if(possibilities > maxPossible) {
				// Return previous value
				state[p.x, p.y] = solution[p.x, p.y];
				return false;
			}
			
			possibilities = 0;
			// First calculate the number of solutions
			foreach(byte c in reachable) {
				if(c != NONSET) {
					// The solution value is counted without solving, since it is known to lead to
					// one.
					if(c==solution[p.x, p.y]) {
						possibilities++;
					}
					else {
						// Each other candidate is tried on a copy; after Generate solved is true,
						// so RecursiveSolve does not replace solution.
						testing = Copy(state);
						testing[p.x, p.y] = c;
						if(RecursiveSolve(testing)) {
							possibilities++;
						}
					}
				}
				// Test for really unique values
				if(possibilities>1) {
					// Return previous value
					state[p.x, p.y] = solution[p.x, p.y];
					return false;
				}
			}
			
			// Exactly one candidate solves, so the spot can stay empty.
			if(possibilities==1) {
				state[p.x, p.y] = NONSET;
				return true;
			}
			
			// Return previous value
			state[p.x, p.y] = solution[p.x, p.y];
			return false;
		}
		
		// Adds a number to the given playfield
		public void Give(Position p) {
			given[p.x, p.y] = solution[p.x, p.y];
		}
		
		/// <summary>
		/// number must not exceed the count of non-given cells, or the loop never ends.
		/// </summary>
		public void Give(int number) {
			Random r = new Random();
			while(number>0) {
				Position p = new Position(r.Next(9), r.Next(9));
				if(!IsGiven(p)) {
					Give(p);
					number--;
				}
			}
		}
		
		//Retrieves data from a text file - only works for 9*9 sudokus
		//		
		//	Format for reading files
		//	#########################################
		//	# Each string is built in the format:
		//	# grid_name;row_index;row_value
		//	# where row_value is 9 digits string
		//	# and missing values are represented with 0
		//	# likewise for writing to files
		//	#########################################
		//
		//	# Example file
		//	#########################################
		//		solution;0;813645972
		//		solution;1;429817635
		//		solution;2;657329418
		//		solution;3;561274389
		//		solution;4;294583761
		//		solution;5;378196524
		//		solution;6;142968357
		//		solution;7;735412896
		//		solution;8;986753241
		//		given;0;000004972
		//		given;1;000817600
		//		given;2;005329408
		//		given;3;000274300
		//		given;4;004583761
		//		given;5;000196500
		//		given;6;000008357
		//		given;7;000412896
		//		given;8;986000000
		//	#########################################
		
		public void FromFile(StreamReader file) {
			// Clear first so sections absent from the file stay empty and solved is reset.
			Clear();
			
			String line;
			//Place in file
			int row = 0;

			//To strings
			string[] fields;

			line = file.ReadLine();
			// Loop to read row by row
			while(line != null) {
				fields = line.Split(new char[1]{';'});

				// Lines without exactly three fields, and unknown grid names, are skipped. A
				// non-numeric or out-of-range row index, or a value shorter than nine characters,
				// throws.
				if(fields.Length == 3){
					//Row index
					row = int.Parse(fields[1]);
					switch(fields[0]) {
						//Solution
						case "solution" :
							for(int i=0; i<9; ++i) {
								// Subtracting 48 ('0') turns a digit character into its value: '7'
								// gives 7.
								solution[i,row] = (byte)(fields[2][i]-48);
							}
							break;
						//Givens
						case "given" :
							for(int i=0; i<9; ++i) {
								given[i,row]      = (byte)(fields[2][i]-48);
							}
							break;
						//Playfield
						case "playfield" :
							for(int i=0; i<9; ++i) {
								playfield[i,row]  = (byte)(fields[2][i]-48);
							}
							break;
					}
				}

				line = file.ReadLine();
			}
			
			// A complete solution is left as read, since RecursiveSolve returns false when no cell
			// is empty; a partial one gets its empty cells filled when solvable.
			RecursiveSolve(solution);
		}
		
		// See at the top of the function FromFile
		public void ToFile(StreamWriter file) {
			char[] a = new char[9];
			
			// Iterate through the sudoku problem and add numbers
			for(int y=0; y<9; y++) {
				file.Write("solution;");
				file.Write(""+y+";");
				for(int x=0; x<9; x++) {
					a[x] = (char)(solution[x, y]+48);
				}
				file.Write(a);
				// A bare '\n' is written; ReadLine in FromFile accepts it.
				file.Write('\n');
			}
			for(int y=0; y<9; y++) {
				file.Write("given;");
				file.Write(""+y+";");
				for(int x=0; x<9; x++) {
					a[x] = (char)(given[x, y]+48);
				}
				file.Write(a);
				file.Write('\n');
			}
			for(int y=0; y<9; y++) {
				file.Write("playfield;");
				file.Write(""+y+";");
				for(int x=0; x<9; x++) {
					a[x] = (char)(playfield[x, y]+48);
				}
				file.Write(a);
				file.Write('\n');
			}
		}
		
		// Tests a value at a given position
		// and returns GRID.CORRECT or GRID.GIVEN or GRID.FAULTY
		public int Test(Position p, byte c) {
			// A given cell reports GIVEN whether or not c matches.
			if(solution[p.x, p.y]==c) {
				if(given[p.x, p.y]!=NONSET) {
					return GIVEN;
				}
				return CORRECT;
			}
			if(given[p.x, p.y] != NONSET) {
				return GIVEN;
			}
			else {
				return FAULTY;
			}
		}
		
		// Stores a hints of possible values
		// in the bytes of the given spot
		public byte[] Hint(Position p, byte[,] grid, byte[] candidates) {
			// First all in a row and a column
			for(int i=0; i<9; i++) {
				// candidates is indexed by digit; an empty cell only clears candidates[0], which is
				// already 0. A 5 in the row sets candidates[5] to 0.
				candidates[grid[p.x, i]] = NONSET;
				candidates[grid[i, p.y]] = NONSET;
			}
			
			// Index of block by division, round down, multiply by 3
			int blockx = (p.x/3)*3;
			int blocky = (p.y/3)*3;
			
			// Then in the block
			for(int j=blockx; j<(blockx+3); j++) {
				for(int k=blocky; k<(blocky+3); k++) {
					candidates[grid[j, k]] = NONSET;
				}
			}
			return candidates;
		}
		
		// The testing alg are wrapped in a private function
		private byte[] Hint(Position p, byte[,] grid) {
			byte[] candidates = new byte[]{0,1,2,3,4,5,6,7,8,9};
			candidates[0] = NONSET;
			return Hint(p, grid, candidates);
		}
		
		// Fills out all possibilities on the given point
		public byte[] Hint(Position p) {
			byte[] candidates = new byte[]{0,1,2,3,4,5,6,7,8,9};
			candidates[0] = NONSET;
			
			// Candidates must avoid both the givens and the player's digits.
			candidates = Hint(p, given, candidates);
			return Hint(p, playfield, candidates);
		}
		
		// Sets a value from the playfield if it is not set as a given value
		public void Set(Position p, byte value) {
			if(IsGiven(p)) {
				return;
			} else {
				// Callers must keep value within 0..9, the range Hint and drawing index by.
				playfield[p.x, p.y] = value;
			}
		}
		
		public void Move(Position from, Position to) {
			// Givens are never cleared, so a given source is copied. A given destination only gets
			// a hidden playfield value, since Get shows the given first.
			if(IsGiven(from)) {
				playfield[to.x, to.y] = given[from.x, from.y];
			}
			// A player digit dropped on its own cell stays, rather than being copied and then cleared.
			else if(from.x!=to.x || from.y!=to.y) {
				playfield[to.x, to.y] = playfield[from.x, from.y];
				playfield[from.x, from.y] = NONSET;
			}
		}
		
		// Removes a value from the playfield
		public void Delete(Position p) {
			playfield[p.x, p.y] = NONSET;
		}
		
		// Provides a value from as well the playfield
		// as the given codes. Note that given codes
		// take precedence over playfield on board.
		// Returns 0 if value is not set
		public byte Get(Position p) {
			if(given[p.x, p.y]!=NONSET) {
				return given[p.x, p.y];
			}
			if(playfield[p.x, p.y] != NONSET) {
				return playfield[p.x, p.y];
			}
			return NONSET;
		}
		
		// Controls whether a value is given
		public bool IsGiven(Position p) {
			return given[p.x, p.y]!=NONSET;
		}
		
		// Controls if the game is finished
		public bool IsFinished() {
			for(int y=0; y<9; y++) {
				for(int x=0; x<9; x++) {
					// Every cell that is not given must
					// hold the value of the solution
					if(given[x, y]==NONSET && playfield[x, y]!=solution[x, y]) {
						return false;
					}
				}
			}
			return true;
		}
		
		// Saves the current playfield for the purpose
		// of it being recalled at a later point
		public void Remember() {
			// A copy, so later moves do not change the stored state.
			memory = Copy(playfield);
		}
		
		public void Recall() {
			// Copying again lets the same stored state be recalled more than once.
			playfield = Copy(memory);
		}
	}
	
	// Points on the grid are inside a small class
	// so that greater flexibility at a later point
	// is possible
	internal class Position {
		public int x;
		public int y;
		
		public Position(int i, int j) {
			this.x = i;
			this.y = j;
		}
	}
}
