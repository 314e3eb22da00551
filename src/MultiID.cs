using System;
using System.IO;
using System.Windows.Forms;

namespace MyNamespace
{
   /// <summary>
   /// Settings, limits and output of the number package: the super-digit size, the bases, the
   /// display limits, the FHT switches, the error and abort flags and the text writers.
   /// </summary>
   public class MultiID
   {
      public static int muDMax = 8;              // decimal digits in a super-digit
      public static int baseM = 100000000;       // 10^muDMax, the super-digit base
      public static int muNMax = 16777300;       // most super-digits the start-up form allows
      public static int mMax = 16777300;         // most super-digits in one mantissa
      public static int sdInInt = 2;             // super-digits that hold an int
      public static int sdInLong = 3;            // super-digits that hold a long
      public static int baseI = 10, baseO = 10;  // input and output bases, 2 to 36
      public static int maxDis = 60;             // most digits shown in the display
      public static int muDpG = 0;               // digits per group in the display, 0 = none
      public static bool allowFHT = true, forceFHT = false;
      public static bool timeIt, diagOn, debug;
      public static bool logg;
      public static StreamWriter logW;           // the log file while logging is on
      public static bool muErr, muAbort;
      public static bool writeBool = true;       // ordinary display: name the output base when not 10
      public static string nL = Environment.NewLine;
      public static string nLc = "+" + Environment.NewLine; // ends a line that the next one continues
      public static RichTextBox outS;            // the run form's output box
      static DateTime lastInterrupt = DateTime.MinValue;

      public static string digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

      public static string MaxDig(int b) { return digits.Substring(b - 1, 1); }

      //---------------------------------------------------------------------
      // Text out: to a RichTextBox and/or a StreamWriter (either may be null), and to the log.
      // tot counts the characters on the line; a line longer than width (when width > 0) is
      // broken with nLc.
      //---------------------------------------------------------------------
      public static void WriteT(RichTextBox outB, StreamWriter outF, string text, ref int tot, int width)
      {
         if(width > 0 && tot > 0 && tot + text.Length > width)
         {
            Put(outB, outF, nLc);
            tot = 0;
         }
         Put(outB, outF, text);
         tot += text.Length;
      }
      public static void WriteT(RichTextBox outB, StreamWriter outF, string text, ref int tot) { WriteT(outB, outF, text, ref tot, 0); }
      public static void WriteT(string text, ref int tot) { WriteT(outS, null, text, ref tot, 0); }
      public static void WriteTLn(RichTextBox outB, StreamWriter outF, string text, ref int tot, int width)
      {
         WriteT(outB, outF, text, ref tot, width);
         Put(outB, outF, nL);
         tot = 0;
      }
      public static void WriteTLn(RichTextBox outB, StreamWriter outF, string text, ref int tot) { WriteTLn(outB, outF, text, ref tot, 0); }
      public static void WriteLn(RichTextBox outB, StreamWriter outF, string text) { Put(outB, outF, text + nL); }
      public static void WriteLn(RichTextBox outB, StreamWriter outF) { Put(outB, outF, nL); }
      public static void WriteLn(string text) { Put(outS, null, text + nL); }
      // diagnostic line, shown only in diagnostic mode
      public static void WriteDLn(string text) { if(diagOn) WriteLn(text); }

      static void Put(RichTextBox outB, StreamWriter outF, string text)
      {
         if(outB != null) outB.AppendText(text);
         if(outF != null) outF.Write(text);
         if(logg && logW != null && !object.ReferenceEquals(outF, logW)) { logW.Write(text); logW.Flush(); }
      }

      //---------------------------------------------------------------------
      // An error is written on a line of its own and sets muErr; callers stop when it is set.
      //---------------------------------------------------------------------
      public static void MuWriteErr(string msg)
      {
         muErr = true;
         Put(outS, null, "Error: " + msg + nL);
      }

      //---------------------------------------------------------------------
      // Lets the window handle its events (the Stop button sets muAbort) during a long run.
      //---------------------------------------------------------------------
      public static void MuInterrupt()
      {
         if(!Global.runFormUp) return;
         DateTime now = DateTime.Now;
         if((now - lastInterrupt).TotalMilliseconds < 100) return;
         lastInterrupt = now;
         Application.DoEvents();
      }
   }
}
