using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace Sudoku.Net {
	public partial class Form1 : Form{
		
		private Sudoku s;
		private Graphics g;
		
		private int top = 75;
		private int left = 20;
		private int numSize = 20;
		private int numbersTop = 30;
		private int numbersLeft = 10;
		
		private Image[] numbers;
		private Image[] user_numbers;
		
		// EventHandler som är allokerat vid uppkomsten av
		// åter ställ checkboxen så att vi kan ta bort det senare
		private EventHandler recaller;
		
		// Boolen som täcker allt (utom nytt spel, öppna spel, samt att avsluta) vid uppgjort spel
		private bool can_move;
		private byte selectedNumber;
		private Position selectedPosition;
		
		/// <summary>
		/// Construct the menu and initialize all properties
		/// </summary>
		public Form1() {
			// Get a graphics object to work with
			g = this.CreateGraphics();
			
			InitializeComponent();
			this.Closing+=new System.ComponentModel.CancelEventHandler(this.MyClose);
			
			menuClose.Click+=new EventHandler(MenuHandler);
			menuEasy.Click+=new EventHandler(MenuHandler);
			menuMedium.Click+=new EventHandler(MenuHandler);
			menuHard.Click+=new EventHandler(MenuHandler);
			menuHarder.Click+=new EventHandler(MenuHandler);
			menuSave.Click+=new EventHandler(MenuHandler);
			menuOpen.Click+=new EventHandler(MenuHandler);
			menuRemember.Click+=new EventHandler(RememberState);
			// One delegate instance is kept so the -= calls elsewhere remove the same handler that
			// RememberState adds.
			recaller = new EventHandler(RecallState);
			
			this.Enabled = true;
			// Add all numbers
			AddNumbers(g);
			g.Dispose();
			
			// Create a new Sudoku
			s = new Sudoku();
			this.MouseDown+=new MouseEventHandler(MouseDowner);
			this.MouseUp+=new MouseEventHandler(MouseReleaser);
		}
		
		/// <summary>
		/// Paints all in the initial view
		/// </summary>
		/// <param name="e">
		/// A <see cref="PaintEventArgs"/>
		/// This is provided by the windows operating system.<br>
		/// OnPaint is called when the window is invalidated
		/// </param>
		protected override void OnPaint(PaintEventArgs e) {
			Graphics g = e.Graphics;
			this.DrawNumbers(g);
			this.AddLines(g);
		}
		
		/// <summary>
		/// Tests what algorithm should be called when pushing
		/// each respectiv menu button
		/// </summary>
		/// <param name="sender">
		/// A <see cref="System.Object"/>
		/// </param>
		/// <param name="e">
		/// A <see cref="EventArgs"/>
		/// </param>
		public void MenuHandler(Object sender, EventArgs e) {
			// Test that sender is a ToolStripMenuItem
			if(sender.GetType()==typeof(ToolStripMenuItem)) {
				ToolStripMenuItem item = (ToolStripMenuItem)sender;
				
				// Dispatch is by menu text, so renaming an item changes what it does. The other
				// "Spara" item (menuRemember) is not wired to this handler.
				switch(item.Text) {
					// Called from when default "Avsluta" button has been pressed
					case "Avsluta": {
						this.Close();
						break;
					}
					// Called from when default "Öppna" button has been pressed
					case "Öppna": {
						OpenFileDialog opendialog = new OpenFileDialog();
						opendialog.Filter = "Sudoku files|*.sdk";
						if(opendialog.ShowDialog() == DialogResult.OK) {
							s.Open(opendialog.FileName);
							can_move = true;
						}
						// Recall is detached even when the dialog was cancelled; can_move changes
						// only when a file was opened.
						menuRecall.Click-=recaller;
						this.Invalidate();
						break;
					}
					// Called from when default "Spara" button has been pressed
					case "Spara": {
						SaveFileDialog savedialog = new SaveFileDialog();
						savedialog.Filter = "Sudoku files|*.sdk";
						if(savedialog.ShowDialog() == DialogResult.OK) {
							s.Save(savedialog.FileName);
						}
						break;
					}
					// When any "Nytt spel" buttons are pressed
					default: {
						// The item text becomes the difficulty name matched in Grid.SetGiven; an
						// unmatched name gets no second removal stage.
						s.Clear();
						s.Generate(item.Text);
						menuRecall.Click-=recaller;
						can_move = true;
						
						this.Invalidate();
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Function called when closing the window
		/// </summary>
		/// <param name="sender">
		/// A <see cref="System.Object"/>
		/// </param>
		/// <param name="e">
		/// A <see cref="System.ComponentModel.CancelEventArgs"/>
		/// </param>
		public void MyClose(Object sender, System.ComponentModel.CancelEventArgs e) {}
		
		private void MouseDowner(object sender, MouseEventArgs e) {
			// A palette digit dropped off the board must not follow a later drag on the board.
			selectedNumber = 0;
			// Om musknappen trycks ner i numbers-fältet...
			if(e.Y<top) {
				// Palette slots are numSize+5 = 25 px wide from numbersLeft; e.X = 60 gives
				// (60-10)/25+1 = 3. Anything past the ninth slot becomes 0, meaning no digit.
				selectedNumber = (byte)((e.X-numbersLeft) / (numSize+5) +1);
				if(selectedNumber>9) {
					selectedNumber = 0;
				}
			}
			// Eller i Sudokubrickan
			else if(e.X>left && e.X<left+9*(numSize+2) && e.Y>top && e.Y<top+9*(numSize+2)) {
				// Pixel offset to cell index at about 22.7 px per cell: offset 100 gives 900/204 =
				// 4. The 198 px bound keeps the index in 0..8.
				int tmpx = (e.X-left)*9 / ((numSize+3)*9-3);
				int tmpy = (e.Y-top)*9 / ((numSize+3)*9-3);
				selectedPosition = new Position(tmpx, tmpy);
			}
		}
		
		private void MouseReleaser(object sender, MouseEventArgs e) {
			// Om finished, så inga förflyttningar tillåtna...
			if(!can_move) { return; }
			
			// Om musknappen släpps innanför brickans ram... och vi dragit en siffra...
			if(selectedNumber!=0 && e.X>left && e.X<left+(numSize+3)*9-3 && e.Y>top && e.Y<top+(numSize+3)*9-3) {
				int tmpx = (e.X-left)*9 / ((numSize+3)*9-3);
				int tmpy = (e.Y-top)*9 / ((numSize+3)*9-3);
				selectedPosition = new Position(tmpx, tmpy);
				s.Set(selectedPosition, selectedNumber);
				selectedNumber=0;
				// Clearing the position keeps the move and delete branch below from also acting on
				// this drop.
				selectedPosition = null;
			}

			// Om vi har ett "selectedPosition"...
			if(selectedPosition!=null) {
				// Om musknappen som nu lyfts, lyfts innanför brickans ram,...
				if(e.X>left && e.X<left+(numSize+3)*9-3 && e.Y>top && e.Y<top+(numSize+3)*9-3) {
					// Omvandla till Grid-koordinater
					int tmpx = (e.X-left)*9 / ((numSize+3)*9-3);
					int tmpy = (e.Y-top)*9 / ((numSize+3)*9-3);
					Position destination = new Position(tmpx, tmpy);
					// A given source is copied rather than moved; a player digit leaves its source
					// cell.
					s.Move(selectedPosition, destination);
					selectedPosition = null;
				}
				// Annars ta bort siffran man tog och nolla...
				else {
					// Dropping a picked-up cell outside the board erases it; givens stay, since
					// only the playfield is cleared.
					s.Delete(selectedPosition);
					selectedNumber = 0;
					selectedPosition = null;
				}
			}
			// Hur som helst måste vi uppdatera sidan...
			this.Invalidate();
			
			// Efter invalidate så kolla om vi är klara med spelet...
			if(s.CheckForFinish()) {
				MessageBox.Show("Well done!");
				
				// Ta bort åter ställ...
				menuRecall.Click-=recaller;
				// The board stays locked until a new or opened game sets can_move again.
				can_move=false;
			}
		}
		
		/// <summary>
		/// Function called when the save-state checkbox is pressed
		/// </summary>
		/// <param name="sender">
		/// A <see cref="System.Object"/>
		/// </param>
		/// <param name="e">
		/// A <see cref="EventArgs"/>
		/// </param>
		public void RememberState(Object sender, EventArgs e) {
			s.Remember();
			// Recall becomes reachable only after a state has been stored; new game, open and
			// finish detach it. Removing it first keeps one copy attached however often this runs.
			menuRecall.Click-=recaller;
			menuRecall.Click+=recaller;
		}
		
		/// <summary>
		/// Function called when the recall-state checkbox is pressed
		/// </summary>
		/// <param name="sender">
		/// A <see cref="System.Object"/>
		/// </param>
		/// <param name="e">
		/// A <see cref="EventArgs"/>
		/// </param>
		private void RecallState(Object sender, EventArgs e) {
			s.Recall();
			this.Invalidate();
		}
		
		private void AddNumbers(Graphics g) {
			numbers = new Image[9];
			user_numbers = new Image[9];
			for(int i=1; i<10; i++) {
				// Ange sökvägen till BIN-mappen och tack vare
				// att vi vet var den ligger så kan vi hämta
				// bilderna ifrån bin/images-mappen
				string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
				// Images are read from an images folder beside the executable; num files draw
				// givens, user_num files draw player digits. A missing file makes the Bitmap
				// constructor throw while the form is built.
				string filename = Path.Combine(path, "images", "num"+i+".bmp");
				string filename2 = Path.Combine(path, "images", "user_num"+i+".bmp");
				
				// Spara bilderna i en array
				// Scaled to a numSize square; the index is the digit minus one. The file-backed
				// originals are disposed so the image files are not held open.
				using(Bitmap original = new Bitmap(filename)) {
					numbers[i-1] = new Bitmap(original, numSize, numSize);
				}
				using(Bitmap original = new Bitmap(filename2)) {
					user_numbers[i-1] = new Bitmap(original, numSize, numSize);
				}
			}
		}
		
		/// <summary>
		/// Paints the outlines of the playfield
		/// </summary>
		/// <param name="g">
		/// A <see cref="Graphics"/>
		/// </param>
		public void AddLines(Graphics g) {
			// Outlines
			int top = this.top-1;
			int left = this.left-1;
			Pen pen = new Pen(Color.Black, 1);
			// Outline size (20+2)*9+3 = 201 px, so boxes start 67 px apart; a box is 3 cells of 21
			// px = 63, leaving a gap between boxes.
			int size = (numSize+2)*9+3;
			g.DrawLine(pen, left, top, left+size, top);
			g.DrawLine(pen, left, top, left, top+size);
			g.DrawLine(pen, left+size, top, left+size, top+size);
			g.DrawLine(pen, left, top+size, left+size, top+size);
			
			// Boxes
			for(int i = 0; i<3; i++) {
				for(int j = 0; j<3; j++) {
					this.DrawBox(g, pen, 2+j*(size/3)+left, 2+i*(size/3)+top, j, i);
				}
			}
			pen.Dispose();
		}
		
		private void DrawNumbers(Graphics g) {
			for(int i=0; i<9; i++) {
				 // Slot spacing numSize+5 must match the hit test in MouseDowner.
				 g.DrawImage(this.numbers[i], numbersLeft+i*(numSize+5), numbersTop);
			}
		}
		
		private void DrawBox(Graphics g, Pen pen, int x, int y, int a, int b) {
			// Ritar fält, 
			// (x,y) är vänstra kantens övre hörn i rutan a,b
			// 
			// kolla vilket tal det finns som nu ska ritas
			// och hämta fram rätt bild
			// att köra g.DrawImage(bilden, x, y)
			int size = numSize+1;
			// Outlines
			for(int i=0; i<4; i++) {
				g.DrawLine(pen, x+i*size, y, x+i*size, y+size*3);
				g.DrawLine(pen, x, y+i*size, x+size*3, y+i*size);
				// Papers
				if(i<3) {
					for(int j=0; j<3; j++) {
						Position p = new Position(a*3+j, b*3+i);
						byte value = s.GetValue(p);
						// Digits 1..9 index the image arrays at value-1; givens use the num
						// images.
						if(value!=Grid.NONSET) {
							if(s.IsGiven(p)) {
								g.DrawImage(numbers[value-1], x+j*size+1, y+i*size+1);
							}
							else {
								g.DrawImage(user_numbers[value-1], x+j*size+1, y+i*size+1);
							}
						}
					}
				}
			}
		}
	}
}
