/*
 * Shows a startup window where the user picks a digit limit and a command-history limit, and holds
 * the program's entry point. Main joins the command-line arguments into Global.command. If there
 * are any, the calculator starts at once with the default limits; if not, the user edits the two
 * text boxes. Each edit trims blanks, checks the value against its range and updates the fonts,
 * and Run is enabled only when both values pass. Running hides this form and hands both numbers to
 * RunForm, while a timer keeps this form hidden once the run form is up.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MyNamespace
{
   //---------------------------------------------------------------------
   // Startup class, XZCalc_Class
   //---------------------------------------------------------------------
   public class StartupForm : System.Windows.Forms.Form
   {
      //Create controls for the form
      private System.Windows.Forms.Label labelMaxDigits;
      private System.Windows.Forms.Label labelMaxCommands;
      private System.Windows.Forms.RichTextBox richTextIntro;
      private System.Windows.Forms.TextBox textBoxMaxDigits;
      private System.Windows.Forms.TextBox textBoxMaxCommands;
      private System.Windows.Forms.Button buttonDefault;
      private System.Windows.Forms.Button buttonRun;
      private System.Windows.Forms.Button buttonExit;
      private System.Windows.Forms.Timer timerStartup;
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Static validity flags, one per text box; SetFonts reads them to choose each box's font and
      /// to enable or disable Run.
      /// </summary>
      static bool bMaxCommands, bMaxDigits;
      /// <summary>
      /// Set once in the constructor; maxDigits and maxCommands are the upper bounds the
      /// text-change handlers test against.
      /// </summary>
      static int defaultCommands, defaultDigits, maxCommands, maxDigits;
      /// <summary>
      /// Stays zero until Main sets it to 1 just before the message loop, and the timer only counts
      /// ticks after that.
      /// </summary>
      static int startupTicks;

      /// <summary>
      /// Fixes the global size limits before filling the text boxes, then writes the title and the
      /// feature list into the read-only intro box.
      /// </summary>
      public StartupForm()
      {
         //Required to support the Windows Forms Designer
         InitializeComponent();

         //Preset maxDigits, defaultDigits, maxCommands and defaultCommands
         MultiID.muDMax = 8;
         MultiID.muNMax = 16777300;
         // maxDigits is the product of the two values, 8 × 16777300 = 134218400, and the same
         // number becomes the default digit count.
         maxDigits = MultiID.muDMax * MultiID.muNMax;
         defaultDigits = maxDigits;
         maxCommands = 100000; defaultCommands = 1000;
         // This must run after maxDigits and maxCommands are set, because filling the text boxes
         // raises TextChanged, and its range checks read those limits.
         SetDefault();

         //Display title in the caption
         Text = Global.title + " - Startup";

         //Display the introductory help text
         Pr("");
         Pr("   " + Global.name1);
         Pr("   " + Global.name2);
         Pr("   " + Global.version);
         Pr("   " + Global.author);
         Pr("   " + Global.address);
         Pr("");
         Pr("XZCalc is a calculator program with the following features:");
         Pr("");
         Pr("     Can calculate with quaternions, complex matrices and scalars");
         Pr("     Extra precision to millions of decimal places");
         Pr("     Uses Fast Hartley Transform to speed-up long multiplies");
         Pr("     Separate input and output notation, base 2 to base 36");
         Pr("     Efficient Transcendental functions");
         Pr("     Hyperbolic functions");
         Pr("     Greatest Common Divisor function");
         Pr("     Modulo arithmetic options");
         Pr("     Bernoulli numbers, Euler numbers, Euler's constant");
         Pr("     Boolean functions, Gamma and Psi functions");
         Pr("     Random number generator");
         Pr("     Can compute Pi to 67.1 million decimal digits");
         Pr("     Algebraic notation (not reverse polish)");
         Pr("     If-Then-Else statement");
         Pr("     Goto statement");
         Pr("     Can run XZCalc code from files");
         Pr("     Hot Help from F1 key");
         Pr("     Written in Microsoft Visual C# .NET 2005 for Windows");
      }

      protected override void Dispose( bool disposing )
      {
         // Only an explicit dispose releases the designer components, which include the startup
         // timer.
         if( disposing )
         {
            if(components != null)
               components.Dispose();
         }
         base.Dispose( disposing );
      }

      //---------------------------------------------------------------------
      // Windows Form Designer generated code
      //---------------------------------------------------------------------
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources
            = new System.ComponentModel.ComponentResourceManager(
            typeof(StartupForm));

         // Layout StartupForm with controls

         this.richTextIntro = new System.Windows.Forms.RichTextBox();
         this.buttonRun     = new System.Windows.Forms.Button();
         this.buttonExit    = new System.Windows.Forms.Button();
         this.labelMaxDigits   = new System.Windows.Forms.Label();
         this.labelMaxCommands = new System.Windows.Forms.Label();
         this.textBoxMaxDigits = new System.Windows.Forms.TextBox();
         this.textBoxMaxCommands = new System.Windows.Forms.TextBox();
         this.buttonDefault   = new System.Windows.Forms.Button();
         this.timerStartup = new System.Windows.Forms.Timer(this.components);
         this.SuspendLayout();

         //---------------------------------------------------------------------
         // StartupForm
         //---------------------------------------------------------------------
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.BackColor = System.Drawing.SystemColors.Control;
         this.ClientSize = new System.Drawing.Size(608, 470);
         this.Controls.AddRange
                (
                   new System.Windows.Forms.Control[]
                   {
                       this.buttonDefault,
                       this.textBoxMaxCommands,
                       this.textBoxMaxDigits,
                       this.labelMaxCommands,
                       this.labelMaxDigits,
                       this.buttonExit,
                       this.buttonRun,
                       this.richTextIntro
                   }
                );
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.Name = "StartupForm";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "<App.Title> - Startup";
         this.Closing += new
            System.ComponentModel.CancelEventHandler(this.memberFormClosing);
         this.KeyDown += new
            System.Windows.Forms.KeyEventHandler(this.buttonRun_KeyDown);

         //---------------------------------------------------------------------
         // richTextIntro
         //---------------------------------------------------------------------
         this.richTextIntro.BackColor = System.Drawing.Color.FromArgb(
            ((System.Byte)(208)), ((System.Byte)(244)), ((System.Byte)(255)));
         this.richTextIntro.Font = new System.Drawing.Font(
            "Tahoma", 9.75F, System.Drawing.FontStyle.Bold,
            System.Drawing.GraphicsUnit.Point, (((System.Byte)(0))));
         this.richTextIntro.ForeColor = System.Drawing.Color.Blue;
         this.richTextIntro.Location = new System.Drawing.Point(0, -8);
         this.richTextIntro.Name = "richTextIntro";
         this.richTextIntro.ReadOnly = true;
         this.richTextIntro.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
         this.richTextIntro.Size = new System.Drawing.Size(464, 480);
         this.richTextIntro.TabIndex = 7;
         this.richTextIntro.Text = "";
         this.richTextIntro.KeyDown += new
            System.Windows.Forms.KeyEventHandler(this.buttonRun_KeyDown);

         //---------------------------------------------------------------------
         // buttonRun
         //---------------------------------------------------------------------
         this.buttonRun.Cursor = System.Windows.Forms.Cursors.Arrow;
         this.buttonRun.Location = new System.Drawing.Point(480, 432);
         this.buttonRun.Name = "buttonRun";
         this.buttonRun.Size = new System.Drawing.Size(40, 24);
         this.buttonRun.TabIndex = 0;
         this.buttonRun.Text = "Run";
         this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
         this.buttonRun.KeyDown += new
            System.Windows.Forms.KeyEventHandler(this.buttonRun_KeyDown);

         //---------------------------------------------------------------------
         // buttonExit
         //---------------------------------------------------------------------
         this.buttonExit.Cursor = System.Windows.Forms.Cursors.Arrow;
         this.buttonExit.Location = new System.Drawing.Point(536, 432);
         this.buttonExit.Name = "buttonExit";
         this.buttonExit.Size = new System.Drawing.Size(40, 23);
         this.buttonExit.TabIndex = 1;
         this.buttonExit.Text = "Exit";
         this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
         this.buttonExit.KeyDown += new
            System.Windows.Forms.KeyEventHandler(this.buttonRun_KeyDown);

         //---------------------------------------------------------------------
         // labelMaxDigits
         //---------------------------------------------------------------------
         this.labelMaxDigits.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))),
            ((int)(((byte)(224)))),
            ((int)(((byte)(224)))));
         this.labelMaxDigits.Location = new System.Drawing.Point(472, 88);
         this.labelMaxDigits.Name = "labelMaxDigits";
         this.labelMaxDigits.Size = new System.Drawing.Size(128, 16);
         this.labelMaxDigits.TabIndex = 2;
         this.labelMaxDigits.Text = "Max Digits in a Number";

         //---------------------------------------------------------------------
         // labelMaxCommands
         //---------------------------------------------------------------------
         this.labelMaxCommands.Location = new System.Drawing.Point(472, 192);
         this.labelMaxCommands.Name = "labelMaxCommands";
         this.labelMaxCommands.Size = new System.Drawing.Size(144, 16);
         this.labelMaxCommands.TabIndex = 3;
         this.labelMaxCommands.Text = "Max Commands in History";

         //---------------------------------------------------------------------
         // textBoxMaxDigits
         //---------------------------------------------------------------------
         this.textBoxMaxDigits.Cursor = System.Windows.Forms.Cursors.IBeam;
         this.textBoxMaxDigits.Font = new System.Drawing.Font("Microsoft Sans Serif",
            8.25F,
            ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))),
            System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
         this.textBoxMaxDigits.Location = new System.Drawing.Point(496, 104);
         this.textBoxMaxDigits.Name = "textBoxMaxDigits";
         this.textBoxMaxDigits.Size = new System.Drawing.Size(72, 20);
         this.textBoxMaxDigits.TabIndex = 4;
         this.textBoxMaxDigits.Text = "33554600";
         this.textBoxMaxDigits.TextChanged += new
            System.EventHandler(this.textBoxMaxDigits_TextChanged);
         this.textBoxMaxDigits.KeyDown += new
            System.Windows.Forms.KeyEventHandler(this.buttonRun_KeyDown);

         //---------------------------------------------------------------------
         // textBoxMaxCommands
         //---------------------------------------------------------------------
         this.textBoxMaxCommands.Font = new System.Drawing.Font("Microsoft Sans Serif",
            8.25F,
            ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))),
            System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
         this.textBoxMaxCommands.Location = new System.Drawing.Point(496, 208);
         this.textBoxMaxCommands.Name = "textBoxMaxCommands";
         this.textBoxMaxCommands.Size = new System.Drawing.Size(72, 20);
         this.textBoxMaxCommands.TabIndex = 5;
         this.textBoxMaxCommands.Text = "100000";
         this.textBoxMaxCommands.TextChanged += new
            System.EventHandler(this.textBoxMaxCommands_TextChanged);
         this.textBoxMaxCommands.KeyDown += new
            System.Windows.Forms.KeyEventHandler(this.buttonRun_KeyDown);

         //---------------------------------------------------------------------
         // buttonDefault
         //---------------------------------------------------------------------
         this.buttonDefault.Location = new System.Drawing.Point(480, 280);
         this.buttonDefault.Name = "buttonDefault";
         this.buttonDefault.Size = new System.Drawing.Size(104, 24);
         this.buttonDefault.TabIndex = 6;
         this.buttonDefault.Text = "Default Settings";
         this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
         this.buttonDefault.KeyDown += new
            System.Windows.Forms.KeyEventHandler(this.buttonRun_KeyDown);

         //---------------------------------------------------------------------
         // timerStartup
         //---------------------------------------------------------------------
         this.timerStartup.Enabled = true;
         this.timerStartup.Tick += new System.EventHandler(this.timerStartup_Tick);
         this.ResumeLayout(false);
         this.PerformLayout();
      }
      // End of InitializeComponent

      // main entry point of the application

      //---------------------------------------------------------------------
      //Run this program
      //---------------------------------------------------------------------
      [STAThread]
      static void Main(string [] args)
      {
         string word;
         int i;

         new Global();

         //Assemble command line parameters from Main's args inputs
         for (i = 0; i < args.Length; i++)
         {
            word = args[i];
            if (i == 0)
            {
               // && binds tighter than ||. So the first argument is quoted when it starts like
               // "C:\...", names a file or contains a space, and later arguments only when they
               // contain a space.
               if (word.Length > 2 && word.Substring(1,2) == ":\\" || System.IO.File.Exists(word) || word.IndexOf(' ') >= 0)
               {
                  word = "\"" + word + "\""; //add extra " to pathname
               }
            }
            else if(word.IndexOf(' ') >= 0)
            {
               word = "\"" + word + "\"";//add extra " to parameters
            }
            // Each argument is added after a space, so with no arguments nothing is appended and
            // the emptiness test below decides whether there are parameters to run.
            Global.command = Global.command + " " + word;
         }

         word = "";

         Global.parmsDone = (Global.command == "");

         StartupForm Form1 = new StartupForm();
         // With command-line parameters the calculator starts at once, using the default limits
         // the constructor wrote into the text boxes, without waiting for the user to press Run.
         if (!Global.parmsDone)
         {
            Form1.buttonRunCalc();
         }
         // Starts the timer's tick count; from here the timer turns itself off after about a
         // hundred ticks.
         startupTicks = 1;
         // The call above may already have disposed this form, so the message loop is started only
         // on a form that still exists.
         if (!Form1.IsDisposed)
         {
            Application.Run(Form1);
         }
      }

      //---------------------------------------------------------------------
      // Append a line to the introduction text
      //---------------------------------------------------------------------
      void Pr(string st)
      // output string to introduction RichTextBox
      {
         // The whole text is reassigned on each call, and each line gets three spaces of indent in
         // front of whatever indent the caller supplied.
         richTextIntro.Text = richTextIntro.Text + "   " + st + "\n";
      }

      //---------------------------------------------------------------------
      // Incorrect max digits text typed, do something about it
      //---------------------------------------------------------------------
      private void textBoxMaxDigits_TextChanged(object sender, System.EventArgs e)
      {
         string st = textBoxMaxDigits.Text, stt;
         int n, last;
         char[] st1=new char[1]; //1x1 array
         st1[0]=' ';

         stt = st.TrimStart(st1);

         // Writing the trimmed text back raises TextChanged again when leading blanks were
         // removed; the nested call finds none and does the range check, so " 42" becomes "42".
         textBoxMaxDigits.Text = stt;
         if (Global.IsInt32(stt))
         {
            n = Convert.ToInt32(stt);
            // Accepts 1 through maxDigits; with the preset limits, "0" or "134218401" leaves the
            // flag false and so disables Run.
            bMaxDigits = (1 <= n) && (n <= maxDigits);
         }
         else
         {
            bMaxDigits = false;
         }
         last = stt.Length;
         // Leading blanks are already gone, so a trailing blank can only follow other characters;
         // it is removed here, so "42 " becomes "42".
         if (last > 0 && stt[last - 1] == ' ')     //if user types trailing blank
         {
            stt = stt.TrimEnd(st1);
            //suppress blank and trigger an additional textbox changed event
            textBoxMaxDigits.Text = stt;
            // Setting Text puts the caret back at the start, so it is moved to the end to let the
            // user keep typing.
            textBoxMaxDigits.SelectionStart = stt.Length;
         }

         // Runs after every edit so that the fonts and the Run button always follow the latest
         // flags.
         SetFonts();
      }

      //---------------------------------------------------------------------
      // Incorrect max commands text typed, do something about it
      //---------------------------------------------------------------------
      private void textBoxMaxCommands_TextChanged(object sender, System.EventArgs e)
      {
         string st = textBoxMaxCommands.Text, stt;
         int n, last;
         char[] st1=new char[1]; //1x1 array
         st1[0]=' ';

         stt = st.TrimStart(st1);

         textBoxMaxCommands.Text = stt;
         if (Global.IsInt32(stt))
         {
            n = Convert.ToInt32(stt);
            // Same steps as the digit box, but the accepted range is 1 through maxCommands, which
            // is 100000.
            bMaxCommands = (1 <= n) && (n <= maxCommands);
         }
         else
         {
            bMaxCommands = false;
         }
         last = stt.Length;
         if (last > 0 && stt[last - 1] == ' ')     //if user types trailing blank
         {
            stt = stt.TrimEnd(st1);
            //suppress blank and trigger an additional textbox changed event
            textBoxMaxCommands.Text = stt;
            textBoxMaxCommands.SelectionStart = stt.Length;
         }

         SetFonts();
      }

      //---------------------------------------------------------------------
      // Set the startup to default settings
      //---------------------------------------------------------------------
      private void buttonDefault_Click(object sender, System.EventArgs e)
      {
         // set the starting value fields to the default values
         SetDefault();
      }

      //---------------------------------------------------------------------
      // Fill the text boxes with the default settings
      //---------------------------------------------------------------------
      private void SetDefault()
      {
         // set the starting value fields to the defaults
         textBoxMaxDigits.Text = defaultDigits.ToString();
         textBoxMaxCommands.Text = defaultCommands.ToString();
         // Both flags are set true after the default texts are written, since both defaults lie
         // inside their ranges (134218400 digits and 1000 commands).
         buttonRun.Enabled = bMaxCommands = bMaxDigits = true;
      }

      //---------------------------------------------------------------------
      // The Run button has been pressed
      //---------------------------------------------------------------------
      private void buttonRun_Click(object sender, System.EventArgs e)
      {
         buttonRunCalc();
      }

      //---------------------------------------------------------------------
      // Run the Calculator
      //---------------------------------------------------------------------
      private void buttonRunCalc()
      {
         // Convert.ToInt32 throws on text that is not an integer. Run is only enabled when both
         // boxes passed their checks, and the command-line path uses the default texts.
         int maxD = Convert.ToInt32(textBoxMaxDigits.Text);
         int maxC = Convert.ToInt32(textBoxMaxCommands.Text);

         //Show the running form
         this.Hide();
         // The startup form hides itself before the run form appears and passes itself to Run
         // along with the two limits.
         RunForm RunF = new RunForm();
         //Show the running form
         RunF.Show();
         RunF.Run(maxD, maxC, this);
      }

      //---------------------------------------------------------------------
      //Bolden acceptable text boxes, display unacceptable entries in normal font
      //---------------------------------------------------------------------
      private void SetFonts()
      {
         if (bMaxDigits)
         {
            textBoxMaxDigits.Font = new System.Drawing.Font(
               "Microsoft Sans Serif", 8.25F,
               System.Drawing.FontStyle.Bold);
         }
         else
         {
            textBoxMaxDigits.Font = new System.Drawing.Font(
               "Microsoft Sans Serif", 8.25F,
               System.Drawing.FontStyle.Regular);
         }
         if (bMaxCommands)
         {
            textBoxMaxCommands.Font = new System.Drawing.Font(
               "Microsoft Sans Serif", 8.25F,
               System.Drawing.FontStyle.Bold);
         }
         else
         {
            textBoxMaxCommands.Font = new System.Drawing.Font(
               "Microsoft Sans Serif", 8.25F,
               System.Drawing.FontStyle.Regular);
         }
         // Run is enabled only when both entries are valid; one bad box is enough to disable it.
         buttonRun.Enabled = (bMaxDigits && bMaxCommands);
      }

      //---------------------------------------------------------------------
      // Quit the entire application program immediately
      //---------------------------------------------------------------------
      public void TotalQuit()
      {
         // Quit immediately
         Dispose(true);
      }

      //---------------------------------------------------------------------
      //Respond to the Exit button
      //---------------------------------------------------------------------
      private void buttonExit_Click(object sender, System.EventArgs e)
      {
         Dispose(true);
      }

      //---------------------------------------------------------------------
      //Check for Escape key pressed and close the form
      //---------------------------------------------------------------------
      private void buttonRun_KeyDown(object sender,
         System.Windows.Forms.KeyEventArgs e)
      {
         // The designer attaches this handler to the form and to every control, so Escape disposes
         // this form whichever control has focus.
         if(e.KeyCode == Keys.Escape)
         {
            Dispose(true);
         }
      }

      //---------------------------------------------------------------------
      //Hide this form once the run form is up, stop the timer after 100 ticks
      //---------------------------------------------------------------------
      private void timerStartup_Tick(object sender, System.EventArgs e)
      {
         // The count only advances after Main has set it to 1, so ticks before the message loop
         // starts are not counted.
         if(startupTicks > 0)
         {
            startupTicks++;
         }
         // This form is hidden again on every tick for as long as the run form reports itself up.
         if(Global.runFormUp)
         {
            this.Hide();
         }
         // Once the count passes 100 the timer stops, and no more hiding checks happen after that.
         if(startupTicks > 100)
         {
            timerStartup.Enabled = false;
         }
      }

      //---------------------------------------------------------------------
      //Stop all the child forms also
      //---------------------------------------------------------------------
      private void memberFormClosing(object sender,
                                    System.ComponentModel.CancelEventArgs e)
      {
         // Closing the window disposes the form at once, which also releases the timer held in the
         // components container.
         Dispose(true);
      }
   } // End of class StartupForm
}
