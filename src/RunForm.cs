using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MyNamespace
{
   //---------------------------------------------------------------------
   // The calculator window: command input, output, history, Config, Stop and Exit
   //---------------------------------------------------------------------
   public class RunForm : System.Windows.Forms.Form
   {
      private System.Windows.Forms.RichTextBox richTextOut;
      private System.Windows.Forms.TextBox textBoxIn;
      private System.Windows.Forms.Button buttonConfig;
      private System.Windows.Forms.Button buttonStop;
      private System.Windows.Forms.Button buttonExit;

      // the open run form, for FocusBothUs, which ConfigForm calls without a reference
      static RunForm runF;
      StartupForm startF;
      List<string> history = new List<string>();
      int maxCom = 1, histPos;
      bool quitting;

      public RunForm()
      {
         InitializeComponent();
         Text = Global.title;
      }

      private void InitializeComponent()
      {
         this.richTextOut  = new System.Windows.Forms.RichTextBox();
         this.textBoxIn    = new System.Windows.Forms.TextBox();
         this.buttonConfig = new System.Windows.Forms.Button();
         this.buttonStop   = new System.Windows.Forms.Button();
         this.buttonExit   = new System.Windows.Forms.Button();
         this.SuspendLayout();

         this.ClientSize = new System.Drawing.Size(640, 480);
         this.Name = "RunForm";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Closing += new System.ComponentModel.CancelEventHandler(this.RunForm_Closing);

         // output: read-only, fixed pitch so matrix columns line up
         this.richTextOut.Name = "richTextOut";
         this.richTextOut.Location = new System.Drawing.Point(0, 0);
         this.richTextOut.Size = new System.Drawing.Size(640, 384);
         this.richTextOut.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
         this.richTextOut.Font = new System.Drawing.Font("Courier New", 9.75F);
         this.richTextOut.ReadOnly = true;
         // read-only would grey it; it is the page the results are read from
         this.richTextOut.BackColor = System.Drawing.SystemColors.Window;
         this.richTextOut.TabStop = false;

         // input: multi-line, so a pasted block keeps its lines and runs as one input; Enter runs
         this.textBoxIn.Name = "textBoxIn";
         this.textBoxIn.Location = new System.Drawing.Point(0, 388);
         this.textBoxIn.Size = new System.Drawing.Size(640, 52);
         this.textBoxIn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
         this.textBoxIn.Font = new System.Drawing.Font("Courier New", 9.75F);
         this.textBoxIn.Multiline = true;
         this.textBoxIn.ScrollBars = ScrollBars.Vertical;
         this.textBoxIn.TabIndex = 0;

         this.buttonConfig.Name = "buttonConfig";
         this.buttonConfig.Text = "Config";
         this.buttonConfig.Location = new System.Drawing.Point(424, 448);
         this.buttonConfig.Size = new System.Drawing.Size(64, 24);
         this.buttonConfig.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.buttonConfig.TabIndex = 1;
         this.buttonConfig.Click += new System.EventHandler(this.buttonConfig_Click);

         this.buttonStop.Name = "buttonStop";
         this.buttonStop.Text = "Stop";
         this.buttonStop.Location = new System.Drawing.Point(496, 448);
         this.buttonStop.Size = new System.Drawing.Size(64, 24);
         this.buttonStop.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.buttonStop.TabIndex = 2;
         this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);

         this.buttonExit.Name = "buttonExit";
         this.buttonExit.Text = "Exit";
         this.buttonExit.Location = new System.Drawing.Point(568, 448);
         this.buttonExit.Size = new System.Drawing.Size(64, 24);
         this.buttonExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.buttonExit.TabIndex = 3;
         this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);

         this.Controls.AddRange(new System.Windows.Forms.Control[]
            { this.richTextOut, this.textBoxIn, this.buttonConfig, this.buttonStop, this.buttonExit });
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      //---------------------------------------------------------------------
      // Start the calculator: maxD digits in a number, maxC commands in the history
      //---------------------------------------------------------------------
      public void Run(int maxD, int maxC, StartupForm startF)
      {
         this.startF = startF;
         maxCom = Math.Max(maxC, 1);
         MultiID.mMax = (maxD + MultiID.muDMax - 1) / MultiID.muDMax;
         XPCalLst.CheckNMax();
         MultiID.outS = richTextOut;
         runF = this;
         Global.runFormUp = true;
         textBoxIn.Focus();
         // a command line (a quoted code file name, say) runs as soon as the window is up
         if(Global.command.Trim() != "")
         {
            RunText(Global.command);
         }
      }

      //---------------------------------------------------------------------
      // Run one input (one or more commands) and show the end of the output
      //---------------------------------------------------------------------
      void RunText(string text)
      {
         Common.running = true;
         try
         {
            Calc.DoCommand(text);
         }
         finally
         {
            // a fault in the run must not leave Enter blocked
            Common.running = false;
         }
         // the window may have been closed from inside the run (MuInterrupt pumps its events)
         if(richTextOut.IsDisposed) return;
         richTextOut.SelectionStart = richTextOut.TextLength;
         richTextOut.ScrollToCaret();
      }

      //---------------------------------------------------------------------
      // The input box's keys are taken before the box sees them: Mono's multi-line box would
      // still add Enter's new line and move the caret on Up and Down
      //---------------------------------------------------------------------
      protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
      {
         if(textBoxIn.Focused)
         {
            KeyEventArgs e = new KeyEventArgs(keyData);
            textBoxIn_KeyDown(textBoxIn, e);
            if(e.Handled) return true;
         }
         return base.ProcessCmdKey(ref msg, keyData);
      }

      //---------------------------------------------------------------------
      // Keys in the input box: Enter runs, Up and Down recall the history, F1 is hot help.
      // Public so that tests send keys the way a key press does.
      //---------------------------------------------------------------------
      public void textBoxIn_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
      {
         if(e.KeyData == Keys.Enter)
         {
            e.Handled = e.SuppressKeyPress = true;
            // MuInterrupt pumps events during a run, so Enter could arrive again mid-run
            if(Common.running || textBoxIn.Text.Trim() == "") return;
            string text = textBoxIn.Text;
            history.Add(text);
            if(history.Count > maxCom) history.RemoveAt(0);
            histPos = history.Count;
            textBoxIn.Text = "";
            // the language writes only results; the typed input goes above them
            MultiID.WriteLn("> " + text.TrimEnd().Replace("\n", "\n> "));
            RunText(text);
         }
         else if(e.KeyData == Keys.Up || e.KeyData == Keys.Down)
         {
            e.Handled = e.SuppressKeyPress = true;
            if(e.KeyData == Keys.Up && histPos > 0) histPos--;
            if(e.KeyData == Keys.Down && histPos < history.Count) histPos++;
            // past the newest entry the box is empty again, ready for a new command
            textBoxIn.Text = histPos < history.Count ? history[histPos] : "";
            textBoxIn.SelectionStart = textBoxIn.TextLength;
         }
         else if(e.KeyData == Keys.F1)
         {
            e.Handled = true;
            HotHelp();
         }
      }

      //---------------------------------------------------------------------
      // F1: the XZHelp.txt line of the word at the caret ("Name: what it does; usage")
      //---------------------------------------------------------------------
      void HotHelp()
      {
         string s = textBoxIn.Text;
         int a = Math.Min(textBoxIn.SelectionStart, s.Length), b = a;
         while(a > 0 && char.IsLetterOrDigit(s[a - 1])) a--;
         while(b < s.Length && char.IsLetterOrDigit(s[b])) b++;
         string word = s.Substring(a, b - a);
         string line = null;
         string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XZHelp.txt");
         if(word != "" && File.Exists(file))
         {
            foreach(string l in File.ReadAllLines(file))
            {
               int k = l.IndexOf(':');
               if(k > 0 && string.Compare(l.Substring(0, k), word, true) == 0) { line = l; break; }
            }
         }
         MultiID.WriteLn(line ?? "No help for \"" + word + "\"");
         richTextOut.SelectionStart = richTextOut.TextLength;
         richTextOut.ScrollToCaret();
      }

      private void buttonConfig_Click(object sender, System.EventArgs e)
      {
         ConfigForm c = new ConfigForm();
         // owned by this window, so it stays above it when FocusBothUs brings this one forward
         c.Show(this);
         c.Config();
      }

      private void buttonStop_Click(object sender, System.EventArgs e)
      {
         MultiID.muAbort = true;
         textBoxIn.Focus();
      }

      private void buttonExit_Click(object sender, System.EventArgs e)
      {
         Close();
      }

      //---------------------------------------------------------------------
      // ConfigForm calls this after a change: the input box gets the focus again
      //---------------------------------------------------------------------
      public static void FocusBothUs()
      {
         if(runF == null || runF.IsDisposed) return;
         runF.Activate();
         runF.textBoxIn.Focus();
      }

      //---------------------------------------------------------------------
      // Closing the window ends the program, as Exit does
      //---------------------------------------------------------------------
      private void RunForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
      {
         if(quitting) return;
         quitting = true;
         // a run still going stops at its next MuInterrupt
         MultiID.muAbort = true;
         Global.runFormUp = false;
         runF = null;
         if(startF != null && !startF.IsDisposed) startF.TotalQuit();
      }

      protected override void Dispose(bool disposing)
      {
         if(object.ReferenceEquals(runF, this))
         {
            Global.runFormUp = false;
            runF = null;
         }
         base.Dispose(disposing);
      }
   }
}
