using System.Windows.Forms;

namespace MyNamespace
{
   /// <summary>
   /// Tests that go through the command language: every one starts from the default settings
   /// and a fresh list, and Run gives what a command writes, its continuation lines joined.
   /// </summary>
   public abstract class CommandTests
   {
      protected CommandTests()
      {
         new Global();
         Calc.fMC = 5; MultiFD.fTn = 1; MultiFD.fRound = 50000000; MultiFD.scieN = false;
         MultiID.baseO = 10; MultiID.baseI = 10; MultiID.maxDis = 60; MultiID.muDpG = 0;
         MultiID.muErr = false; MultiID.writeBool = true;
         MultiID.timeIt = MultiID.diagOn = MultiID.debug = false;
         Common.autoD = true; Common.quiet = false; Common.saveTop = false; Calc.degMode = false;
         Calc.xZCIn = Calc.xZLOut = Calc.xZNIn = Calc.xZNOut = 0;
         MultiID.outS = new RichTextBox();
      }

      protected static string Run(string cmd)
      {
         MultiID.outS.Clear();
         Calc.DoCommand(cmd);
         return MultiID.outS.Text.Replace("\r", "").Replace("+\n", "").Trim();
      }
   }
}
