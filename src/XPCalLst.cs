using System;

namespace MyNamespace
{
   /// <summary>
   /// Real-number list functions (the level under XCCalLst), precision control, the constants
   /// Pi and ln 10, and the file variables.
   /// </summary>
   public partial class XPCalLst
   {
      //---------------------------------------------------------------------
      // Precision protocol: callers save MultiFD.expanded, Calc.fMC and MultiID.mMax, call
      // Expand, and restore the three afterwards.
      //---------------------------------------------------------------------
      public static void Expand()
      {
         // guard super-digits are added once; a nested call keeps the precision it finds
         if(MultiFD.expanded) return;
         ExpandMore(MultiFD.fGuard);
      }

      public static void ExpandMore(int k)
      {
         MultiFD.expanded = true;
         Calc.fMC += k;
         if(MultiID.mMax < Calc.fMC) MultiID.mMax = Calc.fMC;
      }

      /// <summary>
      /// Keeps the limits consistent after the configuration form changes one: at least one
      /// super-digit of precision, no more than mMax (itself at most muNMax), and fewer
      /// super-digits left out of the display than the mantissa holds.
      /// </summary>
      public static void CheckNMax()
      {
         if(MultiID.mMax > MultiID.muNMax) MultiID.mMax = MultiID.muNMax;
         if(MultiID.mMax < 1) MultiID.mMax = 1;
         if(Calc.fMC > MultiID.mMax) Calc.fMC = MultiID.mMax;
         if(Calc.fMC < 1) Calc.fMC = 1;
         if(MultiFD.fTn >= Calc.fMC) MultiFD.fTn = Calc.fMC - 1;
         if(MultiFD.fTn < 0) MultiFD.fTn = 0;
      }

      public static int GetPiPtr() { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static int GetLn10Ptr() { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void YankCon() { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void SetToNM(MultiF x, MultiF z) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void NormNM(MultiF z) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RIntSIN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RRIntN(int yI, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void Mod(MultiF x, MultiF y, MultiF z) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void MaxN(MultiF x, MultiF y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void AddN(MultiF x, MultiF y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void SinN(MultiF x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void CosN(MultiF x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void ASinN(MultiF x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void LnN(MultiF x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void PowNF(MultiF b, MultiF p, MultiF z) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void BinoN(MultiF x, MultiF y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void FacN(MultiF x, int zI, bool MFlag, int fMBI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void FacSN(MultiF x, int zI, bool MFlag, int fMBI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void Fac2N(MultiF x, MultiF y, int zI, bool MFlag) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void AFibN(MultiF x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RIsFibN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RIsFib2N(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void GCD(MultiF a, MultiF b, MultiF z) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }

      //---------------------------------------------------------------------
      // The file variables and number files
      //---------------------------------------------------------------------
      // The slot of a file variable is named for the variable, '=' and the file name; xI holds
      // its index (0 = not set). fileName may come with quotes (the configuration form passes a
      // leading one); it is given back without them. An empty name unsets the variable.
      public static void CalFileNm(string name, ref string fileName, ref int xI)
      {
         fileName = fileName.Trim().Trim('"').Trim();
         if(fileName == "")
         {
            if(xI != 0) Common.LDelete(xI);
            xI = 0;
            return;
         }
         if(xI == 0) Common.InitNAdd(1, name + "=" + fileName, out xI);
         else Common.nList[xI].Nm = name + "=" + fileName;
      }

      // a real value as "name = value;" with every digit in base 10, so that running the file
      // reads it back
      public static void FormatN(System.IO.StreamWriter outF, string name, MultiF z)
      {
         int baseO = MultiID.baseO, fTn = MultiFD.fTn;
         bool writeBool = MultiID.writeBool, writeExtra = MultiFD.writeExtra;
         MultiID.baseO = 10; MultiFD.fTn = 0; MultiID.writeBool = false; MultiFD.writeExtra = false;
         try { MultiID.WriteLn(null, outF, name + " = " + MultiFD.FormatF(z, false) + ";"); }
         finally { MultiID.baseO = baseO; MultiFD.fTn = fTn; MultiID.writeBool = writeBool; MultiFD.writeExtra = writeExtra; }
      }
   }
}
