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
      public static int fMC = 5;            // working mantissa length in super-digits
      public static bool degMode;           // trigonometric functions in degrees
      public static bool listOn;            // diagnostic sizes shown while listing values
      public static int xZCIn, xZLOut, xZNIn, xZNOut; // slots of the four file variables, 0 = not set

      //---------------------------------------------------------------------
      // Assignment to list slots and elements
      //---------------------------------------------------------------------
      public static void SetToN(MultiZ x, int zI)
      { // the slot takes x's shape
         MultiN z = Common.nList[zI];
         if(object.ReferenceEquals(x, z)) return;
         if(x.Rs == 0) { SetToN((MultiC)x, zI); return; }
         if(z.Rs != x.Rs || z.Cs != x.Cs) { z.E = new MultiC[x.Rs, x.Cs]; z.Rs = x.Rs; z.Cs = x.Cs; }
         MultiFD.ClearF(z); MultiFD.ClearF(z.I);
         for(int i = 0; i < x.Rs; i++)
            for(int j = 0; j < x.Cs; j++)
            {
               if(z.E[i, j] == null) z.E[i, j] = new MultiC(1);
               MultiCD.SetToC(x.E[i, j], z.E[i, j]);
            }
      }
      public static void SetToN(MultiC x, int zI) { MultiN z = Common.nList[zI]; Scalar(z); MultiCD.SetToC(x, z); }
      public static void SetToN(MultiF x, int zI) { MultiN z = Common.nList[zI]; Scalar(z); MultiFD.SetToF(x, z); MultiFD.ClearF(z.I); }
      public static void SetToII(int xI, int zI) { SetToN((MultiZ)Common.nList[xI], zI); }
      public static void ClearN(int zI) { MultiN z = Common.nList[zI]; Scalar(z); MultiFD.ClearF(z); MultiFD.ClearF(z.I); }
      static void Scalar(MultiZ z) { if(z.Rs != 0) { z.E = new MultiC[0, 0]; z.Rs = z.Cs = 0; } }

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
      public static void NormNM(MultiZ z) { MultiZD.NormZ(z); for(int i = 0; i < z.Rs; i++) for(int j = 0; j < z.Cs; j++) MultiFD.NormF(z.E[i, j].I); MultiFD.NormF(z.I); }
      public static void NormNM(MultiC z) { MultiFD.NormF(z); MultiFD.NormF(z.I); }

      public static void NormNMCol(MultiZ z) { throw new NotImplementedException("The calculator: variable list, command language, run window, files and settings"); }
      public static void ListSetM() { throw new NotImplementedException("The calculator: variable list, command language, run window, files and settings"); }
      public static void RepUnitN(int zI) { throw new NotImplementedException("The calculator: variable list, command language, run window, files and settings"); }
      public static void RRanMN(int zI) { throw new NotImplementedException("The calculator: variable list, command language, run window, files and settings"); }
      public static void WriteNV(RichTextBox outB, StreamWriter outF, MultiZ z, ref int tot, int width) { throw new NotImplementedException("The calculator: variable list, command language, run window, files and settings"); }
      public static void CalWriteConfig() { throw new NotImplementedException("The calculator: variable list, command language, run window, files and settings"); }
      public static void DoCommand(string text) { throw new NotImplementedException("The calculator: variable list, command language, run window, files and settings"); }
      public static void CalReadConfig() { throw new NotImplementedException("The calculator: variable list, command language, run window, files and settings"); }
   }
}
