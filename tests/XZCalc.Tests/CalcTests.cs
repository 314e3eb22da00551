/*
 * Exercises the calculator end to end through the inherited Run helper, which takes command text
 * and returns what the commands wrote, so each assertion compares exact display text. The tests
 * change static settings such as MultiID.baseO, Calc.degMode, Common.saveTop and Common.autoD, and
 * these stay as set, so a test that needs the usual value back sets it again itself. Program,
 * number, log and configuration files all go under one temporary folder that the constructor makes
 * before every test.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MyNamespace
{
   /// <summary>
   /// The calculator as its window runs it: Calc.DoCommand with the output in a RichTextBox.
   /// </summary>
   public class CalcTests : CommandTests
   {
      /// <summary>
      /// Every file the tests write, or expect to be missing, lives under this one path, which is
      /// the same for each test instance.
      /// </summary>
      string dir = Path.Combine(Path.GetTempPath(), "xzcalc-tests");

      public CalcTests()
      {
         // CreateDirectory does nothing when the folder already exists, so every test's
         // constructor can call it.
         Directory.CreateDirectory(dir);
      }

      // the number of errors written
      static int Errors(string s) { return s.Split(new[] { "Error:" }, StringSplitOptions.None).Length - 1; }

      [Fact]
      public void MatrixTraceAndProduct()
      {
         // the display's continuation lines read back
         Assert.Equal("a = {1,2;3,4}", Run("a = {1,+\n2;+\n+\n3,+\n4}"));
         // Variables persist between Run calls: the a assigned above has trace 1 + 4 = 5.
         Assert.Equal("5", Run("Trace(a)"));
         // This is the matrix product, not an elementwise one: the first row is 1·1 + 2·3 = 7 and
         // 1·2 + 2·4 = 10.
         Assert.Equal("{7,10;15,22}", Run("a * a"));
         Assert.Equal("{-1,2i}", Run("-{1, -2i}"));
      }

      [Fact]
      public void TwoPi()
      {
         // Only the leading digits are checked, so the assertion holds however many digits the
         // display gives.
         Assert.StartsWith("x = 6.283185307", Run("x = 2 * Pi"));
      }

      [Fact]
      public void ScalarComparisonsCompareBothSides()
      {
         Assert.Equal("1", Run("2 < 3"));
         Assert.Equal("0", Run("3 < 2"));
         Assert.Equal("1", Run("2i == 2i"));
         // Comparing matrices gives an elementwise result: 1 >= 2 is 0 and 2 >= 2 is 1.
         Assert.Equal("{0,1}", Run("{1, 2} >= {2, 2}"));
      }

      [Fact]
      public void PercentSetsTheModulusOfTheModuloFunctions()
      {
         // After % 7 sets the modulus, ModFMB(23) gives 23 mod 7 = 2 and FacMB(5) gives 120 mod 7
         // = 1.
         Assert.Equal("7", Run("% 7"));
         Assert.Equal("2", Run("ModFMB(23)"));
         Assert.Equal("1", Run("FacMB(5)"));
      }

      [Fact]
      public void MistakesAreReportedAndLeaveNothingBehind()
      {
         Run("y = {5}");
         // nTop is read once so that every failed command can be checked to leave it unchanged.
         int top = Common.nTop;
         string[] bad = { "1 +", "foo", "{1, 2; 3}", "Abs(1, 2)", "Nope(1)", "Goto nowhere", "If {1} y = {2}",
            "(1", "1 2", "i = 3", "Run(y)", "Format(y)", "\"" + Path.Combine(dir, "none.XZC") + "\"",
            "@Echo Maybe", "Set({1, 2}, 1, 3, 0)" };
         foreach(string b in bad)
         {
            // Exactly one error per bad command, and y must still be {5} and updatable afterwards,
            // so a failure changes no variable and does not break the next command.
            Assert.Equal(1, Errors(Run(b)));
            Assert.Equal(top, Common.nTop);
            Assert.Equal("y = {6}", Run("y = y + {1}"));
            Run("y = {5}");
         }
         // an exception (a folder that does not exist) is reported as an error too
         Run("XZNOut = \"" + Path.Combine(dir, "no", "such", "f") + "\"");
         // Format writes to the XZNOut path set just above, whose folder does not exist.
         Assert.Equal(1, Errors(Run("Format(y)")));
         Assert.Equal("{5}", Run("y"));
      }

      [Fact]
      public void InputAndOutputBases()
      {
         MultiID.baseO = 16;
         // With output base 16, 255.5 is FF.8 because 0.5 = 8/16.
         Assert.Equal("FF.8 (base 16)", Run("255.5"));
         MultiID.baseO = 10; MultiID.baseI = 16;
         // With input base 16, 0FF reads as 255 and 10 reads as 16.
         Assert.Equal("{255,16}", Run("{0FF, 10}"));
      }

      [Fact]
      public void IfElseAndGotoLoop()
      {
         // n counts 1, 2, 3; at 3 the Else jumps to done, skipping n = {99}, and the last line
         // shows n.
         string s = Run("n = {0}\nloop:\nn = n + {1}\nIf n < {3} Then Goto loop Else Goto done\nn = {99}\ndone:\nn");
         Assert.EndsWith("n = {3}\n{3}", s);
         Assert.Equal("b = {8}", Run("If {0} Then b = {7} Else b = {8}"));
         Assert.Equal("b = {7}", Run("If {1, 0} Then b = {7}"));
         // An untaken If with no Else writes nothing.
         Assert.Equal("", Run("If {0} Then b = {9}"));
         // an Else taken by an inner If ... Then is not the outer one's
         Assert.Equal("2", Run("a = 4; r = 0; If a > 3 Then If a > 4 Then r = 1 Else r = 2 Else r = 3; r").Split('\n')[3]);
         // With a = 9 the outer test fails, so only the outer Else runs and r is 3.
         Assert.Equal("3", Run("a = 9; r = 0; If a > 30 Then If a > 4 Then r = 1 Else r = 2 Else r = 3; r").Split('\n')[3]);
      }

      [Fact]
      public void CodeFileFromTheCommandLineAndTheLogFile()
      {
         string prog = Path.Combine(dir, "prog");
         File.WriteAllText(prog + ".XZC", "@Echo Off\nRem a small program\nc = {1, 2; 3, 4}\n\nd = Trace(c); e = {1}\n");
         File.WriteAllText(Path.Combine(dir, "echo.XZC"), "Rem shown\nf = {2}\n");
         string log = Path.Combine(dir, "run.XZL");
         // Deleting first leaves only this test's commands in the log; File.Delete does not throw
         // when the file is absent.
         File.Delete(log);
         Run("XZLOut = \"" + log + "\"");
         // Main quotes a path; the extension is added when there is none
         Global.command = " \"" + prog + "\"";
         string s = Run(Global.command);
         Assert.Equal("c = {1,2;3,4}\nd = 5\ne = {1}", s);
         Assert.Equal("f = {2}\nf = {2}", Run("\"" + Path.Combine(dir, "echo.XZC") + "\""));
         // Clearing XZLOut ends logging, and the clearing command itself is not written, as the
         // last assertion checks.
         Run("XZLOut = \"\"");
         Assert.Contains(Global.command + MultiID.nL + "c = {1,", File.ReadAllText(log));
         Assert.DoesNotContain("XZLOut = \"\"", File.ReadAllText(log));
      }

      [Fact]
      public void NumberFileReadsBackEqual()
      {
         string f = Path.Combine(dir, "m.XZN");
         File.Delete(f);
         Run("XZNOut = \"" + f + "\"; XZNIn = \"" + Path.Combine(dir, "m") + "\"");
         Run("m = {1, 2.5; -3, 4i}; h = Hilbert(3); s = 2.5i; r = {1}; r = Get(r, 1, 1)");
         string m = Run("m"), h = Run("h"), s = Run("s"), r = Run("r");
         MultiID.baseO = 16;
         // Numbers are written in base 16 and read back with input base 16, so equal displays show
         // no digits were lost in the conversion.
         Run("Format(m); Format(h); Format(s); Format(r)");
         MultiID.baseO = 10;
         // Zeroing the variables makes sure the values compared later come from the file.
         Run("m = {0}; h = {0}; s = {0}; r = {0}");
         MultiID.baseI = 16;
         Run("Run(XZNIn)");
         MultiID.baseI = 10;
         Assert.False(MultiID.muErr, MultiID.outS.Text);
         Assert.Equal(m, Run("m"));
         Assert.Equal(h, Run("h"));
         Assert.Equal(s, Run("s"));
         Assert.Equal(r, Run("r"));
      }

      [Fact]
      public void ConfigSaveAndRestore()
      {
         Common.homeDir = dir;
         MultiID.baseO = 16; Calc.degMode = true; MultiID.maxDis = 40; Common.saveTop = true;
         Run("XZNOut = \"keep\"");
         Calc.CalWriteConfig();
         // Every saved setting is changed, and fMC is set to 7, so the read below must restore
         // each of them.
         MultiID.baseO = 10; Calc.degMode = false; MultiID.maxDis = 60; Common.saveTop = false; Calc.fMC = 7;
         Run("XZNOut = \"\"");
         Calc.CalReadConfig();
         Assert.False(MultiID.muErr);
         Assert.True(MultiID.baseO == 16 && Calc.degMode && MultiID.maxDis == 40 && Common.saveTop && Calc.fMC == 5);
         Assert.Equal("XZNOut=keep.XZN", Common.nList[Calc.xZNOut].Nm);
      }

      [Fact]
      public void SettingsChangeTheNextCommand()
      {
         Common.autoD = false;
         // With autoD off, an assignment writes nothing.
         Assert.Equal("", Run("y = {5}"));
         Common.saveTop = true;
         Run("{6}");
         // With saveTop on, the last result is kept and read back as Top.
         Assert.Equal("{6}", Run("Top"));
         Common.quiet = true;
         Assert.Equal("", Run("XZCIn = \"q\""));
         MultiID.timeIt = true;
         // timeIt appends a Time line in seconds after the result.
         Assert.Matches("^\\{5\\}\nTime: [0-9.]+ s$", Run("y"));
      }
   }
}
