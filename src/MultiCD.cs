using System;
using System.IO;
using System.Windows.Forms;

namespace MyNamespace
{
   /// <summary>
   /// Operations on MultiC (complex floats) and their constants.
   /// </summary>
   public class MultiCD
   {
      public static MultiC cZero = ToC(0);
      public static MultiC cOne = ToC(1);
      public static MultiC cTwo = ToC(2);
      public static MultiC ci = Imag1();

      static MultiC Imag1() { MultiC c = new MultiC(1); MultiFD.SetTo1F(1, c.I); return c; }
      public static MultiC ToC(int d1) { MultiC c = new MultiC(1); MultiFD.SetTo1F(d1, c); return c; }
      public static MultiC ToC(MultiF x) { MultiC c = new MultiC(x.N); MultiFD.SetToF(x, c); return c; }

      public static void SetToC(MultiC x, MultiC z) { MultiFD.SetToF(x, z); MultiFD.SetToF(x.I, z.I); }
      public static void SetToCS(MultiC x, MultiC z) { SetToC(x, z); }
      public static void ChSC(MultiC z) { MultiFD.ChSF(z); MultiFD.ChSF(z.I); }
      public static bool ZTestC(MultiC x) { return MultiFD.ZTestF(x) && MultiFD.ZTestF(x.I); }

      /// <summary>
      /// x compared to y: the sign of the real parts' difference, or when those are equal, of the
      /// imaginary parts'.
      /// </summary>
      public static int CompCC(MultiC x, MultiC y)
      {
         int c = MultiFD.CompFF(y, x);
         return c != 0 ? c : MultiFD.CompFF(y.I, x.I);
      }

      public static void AddC(MultiC x, MultiC y, MultiC z) { MultiFD.AddF(x, y, z); MultiFD.AddF(x.I, y.I, z.I); }
      public static void SubC(MultiC x, MultiC y, MultiC z) { MultiFD.SubF(x, y, z); MultiFD.SubF(x.I, y.I, z.I); }
      public static void MulC(MultiC x, MultiC y, MultiC z)
      {
         if(MultiFD.ZTestF(x.I) && MultiFD.ZTestF(y.I)) { MultiFD.MulF(x, y, z); MultiFD.ClearF(z.I); return; }
         int p = Calc.fMC; Calc.fMC = p + 1;
         MultiF re = (MultiF)x * (MultiF)y - x.I * y.I;
         MultiF im = (MultiF)x * y.I + x.I * (MultiF)y;
         Calc.fMC = p;
         MultiFD.SetToF(re, z); MultiFD.SetToF(im, z.I);
         MultiFD.NormF(z); MultiFD.NormF(z.I);
      }
      public static void DivC(MultiC x, MultiC y, MultiC z)
      {
         if(ZTestC(y)) { MultiID.MuWriteErr("Division by zero"); SetToC(cZero, z); return; }
         if(MultiFD.ZTestF(y.I)) { MultiFD.DivF(x, y, z); MultiFD.DivF(x.I, y, z.I); return; }
         int p = Calc.fMC; Calc.fMC = p + 1;
         MultiF d = (MultiF)y * (MultiF)y + y.I * y.I;
         MultiF re = ((MultiF)x * (MultiF)y + x.I * y.I) / d;
         MultiF im = (x.I * (MultiF)y - (MultiF)x * y.I) / d;
         Calc.fMC = p;
         MultiFD.SetToF(re, z); MultiFD.SetToF(im, z.I);
         MultiFD.NormF(z); MultiFD.NormF(z.I);
      }
      public static void Div1C(MultiC x, int d1, MultiC z) { MultiFD.Div1F(x, d1, z); MultiFD.Div1F(x.I, d1, z.I); }

      /// <summary>
      /// z gets |x| as a real number.
      /// </summary>
      public static void Abs(MultiC x, MultiC z)
      {
         int p = Calc.fMC; Calc.fMC = p + 1;
         MultiF t = (MultiF)x * (MultiF)x + x.I * x.I;
         Calc.fMC = p;
         MultiFD.SqRootF(t, z);
         MultiFD.ClearF(z.I);
      }

      /// <summary>
      /// Principal square root: the real part is not negative.
      /// </summary>
      public static void SqRootC(MultiC x, MultiC z)
      {
         if(MultiFD.ZTestF(x.I))
         {
            MultiF a = new MultiF(Calc.fMC);
            a &= (MultiF)x;
            bool neg = a.S;
            if(neg) MultiFD.ChSF(a);
            MultiFD.SqRootF(a, a);
            if(neg) { MultiFD.SetToF(a, z.I); MultiFD.ClearF(z); }
            else { MultiFD.SetToF(a, z); MultiFD.ClearF(z.I); }
            return;
         }
         int p = Calc.fMC; Calc.fMC = p + 1;
         MultiC r = new MultiC(Calc.fMC);
         Abs(x, r);
         // the larger part comes from a square root, the other from b / (2 * larger)
         MultiF big = new MultiF(Calc.fMC);
         big &= ((MultiF)r + Absf(x)) / 2;
         MultiFD.SqRootF(big, big);
         MultiF other = x.I / (big * 2);
         Calc.fMC = p;
         if(!x.S) { MultiFD.SetToF(big, z); MultiFD.SetToF(other, z.I); }
         else
         {
            if(x.I.S) { MultiFD.ChSF(big); MultiFD.ChSF(other); }
            MultiFD.SetToF(other, z); MultiFD.SetToF(big, z.I);
         }
         MultiFD.NormF(z); MultiFD.NormF(z.I);
      }
      static MultiF Absf(MultiF x) { MultiF t = new MultiF(x.N); t &= x; t.S = false; return t; }

      /// <summary>
      /// A part that lies wholly below the working precision of the other part is cleared.
      /// </summary>
      public static void ClearSmall(MultiC x)
      {
         if(ZTestC(x)) return;
         long tr = x.C + x.N, ti = x.I.C + x.I.N;
         if(!MultiFD.ZTestF(x) && !MultiFD.ZTestF(x.I))
         {
            if(ti < tr - Calc.fMC + 1) MultiFD.ClearF(x.I);
            else if(tr < ti - Calc.fMC + 1) MultiFD.ClearF(x);
         }
      }

      /// <summary>
      /// The part whose lowest super-digit lies lowest is lopped, the other part is copied.
      /// </summary>
      public static void LopC(MultiC x, MultiC z)
      {
         bool rz = MultiFD.ZTestF(x), iz = MultiFD.ZTestF(x.I);
         long min = Math.Min(rz ? long.MaxValue : x.C, iz ? long.MaxValue : x.I.C);
         if(!rz && x.C == min) MultiFD.LopF(x, z); else MultiFD.SetToF(x, z);
         if(!iz && x.I.C == min) MultiFD.LopF(x.I, z.I); else MultiFD.SetToF(x.I, z.I);
      }

      //---------------------------------------------------------------------
      // Writing: a + bi, a - bi, bi; the display limits apply when a box is written
      //---------------------------------------------------------------------
      public static string FormatC(MultiC x, bool display, bool scie)
      {
         string re = MultiFD.FormatF(x, display, scie);
         if(MultiFD.ZTestF(x.I)) return re;
         MultiF im = x.I;
         string ims = MultiFD.FormatF(Absf(im), display, scie) + "i";
         if(MultiFD.ZTestF(x)) return (im.S ? "-" : "") + ims;
         return re + (im.S ? " - " : " + ") + ims;
      }
      public static void WriteC(RichTextBox outB, StreamWriter outF, MultiC x, ref int tot, int width)
      {
         string s = FormatC(x, outB != null, MultiFD.scieN);
         if(outB != null && MultiID.writeBool && MultiID.baseO != 10) s += " (base " + MultiID.baseO + ")";
         WriteLong(outB, outF, s, ref tot, width);
      }
      // a fixed-point form, never scientific, written as one line
      public static void WriteFixedL(RichTextBox outB, StreamWriter outF, MultiC x, ref int tot, int width)
      {
         MultiID.WriteT(outB, outF, FormatC(x, outB != null, false), ref tot, 0);
      }
      static void WriteLong(RichTextBox outB, StreamWriter outF, string s, ref int tot, int width)
      {
         // a text longer than the line is broken with MultiID.nLc
         while(width > 0 && tot + s.Length > width && width - tot > 1)
         {
            int k = width - tot - 1;
            MultiID.WriteT(outB, outF, s.Substring(0, k), ref tot, 0);
            MultiID.WriteT(outB, outF, MultiID.nLc, ref tot, 0);
            tot = 0;
            s = s.Substring(k);
         }
         MultiID.WriteT(outB, outF, s, ref tot, width);
      }
   }
}
