namespace Sudoku.Net
{
	partial class Form1 {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem spelToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem nyttToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem menuEasy;
		private System.Windows.Forms.ToolStripMenuItem menuMedium;
		private System.Windows.Forms.ToolStripMenuItem menuHard;
		private System.Windows.Forms.ToolStripMenuItem menuHarder;
		private System.Windows.Forms.ToolStripMenuItem menuSave;
		private System.Windows.Forms.ToolStripMenuItem menuOpen;
		private System.Windows.Forms.ToolStripMenuItem menuClose;
		private System.Windows.Forms.ToolStripMenuItem hjälpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem menuRemember;
		private System.Windows.Forms.ToolStripMenuItem menuRecall;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.spelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nyttToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEasy = new System.Windows.Forms.ToolStripMenuItem();
			this.menuMedium = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHard = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHarder = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSave = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.menuClose = new System.Windows.Forms.ToolStripMenuItem();
			this.hjälpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuRemember = new System.Windows.Forms.ToolStripMenuItem();
			this.menuRecall = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.spelToolStripMenuItem,
			this.hjälpToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(244, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// spelToolStripMenuItem
			// 
			this.spelToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.nyttToolStripMenuItem,
			this.menuSave,
			this.menuOpen,
			this.menuClose});
			this.spelToolStripMenuItem.Name = "spelToolStripMenuItem";
			this.spelToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
			this.spelToolStripMenuItem.Text = "Spel";
			// 
			// nyttToolStripMenuItem
			// 
			this.nyttToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuEasy,
			this.menuMedium,
			this.menuHard,
			this.menuHarder});
			this.nyttToolStripMenuItem.Name = "nyttToolStripMenuItem";
			this.nyttToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.nyttToolStripMenuItem.Text = "Nytt";
			// 
			// menuEasy
			// 
			this.menuEasy.Name = "menuEasy";
			this.menuEasy.Size = new System.Drawing.Size(152, 22);
			this.menuEasy.Text = "Lätt";
			// 
			// menuMedium
			// 
			this.menuMedium.Name = "menuMedium";
			this.menuMedium.Size = new System.Drawing.Size(152, 22);
			this.menuMedium.Text = "Medium";
			// 
			// menuHard
			// 
			this.menuHard.Name = "menuHard";
			this.menuHard.Size = new System.Drawing.Size(152, 22);
			this.menuHard.Text = "Svår";
			// 
			// menuHarder
			// 
			this.menuHarder.Name = "menuHarder";
			this.menuHarder.Size = new System.Drawing.Size(152, 22);
			this.menuHarder.Text = "Svårare";
			// 
			// menuSave
			// 
			this.menuSave.Name = "menuSave";
			this.menuSave.Size = new System.Drawing.Size(152, 22);
			this.menuSave.Text = "Spara";
			// 
			// menuOpen
			// 
			this.menuOpen.Name = "menuOpen";
			this.menuOpen.Size = new System.Drawing.Size(152, 22);
			this.menuOpen.Text = "Öppna";
			// 
			// menuClose
			// 
			this.menuClose.Name = "menuClose";
			this.menuClose.Size = new System.Drawing.Size(152, 22);
			this.menuClose.Text = "Avsluta";
			// 
			// hjälpToolStripMenuItem
			// 
			this.hjälpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.menuRemember,
			this.menuRecall});
			this.hjälpToolStripMenuItem.Name = "hjälpToolStripMenuItem";
			this.hjälpToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
			this.hjälpToolStripMenuItem.Text = "Hjälp";
			// 
			// menuRemember
			// 
			this.menuRemember.Name = "menuRemember";
			this.menuRemember.Size = new System.Drawing.Size(152, 22);
			this.menuRemember.Text = "Spara";
			// 
			// menuRecall
			// 
			this.menuRecall.Name = "menuRecall";
			this.menuRecall.Size = new System.Drawing.Size(152, 22);
			this.menuRecall.Text = "Återställ";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(244, 308);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "Form1";
			this.Text = "Sudoku";
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
