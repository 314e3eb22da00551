/*
 * Runs a small command language over the numbered value slots of Common.nList and keeps the
 * calculator's settings in a file. A command goes from DoCommand to RunCode, which splits it into
 * statements and labels, and then to RunStatement, which handles @Echo, Goto and If-Then-Else
 * itself and gives every other statement to a Parser inside Guard. The Parser evaluates an
 * expression as it reads it, putting each intermediate result in a temporary slot and calling
 * arithmetic and the name-to-function table filled by the static constructor; the SetTo helpers
 * copy values between slots. CalWriteConfig and CalReadConfig save and restore the settings,
 * including the four file variables, whose names live in ordinary list slots. All of this state is
 * static and shared: fMC, the echo flag, the recursion depth, the file-variable slot indexes and
 * Common.nList.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MyNamespace
{
   /// <summary>
   /// The calculator: the working precision, list assignment, the command language and the
   /// configuration file.
   /// </summary>
   public class Calc
   {
      /// <summary>
      /// Read by every MultiF this class creates; CalReadConfig changes it, and Guard puts it back
      /// when a command throws.
      /// </summary>
      public static int fMC = 5;            // working mantissa length in super-digits
      public static bool degMode;           // trigonometric functions in degrees
      public static bool listOn;            // diagnostic sizes shown while listing values
      /// <summary>
      /// Each is an index into Common.nList; that slot's name is the variable's name, one separator
      /// character and the file name, a layout FileOf depends on when it cuts the file name out.
      /// </summary>
      public static int xZCIn, xZLOut, xZNIn, xZNOut; // slots of the four file variables, 0 = not set

      //---------------------------------------------------------------------
      // Assignment to list slots and elements
      //---------------------------------------------------------------------
      public static void SetToN(MultiZ x, int zI)
      { // the slot takes x's shape
         // Works on slot indexes, so the destination is the list entry itself and keeps its
         // identity and name.
         MultiN z = Common.nList[zI];
         // Without this return, the clearing below would wipe x before it is read when x and the
         // slot are the same object.
         if(object.ReferenceEquals(x, z)) return;
         // A scalar source goes through the MultiC overload, which also drops any matrix shape the
         // slot had.
         if(x.Rs == 0) { SetToN((MultiC)x, zI); return; }
         // A new array is made only when the shape differs, and its elements start as null; with
         // an unchanged shape the existing element objects are reused and overwritten.
         if(z.Rs != x.Rs || z.Cs != x.Cs) { z.E = new MultiC[x.Rs, x.Cs]; z.Rs = x.Rs; z.Cs = x.Cs; }
         // The slot's own scalar value, real and imaginary, is zeroed so that a matrix slot
         // carries no leftover scalar next to its elements.
         MultiFD.ClearF(z); MultiFD.ClearF(z.I);
         for(int i = 0; i < x.Rs; i++)
            for(int j = 0; j < x.Cs; j++)
            {
               // Only the elements of a freshly made array are null here; each gets a MultiC
               // before the copy writes into it.
               if(z.E[i, j] is null) z.E[i, j] = new MultiC(1);
               MultiCD.SetToC(x.E[i, j], z.E[i, j]);
            }
      }
      /// <summary>
      /// Scalar first turns a matrix slot back into a scalar, so afterwards the slot holds exactly
      /// x.
      /// </summary>
      public static void SetToN(MultiC x, int zI) { MultiN z = Common.nList[zI]; Scalar(z); MultiCD.SetToC(x, z); }
      /// <summary>
      /// A real source gives a real result: the imaginary part is cleared after the copy.
      /// </summary>
      public static void SetToN(MultiF x, int zI) { MultiN z = Common.nList[zI]; Scalar(z); MultiFD.SetToF(x, z); MultiFD.ClearF(z.I); }
      /// <summary>
      /// Copies slot xI into slot zI; copying a slot onto itself returns at once through the
      /// reference check.
      /// </summary>
      public static void SetToII(int xI, int zI) { SetToN(Common.nList[xI], zI); }
      public static void ClearN(int zI) { MultiN z = Common.nList[zI]; Scalar(z); MultiFD.ClearF(z); MultiFD.ClearF(z.I); }
      /// <summary>
      /// A scalar slot (Rs == 0) is left as it is; a matrix slot loses all its elements.
      /// </summary>
      static void Scalar(MultiZ z) { if(z.Rs != 0) { z.E = new MultiC[0, 0]; z.Rs = z.Cs = 0; } }

      /// <summary>
      /// Works on value objects rather than slot indexes, which lets the parser write matrix
      /// elements. Unlike SetToN, a reshape fills every element at once and z's own scalar part is
      /// not cleared.
      /// </summary>
      public static void SetToNM(MultiZ x, MultiZ z)
      { // z takes x's shape
         if(object.ReferenceEquals(x, z)) return;
         if(x.Rs == 0) { SetToNM((MultiC)x, z); return; }
         if(z.Rs != x.Rs || z.Cs != x.Cs)
         {
            z.E = new MultiC[x.Rs, x.Cs]; z.Rs = x.Rs; z.Cs = x.Cs;
            for(int i = 0; i < x.Rs; i++) for(int j = 0; j < x.Cs; j++) z.E[i, j] = new MultiC(1);
         }
         for(int i = 0; i < x.Rs; i++)
            for(int j = 0; j < x.Cs; j++)
               MultiCD.SetToC(x.E[i, j], z.E[i, j]);
      }
      public static void SetToNM(MultiC x, MultiZ z) { Scalar(z); MultiCD.SetToC(x, z); }
      /// <summary>
      /// A matrix element can hold only a scalar: a matrix source reports the error and leaves z
      /// unchanged.
      /// </summary>
      public static void SetToNM(MultiZ x, MultiC z)
      { // an element takes a scalar
         if(x.Rs != 0) { MultiZD.ErrNotScalar(); return; }
         MultiCD.SetToC(x, z);
      }
      public static void SetToNM(MultiC x, MultiC z) { MultiCD.SetToC(x, z); }

      //---------------------------------------------------------------------
      // Normalising to the working precision
      //---------------------------------------------------------------------
      public static void NormN(int zI) { NormNM(Common.nList[zI]); }
      /// <summary>
      /// After MultiZD.NormZ, the imaginary part of every element and the value's own imaginary
      /// part are normalised here one at a time.
      /// </summary>
      public static void NormNM(MultiZ z) { MultiZD.NormZ(z); for(int i = 0; i < z.Rs; i++) for(int j = 0; j < z.Cs; j++) MultiFD.NormF(z.E[i, j].I); MultiFD.NormF(z.I); }
      public static void NormNM(MultiC z) { MultiFD.NormF(z); MultiFD.NormF(z.I); }

      //---------------------------------------------------------------------
      // Columns of a matrix to unit length. SolveH and EigenVe2 call this at the working
      // precision and then look for each column's last nonzero entry, so a part that lies below
      // the working precision of a unit vector is cleared as rounding noise. A zero column stays
      // zero (the callers delete it).
      //---------------------------------------------------------------------
      public static void NormNMCol(MultiZ z)
      {
         for(int j = 0; j < z.Cs; j++)
         {
            // Both sums start fresh for each column and are made at the working length fMC.
            MultiF s = new MultiF(fMC), len = new MultiF(fMC);
            // Sums the squares of the real and imaginary parts down column j; for a column (3, 4i)
            // this gives 9 + 16 = 25, and the square root below gives 5.
            for(int i = 0; i < z.Rs; i++) s = s + (MultiF)z.E[i, j] * (MultiF)z.E[i, j] + z.E[i, j].I * z.E[i, j].I;
            MultiFD.SqRootF(s, len);
            // A zero column is skipped, which avoids dividing by zero and leaves it zero.
            if(MultiFD.ZTestF(len)) continue;
            for(int i = 0; i < z.Rs; i++)
            {
               MultiC e = z.E[i, j];
               // Real and imaginary parts are divided separately by the real length, so (3, 4i)
               // becomes (0.6, 0.8i).
               MultiFD.SetToF((MultiF)e / len, e);
               MultiFD.SetToF(e.I / len, e.I);
               // Ran sets C = -fMC and N = fMC for a value in [0, 1), so C + N is 0 there; a sum
               // of -fMC or less places the part entirely below the working precision, and it is
               // cleared.
               if(e.C + e.N <= -fMC) MultiFD.ClearF(e);
               if(e.I.C + e.I.N <= -fMC) MultiFD.ClearF(e.I);
               NormNM(e);
            }
         }
      }

      // after the precision shrinks, every list value is rounded to it
      public static void ListSetM()
      {
         // Slot 0 is never a value, and deleted slots are null, so both are skipped; the loop
         // stops below Common.nTop.
         for(int i = 1; i < Common.nTop; i++) if(!(Common.nList[i] is null)) NormN(i);
      }

      // the value (each element of a matrix) is replaced by x/|x|; zero stays zero
      public static void RepUnitN(int zI)
      {
         MultiN z = Common.nList[zI];
         // A scalar slot is turned into a unit value directly; a matrix is handled element by
         // element.
         if(z.Rs == 0) { Unit(z); return; }
         for(int i = 0; i < z.Rs; i++) for(int j = 0; j < z.Cs; j++) Unit(z.E[i, j]);
      }
      static void Unit(MultiC x)
      {
         // Zero has no direction, so it is left alone and no division by zero occurs.
         if(MultiCD.ZTestC(x)) return;
         MultiC a = new MultiC(fMC);
         // a gets the modulus of x; for 3 + 4i that is 5, and the two divisions below give 0.6 +
         // 0.8i.
         MultiCD.Abs(x, a);
         MultiFD.SetToF((MultiF)x / (MultiF)a, x);
         MultiFD.SetToF(x.I / (MultiF)a, x.I);
      }

      // random values in [0, 1) with fMC super-digits, in the shape the slot has (Ran)
      static Random rnd = new Random();
      public static void RRanMN(int zI)
      {
         MultiN z = Common.nList[zI];
         if(z.Rs == 0) { Ran(z); return; }
         for(int i = 0; i < z.Rs; i++) for(int j = 0; j < z.Cs; j++) Ran(z.E[i, j]);
      }
      static void Ran(MultiC x)
      {
         // The digit buffer is replaced only when it is too short for fMC super-digits; the new
         // one has one spare cell.
         if(x.V.Length < fMC) { x.V = new int[fMC + 1]; x.M = fMC; }
         // Every super-digit is drawn uniformly from 0 to MultiID.baseM - 1.
         for(int k = 0; k < fMC; k++) x.V[k] = rnd.Next(MultiID.baseM);
         // Setting C to -fMC puts all fMC digits below the units place, so the value lies in [0,
         // 1); S false makes it nonnegative before NormF tidies it, for example after a leading
         // zero digit.
         x.N = fMC; x.C = -fMC; x.S = false;
         MultiFD.NormF(x);
         // The imaginary part is cleared, so every random value is real.
         MultiFD.ClearF(x.I);
      }

      /// <summary>
      /// Writes a value to the output box or file, adding the length counters for scalars in
      /// diagnostic mode.
      /// </summary>
      public static void WriteNV(RichTextBox outB, StreamWriter outF, MultiZ z, ref int tot, int width)
      {
         MultiZD.WriteZ(outB, outF, z, ref tot, width);
         // WriteZ shows the sizes of matrix elements while listing in diagnostic mode; a scalar's here
         if(z.Rs == 0 && MultiID.diagOn && listOn) MultiID.WriteT(outB, outF, " N=" + z.N + " M=" + z.M, ref tot, width);
      }

      //---------------------------------------------------------------------
      // The configuration file xzInfo.txt in the home folder: key=value lines holding every
      // setting the configuration form shows.
      //---------------------------------------------------------------------
      static string ConfigPath() { return Path.Combine(Common.homeDir, "xzInfo.txt"); }
      /// <summary>
      /// The order fixes k everywhere: 0 XZCIn, 1 XZLOut, 2 XZNIn, 3 XZNOut, in FileIndex, FileOf,
      /// SetFile and the configuration keys.
      /// </summary>
      static string[] fileVars = { "XZCIn", "XZLOut", "XZNIn", "XZNOut" };
      /// <summary>
      /// Maps k to the slot index of that file variable; any k other than 0, 1 or 2 gives XZNOut.
      /// </summary>
      static int FileIndex(int k) { return k == 0 ? xZCIn : k == 1 ? xZLOut : k == 2 ? xZNIn : xZNOut; }
      // the file name a file variable's slot holds, "" when it is not set
      static string FileOf(int k) { int x = FileIndex(k); return x == 0 ? "" : Common.nList[x].Nm.Substring(fileVars[k].Length + 1); }

      /// <summary>
      /// Overwrites the file (append is false) with one key=value line per setting, using the key
      /// names CalReadConfig looks for. A failure is reported through Common.ReportError instead of
      /// being thrown.
      /// </summary>
      public static void CalWriteConfig()
      {
         try
         {
            using(StreamWriter w = new StreamWriter(ConfigPath(), false))
            {
               w.WriteLine("fMC=" + fMC); w.WriteLine("mMax=" + MultiID.mMax); w.WriteLine("fTn=" + MultiFD.fTn);
               w.WriteLine("maxDis=" + MultiID.maxDis); w.WriteLine("muDpG=" + MultiID.muDpG);
               w.WriteLine("baseI=" + MultiID.baseI); w.WriteLine("baseO=" + MultiID.baseO);
               w.WriteLine("scieN=" + MultiFD.scieN); w.WriteLine("fRound=" + MultiFD.fRound); w.WriteLine("degMode=" + degMode);
               w.WriteLine("allowFHT=" + MultiID.allowFHT); w.WriteLine("forceFHT=" + MultiID.forceFHT);
               w.WriteLine("timeIt=" + MultiID.timeIt); w.WriteLine("diagOn=" + MultiID.diagOn); w.WriteLine("debug=" + MultiID.debug);
               w.WriteLine("logg=" + MultiID.logg); w.WriteLine("logFile=" + Common.logFile);
               w.WriteLine("quiet=" + Common.quiet); w.WriteLine("autoD=" + Common.autoD); w.WriteLine("saveTop=" + Common.saveTop);
               w.WriteLine("pri=" + Common.pri);
               // An unset file variable is written with an empty value.
               for(int k = 0; k < 4; k++) w.WriteLine(fileVars[k] + "=" + FileOf(k));
               // The current folder is written last but read first, because the other names may be
               // relative to it.
               w.WriteLine("folder=" + Environment.CurrentDirectory);
            }
            Info("Configuration saved to " + ConfigPath());
         }
         catch(Exception e) { Common.ReportError("CalWriteConfig:", e.Message); }
      }

      /// <summary>
      /// Keys are matched in any case, a repeated key takes its last value, and a line with no '='
      /// or with '=' first is ignored. A missing key or a value that does not parse leaves that
      /// setting as it was.
      /// </summary>
      public static void CalReadConfig()
      {
         try
         {
            System.Collections.Generic.Dictionary<string, string> c = new System.Collections.Generic.Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach(string line in File.ReadAllLines(ConfigPath()))
            {
               int k = line.IndexOf('=');
               // Key and value are trimmed, so " fMC = 8 " gives the key fMC with the value 8.
               if(k > 0) c[line.Substring(0, k).Trim()] = line.Substring(k + 1).Trim();
            }
            string v;
            // the folder first: the log and the file variables' names are relative to it
            if(c.TryGetValue("folder", out v) && Directory.Exists(v)) { Directory.SetCurrentDirectory(v); Common.selectPath = v; }
            // The old length is kept so the list can be brought to the new precision after the
            // read.
            int oldFMC = fMC;
            GetI(c, "mMax", ref MultiID.mMax); GetI(c, "fMC", ref fMC); GetI(c, "fTn", ref MultiFD.fTn);
            XPCalLst.CheckNMax();
            // A smaller precision rounds every list value to it; a larger one calls
            // XPCalLst.YankCon, and an unchanged one does neither.
            if(fMC < oldFMC) ListSetM();
            if(fMC > oldFMC) XPCalLst.YankCon();
            GetI(c, "maxDis", ref MultiID.maxDis); GetI(c, "muDpG", ref MultiID.muDpG);
            GetI(c, "baseI", ref MultiID.baseI); GetI(c, "baseO", ref MultiID.baseO);
            // Both bases are held to 2 through 36; a stored 40 becomes 36 and a 0 becomes 2.
            MultiID.baseI = Math.Max(2, Math.Min(36, MultiID.baseI)); MultiID.baseO = Math.Max(2, Math.Min(36, MultiID.baseO));
            GetB(c, "scieN", ref MultiFD.scieN); GetI(c, "fRound", ref MultiFD.fRound); GetB(c, "degMode", ref degMode);
            GetB(c, "allowFHT", ref MultiID.allowFHT); GetB(c, "forceFHT", ref MultiID.forceFHT);
            GetB(c, "timeIt", ref MultiID.timeIt); GetB(c, "diagOn", ref MultiID.diagOn); GetB(c, "debug", ref MultiID.debug);
            GetB(c, "quiet", ref Common.quiet); GetB(c, "autoD", ref Common.autoD); GetB(c, "saveTop", ref Common.saveTop);
            // the log is closed and opened again when its state or its file changes
            bool logg = MultiID.logg;
            string logFile = Common.logFile;
            GetB(c, "logg", ref logg);
            // An empty logFile value keeps the current log file name.
            if(c.TryGetValue("logFile", out v) && v != "") logFile = v;
            // Logging that is on is toggled off before the name changes, while Common.logFile
            // still names the open file. For example, on with a.log and a file asking for b.log:
            // this turns it off, the next line sets b.log, and the following line turns it on
            // again.
            if(MultiID.logg && (!logg || logFile != Common.logFile)) Common.ToggleLogg();
            Common.logFile = logFile;
            // Logging is toggled on only when wanted and off now, which also covers the case just
            // turned off above.
            if(logg && !MultiID.logg) Common.ToggleLogg();
            int pri = Common.pri;
            GetI(c, "pri", ref pri);
            // The priority is set only when it differs from the current one.
            if(pri != Common.pri) Common.SetPriority(pri);
            // Missing keys leave the file variable as it is; a key with an empty value is passed
            // on to SetFile.
            for(int k = 0; k < 4; k++) if(c.TryGetValue(fileVars[k], out v)) SetFile(k, v);
            Info("Configuration restored from " + ConfigPath());
         }
         catch(Exception e) { Common.ReportError("CalReadConfig:", e.Message); }
      }
      static void GetI(System.Collections.Generic.Dictionary<string, string> c, string key, ref int x)
      {
         string v; int n;
         // A value that is not an integer leaves x unchanged, as does a missing key.
         if(c.TryGetValue(key, out v) && int.TryParse(v, out n)) x = n;
      }
      static void GetB(System.Collections.Generic.Dictionary<string, string> c, string key, ref bool x)
      {
         string v; bool b;
         // bool.TryParse accepts True and False in any case, which is how the writer's bool values
         // come out.
         if(c.TryGetValue(key, out v) && bool.TryParse(v, out b)) x = b;
      }

      // a file variable set to a file name (as the configuration form does it); "" unsets it
      static void SetFile(int k, string f)
      {
         // The kind passed to FixFName depends on k: XZC for the code input, XZL for the listing
         // output and XZN for both number files.
         Common.FixFName(ref f, k == 0 ? "XZC" : k == 1 ? "XZL" : "XZN");
         // CalFileNm receives the name with a leading quote.
         f = "\"" + f;
         // The field is passed by ref so CalFileNm can store the slot it makes, or 0.
         if(k == 0) XPCalLst.CalFileNm(fileVars[k], ref f, ref xZCIn);
         else if(k == 1) XPCalLst.CalFileNm(fileVars[k], ref f, ref xZLOut);
         else if(k == 2) XPCalLst.CalFileNm(fileVars[k], ref f, ref xZNIn);
         else XPCalLst.CalFileNm(fileVars[k], ref f, ref xZNOut);
      }

      /// <summary>
      /// Status messages are suppressed when Common.quiet is set; errors go through MuWriteErr
      /// instead.
      /// </summary>
      static void Info(string msg) { if(!Common.quiet) MultiID.WriteLn(msg); }

      //---------------------------------------------------------------------
      // The command language: commands one per line or separated by ';', a line ending in '+'
      // continued on the next, Rem, @Echo Off/On, labels "name:", Goto, If-Then-Else,
      // "name = expression", a bare expression (its value is written), a quoted code file name,
      // the file variables, Format(x) and Run(XZNIn) / Run(XZCIn).
      //---------------------------------------------------------------------
      static bool echo = true;    // commands read from a file are written before they run
      /// <summary>
      /// RunFile raises and lowers it around each code file and refuses to go deeper than 20.
      /// </summary>
      static int depth;           // code files running inside one another
      /// <summary>
      /// Thrown by Parser.Fail and Parser.Check after the message is already written; Guard catches
      /// it without writing again.
      /// </summary>
      class Stop : Exception { }  // unwinds a command whose error is written already

      /// <summary>
      /// The entry point for one user command: it clears the error and abort flags, marks the
      /// calculator as running, runs the text, writes the time if asked, restores the running flag
      /// and, when XZLOut is set, appends the command and its output to that file.
      /// </summary>
      public static void DoCommand(string text)
      {
         text = text ?? "";
         MultiID.muErr = false;
         MultiID.muAbort = false;
         bool runSav = Common.running;
         Common.running = true;
         // The output's length before the run marks where this command's output begins.
         int start = MultiID.outS == null ? 0 : MultiID.outS.Text.Length;
         System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
         RunCode(text, false);
         if(MultiID.timeIt) MultiID.WriteLn("Time: " + sw.Elapsed.TotalSeconds.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture) + " s");
         Common.running = runSav;
         if(xZLOut == 0) return;
         // the command and what it wrote go to the XZLOut file as well
         string output = MultiID.outS == null ? "" : MultiID.outS.Text;
         // If the output box became shorter than start during the command, all of its text is
         // taken.
         output = start <= output.Length ? output.Substring(start) : output;
         // The command text, a line break and what it wrote are appended to the XZLOut file; a
         // failure is reported and does not undo the command.
         try { File.AppendAllText(FileOf(1), text + MultiID.nL + output); }
         catch(Exception e) { Common.ReportError("XZLOut:", e.Message); }
      }

      /// <summary>
      /// Works in two passes: it first gathers commands and labels, then runs the commands, so a
      /// Goto may jump forward or back. A label maps to the index of the command after it, so a
      /// label at the very end maps to cmds.Count and a Goto there ends the run; a label defined
      /// twice keeps its last position.
      /// </summary>
      static void RunCode(string text, bool fromFile)
      {
         System.Collections.Generic.List<string> cmds = new System.Collections.Generic.List<string>();
         System.Collections.Generic.Dictionary<string, int> labels = new System.Collections.Generic.Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
         string[] lines = text.Replace("\r", "").Split('\n');
         for(int k = 0; k < lines.Length; k++)
         {
            // A Rem line is dropped before continuation is looked at, so a Rem ending in '+' does
            // not take the next line with it.
            if(IsWord(lines[k].Trim(), "Rem")) continue;
            // A trailing '+' is removed and the next line joined straight on: "x = 12+" followed
            // by "34" becomes "x = 1234".
            string line = lines[k].TrimEnd();
            while(line.EndsWith("+") && k + 1 < lines.Length) line = line.Substring(0, line.Length - 1) + lines[++k].TrimEnd();
            foreach(string c in Split(line.Trim()))
            {
               string s = c.Trim();
               // A piece such as "loop:" whose text before the colon is a name becomes a label,
               // not a command.
               if(s.EndsWith(":") && IsName(s.Substring(0, s.Length - 1))) labels[s.Substring(0, s.Length - 1)] = cmds.Count;
               else if(s != "") cmds.Add(s);
            }
         }
         bool echoSav = echo;
         // Stops at the end of the commands or as soon as an error or abort flag is set.
         for(int i = 0; i < cmds.Count && !MultiID.muErr && !MultiID.muAbort; )
         {
            // Only commands read from a file are echoed, and never those starting with '@'.
            if(fromFile && echo && !cmds[i].StartsWith("@")) MultiID.WriteLn(cmds[i]);
            string go = RunStatement(cmds[i]);
            MultiID.MuInterrupt();
            if(go == null) i++;
            else if(!labels.TryGetValue(go, out i)) MultiID.MuWriteErr("No label " + go);
         }
         // @Echo Off in a file lasts to the end of that file
         if(fromFile) echo = echoSav;
      }

      // runs one command; returns the label of a Goto, else null
      static string RunStatement(string s)
      {
         // Catches a Rem that follows a ';' on a line, which RunCode's whole-line test does not
         // see.
         if(IsWord(s, "Rem")) return null;
         if(MultiID.debug) MultiID.WriteLn("Debug: " + s + "  (list slots in use: " + Common.nTop + ")");
         if(s.StartsWith("@"))
         {
            // For "@Echo Off", w is "Echo Off" and arg is "Off"; any other text after '@' leaves
            // arg empty and is reported below.
            string w = s.Substring(1).Trim(), arg = IsWord(w, "Echo") ? w.Substring(4).Trim() : "";
            if(string.Equals(arg, "Off", StringComparison.OrdinalIgnoreCase)) echo = false;
            else if(string.Equals(arg, "On", StringComparison.OrdinalIgnoreCase)) echo = true;
            else MultiID.MuWriteErr("Unknown command " + s);
            return null;
         }
         // "Goto loop" returns "loop" for RunCode to look up; the name is not checked here.
         if(IsWord(s, "Goto")) return s.Substring(4).Trim();
         // "% x" sets the modulus FMB, as the configuration form tells the user
         if(s.StartsWith("%")) s = "SetFMB(" + s.Substring(1) + ")";
         Parser p = new Parser(s);
         // Anything other than an If is one statement, run in Guard so its errors and temporaries
         // are handled.
         if(!IsWord(s, "If")) { Guard(p, p.Statement); return null; }
         // FindWord ignores a Then inside quotes or brackets.
         int th = FindWord(s, "Then");
         if(th < 0) { MultiID.MuWriteErr("If needs Then"); return null; }
         string rest = s.Substring(th + 4);
         int el = FindElse(rest);
         bool yes = false;
         // The condition is the text between the two letters of If and the Then.
         p = new Parser(s.Substring(2, th - 2));
         Guard(p, delegate { yes = p.Condition(); });
         if(MultiID.muErr || MultiID.muAbort) return null;
         // For "If x > 0 Then y = 1 Else y = 2", rest is " y = 1 Else y = 2": a true condition
         // keeps "y = 1", a false one takes "y = 2", and with no Else a false condition leaves
         // nothing to run.
         string next = (yes ? (el < 0 ? rest : rest.Substring(0, el)) : (el < 0 ? "" : rest.Substring(el + 4))).Trim();
         // Running the branch recursively lets it be another If or a Goto, whose label is passed
         // back to RunCode.
         return next == "" ? null : RunStatement(next);
      }

      // runs a command's work; a member that throws is reported, and the precision and the
      // temporaries it left are put right, so the next command works
      static void Guard(Parser p, Action work)
      {
         // A shallow copy of the slot array, so slots added or replaced during the command can be
         // told apart by reference afterwards.
         MultiN[] snap = (MultiN[])Common.nList.Clone();
         bool exSav = MultiFD.expanded;
         // The precision and the expanded flag are restored only if the work throws something
         // other than Stop.
         int fMCsav = fMC, mMaxSav = MultiID.mMax;
         try { work(); }
         catch(Stop) { }
         catch(Exception e)
         {
            MultiID.MuWriteErr(e.Message);
            // Puts back the precision settings a failing member may have left changed.
            MultiFD.expanded = exSav; fMC = fMCsav; MultiID.mMax = mMaxSav;
            p.Free();
            // temporaries are named "Function-tI"; variables, constants and file slots stay
            for(int i = Common.nTop - 1; i > 0; i--)
               if(!(Common.nList[i] is null) && (i >= snap.Length || !object.ReferenceEquals(Common.nList[i], snap[i]))
                  && Common.nList[i].Nm.Contains("-") && i != xZCIn && i != xZLOut && i != xZNIn && i != xZNOut)
                  Common.LDelete(i);
         }
         finally { p.Free(); }
      }

      static void RunFile(string f)
      {
         // A missing file is reported and nothing runs.
         if(!File.Exists(f)) { MultiID.MuWriteErr("No file " + f); return; }
         // Depth 0 to 19 may open another file, so at most 20 files run inside one another,
         // including one that runs itself.
         if(depth >= 20) { MultiID.MuWriteErr("Code files run inside one another too deeply: " + f); return; }
         string text = File.ReadAllText(f);
         // The try/finally lowers the depth even when RunCode throws.
         depth++;
         try { RunCode(text, true); }
         finally { depth--; }
      }

      static bool IsNameChar(char c) { return char.IsLetterOrDigit(c) || c == '_'; }
      static bool IsName(string s)
      {
         // A name starts with a letter or '_' and goes on with letters, digits or '_': "_a1"
         // passes, "2x" and "" do not.
         if(s == "" || !(char.IsLetter(s[0]) || s[0] == '_')) return false;
         foreach(char c in s) if(!IsNameChar(c)) return false;
         return true;
      }
      // s starts with the word w (any case)
      static bool IsWord(string s, string w)
      {
         // The word must not be followed by a name character: "Goto x" and "Rem" match, "Gotox"
         // does not.
         return s.StartsWith(w, StringComparison.OrdinalIgnoreCase) && (s.Length == w.Length || !IsNameChar(s[w.Length]));
      }
      // where the word w stands in s outside quotes and braces, -1 if it does not
      static int FindWord(string s, string w)
      {
         // d counts open round and curly brackets together, and q is true inside quotes; a match
         // must stand at depth 0, outside quotes, and begin at a word boundary, so "xThen" is not
         // found.
         int d = 0;
         bool q = false;
         for(int i = 0; i < s.Length; i++)
         {
            char c = s[i];
            if(c == '"') q = !q;
            else if(!q && (c == '{' || c == '(')) d++;
            else if(!q && (c == '}' || c == ')')) d--;
            else if(!q && d == 0 && (i == 0 || !IsNameChar(s[i - 1])) && IsWord(s.Substring(i), w)) return i;
         }
         return -1;
      }
      // where the Else of an If stands in what follows its Then: the first Else that no inner
      // If ... Then takes, -1 if there is none
      static int FindElse(string s)
      {
         // For " If a Then b Else c Else d", the inner If comes before the first Else, so open
         // becomes 1; that Else belongs to the inner If and brings open back to 0; the second Else
         // is then returned.
         int open = 0, at = 0;
         while(true)
         {
            string r = s.Substring(at);
            int el = FindWord(r, "Else"), inner = FindWord(r, "If");
            if(el < 0) return -1;
            if(inner >= 0 && inner < el) { open++; at += inner + 2; }
            else if(open == 0) return at + el;
            else { open--; at += el + 4; }
         }
      }
      // the commands of a line: ';' separates them outside quotes and matrices
      static System.Collections.Generic.List<string> Split(string s)
      {
         // A ';' inside quotes or curly braces is kept, because ';' also separates matrix rows:
         // "{1, 2; 3, 4}" stays one command while "a = 1; b = 2" gives two. Empty pieces are
         // returned too, and the caller drops them.
         System.Collections.Generic.List<string> r = new System.Collections.Generic.List<string>();
         int d = 0, b = 0;
         bool q = false;
         for(int i = 0; i < s.Length; i++)
         {
            char c = s[i];
            if(c == '"') q = !q;
            else if(!q && c == '{') d++;
            else if(!q && c == '}') d--;
            else if(!q && d <= 0 && c == ';') { r.Add(s.Substring(b, i - b)); b = i + 1; }
         }
         r.Add(s.Substring(b));
         return r;
      }

      //---------------------------------------------------------------------
      // One command, evaluated as it is read. Each value is a list slot: a variable's own slot,
      // a constant's, or a temporary this parser made (Free deletes them in reverse order).
      //---------------------------------------------------------------------
      class Parser
      {
         /// <summary>
         /// The command's text and the read position p; every reading method moves p forward past
         /// what it used.
         /// </summary>
         string s;
         int p;
         /// <summary>
         /// Slot indexes of the temporaries this parser made, in the order they were made.
         /// </summary>
         System.Collections.Generic.List<int> temps = new System.Collections.Generic.List<int>();

         public Parser(string text) { s = text; }

         /// <summary>
         /// Deletes the temporaries in reverse order and empties the list, so a second call does
         /// nothing.
         /// </summary>
         public void Free()
         {
            for(int k = temps.Count - 1; k >= 0; k--) Common.LDelete(temps[k]);
            temps.Clear();
         }
         /// <summary>
         /// The '-' in the temporary's name is what Guard's cleanup looks for.
         /// </summary>
         int Temp() { int t; Common.InitNAdd(1, "Calc-tI", out t); temps.Add(t); return t; }
         static MultiN N(int i) { return Common.nList[i]; }
         /// <summary>
         /// Writes the message, then throws Stop so the command is abandoned and Guard swallows it.
         /// </summary>
         static void Fail(string msg) { MultiID.MuWriteErr(msg); throw new Stop(); }
         /// <summary>
         /// Turns an error or abort flag set by a library call into Stop.
         /// </summary>
         static void Check() { if(MultiID.muErr || MultiID.muAbort) throw new Stop(); }
         /// <summary>
         /// Moves p past white space as a side effect and returns '\0' at the end of the text.
         /// </summary>
         char Peek() { while(p < s.Length && char.IsWhiteSpace(s[p])) p++; return p < s.Length ? s[p] : '\0'; }
         void Expect(char c) { if(Peek() != c) Fail("'" + c + "' expected at '" + s.Substring(p) + "'"); p++; }
         void End() { if(Peek() != '\0') Fail("Unexpected '" + s.Substring(p) + "'"); }
         /// <summary>
         /// Returns "" and leaves p after the white space when no name starts there.
         /// </summary>
         string Name()
         {
            Peek();
            int b = p;
            if(p < s.Length && (char.IsLetter(s[p]) || s[p] == '_')) while(p < s.Length && IsNameChar(s[p])) p++;
            return s.Substring(b, p - b);
         }
         static bool Is(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }
         /// <summary>
         /// p must be on the opening quote; with no closing quote the rest of the text is taken.
         /// </summary>
         string Quoted()
         {
            p++;
            int e = s.IndexOf('"', p);
            if(e < 0) e = s.Length;
            string f = s.Substring(p, e - p);
            p = Math.Min(e + 1, s.Length);
            return f.Trim();
         }

         /// <summary>
         /// Any nonzero value counts as true.
         /// </summary>
         public bool Condition() { int c = Expression(); End(); return !MultiZD.ZTestZ(N(c)); }

         /// <summary>
         /// Tries, in order: a quoted code file name, an assignment, Format or Run, and otherwise
         /// an expression whose value is shown.
         /// </summary>
         public void Statement()
         {
            if(Peek() == '"')
            { // a quoted file name alone runs that code file
               string f = Quoted();
               End();
               Common.FixFName(ref f, "XZC");
               RunFile(f);
               return;
            }
            string name = Name();
            if(name != "")
            {
               int b = p;
               string part = "";
               // "x .r = value" and "x .i = value" (number files hold them) set one part of x
               if(Peek() == '.') { p++; part = Name().ToLowerInvariant(); if(part != "r" && part != "i") { p = b; part = ""; } }
               // '=' followed by another '=' is left to Expression as a comparison, so "x == 1"
               // shows a value instead of assigning.
               if(Peek() == '=' && !(p + 1 < s.Length && s[p + 1] == '=')) { p++; Assign(name, part); return; }
               p = b;
               if((Is(name, "Format") || Is(name, "Run")) && Peek() == '(')
               {
                  p++;
                  string a = Name();
                  Expect(')');
                  End();
                  if(Is(name, "Format")) FormatVar(a); else RunVar(a);
                  return;
               }
               // p goes back to the start so the name is read again as part of the expression, as
               // in "x + 1".
               p = 0;
            }
            int v = Expression();
            End();
            Show("", v, true);
         }

         void Assign(string name, string part)
         {
            // File variable names are matched in any case, so "xznout = ..." sets XZNOut.
            int k = Array.FindIndex(fileVars, f => Is(f, name));
            if(k >= 0)
            {
               if(Peek() != '"') Fail(name + " takes a quoted file name");
               string f = Quoted();
               End();
               SetFile(k, f);
               Info(fileVars[k] + (FileIndex(k) == 0 ? " is not set" : " = " + FileOf(k)));
               return;
            }
            // Primary reads i, Pi and EulerG before it looks for variables, so a variable with one
            // of these names could never be read.
            if(Is(name, "i") || Is(name, "Pi") || Is(name, "EulerG")) Fail(name + " is a constant");
            // The right side is evaluated before the target is found or made, so "x = x + 1" reads
            // the old x and an error there creates no variable.
            int v = Expression();
            End();
            int zI;
            Common.LFindAdd(name, out zI);
            if(part == "") SetToII(v, zI);
            else
            {
               // Setting one part needs a scalar value; if x was a matrix it becomes a zero scalar
               // first, and the other part is kept: x = 3+4i with "x.i = 7" gives 3+7i.
               if(N(v).Rs != 0) { MultiZD.ErrNotScalar(); throw new Stop(); }
               if(N(zI).Rs != 0) ClearN(zI);
               MultiFD.SetToF(N(v), part == "r" ? (MultiF)N(zI) : N(zI).I);
            }
            // The new value is written only when Common.autoD is set.
            Show(N(zI).Nm + " = ", zI, Common.autoD);
         }

         static void Show(string label, int v, bool write)
         {
            // With saveTop, every result is also copied to slot Common.iTop, whether or not it is
            // written.
            if(Common.saveTop) SetToII(v, Common.iTop);
            if(!write) return;
            int tot = 0;
            MultiID.WriteT(MultiID.outS, null, label, ref tot, 0);
            // listOn is true only around this write, so diagnostic sizes appear only when a
            // command shows a value.
            listOn = true;
            WriteNV(MultiID.outS, null, N(v), ref tot, 0);
            listOn = false;
            MultiID.WriteLn(MultiID.outS, null);
         }

         void FormatVar(string name)
         {
            int v;
            Common.LFind(name, out v);
            // An empty or unknown name fails before the file is opened.
            if(v == 0 || !IsName(name)) Fail("Unknown name " + name);
            if(xZNOut == 0) Fail("XZNOut is not set");
            // The number file is opened for appending, so each Format adds to it.
            using(StreamWriter w = new StreamWriter(FileOf(3), true)) XZCalLst.FormatN(w, N(v).Nm, N(v));
            Info(N(v).Nm + " written to " + FileOf(3));
         }

         void RunVar(string name)
         {
            // Only the two input file variables can be run.
            int k = Is(name, "XZCIn") ? 0 : Is(name, "XZNIn") ? 2 : -1;
            if(k < 0) Fail("Run takes XZCIn or XZNIn");
            if(FileIndex(k) == 0) Fail(fileVars[k] + " is not set");
            // number files are written in base 10 (FormatN), so they are read in base 10
            int baseI = MultiID.baseI;
            // The input base is switched only while an XZNIn file runs, and the finally restores
            // it even after a failure.
            if(k == 2) MultiID.baseI = 10;
            try { RunFile(FileOf(k)); }
            finally { MultiID.baseI = baseI; }
         }

         // comparisons bind loosest, then + -, then * /, unary minus, ^ (to the right)
         public int Expression()
         {
            int x = Sum();
            while(true)
            {
               Peek();
               // The two-character operators are tested first so that "<=" is not read as "<"
               // followed by "=".
               string op = p + 1 < s.Length ? s.Substring(p, 2) : "";
               if(op == "==" || op == "<=" || op == ">=" || op == "<>" || op == "!=") p += 2;
               else if(p < s.Length && "<>=".IndexOf(s[p]) >= 0) op = s[p++].ToString();
               else return x;
               // Comparisons associate to the left: "a < b < c" compares the result of a < b with
               // c. CompN gets the first character and the whole operator.
               int y = Sum(), z = Temp();
               XZCalLst.CompN(N(x), N(y), op.Substring(0, 1), op, z);
               Check();
               x = z;
            }
         }
         int Sum()
         {
            int x = Product();
            while(Peek() == '+' || Peek() == '-')
            {
               char c = s[p++];
               int y = Product(), z = Temp();
               // Left to right: "5 - 2 - 1" is (5 - 2) - 1 = 2. Every result goes into a new
               // temporary, so operand slots such as variables are never changed.
               if(c == '+') XZCalLst.AddN(N(x), N(y), z); else XZCalLst.SubN(N(x), N(y), z);
               Check();
               x = z;
            }
            return x;
         }
         int Product()
         {
            int x = Unary();
            while(Peek() == '*' || Peek() == '/')
            {
               char c = s[p++];
               int y = Unary(), z = Temp();
               if(c == '*') XZCalLst.MulN(N(x), N(y), z); else XZCalLst.DivN(N(x), N(y), z);
               Check();
               x = z;
            }
            return x;
         }
         int Unary()
         {
            // A unary plus is skipped.
            if(Peek() == '+') { p++; return Unary(); }
            if(Peek() != '-') return Power();
            p++;
            // Negation works on a copy, so "-x" leaves x unchanged; as the operand is read by
            // Unary, "-2^2" is -(2^2) = -4.
            int x = Unary(), z = Temp();
            SetToII(x, z);
            XZCalLst.ChSZN(z);
            return z;
         }
         int Power()
         {
            int x = Primary();
            if(Peek() != '^') return x;
            p++;
            // The exponent is read by Unary, so "2^3^2" is 2^(3^2) = 512 and "2^-1" is accepted.
            int y = Unary(), z = Temp();
            XZCalLst.PowN(N(x), N(y), z);
            Check();
            return z;
         }
         int Primary()
         {
            char c = Peek();
            if(c == '(') { p++; int x = Expression(); Expect(')'); return x; }
            if(c == '{') return Matrix();
            // A number may begin with a point, as in ".5".
            if(char.IsDigit(c) || (c == '.' && p + 1 < s.Length && char.IsDigit(s[p + 1]))) return Number();
            string name = Name();
            if(name == "") Fail(c == '\0' ? "The command ends too soon" : "Unexpected '" + s.Substring(p) + "'");
            if(Peek() == '(') return Call(name);
            // i gets a fresh temporary holding MultiCD.ci.
            if(Is(name, "i")) { int z = Temp(); SetToN(MultiCD.ci, z); return z; }
            if(Is(name, "Pi")) return XPCalLst.GetPiPtr();
            if(Is(name, "EulerG")) return XPCalLst.GetEulerGPtr();
            int v;
            // A variable's own slot is returned, not a copy; the operators above write only into
            // temporaries.
            Common.LFind(name, out v);
            if(v == 0) Fail("Unknown name " + name);
            return v;
         }
         int Number()
         { // in the input base; a number followed by i is imaginary (2i is 2*i)
            MultiF f = new MultiF(fMC);
            int k;
            // k gets the number of characters ValueF used; 0 means no number was read.
            MultiFD.ValueF(s.Substring(p), out k, f);
            if(k == 0) Fail("Bad number at '" + s.Substring(p) + "'");
            p += k;
            int z = Temp();
            // "3i" is 0+3i, while in "3ix" the i belongs to a name, so only 3 is read and "ix" is
            // left for the caller.
            if(p < s.Length && (s[p] == 'i' || s[p] == 'I') && !(p + 1 < s.Length && IsNameChar(s[p + 1])))
            {
               p++;
               ClearN(z);
               MultiFD.SetToF(f, N(z).I);
            }
            else SetToN(f, z);
            return z;
         }
         /// <summary>
         /// Each element is a full expression; ',' starts the next column and ';' the next row, so
         /// "{1, 2; 3, 4}" is 2 by 2.
         /// </summary>
         int Matrix()
         { // {a, b; c, d}
            p++;
            var rows = new System.Collections.Generic.List<System.Collections.Generic.List<int>>();
            rows.Add(new System.Collections.Generic.List<int>());
            while(true)
            {
               rows[rows.Count - 1].Add(Expression());
               char c = Peek();
               // p moves past the separator before it is checked; for an error it goes back so the
               // message shows the bad text.
               p++;
               if(c == ';') rows.Add(new System.Collections.Generic.List<int>());
               else if(c == '}') break;
               else if(c != ',') { p--; Fail("',', ';' or '}' expected in a matrix at '" + s.Substring(p) + "'"); }
            }
            int cs = rows[0].Count;
            // "{1, 2; 3}" fails because its rows have 2 and 1 elements.
            foreach(var r in rows) if(r.Count != cs) Fail("The rows of a matrix differ in length");
            int z = Temp();
            XZCalLst.MatrixN(rows.Count, cs, z);
            for(int i = 0; i < rows.Count; i++)
               for(int j = 0; j < cs; j++) { SetToNM(N(rows[i][j]), N(z).E[i, j]); Check(); }
            return z;
         }
         int Call(string name)
         {
            Fn f;
            // The name is checked before its arguments are read, so an unknown function fails at
            // once.
            if(!table.TryGetValue(name, out f)) Fail("Unknown function " + name);
            p++;
            var a = new System.Collections.Generic.List<int>();
            // "f()" gives no arguments; otherwise they are read as expressions separated by ','.
            if(Peek() != ')')
               while(true) { a.Add(Expression()); if(Peek() != ',') break; p++; }
            Expect(')');
            if(a.Count < f.min || a.Count > f.max)
               Fail(name + " takes " + f.min + (f.max > f.min ? " or " + f.max : "") + " argument" + (f.max > 1 ? "s" : ""));
            int z = Temp();
            f.call(a.ToArray(), z);
            Check();
            return z;
         }
      }

      //---------------------------------------------------------------------
      // The functions of src/XZHelp.txt by name. Each writes its result into the slot z; an
      // in-place entry (R1) gets the argument's value there first.
      //---------------------------------------------------------------------
      class Fn { public int min, max; public Action<int[], int> call; }
      /// <summary>
      /// Function names match in any case; a second Def of the same name replaces the first.
      /// </summary>
      static System.Collections.Generic.Dictionary<string, Fn> table = new System.Collections.Generic.Dictionary<string, Fn>(StringComparer.OrdinalIgnoreCase);
      static MultiN A(int i) { return Common.nList[i]; }
      static void Def(string n, int min, int max, Action<int[], int> f) { table[n] = new Fn { min = min, max = max, call = f }; }
      /// <summary>
      /// F1, F2 and F3 turn slot indexes into values and fix the number of arguments.
      /// </summary>
      static void F1(string n, Action<MultiZ, int> f) { Def(n, 1, 1, (a, z) => f(A(a[0]), z)); }
      static void F2(string n, Action<MultiZ, MultiZ, int> f) { Def(n, 2, 2, (a, z) => f(A(a[0]), A(a[1]), z)); }
      static void F3(string n, Action<MultiZ, MultiZ, MultiZ, int> f) { Def(n, 3, 3, (a, z) => f(A(a[0]), A(a[1]), A(a[2]), z)); }
      /// <summary>
      /// The argument is first copied into the result slot and f then works on that slot, so the
      /// argument's own slot is left alone.
      /// </summary>
      static void R1(string n, Action<int> f) { Def(n, 1, 1, (a, z) => { SetToII(a[0], z); f(z); }); }
      // a scalar-only entry of XCCalLst
      static void S1(string n, Action<MultiC, int> f) { F1(n, (x, z) => { if(x.Rs != 0) MultiZD.ErrNotScalar(); else f(x, z); }); }
      // an entry that changes its first slot gets a copy of the argument there
      static void WithCopy(int x, Action<int> f) { int t; Common.InitNAdd(1, "Calc-tI", out t); SetToII(x, t); f(t); Common.LDelete(t); }

      /// <summary>
      /// Runs once before Calc's statics are first used, after the field initialisers, so table
      /// already exists when it is filled.
      /// </summary>
      static Calc()
      {
         // scalars, element by element on matrices
         F1("Abs", XZCalLst.AbsN); F1("Sign", XZCalLst.SignN); F1("Conj", XZCalLst.ConjN);
         F1("Real", XZCalLst.RealN); F1("Imag", XZCalLst.ImagN); R1("Sq", XZCalLst.RSqN);
         F1("SqRt", XZCalLst.SqRootN); R1("CuRt", XZCalLst.RCuRtN); R1("SqRtRem", XZCalLst.RSqRtRemN);
         F1("Ceiling", XZCalLst.CeilingN); F1("Floor", XZCalLst.FloorN); F1("Round", XZCalLst.RoundN);
         F1("Int", XZCalLst.IntN); F1("Frac", XZCalLst.FracN); R1("Lop", XZCalLst.RLopN);
         F2("Max", XZCalLst.MaxN); F2("Min", XZCalLst.MinN); F2("Mod", XZCalLst.ModN);
         F2("DivInt", XZCalLst.DivIntN); F2("DivRem", XZCalLst.DivRemN); F2("Mag", XZCalLst.MagN);
         F2("MeanC", XZCalLst.MeanCN); F2("RepUnit", XZCalLst.RepUnitTN);
         F2("And", XZCalLst.AndN); F2("Or", XZCalLst.OrN); F1("Not", XZCalLst.NotN);
         // The result is 1 when ZTestN is true for the argument and 0 otherwise.
         Def("ZTest", 1, 1, (a, z) => { ClearN(z); if(XZCalLst.ZTestN(a[0])) SetToN(MultiFD.fOne, z); });
         F1("Exp", XZCalLst.ExpN); R1("ExpL", XZCalLst.RExpLN); F1("Ln", XZCalLst.LnN);
         R1("LnL", XZCalLst.RLnLN); F1("Log", XZCalLst.LogN);
         F1("Sin", XZCalLst.SinN); F1("Cos", XZCalLst.CosN); F1("Tan", XZCalLst.TanN);
         R1("Cot", XZCalLst.RCotN); R1("Sec", XZCalLst.RSecN); R1("Csc", XZCalLst.RCscN);
         F1("ASin", XZCalLst.ASinN); F1("ACos", XZCalLst.ACosN); F1("ATan", XZCalLst.ATanN);
         R1("ACot", XZCalLst.RACotN); R1("ASec", XZCalLst.RASecN); R1("ACsc", XZCalLst.RACscN);
         F2("ATan2", XZCalLst.ATan2N);
         F1("SinH", XZCalLst.SinHN); F1("CosH", XZCalLst.CosHN); F1("TanH", XZCalLst.TanHN);
         R1("CotH", XZCalLst.RCotHN); R1("SecH", XZCalLst.RSecHN); R1("CscH", XZCalLst.RCscHN);
         F1("ASinH", XZCalLst.ASinHN); F1("ACosH", XZCalLst.ACosHN); F1("ATanH", XZCalLst.ATanHN);
         R1("ACotH", XZCalLst.RACotHN); R1("ASecH", XZCalLst.RASecHN); R1("ACscH", XZCalLst.RACscHN);
         F1("ToDeg", XZCalLst.ToDegN); F1("ToRad", XZCalLst.ToRadN);
         F1("Gam", XZCalLst.GamN); F1("Gam1", XZCalLst.GamN1); F1("Psi", XZCalLst.PsiN);
         F1("Beta", XZCalLst.BetaN); F1("BetaL", XZCalLst.BetaL); F2("BetaC", XZCalLst.BetaCN);
         F2("GamP", XZCalLst.GamPN); F2("GamQ", XZCalLst.GamQN); F2("GamL", XZCalLst.GamLN); F2("GamU", XZCalLst.GamUN);
         F1("Erf", XZCalLst.ErfN); F1("ErfC", XZCalLst.ErfCN); F3("NormC", XZCalLst.NormC); R1("NormS", XZCalLst.NormS);
         F1("Zeta", XZCalLst.ZetaN); F2("ZetaH", XZCalLst.ZetaHN); F1("Eta", XZCalLst.EtaN);
         F1("Lambda", XZCalLst.LambdaN); F2("Polylog", XZCalLst.PolylogN); F1("Dilog", XZCalLst.DilogN);
         F1("Li", XZCalLst.LiN); F1("Ei", XZCalLst.EiN); F1("E1", XZCalLst.E1N); F1("Ri", XZCalLst.RiN);
         // Lerch, Lerch1 and Lerch2 are always called with false as the fourth argument.
         F3("Lerch", (x, s, a, z) => XZCalLst.Lerch(x, s, a, false, z)); F3("LerchT", XZCalLst.LerchT);
         F3("Lerch1", (x, s, a, z) => XZCalLst.Lerch1(x, s, a, false, z));
         F3("Lerch2", (x, s, a, z) => XZCalLst.Lerch2(x, s, a, false, z));
         R1("SFTn", XZCalLst.CalSFTn);
         R1("Fac", XZCalLst.RFacN); R1("FacS", XZCalLst.RFacSN); F2("Fac2", (x, y, z) => XZCalLst.Fac2N(x, y, z, false));
         R1("FacMB", XZCalLst.RFacMBN); R1("FacMBS", XZCalLst.RFacMBSN);
         F1("Fib", XZCalLst.FibN); F1("AFib", XZCalLst.AFibN); R1("IsFib", XZCalLst.RIsFibN); R1("IsFib2", XZCalLst.RIsFib2N);
         F2("GCD", XZCalLst.GCDN); F2("LCM", XZCalLst.LCMN); R1("Primorial", XZCalLst.Primorial);
         // The first argument is copied into z; the second goes to a temporary copy that BinoS
         // gets by slot and that is deleted after.
         Def("BinoS", 2, 2, (a, z) => { SetToII(a[0], z); WithCopy(a[1], k => XZCalLst.BinoS(k, z)); });
         F2("BinoG", XZCalLst.BinoGN);
         // The second argument is copied into z and the first is given as a temporary copy.
         Def("RInt", 2, 2, (a, z) => { SetToII(a[1], z); WithCopy(a[0], y => XZCalLst.RRIntN(y, z)); });
         R1("SetFMB", XZCalLst.SetFMBN); R1("ModFMB", XZCalLst.RModFMBN);
         S1("Bern", XCCalLst.BernN); S1("EulerN", XCCalLst.EulerNN);
         // matrices
         F2("Mat", XZCalLst.MatrixN);
         // Set takes exactly four arguments, all passed as values.
         Def("Set", 4, 4, (a, z) => XZCalLst.SetElement(A(a[0]), A(a[1]), A(a[2]), A(a[3]), z));
         F3("Get", XZCalLst.GetElement);
         // SetAll writes into its matrix argument, so it is given the result slot's copy
         Def("SetAll", 2, 2, (a, z) => { SetToII(a[0], z); XZCalLst.SetAll(A(z), A(a[1]), z); });
         R1("Size", XZCalLst.RSizeN);
         F1("Trace", XZCalLst.TraceN); F1("IsDiag", XZCalLst.IsDiagN); F1("Diagonal", XZCalLst.DiagonalN);
         F1("Hilbert", XZCalLst.HilbertN); F1("Pascal", XZCalLst.PascalN); F1("Vander", XZCalLst.VanderN);
         F2("Del", XZCalLst.DelN); F2("DelR", XZCalLst.DelRN); F2("Extract", XZCalLst.ExtractN); F2("ExtractR", XZCalLst.ExtractRN);
         F2("Concat", XZCalLst.ConcatN); F2("ConcatR", XZCalLst.ConcatRN);
         F3("Insert", XZCalLst.InsertN); F3("InsertR", XZCalLst.InsertRN);
         R1("Transpose", XZCalLst.TransposeN); R1("ConjTran", XZCalLst.ConjTranN); R1("Adjoint", XZCalLst.AdjointN);
         F1("Inv", XZCalLst.InvN); F1("Det", XZCalLst.DeterminantN); F1("Rank", XZCalLst.RankN); F1("Image", XZCalLst.ImageN);
         F1("RREF", XZCalLst.RREFN); F2("RREFa", XZCalLst.RREFaN); F1("Decomp", XZCalLst.DecompN);
         F2("Solve", XZCalLst.SolveN); F1("SolveH", XZCalLst.SolveHN);
         F1("SVD", XZCalLst.SVDN); F1("SVD2", XZCalLst.SVD2N); F3("SVDInv", XZCalLst.SVDInvN);
         R1("Balance", XZCalLst.BalanceN); R1("Hess", XZCalLst.HessN);
         F1("CharPoly", XZCalLst.CharPolyN); F1("MinPoly", XZCalLst.MinPolyN); F1("CompM", XZCalLst.CompMN);
         F1("EigenVa", XZCalLst.EigenVaN); F1("EigenVe", XZCalLst.EigenVeN); F1("EigenVe2", XZCalLst.EigenVe2N);
         F2("PowM", XZCalLst.PowMN); F1("NormV", XZCalLst.NormVN); F3("RPYM", XZCalLst.RPYMN); F1("ContFracV", XZCalLst.ContFracVN);
         // Ran(x) is shaped like x: a scalar gives one random number, a matrix a random value in
         // every element.
         R1("Ran", RRanMN);
         // polynomials
         F2("PolAdd", XZCalLst.PolAddN); F2("PolMul", XZCalLst.PolMulN);
         // PolDiv and PolMod share PolDivN, which gets true for PolDiv and false for PolMod.
         F2("PolDiv", (u, v, z) => XZCalLst.PolDivN(u, v, true, z)); F2("PolMod", (u, v, z) => XZCalLst.PolDivN(u, v, false, z));
         F1("PolMonic", XZCalLst.PolMonicN); F1("PolNorm", XZCalLst.PolNormN); F1("PolDisc", XZCalLst.PolDiscN);
         F2("PolEval", XZCalLst.PolEvalN); F1("PolRecip", XZCalLst.PolRecipN);
         // The optional second argument gives true only when it is present and nonzero.
         Def("PolRoots", 1, 2, (a, z) => XZCalLst.PolRootsN(A(a[0]), a.Length > 1 && !MultiZD.ZTestZ(A(a[1])), z));
         F1("PolSturm", XZCalLst.PolSturmN); F3("PolSturmI", XZCalLst.PolSturmIN);
         F1("Deriv", XZCalLst.DerivN); F1("Integ", XZCalLst.IntegN); F1("Cyclo", XZCalLst.CycloN);
         F1("Legen", XZCalLst.LegenN); F1("Cheby", XZCalLst.ChebyN); F3("QuadRoot", XZCalLst.QuadRoot);
         // quaternions and rotations
         F2("MulQ", XZCalLst.MulQN); F1("EqQ", XZCalLst.EqQN); F1("InvQ", XZCalLst.InvQN);
         F1("NormQ", XZCalLst.NormQN); F1("PrinQ", XZCalLst.PrinQN); F2("RotateQ", XZCalLst.RotateQN);
         F1("QToM", XZCalLst.QToMN); F1("MToQ", XZCalLst.MToQN); F1("MToR", XZCalLst.MToRN); F1("RToM", XZCalLst.RToMN);
         F1("QToR", XZCalLst.QToRN); F1("RToQ", XZCalLst.RToQN); F1("NormR", XZCalLst.NormRN); F2("RotateM", XZCalLst.RotateMN);
      }
   }
}
