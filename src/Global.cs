using System;

namespace MyNamespace
{
   /// <summary>
   /// Program texts, the command line and the state shared by the forms.
   /// </summary>
   public class Global
   {
      public static string title = "XZCalc";
      public static string name1 = "XZCalc - Extended Precision Calculator";
      public static string name2 = "Real and complex scalars, complex matrices and quaternions";
      public static string version = "Version 1.0";
      public static string author = "The XZCalc developers";
      public static string address = "See README.md";
      public static string command = "";   // the command line, run when the run form opens
      public static bool parmsDone;        // true when there was no command line
      public static bool runFormUp;        // true while the run form is up

      public Global()
      {
         // the number package's shared constants and list defaults exist from here on
         new MultiZD();
         new XZCalLst();
         Common.InitList();
      }

      public static bool IsInt32(string s)
      {
         int i;
         return int.TryParse(s, System.Globalization.NumberStyles.AllowLeadingSign,
            System.Globalization.CultureInfo.InvariantCulture, out i);
      }
   }
}
