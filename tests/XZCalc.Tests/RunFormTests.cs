/*
 * Tests the calculator window by setting shared static calculator state in the constructor,
 * opening the window with digit and history limits, and then feeding it text and keys through the
 * input box's key handler. Results are read back from the last non-empty line of the shared output
 * box. Every test must call Open first, since Run sets the limits and binds the output box.
 * Dispose restores the global command and the super-digit limit, because tests share static state.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace MyNamespace
{
   /// <summary>
   /// The calculator window, driven through its input box's key handler as key presses drive it.
   /// </summary>
   public class RunFormTests : IDisposable
   {
      /// <summary>
      /// The startup form is handed to Run and is disposed when Exit is clicked.
      /// </summary>
      StartupForm startF;
      RunForm runF;
      TextBox input;
      int mMaxSav;

      public RunFormTests()
      {
         new Global();
         // Static settings are reset on every test, so a previous test's base, precision or abort
         // flag cannot leak into this one.
         Calc.fMC = 5; MultiID.baseI = 10; MultiID.baseO = 10;
         MultiID.muErr = false; MultiID.muAbort = false; Common.running = false;
         Global.command = "";
         // Run overwrites MultiID.mMax from its digit limit, so the value is saved here and put
         // back in Dispose.
         mMaxSav = MultiID.mMax;
         startF = new StartupForm();
         runF = new RunForm();
         input = (TextBox)runF.Controls["textBoxIn"];
      }

      public void Dispose()
      {
         runF.Dispose();
         startF.Dispose();
         Global.command = "";
         MultiID.mMax = mMaxSav;
      }

      void Open(int maxD, int maxC)
      {
         runF.Show();
         runF.Run(maxD, maxC, startF);
      }

      /// <summary>
      /// Calls the handler directly, so no real focus or message loop is needed.
      /// </summary>
      void Key(Keys k) { runF.textBoxIn_KeyDown(input, new KeyEventArgs(k)); }

      void Enter(string text)
      {
         input.Text = text;
         Key(Keys.Enter);
      }

      string[] OutLines()
      {
         // Splitting on both characters with empty entries removed turns each CRLF into one break,
         // not a blank line.
         return MultiID.outS.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
      }

      string LastLine()
      {
         string[] l = OutLines();
         // Throws if the output box is empty.
         return l[l.Length - 1].Trim();
      }

      [Fact]
      public void RunSetsTheLimitsAndRunsTheCommandLine()
      {
         Global.command = " 6*7";
         Open(20, 10);
         // 20 digits need 3 super-digits of 8; the working precision may not exceed them
         Assert.Equal(3, MultiID.mMax);
         // fMC was 5 before Run, so this checks that Run lowered it.
         Assert.True(Calc.fMC <= 3);
         Assert.True(Global.runFormUp);
         Assert.Same(MultiID.outS, runF.Controls["richTextOut"]);
         Assert.Equal("42", LastLine());
      }

      [Fact]
      public void EnterRunsTheWholeInputAndClearsTheBox()
      {
         Open(100, 10);
         Enter("2 + 3");
         Assert.Equal("5", LastLine());
         Assert.Equal("", input.Text);
         // a pasted block of lines is one input
         Enter("xr = 6" + Environment.NewLine + "xr * 7");
         Assert.Equal("42", LastLine());
         Key(Keys.Up);
         Assert.Equal("xr = 6" + Environment.NewLine + "xr * 7", input.Text);
      }

      [Fact]
      public void HistoryKeepsTheLastMaxCCommands()
      {
         // A maxC of 2 makes the history hold two commands.
         Open(100, 2);
         Enter("1");
         Enter("2");
         Enter("3");
         Key(Keys.Up);
         Assert.Equal("3", input.Text);
         Key(Keys.Up);
         Assert.Equal("2", input.Text);
         // "1" fell out of a history of 2
         Key(Keys.Up);
         // Up at the oldest entry keeps it.
         Assert.Equal("2", input.Text);
         Key(Keys.Down);
         Assert.Equal("3", input.Text);
         Key(Keys.Down);
         // Down past the newest entry clears the box, and a further Down keeps it empty.
         Assert.Equal("", input.Text);
         Key(Keys.Down);
         Assert.Equal("", input.Text);
      }

      [Fact]
      public void F1ShowsHelpForTheWordAtTheCaret()
      {
         Open(100, 10);
         input.Text = "y = cos(1) + sin(2)";
         // Index 14 falls on the "i" of "sin".
         input.SelectionStart = 14; // inside "sin"
         Key(Keys.F1);
         Assert.StartsWith("Sin: sine of x", LastLine());
         // Index 4 is the first letter of "cos", so a caret at a word's start selects that word.
         input.SelectionStart = 4; // before "cos"
         Key(Keys.F1);
         Assert.StartsWith("Cos: cosine", LastLine());
         // F1 leaves the input alone
         Assert.Equal("y = cos(1) + sin(2)", input.Text);
         input.Text = "Frobnicate(2)";
         input.SelectionStart = 3;
         Key(Keys.F1);
         Assert.Equal("No help for \"Frobnicate\"", LastLine());
      }

      [Fact]
      public void StopSetsAbortAndTheNextRunStillWorks()
      {
         Open(100, 10);
         ((Button)runF.Controls["buttonStop"]).PerformClick();
         Assert.True(MultiID.muAbort);
         Enter("4 * 4");
         Assert.Equal("16", LastLine());
      }

      [Fact]
      public void ExitEndsTheProgram()
      {
         Open(100, 10);
         ((Button)runF.Controls["buttonExit"]).PerformClick();
         Assert.False(Global.runFormUp);
         // Closing the run window also disposes the startup form passed to Run.
         Assert.True(startF.IsDisposed);
         // with the window gone FocusBothUs has nothing to focus and must not fail
         RunForm.FocusBothUs();
      }
   }
}
