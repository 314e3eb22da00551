using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MyNamespace
{
   /// <summary>
   /// The calculator as its window runs it: Calc.DoCommand with the output in a RichTextBox.
   /// </summary>
   public class CalcTests
   {
      public CalcTests()
      {
         new Global();
         Calc.fMC = 5; MultiFD.fTn = 1; MultiFD.fRound = 50000000; MultiFD.scieN = false;
         MultiID.baseO = 10; MultiID.baseI = 10; MultiID.muErr = false; MultiID.writeBool = true;
         Common.autoD = true; Common.quiet = false; Common.saveTop = false;
         Calc.xZCIn = Calc.xZLOut = Calc.xZNIn = Calc.xZNOut = 0;
         MultiID.outS = new RichTextBox();
      }

      // what the commands wrote, lines joined where a '+' continues them
      static string Run(string text)
      {
         MultiID.outS.Clear();
         Calc.DoCommand(text);
         return MultiID.outS.Text.Replace("\r", "").Replace("+\n", "").Trim();
      }

      [Fact]
      public void Smoke()
      {
         Assert.Equal("a = {1,2;3,4}", Run("a = {1,+\n2;+\n+\n3,+\n4}"));
         Assert.Equal("5", Run("Trace(a)"));
         Assert.Equal("{7,10;15,22}", Run("a * a"));
         Assert.Equal("1", Run("2 < 3"));
         Assert.Equal("", Run("x = 2 * Pi"));
      }
   }
}
