using System;
using System.IO;

namespace MyNamespace
{
   /// <summary>
   /// The variable list nList, its look-ups, and the flags and helpers the forms and functions
   /// share. Names are case-insensitive. Slot 0 is never used for a value: its empty name means
   /// "not set".
   /// </summary>
   public class Common
   {
      public static MultiN[] nList = new MultiN[0];
      public static int nTop;                 // slots in use, slot 0 included
      public static int iTop;                 // the slot that holds the interpreter's current value
      public static int saveI;                // the first slot of the user's variables
      public static int nMax = 16777300;      // most super-digits a display may show
      public static bool running, quiet, autoD = true, saveTop, configUp;
      public static string selectFile = "", selectPath = "";
      public static int selectFilter = 1;
      public static string homeDir = AppDomain.CurrentDomain.BaseDirectory;
      public static string logFile = "xzLog.txt";
      public static int pri;

      public static void InitList()
      {
         nList = new MultiN[16];
         nList[0] = new MultiN("");
         nTop = 1;
         InitNAdd(1, "Top", out iTop);
      }

      //---------------------------------------------------------------------
      // Slots: a new slot is a scalar zero; deleting the last slot shortens the list, any other
      // slot is emptied and taken again by the next InitNAdd, so no index moves.
      //---------------------------------------------------------------------
      public static void InitNAdd(int nMaxI, string name, out int zI)
      {
         if(nList.Length == 0) InitList();
         for(zI = 1; zI < nTop; zI++) if(nList[zI] is null) break;
         if(zI == nTop)
         {
            if(nTop == nList.Length) Array.Resize(ref nList, 2 * nList.Length);
            nTop++;
         }
         nList[zI] = new MultiN(name);
         nList[zI].V = new int[Math.Max(nMaxI, 1) + 1];
         nList[zI].M = nList[zI].V.Length - 1;
      }

      public static void LDelete(int zI)
      {
         if(zI <= 0 || zI >= nTop) return;
         nList[zI] = null;
         while(nTop > 1 && nList[nTop - 1] is null) nTop--;
      }

      public static void LFind(string name, out int zI)
      {
         for(zI = nTop - 1; zI > 0; zI--)
            if(!(nList[zI] is null) && string.Equals(nList[zI].Nm, name, StringComparison.OrdinalIgnoreCase)) return;
         zI = 0;
      }

      public static void LFindAdd(string name, out int zI)
      {
         LFind(name, out zI);
         if(zI == 0) InitNAdd(1, name, out zI);
      }

      public static bool ZTestN(int zI) { return MultiZD.ZTestZ(nList[zI]); }

      //---------------------------------------------------------------------
      // The modulus FMB of the modulo-arithmetic functions: true with its slot when it is set
      //---------------------------------------------------------------------
      public static bool FMBIok(int zI, out int fMBI)
      {
         LFind("FMB", out fMBI);
         if(fMBI == 0) { MultiID.MuWriteErr("FMB is not set, use SetFMB to set it"); return false; }
         return true;
      }

      // a blank line in the output
      public static void DoubleSpace() { MultiID.WriteLn(MultiID.outS, null); }

      // a file name without an extension gets ext
      public static void FixFName(ref string name, string ext)
      {
         name = name.Trim();
         int dot = name.LastIndexOf('.'), sep = Math.Max(name.LastIndexOf('/'), name.LastIndexOf('\\'));
         if(name != "" && dot <= sep) name = name + "." + ext;
      }

      public static void ReportError(string where, string msg) { MultiID.MuWriteErr(where + " " + msg); }

      // priority -2 (idle) to 2 (high); a class the system refuses is reported
      public static void SetPriority(int p)
      {
         pri = Math.Max(-2, Math.Min(2, p));
         System.Diagnostics.ProcessPriorityClass[] c = { System.Diagnostics.ProcessPriorityClass.Idle,
            System.Diagnostics.ProcessPriorityClass.BelowNormal, System.Diagnostics.ProcessPriorityClass.Normal,
            System.Diagnostics.ProcessPriorityClass.AboveNormal, System.Diagnostics.ProcessPriorityClass.High };
         try { System.Diagnostics.Process.GetCurrentProcess().PriorityClass = c[pri + 2]; }
         catch(Exception e) { ReportError("SetPriority:", e.Message); }
      }

      // logging to logFile in the current folder on or off; MultiID copies all output to logW
      public static void ToggleLogg()
      {
         if(MultiID.logg)
         {
            MultiID.logg = false;
            if(MultiID.logW != null) MultiID.logW.Close();
            MultiID.logW = null;
            return;
         }
         try
         {
            MultiID.logW = new StreamWriter(Path.Combine(Environment.CurrentDirectory, logFile), true);
            MultiID.logg = true;
         }
         catch(Exception e) { ReportError("ToggleLogg:", e.Message); }
      }
   }
}
