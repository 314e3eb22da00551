using System;
using System.Windows.Forms;

namespace MyNamespace
{
   /// <summary>
   /// The calculator window.
   /// </summary>
   public class RunForm : System.Windows.Forms.Form
   {
      public void Run(int maxD, int maxC, StartupForm startF) { throw new NotImplementedException("The calculator: variable list, command language, run window, files and settings"); }
      public static void FocusBothUs() { throw new NotImplementedException("The calculator: variable list, command language, run window, files and settings"); }
   }
}
