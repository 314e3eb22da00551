using System;
using System.Collections.Generic;
using System.Numerics;

namespace MyNamespace
{
   /// <summary>
   /// Complex-scalar list functions: each XZCalLst function hands a scalar here, and the result
   /// goes to the list slot zI.
   /// </summary>
   public partial class XCCalLst
   {
      //---------------------------------------------------------------------
      // The precision protocol around one result: guard digits while f works, then the result
      // rounded in zI. f gives null after an error, and zI is then left as it was.
      //---------------------------------------------------------------------
      static void Run(int zI, Func<MultiC> f)
      {
         bool ex; int mc, mm;
         XPCalLst.Enter(out ex, out mc, out mm);
         MultiC r = f();
         if(!(r is null)) Calc.SetToN(r, zI);
         XPCalLst.Leave(ex, mc, mm);
         Calc.NormN(zI);
      }

      //---------------------------------------------------------------------
      // Small helpers
      //---------------------------------------------------------------------
      static MultiC C(MultiF re) { MultiC c = new MultiC(Calc.fMC); c &= re; MultiFD.ClearF(c.I); return c; }
      static MultiC C(MultiF re, MultiF im) { MultiC c = C(re); c.I &= im; return c; }
      static MultiC C(int i) { return C(XPCalLst.Int(i)); }
      static MultiF Re(MultiC z) { return XPCalLst.Copy(z); }
      static bool Real(MultiC z) { return MultiFD.ZTestF(z.I); }
      static bool Zero(MultiF x) { return MultiFD.ZTestF(x); }
      static MultiC MulI(MultiC z) { return C(-z.I, Re(z)); }    // i z
      static MultiC MulMI(MultiC z) { return C(z.I, -Re(z)); }   // -i z
      static MultiF Abs2(MultiC z) { return Re(z) * Re(z) + z.I * z.I; }
      static MultiC Sqrt(MultiC z) { MultiC r = new MultiC(Calc.fMC); MultiCD.SqRootC(z, r); return r; }
      // the top super-digit of the larger part (see XPCalLst.Mag); long.MinValue for zero
      static long Mag(MultiC z)
      {
         long a = Zero(z) ? long.MinValue : XPCalLst.Mag(z), b = Zero(z.I) ? long.MinValue : XPCalLst.Mag(z.I);
         return Math.Max(a, b);
      }
      static bool AbsLE1(MultiF x) { return XPCalLst.Abs(x) <= MultiFD.fOne; }
      // an angle in radians given in the working unit (degrees when Calc.degMode)
      static MultiC Deg(MultiC r)
      {
         if(r is null || !Calc.degMode) return r;
         MultiF k = XPCalLst.Int(180) / XPCalLst.PiF();
         return r * k;
      }
      static MultiC Inv(MultiC z) { return C(1) / z; }

      //---------------------------------------------------------------------
      // Complex kernels at the working precision (the callers add the guard digits)
      //---------------------------------------------------------------------
      public static MultiC ExpC(MultiC z)
      {
         MultiF e = XPCalLst.ExpF(z);
         if(Real(z)) return C(e);
         MultiF s, c;
         XPCalLst.SinCosF(z.I, false, out s, out c);
         return C(e * c, e * s);
      }

      // exp(z) - 1, exact in its own digits for small z: the real part is
      // expm1(a) cos b - 2 sin^2(b/2)
      public static MultiC ExpM1C(MultiC z)
      {
         if(Real(z)) return C(XPCalLst.ExpM1F(z));
         if(Mag(z) > 0) return ExpC(z) - 1;
         MultiF s, c, s2, c2;
         XPCalLst.SinCosF(z.I, false, out s, out c);
         XPCalLst.SinCosF(z.I * XPCalLst.Half(), false, out s2, out c2);
         MultiF em = XPCalLst.ExpM1F(z);
         return C(em * c - s2 * s2 * 2, (em + 1) * s);
      }

      public static MultiC LnC(MultiC z)
      {
         if(MultiCD.ZTestC(z)) { MultiID.MuWriteErr("Logarithm of zero"); return null; }
         if(Real(z)) return C(XPCalLst.LnF(XPCalLst.Abs(z)), z.S ? XPCalLst.PiF() : new MultiF(1));
         return C(LnAbs(z), XPCalLst.ATan2F(z.I, z));
      }
      // ln |z| = ln(a^2 + b^2) / 2, with the digits that 1 cancels in a^2 + b^2 added
      static MultiF LnAbs(MultiC z)
      {
         int mc = Calc.fMC, mm = MultiID.mMax;
         XPCalLst.More(1);
         MultiF s = Abs2(z), d = s - 1;
         if(!Zero(d) && XPCalLst.Mag(d) < 0) { XPCalLst.More((int)(-XPCalLst.Mag(d))); s = Abs2(z); }
         MultiF r = XPCalLst.LnF(s) * XPCalLst.Half();
         Calc.fMC = mc; MultiID.mMax = mm;
         MultiFD.NormF(r);
         return r;
      }

      // ln(1 + z), exact in its own digits for small z
      public static MultiC Ln1PC(MultiC z)
      {
         if(Real(z) && Re(z) > MultiFD.fMOne) return C(XPCalLst.Ln1PF(z));
         int mc = Calc.fMC, mm = MultiID.mMax;
         long m = Mag(z);
         if(m < 0) XPCalLst.More((int)(-m));
         MultiC r = LnC(z + 1);
         Calc.fMC = mc; MultiID.mMax = mm;
         if(!(r is null)) Calc.NormNM(r);
         return r;
      }

      // sin and cos; deg: the real part is in degrees, and so is the imaginary part
      public static void SinCosC(MultiC z, bool deg, out MultiC s, out MultiC c)
      {
         MultiF sa, ca;
         XPCalLst.SinCosF(z, deg, out sa, out ca);
         if(Real(z)) { s = C(sa); c = C(ca); return; }
         MultiF b = deg ? z.I * XPCalLst.PiF() / 180 : z.I, sh, ch;
         SinhCoshF(b, out sh, out ch);
         s = C(sa * ch, ca * sh);
         c = C(ca * ch, -(sa * sh));
      }

      // sinh from exp(x) - 1, so that it keeps its digits near 0; sinh is odd and cosh even, so
      // x is taken non-negative, where exp(x) does not cancel in exp(x) - 1 + 1
      public static void SinhCoshF(MultiF x, out MultiF sh, out MultiF ch)
      {
         if(x.S) { SinhCoshF(-x, out sh, out ch); sh = -sh; return; }
         MultiF em = XPCalLst.ExpM1F(x), e = em + 1;
         sh = (em + em / e) * XPCalLst.Half();
         ch = (e + XPCalLst.Int(1) / e) * XPCalLst.Half();
      }
      public static void SinhCoshC(MultiC z, out MultiC sh, out MultiC ch)
      {
         MultiF sa, ca;
         SinhCoshF(z, out sa, out ca);
         if(Real(z)) { sh = C(sa); ch = C(ca); return; }
         MultiF s, c;
         XPCalLst.SinCosF(z.I, false, out s, out c);
         sh = C(sa * c, ca * s);
         ch = C(ca * c, sa * s);
      }

      // ln of the larger of w and 1/w2 where w w2 = 1: the smaller one would have lost digits
      static MultiC LnPair(MultiC w, MultiC w2)
      {
         return Abs2(w) >= Abs2(w2) ? LnC(w) : LnC(Inv(w2));
      }

      // asin z = -i ln(i z + sqrt(1 - z^2)); odd, so the left half is taken from the right
      public static MultiC ASinC(MultiC z)
      {
         if(Real(z) && AbsLE1(z)) return C(XPCalLst.ASinF(z));
         if(z.S || (Zero(z) && z.I.S))
         {
            MultiC r = ASinC(-z);
            return r is null ? null : -r;
         }
         int mc = Calc.fMC, mm = MultiID.mMax;
         long m = Mag(z);
         if(m < 0) XPCalLst.More((int)(-m));
         MultiC s = Sqrt((1 - z) * (z + 1)), iz = MulI(z);
         MultiC r2 = MulMI(LnPair(s + iz, s - iz));
         Calc.fMC = mc; MultiID.mMax = mm;
         Calc.NormNM(r2);
         return r2;
      }

      // acos z = -i ln(z + i sqrt(1 - z^2))
      public static MultiC ACosC(MultiC z)
      {
         if(Real(z) && AbsLE1(z)) return C(XPCalLst.ACosF(z));
         MultiC s = MulI(Sqrt((1 - z) * (z + 1)));
         return MulMI(LnPair(z + s, z - s));
      }

      // atanh z = (ln(1 + z) - ln(1 - z)) / 2
      public static MultiC ATanHC(MultiC z)
      {
         if(Real(z) && XPCalLst.Abs(z) == MultiFD.fOne) { MultiID.MuWriteErr("ATanH of 1 or -1 is infinite"); return null; }
         MultiC a = Ln1PC(z), b = Ln1PC(-z);
         if(a is null || b is null) return null;
         return (a - b) * XPCalLst.Half();
      }

      // atan z = -i atanh(i z)
      public static MultiC ATanC(MultiC z)
      {
         if(Real(z)) return C(XPCalLst.ATanF(z));
         MultiC r = ATanHC(MulI(z));
         return r is null ? null : MulMI(r);
      }

      // asinh z = -i asin(i z); for reals ln(1 + |x| + x^2 / (1 + sqrt(1 + x^2))) keeps the digits
      public static MultiC ASinHC(MultiC z)
      {
         if(Real(z))
         {
            MultiF x = XPCalLst.Abs(z), t = new MultiF(Calc.fMC);
            MultiFD.SqRootF(x * x + 1, t);
            MultiF r = XPCalLst.Ln1PF(x + x * x / (t + 1));
            if(z.S) MultiFD.ChSF(r);
            return C(r);
         }
         MultiC a = ASinC(MulI(z));
         return a is null ? null : MulMI(a);
      }

      // acosh z = ln(z + sqrt(z + 1) sqrt(z - 1)); i acos x on [-1, 1]
      public static MultiC ACosHC(MultiC z)
      {
         if(Real(z))
         {
            if(AbsLE1(z)) return C(new MultiF(1), XPCalLst.ACosF(z));
            if(!z.S)
            {
               MultiF d = Re(z) - 1, t = new MultiF(Calc.fMC);
               MultiFD.SqRootF(d * (Re(z) + 1), t);
               return C(XPCalLst.Ln1PF(d + t));
            }
         }
         MultiC s = Sqrt(z + 1) * Sqrt(z - 1);
         return LnPair(z + s, z - s);
      }

      // x^y: 0^y = 0 for Re y > 0, integral powers by squaring, real powers of positive reals
      // real, the others exp(y ln x) on the principal branch
      public static MultiC PowC(MultiC x, MultiC y)
      {
         if(MultiCD.ZTestC(y)) return C(1);
         if(MultiCD.ZTestC(x))
         {
            if(!y.S && !Zero(y)) return C(0);
            MultiID.MuWriteErr("Zero to a power whose real part is not positive");
            return null;
         }
         int mc = Calc.fMC, mm = MultiID.mMax;
         MultiC r;
         if(Real(y) && XPCalLst.IsIntF(y) && XPCalLst.Mag(y) <= 2)
         {
            long n = (long)XPCalLst.ToBigInt(y), k = Math.Abs(n);
            XPCalLst.More(1 + (int)(Math.Log10(k) / MultiID.muDMax));
            MultiC b = C(Re(x), x.I);
            r = C(1);
            while(k > 0)
            {
               if((k & 1) != 0) r = r * b;
               k >>= 1;
               if(k > 0) b = b * b;
            }
            if(n < 0) r = Inv(r);
         }
         else if(Real(x) && !x.S && Real(y)) r = C(XPCalLst.PowF(x, y));
         else
         {
            // exp turns the absolute error of y ln x into a relative one
            double w = Math.Sqrt(MultiFD.ToDouble(Abs2(y))) * (Math.Abs(Math.Log(Math.Sqrt(MultiFD.ToDouble(Abs2(x))))) + 4);
            if(double.IsInfinity(w) || double.IsNaN(w)) w = 1e15;
            XPCalLst.More(1 + (int)(Math.Log10(Math.Max(1, w)) / MultiID.muDMax));
            r = ExpC(y * LnC(x));
         }
         Calc.fMC = mc; MultiID.mMax = mm;
         Calc.NormNM(r);
         return r;
      }

      // the Fibonacci numbers continued: F(z) = (phi^z - cos(Pi z) phi^-z) / sqrt 5, exact for
      // integers
      public static MultiC FibC(MultiC z)
      {
         if(Real(z) && XPCalLst.IsIntF(z) && XPCalLst.Abs(z) <= XPCalLst.Int(100000))
            return C(XPCalLst.FromBig(XPCalLst.FibBig((long)MultiFD.ToDouble(z))));
         int mc = Calc.fMC, mm = MultiID.mMax;
         XPCalLst.More(1 + (int)Math.Max(0, Mag(z)));
         MultiC lz = z * XPCalLst.LnPhiF(), s, c;
         SinCosC(z * XPCalLst.PiF(), false, out s, out c);
         MultiF r5 = new MultiF(Calc.fMC);
         MultiFD.SqRootF(XPCalLst.Int(5), r5);
         MultiC r = (ExpC(lz) - c * ExpC(-lz)) / r5;
         Calc.fMC = mc; MultiID.mMax = mm;
         Calc.NormNM(r);
         return r;
      }

      //---------------------------------------------------------------------
      // Arithmetic
      //---------------------------------------------------------------------
      public static void AddN(MultiC x, MultiC y, int zI) { Run(zI, () => x + y); }
      public static void SubN(MultiC x, MultiC y, int zI) { Run(zI, () => x - y); }
      public static void MulN(MultiC x, MultiC y, int zI) { Run(zI, () => x * y); }
      public static void MulN(MultiC x, MultiF y, int zI) { Run(zI, () => x * y); }
      public static void RMulN(MultiC x, int zI) { Run(zI, () => (MultiC)Common.nList[zI] * x); }
      public static void RMulNF(MultiF x, int zI) { Run(zI, () => (MultiC)Common.nList[zI] * x); }
      public static void RDivNF(MultiF x, int zI) { Run(zI, () => (MultiC)Common.nList[zI] / x); }
      public static void InvN(MultiC x, int zI) { Run(zI, () => Inv(x)); }
      public static void PowN(MultiC x, MultiC y, int zI)
      {
         // x^y = exp(y ln x): the angle is Im(y ln x); taken first, as x or y may be slot zI
         double a = Math.Atan2(MultiFD.ToDouble(x.I), MultiFD.ToDouble(x));
         double l = Math.Log(Math.Sqrt(MultiFD.ToDouble(Abs2(x))));
         double lgB = Math.Log10(Math.Abs(MultiFD.ToDouble(y) * a + MultiFD.ToDouble(y.I) * l));
         Run(zI, () => PowC(x, y));
         ClearNoise(zI, lgB);
      }
      // A part of slot zI below the rounding that the angle b leaves in cos b and sin b,
      // |b| |z| B^(1 - fMC) (lgB = log10 |b|), is cleared: Exp(i Pi) is -1, Exp(1e-50 i) is not 1
      static void ClearNoise(int zI, double lgB)
      {
         MultiN z = Common.nList[zI];
         if(z.Rs != 0 || Zero(z) || Zero(z.I) || double.IsNaN(lgB) || double.IsInfinity(lgB)) return;
         double lr = Lg(z), li = Lg(z.I), lim = lgB + Math.Max(lr, li) - MultiID.muDMax * (Calc.fMC - 1);
         if(lr < lim) MultiFD.ClearF(z);
         else if(li < lim) MultiFD.ClearF(z.I);
      }
      static double Lg(MultiF x) { return MultiID.muDMax * (x.C + x.N - 1) + Math.Log10(x.V[x.N - 1]); }
      public static void PowNC(MultiC x, MultiC y, MultiC z)
      {
         bool ex; int mc, mm;
         XPCalLst.Enter(out ex, out mc, out mm);
         MultiC r = PowC(x, y);
         XPCalLst.Leave(ex, mc, mm);
         if(r is null) return;
         MultiCD.SetToC(r, z);
         Calc.NormNM(z);
      }
      // PowM raises element by element; on scalars that is the power itself
      public static void PowMN(MultiC x, MultiC y, int zI) { PowN(x, y, zI); }
      public static void RSqN(int zI) { Run(zI, () => { MultiC z = Common.nList[zI]; return z * z; }); }
      public static void SqRootN(MultiC x, int zI) { Run(zI, () => Sqrt(x)); }

      // the real cube root of a real, the principal one of others
      public static void RCuRtN(int zI)
      {
         Run(zI, () =>
         {
            MultiC z = Common.nList[zI];
            if(MultiCD.ZTestC(z)) return C(0);
            if(!Real(z))
            {
               return ExpC(LnC(z) / 3);
            }
            MultiF a = XPCalLst.Abs(z);
            MultiF y = XPCalLst.ExpF(XPCalLst.LnF(a) / 3);
            y = y - (y * y * y - a) / (y * y * 3);
            if(z.S) MultiFD.ChSF(y);
            return C(y);
         });
      }

      // the integer square root of a non-negative integer; the remainder goes to Re
      public static void RSqRtRemN(int zI)
      {
         MultiN z = Common.nList[zI];
         if(!Real(z) || z.S || !XPCalLst.IsIntF(z))
         {
            MultiID.MuWriteErr("SqRtRem: the argument must be a non-negative integer");
            return;
         }
         BigInteger n = XPCalLst.ToBigInt(z), r = ISqrt(n);
         int reI;
         Common.LFindAdd("Re", out reI);
         Run(reI, () => C(XPCalLst.FromBig(n - r * r)));
         Run(zI, () => C(XPCalLst.FromBig(r)));
      }
      static BigInteger ISqrt(BigInteger n)
      {
         if(n < 2) return n;
         BigInteger x = BigInteger.One << (n.ToByteArray().Length * 4 + 1);
         while(true)
         {
            BigInteger y = (x + n / x) >> 1;
            if(y >= x) return x;
            x = y;
         }
      }

      // the quotient rounded down (each part), with the digits of its integer part added
      static MultiC DivIntC(MultiC x, MultiC y)
      {
         if(MultiCD.ZTestC(y)) { MultiID.MuWriteErr("Division by zero"); return null; }
         int mc = Calc.fMC, mm = MultiID.mMax;
         long mx = Mag(x), my = Mag(y);
         if(mx != long.MinValue) XPCalLst.More(1 + (int)Math.Max(0, mx - my));
         MultiC q = x / y;
         MultiC r = C(XPCalLst.FloorF(q), XPCalLst.FloorF(q.I));
         Calc.fMC = mc; MultiID.mMax = mm;
         return r;
      }
      static MultiC ModC(MultiC x, MultiC y)
      {
         MultiC q = DivIntC(x, y);
         if(q is null) return null;
         int mc = Calc.fMC, mm = MultiID.mMax;
         long mq = Mag(q);
         if(mq != long.MinValue) XPCalLst.More(1 + (int)Math.Max(0, mq));
         MultiC r = x - y * q;
         Calc.fMC = mc; MultiID.mMax = mm;
         Calc.NormNM(r);
         return r;
      }
      public static void DivIntN(MultiC x, MultiC y, int zI) { Run(zI, () => DivIntC(x, y)); }
      // the quotient rounded down to zI, the remainder x - y q (sign of y) to Re
      public static void DivRemN(MultiC x, MultiC y, int zI)
      {
         bool ex; int mc, mm;
         XPCalLst.Enter(out ex, out mc, out mm);
         MultiC q = DivIntC(x, y), r = q is null ? null : ModC(x, y);
         XPCalLst.Leave(ex, mc, mm);
         if(r is null) return;
         int reI;
         Common.LFindAdd("Re", out reI);
         Calc.SetToN(r, reI);
         Calc.NormN(reI);
         Calc.SetToN(q, zI);
         Calc.NormN(zI);
      }
      public static void ModN(MultiC x, MultiC y, int zI) { Run(zI, () => ModC(x, y)); }

      public static void AbsN(MultiC x, int zI) { Run(zI, () => { MultiC r = new MultiC(Calc.fMC); MultiCD.Abs(x, r); return r; }); }
      // z / |z|: -1, 0 or 1 for reals
      public static void SignN(MultiC x, int zI)
      {
         Run(zI, () =>
         {
            if(MultiCD.ZTestC(x)) return C(0);
            if(Real(x)) return C(x.S ? -1 : 1);
            MultiC a = new MultiC(Calc.fMC);
            MultiCD.Abs(x, a);
            return x / (MultiF)a;
         });
      }
      // the length of (x, y): sqrt(|x|^2 + |y|^2)
      public static void MagN(MultiC x, MultiC y, int zI)
      {
         Run(zI, () => { MultiF t = new MultiF(Calc.fMC); MultiFD.SqRootF(Abs2(x) + Abs2(y), t); return C(t); });
      }
      public static void MeanCN(MultiC x, MultiC y, int zI) { Run(zI, () => (x + y) * XPCalLst.Half()); }
      // the larger and smaller by MultiCD.CompCC: real parts first, then imaginary parts
      public static void MaxN(MultiC x, MultiC y, int zI) { Calc.SetToN(MultiCD.CompCC(x, y) >= 0 ? x : y, zI); }
      public static void MinN(MultiC x, MultiC y, int zI) { Calc.SetToN(MultiCD.CompCC(x, y) <= 0 ? x : y, zI); }

      //---------------------------------------------------------------------
      // Rounding, part by part
      //---------------------------------------------------------------------
      public static void CeilingN(MultiC x, int zI) { Run(zI, () => C(XPCalLst.CeilF(x), XPCalLst.CeilF(x.I))); }
      public static void FloorN(MultiC x, int zI) { Run(zI, () => C(XPCalLst.FloorF(x), XPCalLst.FloorF(x.I))); }
      public static void RoundN(MultiC x, int zI) { Run(zI, () => C(XPCalLst.RoundF(x), XPCalLst.RoundF(x.I))); }
      public static void IntN(MultiC x, int zI) { Run(zI, () => C(IntF(x), IntF(x.I))); }
      public static void FracN(MultiC x, int zI) { Run(zI, () => C(Re(x) - IntF(x), x.I - IntF(x.I))); }
      static MultiF IntF(MultiF x) { MultiF t = new MultiF(x.N); MultiFD.IntF(x, t); return t; }

      //---------------------------------------------------------------------
      // Logic: any value not zero is true; the results are 1 and 0
      //---------------------------------------------------------------------
      public static void AndN(MultiC x, MultiC y, int zI) { Calc.SetToN(C(!MultiCD.ZTestC(x) && !MultiCD.ZTestC(y) ? 1 : 0), zI); }
      public static void OrN(MultiC x, MultiC y, int zI) { Calc.SetToN(C(!MultiCD.ZTestC(x) || !MultiCD.ZTestC(y) ? 1 : 0), zI); }
      public static void NotN(MultiC x, int zI) { Calc.SetToN(C(MultiCD.ZTestC(x) ? 1 : 0), zI); }

      //---------------------------------------------------------------------
      // Exponentials and logarithms; bL1 asks for exp(x) - 1 and ln(1 + x), which keep their
      // digits for small x
      //---------------------------------------------------------------------
      public static void ExpN(MultiC x, int zI) { ExpLN(x, false, zI); }
      public static void RExpN(int zI) { ExpLN(Common.nList[zI], false, zI); }
      public static void ExpLN(MultiC x, bool bL1, int zI)
      {
         double lgB = Zero(x.I) ? double.NaN : Lg(x.I);
         Run(zI, () => bL1 ? ExpM1C(x) : ExpC(x));
         ClearNoise(zI, lgB);
      }
      public static void LnLN(MultiC x, bool bL1, int zI) { Run(zI, () => bL1 ? Ln1PC(x) : LnC(x)); }
      public static void LogN(MultiC x, int zI)
      {
         Run(zI, () => { MultiC l = LnC(x); return l is null ? null : l / XPCalLst.Ln10F(); });
      }

      //---------------------------------------------------------------------
      // Trigonometry: angles in degrees while Calc.degMode is set
      //---------------------------------------------------------------------
      // tan(a + bi) = (sin 2a + i sinh 2b) / (cos 2a + cosh 2b) for |b| >= 1: the small part
      // keeps its digits where sin / cos would take it from two large numbers (near a pole, with b
      // small, sin / cos is the better)
      static MultiC TanC(MultiC z, bool deg)
      {
         MultiF s2, c2, sh2, ch2, b2 = z.I * 2;
         XPCalLst.SinCosF(Re(z) * 2, deg, out s2, out c2);
         SinhCoshF(deg ? b2 * XPCalLst.PiF() / 180 : b2, out sh2, out ch2);
         MultiF d = c2 + ch2;
         if(Zero(d)) { MultiID.MuWriteErr("Division by zero"); return null; }
         return C(s2 / d, sh2 / d);
      }
      // tanh(a + bi) = (sinh 2a + i sin 2b) / (cosh 2a + cos 2b) for |a| >= 1
      static MultiC TanhC(MultiC z)
      {
         MultiF s2, c2, sh2, ch2;
         XPCalLst.SinCosF(z.I * 2, false, out s2, out c2);
         SinhCoshF(Re(z) * 2, out sh2, out ch2);
         MultiF d = c2 + ch2;
         if(Zero(d)) { MultiID.MuWriteErr("Division by zero"); return null; }
         return C(sh2 / d, s2 / d);
      }

      static MultiC Trig(MultiC x, int k)
      {
         bool big = !Real(x) && XPCalLst.Mag(x.I) > 0;
         if(k == 2 && big) return TanC(x, Calc.degMode);
         if(k == 3 && big) { MultiC t = TanC(x, Calc.degMode); return t is null ? null : Inv(t); }
         MultiC s, c;
         SinCosC(x, Calc.degMode, out s, out c);
         return Six(k, s, c);
      }
      // from sine and cosine: 0 sin, 1 cos, 2 tan, 3 cot, 4 sec, 5 csc (so for sinh and cosh)
      static MultiC Six(int k, MultiC s, MultiC c)
      {
         switch(k)
         {
            case 0: return s;
            case 1: return c;
            case 2: return s / c;
            case 3: return c / s;
            case 4: return Inv(c);
            default: return Inv(s);
         }
      }
      public static void SinN(MultiC x, int zI) { Run(zI, () => Trig(x, 0)); }
      public static void CosN(MultiC x, int zI) { Run(zI, () => Trig(x, 1)); }
      public static void TanN(MultiC x, int zI) { Run(zI, () => Trig(x, 2)); }
      public static void RCotN(int zI) { Run(zI, () => Trig(Common.nList[zI], 3)); }
      public static void RSecN(int zI) { Run(zI, () => Trig(Common.nList[zI], 4)); }
      public static void RCscN(int zI) { Run(zI, () => Trig(Common.nList[zI], 5)); }

      public static void ASinN(MultiC x, int zI) { Run(zI, () => Deg(ASinC(x))); }
      public static void ACosN(MultiC x, int zI) { Run(zI, () => Deg(ACosC(x))); }
      public static void ATanN(MultiC x, int zI) { Run(zI, () => Deg(ATanC(x))); }
      // the angle of the point (x, y); for complex values -i ln((x + i y) / sqrt(x^2 + y^2))
      public static void ATan2N(MultiC y, MultiC x, int zI)
      {
         Run(zI, () =>
         {
            if(Real(x) && Real(y)) return Deg(C(XPCalLst.ATan2F(y, x)));
            MultiC d = x * x + y * y;
            if(MultiCD.ZTestC(d)) { MultiID.MuWriteErr("ATan2: x^2 + y^2 is zero"); return null; }
            MultiC l = LnC((x + MulI(y)) / Sqrt(d));
            return l is null ? null : Deg(MulMI(l));
         });
      }
      // acot 0 is a right angle; asec and acsc of 0 are infinite
      public static void RACotN(int zI)
      {
         Run(zI, () =>
         {
            MultiC z = Common.nList[zI];
            if(MultiCD.ZTestC(z)) return Deg(C(XPCalLst.PiF() * XPCalLst.Half()));
            return Deg(ATanC(Inv(z)));
         });
      }
      public static void RASecN(int zI) { Run(zI, () => Deg(Recip(Common.nList[zI], "ASec", ACosC))); }
      public static void RACscN(int zI) { Run(zI, () => Deg(Recip(Common.nList[zI], "ACsc", ASinC))); }
      static MultiC Recip(MultiC z, string fn, Func<MultiC, MultiC> f)
      {
         if(MultiCD.ZTestC(z)) { MultiID.MuWriteErr(fn + " of zero is infinite"); return null; }
         return f(Inv(z));
      }

      //---------------------------------------------------------------------
      // Hyperbolic functions (never in degrees)
      //---------------------------------------------------------------------
      static MultiC Hyp(MultiC x, int k)
      {
         bool big = !Real(x) && !Zero(x) && XPCalLst.Mag(x) > 0;
         if(k == 2 && big) return TanhC(x);
         if(k == 3 && big) { MultiC t = TanhC(x); return t is null ? null : Inv(t); }
         MultiC s, c;
         SinhCoshC(x, out s, out c);
         return Six(k, s, c);
      }
      public static void SinHN(MultiC x, int zI) { Run(zI, () => Hyp(x, 0)); }
      public static void CosHN(MultiC x, int zI) { Run(zI, () => Hyp(x, 1)); }
      public static void TanHN(MultiC x, int zI) { Run(zI, () => Hyp(x, 2)); }
      public static void RCotHN(int zI) { Run(zI, () => Hyp(Common.nList[zI], 3)); }
      public static void RSecHN(int zI) { Run(zI, () => Hyp(Common.nList[zI], 4)); }
      public static void RCscHN(int zI) { Run(zI, () => Hyp(Common.nList[zI], 5)); }

      public static void ASinHN(MultiC x, int zI) { Run(zI, () => ASinHC(x)); }
      public static void ACosHN(MultiC x, int zI) { Run(zI, () => ACosHC(x)); }
      public static void ATanHN(MultiC x, int zI) { Run(zI, () => ATanHC(x)); }
      // acoth 0 is i Pi/2; asech and acsch of 0 are infinite
      public static void RACotHN(int zI)
      {
         Run(zI, () =>
         {
            MultiC z = Common.nList[zI];
            if(MultiCD.ZTestC(z)) return C(new MultiF(1), XPCalLst.PiF() * XPCalLst.Half());
            return ATanHC(Inv(z));
         });
      }
      public static void RASecHN(int zI) { Run(zI, () => Recip(Common.nList[zI], "ASecH", ACosHC)); }
      public static void RACscHN(int zI) { Run(zI, () => Recip(Common.nList[zI], "ACscH", ASinHC)); }

      public static void ToDegN(MultiC x, int zI) { Run(zI, () => x * XPCalLst.Int(180) / XPCalLst.PiF()); }
      public static void ToRadN(MultiC x, int zI) { Run(zI, () => x * XPCalLst.PiF() / XPCalLst.Int(180)); }

      //---------------------------------------------------------------------
      // The roots of a x^2 + b x + c: X1 and X2 (X1 >= X2 by MultiCD.CompCC), and X1 in zI.
      // q = -(b + s)/2 with the sign of s = sqrt(b^2 - 4ac) that adds to b, then c/q and q/a.
      //---------------------------------------------------------------------
      public static void QuadRoot(MultiC a, MultiC b, MultiC c, int zI)
      {
         MultiC x1 = null, x2 = null;
         Run(zI, () =>
         {
            if(MultiCD.ZTestC(a))
            {
               if(MultiCD.ZTestC(b)) { MultiID.MuWriteErr("QuadRoot: a and b are both zero"); return null; }
               x1 = -c / b; x2 = x1;
            }
            else
            {
               MultiC s = Sqrt(b * b - a * c * 4);
               if(((MultiF)b * (MultiF)s + b.I * s.I).S) s = -s;
               MultiC q = -(b + s) * XPCalLst.Half();
               if(MultiCD.ZTestC(q)) { x1 = C(0); x2 = C(0); }
               else { x1 = q / a; x2 = c / q; }
            }
            if(MultiCD.CompCC(x1, x2) < 0) { MultiC t = x1; x1 = x2; x2 = t; }
            return x1;
         });
         if(x1 is null) return;
         int i1, i2;
         Common.LFindAdd("X1", out i1);
         Common.LFindAdd("X2", out i2);
         Calc.SetToN(Common.nList[zI], i1);
         Run(i2, () => x2);
      }

      //---------------------------------------------------------------------
      // GCD and LCM of integers, and of Gaussian integers (a + bi, a and b integers), made
      // unique with a positive real part and an imaginary part not negative
      //---------------------------------------------------------------------
      static bool Gauss(MultiC z, out BigInteger re, out BigInteger im)
      {
         re = im = BigInteger.Zero;
         if(!XPCalLst.IsIntF(z) || !XPCalLst.IsIntF(z.I)) { MultiID.MuWriteErr("GCD and LCM take integers"); return false; }
         re = XPCalLst.ToBigInt(z); im = XPCalLst.ToBigInt(z.I);
         return true;
      }
      static BigInteger RoundDiv(BigInteger n, BigInteger d)
      { // n / d rounded to the nearest integer, d > 0
         BigInteger t = 2 * n + d, q = BigInteger.Divide(t, 2 * d);
         if(t.Sign < 0 && q * 2 * d != t) q -= 1;
         return q;
      }
      static void Unit(ref BigInteger re, ref BigInteger im)
      { // times a unit (1, i, -1, -i) into re > 0, im >= 0
         while(!(re.IsZero && im.IsZero) && !(re.Sign > 0 && im.Sign >= 0)) { BigInteger t = re; re = -im; im = t; }
      }
      static void GcdG(BigInteger a, BigInteger b, BigInteger c, BigInteger d, out BigInteger re, out BigInteger im)
      {
         if(b.IsZero && d.IsZero) { re = BigInteger.Abs(BigInteger.GreatestCommonDivisor(a, c)); im = 0; return; }
         while(!(c.IsZero && d.IsZero))
         {
            BigInteger n = c * c + d * d;
            BigInteger qr = RoundDiv(a * c + b * d, n), qi = RoundDiv(b * c - a * d, n);
            BigInteger rr = a - (qr * c - qi * d), ri = b - (qr * d + qi * c);
            a = c; b = d; c = rr; d = ri;
         }
         re = a; im = b;
         Unit(ref re, ref im);
      }
      static MultiC GcdLcm(MultiC x, MultiC y, bool lcm)
      {
         BigInteger a, b, c, d, re, im;
         if(!Gauss(x, out a, out b) || !Gauss(y, out c, out d)) return null;
         GcdG(a, b, c, d, out re, out im);
         if(lcm)
         {
            if(re.IsZero && im.IsZero) return C(0);
            // x y / g
            BigInteger pr = a * c - b * d, pi = a * d + b * c, n = re * re + im * im;
            BigInteger lr = (pr * re + pi * im) / n, li = (pi * re - pr * im) / n;
            Unit(ref lr, ref li);
            re = lr; im = li;
         }
         return C(XPCalLst.FromBig(re), XPCalLst.FromBig(im));
      }
      public static void GCD(MultiC a, MultiC b, MultiC z)
      {
         MultiC r = GcdLcm(a, b, false);
         if(!(r is null)) { MultiCD.SetToC(r, z); Calc.NormNM(z); }
      }
      public static void GCDN(MultiC a, MultiC b, int zI) { Run(zI, () => GcdLcm(a, b, false)); }
      public static void LCM(MultiC a, MultiC b, MultiC z)
      {
         MultiC r = GcdLcm(a, b, true);
         if(!(r is null)) { MultiCD.SetToC(r, z); Calc.NormNM(z); }
      }
      public static void LCMN(MultiC a, MultiC b, int zI) { Run(zI, () => GcdLcm(a, b, true)); }

      public static void FibN(MultiC x, int zI) { Run(zI, () => FibC(x)); }

      //---------------------------------------------------------------------
      // Special functions on complex scalars: gamma, beta, incomplete gamma, error functions,
      // zeta family, polylogarithm, exponential and logarithmic integrals, Lerch.
      // Each list entry works with guard super-digits (the precision protocol) and leaves its
      // result, rounded to the working precision, in slot zI. The value-level helpers under the
      // entries work at whatever precision they find.
      //---------------------------------------------------------------------

      //---------------------------------------------------------------------
      // The list entries
      //---------------------------------------------------------------------
      public static void GamN(MultiC x, int zI) { Put(zI, Real(x), () => Gam(x)); }
      public static void PsiN(MultiC x, int zI) { Put(zI, Real(x), () => Psi(x)); }
      // Beta of one argument is Dirichlet's beta, the fourth Dirichlet series beside Zeta, Eta
      // and Lambda; BetaL is the same function reached through the Lerch transcendent,
      // 2^-x Lerch(-1, x, 1/2), written straight into z.
      public static void BetaN(MultiC x, int zI) { Put(zI, Real(x), () => DBeta(x)); }
      public static void BetaL(MultiC x, MultiC z)
      {
         MultiC r = Guarded(() => Exp(-x * Ln2()) * LerchPhi(Cx(-1), x, Half()));
         if(MultiID.muErr) return;
         if(Real(x)) MultiFD.ClearF(r.I);
         if(z is MultiZ) Calc.SetToNM(r, (MultiZ)z); else MultiCD.SetToC(r, z);
         Calc.NormNM(z);
         MultiCD.ClearSmall(z);
      }
      // the complete beta function B(x, y)
      public static void BetaCN(MultiC x, MultiC y, int zI) { Put(zI, Real(x) && Real(y), () => BetaC(x, y)); }
      // the incomplete gamma functions of (a, x): P and Q are the regularised lower and upper
      // ones, L and U the lower and upper ones themselves
      public static void GamPN(MultiC x, MultiC y, int zI) { Put(zI, false, () => IncGam(x, y, 'P')); }
      public static void GamQN(MultiC x, MultiC y, int zI) { Put(zI, false, () => IncGam(x, y, 'Q')); }
      public static void GamLN(MultiC x, MultiC y, int zI) { Put(zI, false, () => IncGam(x, y, 'L')); }
      public static void GamUN(MultiC x, MultiC y, int zI) { Put(zI, false, () => IncGam(x, y, 'U')); }
      public static void ErfN(MultiC x, int zI) { Put(zI, Real(x), () => Erf(x)); }
      public static void ErfCN(MultiC x, int zI) { Put(zI, Real(x), () => Erfc(x)); }
      // the normal distribution function of mean m and standard deviation s at x
      public static void NormC(MultiC x, MultiC m, MultiC s, int zI)
      {
         Put(zI, Real(x) && Real(m) && Real(s), () =>
         {
            if(IsZ(s)) return Err("NormC: the standard deviation must not be 0");
            MultiF r2 = new MultiF(Calc.fMC);
            MultiFD.SqRootF(MultiFD.fTwo, r2);
            return Erfc(-(x - m) / (s * r2)) / 2;
         });
      }
      public static void ZetaN(MultiC x, int zI) { Put(zI, Real(x), () => Zeta(x)); }
      public static void EtaN(MultiC x, int zI) { Put(zI, Real(x), () => Eta(x)); }
      // Dirichlet's lambda, the sum of 1/(2n+1)^x
      public static void LambdaN(MultiC x, int zI) { Put(zI, Real(x), () => (1 - Exp(-x * Ln2())) * Zeta(x)); }
      public static void PolylogN(MultiC s, MultiC x, int zI) { Put(zI, false, () => Polylog(s, x)); }
      // the logarithmic integral li(x) = Ei(ln x)
      public static void LiN(MultiC x, int zI)
      {
         Put(zI, false, () =>
         {
            if(IsZ(x)) return Cx(0);
            if(x == MultiCD.cOne) return Err("Li has a pole at 1");
            return Ei(Ln(x));
         });
      }
      public static void EiN(MultiC x, int zI) { Put(zI, false, () => Ei(x)); }
      public static void E1N(MultiC x, int zI) { Put(zI, false, () => E1(x)); }
      // the Lerch transcendent, the sum of x^n/(n+a)^s over n >= 0
      public static void Lerch(MultiC x, MultiC s, MultiC a, int zI) { Put(zI, false, () => LerchPhi(x, s, a)); }
      // the binomial coefficient of complex x and y through gamma(x+1)/gamma(y+1)/gamma(x+1-y)
      public static void BinoGN(MultiC x, MultiC y, int zI) { Put(zI, Real(x) && Real(y), () => BinoG(x, y)); }

      /// <summary>
      /// Gam rests on Stieltjes' continued fraction for ln gamma. SFTn(n) works out its first
      /// n+1 terms for the working precision ahead of time (they are kept for Gam) and gives
      /// the last one: SFTn(1) = 1/30, SFTn(2) = 53/210.
      /// </summary>
      public static void CalSFTn(int zI)
      {
         int n;
         if(!IntArg(Common.nList[zI], "SFTn", 0, out n)) return;
         Put(zI, true, () => { SFTerms(n); return MultiID.muErr ? Cx(0) : Cx(sft[n]); });
      }

      // Bernoulli numbers B_n (B_1 = -1/2) and Euler numbers E_n (E_2 = -1)
      public static void BernN(MultiC x, int zI)
      {
         int n;
         if(!IntArg(x, "Bern", 0, out n)) return;
         Put(zI, true, () =>
         {
            if(n == 0) return Cx(1);
            if(n == 1) return Half() * -1;
            if(n % 2 == 1) return Cx(0);
            BernTo(n / 2);
            return Cx(Frac(bNum[n / 2], bDen[n / 2]));
         });
      }
      public static void EulerNN(MultiC x, int zI)
      {
         int n;
         if(!IntArg(x, "EulerN", 0, out n)) return;
         Put(zI, true, () =>
         {
            if(n % 2 == 1) return Cx(0);
            BigInteger e = Secant(n / 2);
            return Cx(Big(n % 4 == 2 ? -e : e));
         });
      }

      //---------------------------------------------------------------------
      // The precision protocol, errors, interrupts and lost digits
      //---------------------------------------------------------------------
      internal static MultiC Guarded(Func<MultiC> f)
      {
         bool exSav = MultiFD.expanded;
         int fMCsav = Calc.fMC;
         int mMaxSav = MultiID.mMax;
         try
         {
            XPCalLst.Expand();
            return f();
         }
         finally
         {
            MultiFD.expanded = exSav;
            Calc.fMC = fMCsav;
            MultiID.mMax = mMaxSav;
         }
      }

      // real: the function is real on real arguments, so rounding noise in the imaginary part goes
      internal static void Put(int zI, bool real, Func<MultiC> f)
      {
         MultiC r = Guarded(f);
         if(MultiID.muErr) return;
         if(real) MultiFD.ClearF(r.I);
         Calc.SetToN(r, zI);
         Calc.NormN(zI);
         MultiCD.ClearSmall(Common.nList[zI]);
      }

      internal static MultiC Err(string msg)
      {
         if(!MultiID.muErr) MultiID.MuWriteErr(msg);
         return Cx(0);
      }

      static bool Stop()
      {
         MultiID.MuInterrupt();
         if(MultiID.muAbort && !MultiID.muErr) MultiID.MuWriteErr("Stopped");
         return MultiID.muErr;
      }

      // an integer argument of at least min that fits an int
      static bool IntArg(MultiC x, string name, int min, out int n)
      {
         n = 0;
         if(!IsInt(x) || L10(x) > 9 || (L10(x) >= 0 && Dbl(x) < min))
         {
            Err(name + " needs an integer argument of at least " + min);
            return false;
         }
         MultiFD.Get1F(out n, x);
         return !MultiID.muErr;
      }

      // Digits lost to cancellation: a sum whose terms reached 10^big but whose value is r has
      // lost big - log10|r| digits. Redo runs f again with that many more when they pass the guard.
      static double loss;
      static void Lose(double big, MultiC r)
      {
         double m = L10C(r);
         if(double.IsInfinity(m)) return;
         if(big - m > loss) loss = Math.Min(big - m, 4.0 * Dg());
      }
      internal static MultiC Redo(Func<MultiC> f)
      {
         double save = loss;
         loss = 0;
         MultiC r = f();
         if(loss > 10 && !MultiID.muErr)
         {
            int p = Calc.fMC;
            XPCalLst.More((int)(loss / MultiID.muDMax) + 1);
            loss = 0;
            r = f();
            Calc.fMC = p;
         }
         loss = save;
         return r;
      }

      //---------------------------------------------------------------------
      // Small helpers on values at the working precision
      //---------------------------------------------------------------------
      static int Dg() { return Calc.fMC * MultiID.muDMax; }
      const double Ln10 = 2.302585092994046;

      internal static MultiC Cx(int n) { MultiC c = new MultiC(Calc.fMC); MultiFD.SetTo1F(n, c); MultiFD.ClearF(c.I); return c; }
      internal static MultiC Cx(MultiF re) { MultiC c = new MultiC(Calc.fMC); MultiFD.SetToF(re, c); MultiFD.ClearF(c.I); return c; }
      internal static MultiC Cx(MultiC x) { MultiC c = new MultiC(Calc.fMC); MultiCD.SetToC(x, c); return c; }
      static MultiC Half() { return Cx(1) / 2; }
      static MultiF Big(BigInteger v) { MultiF f = new MultiF(Calc.fMC); MultiFD.SetToBigF(v, f, Calc.fMC + 1); return f; }
      static MultiF Frac(BigInteger n, BigInteger d) { return Big(n) / Big(d); }

      static bool IsZ(MultiC x) { return MultiCD.ZTestC(x); }
      internal static bool IsInt(MultiC x)
      {
         if(!Real(x)) return false;
         MultiF t = new MultiF(Calc.fMC);
         MultiFD.IntF(x, t);
         return MultiFD.CompFF(t, x) == 0;
      }
      static bool NonPosInt(MultiC x) { return IsInt(x) && (x.S || MultiFD.ZTestF(x)); }
      static bool PosInt(MultiC x, out int n)
      {
         n = 0;
         if(!IsInt(x) || x.S || L10(x) > 9 || MultiFD.ZTestF(x)) return false;
         MultiFD.Get1F(out n, x);
         return true;
      }
      static double Dbl(MultiF x) { return MultiFD.ToDouble(x); }
      static double AbsD(MultiC x) { double a = Dbl(x), b = Dbl(x.I); return Math.Sqrt(a * a + b * b); }
      // log10 |x|, minus infinity at zero
      static double L10(MultiF x)
      {
         int n = x.N;
         while(n > 0 && x.V[n - 1] == 0) n--;
         if(n == 0) return double.NegativeInfinity;
         return MultiID.muDMax * (double)(x.C + n - 1) + Math.Log10(x.V[n - 1]);
      }
      static double L10C(MultiC x) { return Math.Max(L10(x), L10(x.I)); }
      // true when the terms have fallen below the digits of sum
      static bool Small(MultiC term, MultiC sum) { return IsZ(term) || L10C(term) < L10C(sum) - Dg() - 2; }

      static MultiC TimesI(MultiC x)
      {
         MultiC r = new MultiC(Calc.fMC);
         MultiFD.SetToF(x.I, r);
         MultiFD.ChSF(r);
         MultiFD.SetToF(x, r.I);
         return r;
      }

      // the elementary kernels, at the precision they find
      internal static MultiC Exp(MultiC x) { return ExpC(x); }
      internal static MultiC Ln(MultiC x) { return LnC(x) ?? Cx(0); }
      static MultiF Pi() { return XPCalLst.PiF(); }
      static MultiF EulerG() { int i = XPCalLst.GetEulerGPtr(); MultiF p = new MultiF(Calc.fMC); MultiFD.SetToF(Common.nList[i], p); return p; }
      static MultiC Ln2() { return Ln(Cx(2)); }

      static MultiC PowI(MultiC x, long n)
      {
         if(n < 0) return 1 / PowI(x, -n);
         MultiC r = Cx(1), b = Cx(x);
         while(n > 0)
         {
            if((n & 1) == 1) r = r * b;
            n >>= 1;
            if(n > 0) b = b * b;
         }
         return r;
      }
      // x^y, principal; whole real powers are multiplied out
      static MultiC Pow(MultiC x, MultiC y)
      {
         if(IsInt(y) && L10(y) < 5) { int n; MultiFD.Get1F(out n, y); if(n >= 0 || !IsZ(x)) return PowI(x, n); }
         if(IsZ(x))
         {
            if(Dbl(y) > 0) return Cx(0);
            return Err("0 to a power whose real part is not positive");
         }
         return Exp(y * Ln(x));
      }

      // the nearest integer to the real part, and its parity
      static MultiF RoundR(MultiF x)
      {
         MultiF t = new MultiF(Calc.fMC);
         MultiFD.IntF(x, t);
         MultiF f = x - t;
         MultiF h = new MultiF(Calc.fMC);
         h &= 0.5;
         if(f >= h) t = t + 1;
         else if(-f >= h) t = t - 1;
         return t;
      }
      static bool Odd(MultiF n)
      {
         if(MultiFD.ZTestF(n) || n.C > 0) return false;
         return !MultiFD.ToBig(n).IsEven;
      }

      // sin(pi z): the nearest integer is taken out first, so zeros are exact and small
      // arguments keep their digits
      static MultiC SinPi(MultiC z)
      {
         MultiF n = RoundR(z);
         MultiC u = (z - n) * Pi();
         MultiC r;
         if(IsZ(u)) return Cx(0);
         if(Math.Abs(Dbl(u.I)) < 1)
         {
            MultiC u2 = u * u, t = Cx(u);
            r = Cx(u);
            for(int k = 1; k < 100000; k++)
            {
               t = -(t * u2) / ((2 * k) * (2 * k + 1));
               r = r + t;
               if(Small(t, r)) break;
            }
         }
         else
         {
            MultiC e = Exp(TimesI(u));
            r = -TimesI(e - 1 / e) / 2;
         }
         return Odd(n) ? -r : r;
      }
      static MultiC CosPi(MultiC z) { return SinPi(z + Half()); }

      //---------------------------------------------------------------------
      // Bernoulli numbers B_2k (exact, from the tangent numbers) and Euler numbers
      // (from the secant numbers), both by the integer recurrences of Brent and Harvey
      //---------------------------------------------------------------------
      static BigInteger[] bNum = new BigInteger[1], bDen = new BigInteger[1];
      static void BernTo(int k)
      {
         if(bNum.Length > k) return;
         int n = Math.Max(k, 2 * bNum.Length);
         BigInteger[] t = new BigInteger[n + 1];
         t[1] = 1;
         for(int i = 2; i <= n; i++) t[i] = (i - 1) * t[i - 1];
         for(int i = 2; i <= n; i++)
         {
            for(int j = i; j <= n; j++) t[j] = (j - i) * t[j - 1] + (j - i + 2) * t[j];
            if(Stop()) return;
         }
         BigInteger[] num = new BigInteger[n + 1], den = new BigInteger[n + 1];
         for(int i = 1; i <= n; i++)
         {
            BigInteger p4 = BigInteger.Pow(4, i);
            BigInteger a = 2 * i * t[i], b = p4 * (p4 - 1);
            BigInteger g = BigInteger.GreatestCommonDivisor(a, b);
            num[i] = i % 2 == 1 ? a / g : -a / g;
            den[i] = b / g;
         }
         bNum = num; bDen = den;
      }
      // B_2k as a float at the working precision, kept while the precision does not grow
      static List<MultiF> bF = new List<MultiF>();
      static int bFP;
      static MultiF B2k(int k)
      {
         if(bFP < Calc.fMC) { bF.Clear(); bFP = Calc.fMC; }
         BernTo(k);
         if(MultiID.muErr) return MultiFD.fZero;
         while(bF.Count < k) bF.Add(Frac(bNum[bF.Count + 1], bDen[bF.Count + 1]));
         return bF[k - 1];
      }
      // B_n with B_1 = -1/2
      static MultiF Bn(int n)
      {
         if(n == 0) return MultiFD.fOne;
         if(n == 1) return (MultiF)Half() * -1;
         if(n % 2 == 1) return MultiFD.fZero;
         return B2k(n / 2);
      }

      static List<BigInteger> sec = new List<BigInteger>();
      // the secant number S_k, |E_2k|
      static BigInteger Secant(int k)
      {
         if(sec.Count > k) return sec[k];
         int n = Math.Max(k, 2 * sec.Count);
         BigInteger[] s = new BigInteger[n + 1];
         s[0] = 1;
         for(int i = 1; i <= n; i++) s[i] = i * s[i - 1];
         for(int i = 1; i <= n; i++)
         {
            for(int j = i + 1; j <= n; j++) s[j] = (j - i) * s[j - 1] + (j - i + 1) * s[j];
            if(Stop()) return BigInteger.Zero;
         }
         sec = new List<BigInteger>(s);
         return sec[k];
      }

      //---------------------------------------------------------------------
      // Gamma: ln gamma(w) = (w-1/2) ln w - w + ln(2 pi)/2 + a0/(w + a1/(w + a2/(w + ...))),
      // Stieltjes' fraction, on w = z + N shifted right until |w| >= R; gamma(z) is then
      // exp(ln gamma(w)) / (z (z+1) ... (z+N-1)). With n terms the fraction gives about
      // 1.5 sqrt(n |w|) digits while n <= 2|w|, so n = R = D/1.5 does.
      //---------------------------------------------------------------------
      static List<MultiF> sft = new List<MultiF>();
      static int sftP;
      static int SFTCount() { return (int)Math.Ceiling(Dg() / 1.5) + 2; }

      // the terms a_0 ... a_n good to the working precision, from the coefficients
      // B_2k/(2k(2k-1)) of Stirling's series by the quotient-difference algorithm, which loses
      // about 0.35 digits a term: it runs with that many more
      static void SFTerms(int n)
      {
         if(sft.Count > n && sftP >= Calc.fMC) return;
         int p = Calc.fMC, mm = MultiID.mMax;
         int need = Math.Max(n, sftP >= p ? sft.Count - 1 : 0);
         try
         {
            XPCalLst.More((int)Math.Ceiling((0.4 * need + 10) / MultiID.muDMax));
            int m = need + 2;
            MultiF[] c = new MultiF[m];
            for(int k = 1; k <= m; k++) c[k - 1] = B2k(k) / ((2 * k) * (2 * k - 1));
            MultiF[] q = new MultiF[m - 1], e = new MultiF[m];
            for(int k = 0; k < m - 1; k++) q[k] = c[k + 1] / c[k];
            for(int k = 0; k < m; k++) e[k] = new MultiF(1);
            List<MultiF> a = new List<MultiF>();
            a.Add(c[0]);
            while(a.Count <= need && !Stop())
            {
               a.Add(-q[0]);
               if(a.Count > need) break;
               MultiF[] ne = new MultiF[q.Length - 1];
               for(int k = 0; k < ne.Length; k++) ne[k] = q[k + 1] - q[k] + e[k + 1];
               a.Add(-ne[0]);
               MultiF[] nq = new MultiF[ne.Length - 1];
               for(int k = 0; k < nq.Length; k++) nq[k] = q[k + 1] * ne[k + 1] / ne[k];
               q = nq; e = ne;
            }
            if(MultiID.muErr) return;
            sft = a; sftP = p;
         }
         finally { Calc.fMC = p; MultiID.mMax = mm; }
      }

      // the smallest N >= 0 with |z+N| >= R and Re(z+N) >= 1/2
      static int ShiftFor(MultiC z, double r)
      {
         double re = Dbl(z), im = Dbl(z.I);
         double need = Math.Max(0.5, r * r > im * im ? Math.Sqrt(r * r - im * im) : 0.5);
         return (int)Math.Max(0, Math.Ceiling(need - re));
      }

      internal static MultiC Gam(MultiC z)
      {
         if(NonPosInt(z)) return Err("Gam has a pole at 0, -1, -2, ...");
         if(Dbl(z) < -SFTCount()) return Pi() / (SinPi(z) * Gam(1 - z));
         int p = Calc.fMC;
         double aw = AbsD(z) + SFTCount();
         XPCalLst.More((int)(Math.Log10(aw * Math.Log(aw) + 1) / MultiID.muDMax) + 1);
         int n = SFTCount();
         int shift = ShiftFor(z, n);
         MultiC prod = Cx(1);
         for(int j = 0; j < shift; j++) prod = prod * (z + j);
         SFTerms(n);
         MultiC r = MultiID.muErr ? Cx(0) : Exp(LnGamW(z + shift, n)) / prod;
         Calc.fMC = p;
         return r;
      }
      static MultiC LnGamW(MultiC w, int n)
      {
         MultiC t = Cx(0);
         for(int k = n; k >= 1; k--) t = sft[k] / (w + t);
         t = sft[0] / (w + t);
         return (w - Half()) * Ln(w) - w + Ln(Cx(Pi() * 2)) / 2 + t;
      }

      // psi: psi(w) = ln w - 1/(2w) - sum B_2k/(2k w^2k) for |w| >= R, shifted as Gam is
      internal static MultiC Psi(MultiC z)
      {
         if(NonPosInt(z)) return Err("Psi has a pole at 0, -1, -2, ...");
         double rr = 0.5 * Dg() + 5;
         if(Dbl(z) < -rr) return Psi(1 - z) - Pi() * CosPi(z) / SinPi(z);
         int shift = ShiftFor(z, rr);
         MultiC s = Cx(0);
         for(int j = 0; j < shift; j++) s = s + 1 / (z + j);
         MultiC w = z + shift, w2 = w * w, wp = Cx(w2);
         MultiC r = Ln(w) - 1 / (w * 2);
         for(int k = 1; k < 4 * rr && !MultiID.muErr; k++)
         {
            MultiC term = B2k(k) / (wp * (2 * k));
            r = r - term;
            if(Small(term, r)) break;
            wp = wp * w2;
         }
         return r - s;
      }

      static MultiC BetaC(MultiC x, MultiC y)
      {
         int n;
         // with a whole y (or x) B(x, n) = (n-1)! / (x (x+1) ... (x+n-1)), poles of gamma or not
         if(PosInt(y, out n) && n <= 100000) return BetaInt(x, n);
         if(PosInt(x, out n) && n <= 100000) return BetaInt(y, n);
         if(NonPosInt(x) || NonPosInt(y)) return Err("BetaC has a pole where x or y is 0, -1, -2, ...");
         if(NonPosInt(x + y)) return Cx(0);
         return Gam(x) * Gam(y) / Gam(x + y);
      }
      static MultiC BetaInt(MultiC x, int n)
      {
         MultiC r = Cx(1);
         for(int j = 0; j < n; j++)
         {
            MultiC d = x + j;
            if(IsZ(d)) return Err("BetaC has a pole where x or y is 0, -1, -2, ...");
            r = r / d;
            if(j > 0) r = r * j;
         }
         return r;
      }

      static MultiC BinoG(MultiC x, MultiC y)
      {
         if(IsInt(y) && L10(y) < 6)
         {
            int n;
            MultiFD.Get1F(out n, y);
            if(n < 0) return Cx(0);
            // a whole y gives the polynomial x (x-1) ... (x-n+1) / n!
            MultiC r = Cx(1);
            for(int j = 0; j < n; j++) r = r * (x - j) / (j + 1);
            return r;
         }
         if(NonPosInt(x + 1)) return Err("BinoG: x may be a negative integer only when y is an integer");
         if(NonPosInt(y + 1) || NonPosInt(x - y + 1)) return Cx(0);
         return Gam(x + 1) / (Gam(y + 1) * Gam(x - y + 1));
      }

      //---------------------------------------------------------------------
      // Incomplete gamma: the series of the lower one, or the continued fraction of the upper
      // one for large x with Re x > 0; the other one is gamma(a) less the first
      //---------------------------------------------------------------------
      static MultiC IncGam(MultiC a, MultiC x, char kind)
      {
         if(IsZ(x))
         {
            if(Dbl(a) <= 0) return Err("Gam" + kind + ": Re(a) must be positive at x = 0");
            if(kind == 'P' || kind == 'L') return Cx(0);
            return kind == 'Q' ? Cx(1) : Gam(a);
         }
         if(NonPosInt(a))
         {
            // gamma(a) is infinite: P = 1, Q = 0, and the lower one has a pole
            if(kind == 'P') return Cx(1);
            if(kind == 'Q') return Cx(0);
            if(kind == 'L') return Err("GamL has a pole at a = 0, -1, -2, ...");
            return UpperNegInt(a, x);
         }
         return Redo(() => IncGamP(a, x, kind));
      }
      static MultiC IncGamP(MultiC a, MultiC x, char kind)
      {
         MultiC g = Gam(a), r;
         if(Dbl(x) > 0 && AbsD(x) > Math.Max(AbsD(a) + 1, Dg() * Ln10 / 4))
         {
            MultiC up = UpperCF(a, x);
            if(kind == 'U') return up;
            if(kind == 'Q') return up / g;
            r = g - up;
            Lose(L10C(g), r);
            return kind == 'L' ? r : r / g;
         }
         MultiC low = LowerSeries(a, x);
         if(kind == 'L') return low;
         if(kind == 'P') return low / g;
         r = g - low;
         Lose(L10C(g), r);
         return kind == 'U' ? r : r / g;
      }
      // x^a e^-x sum x^n / (a (a+1) ... (a+n)) for Re x >= 0, x^a sum (-x)^n / (n! (a+n)) else,
      // so that the terms do not alternate on the real axis
      static MultiC LowerSeries(MultiC a, MultiC x)
      {
         bool right = Dbl(x) >= 0;
         double ax = AbsD(x), big = double.NegativeInfinity;
         MultiC t = right ? 1 / a : Cx(1), sum = right ? Cx(t) : 1 / a;
         for(int n = 1; n < 10000000; n++)
         {
            MultiC term;
            if(right) { t = t * x / (a + n); term = t; }
            else { t = t * -x / n; term = t / (a + n); }
            sum = sum + term;
            big = Math.Max(big, L10C(term));
            if(n > ax && Small(term, sum)) break;
            if(n % 1000 == 0 && Stop()) break;
         }
         Lose(big, sum);
         return right ? Exp(a * Ln(x) - x) * sum : Exp(a * Ln(x)) * sum;
      }
      // e^-x x^a / (x+1-a - 1(1-a)/(x+3-a - 2(2-a)/(x+5-a - ...))) by Lentz's method
      static MultiC UpperCF(MultiC a, MultiC x)
      {
         MultiC tiny = Cx(1);
         tiny.C = -(Calc.fMC + 4);
         MultiC b = x + 1 - a, c = 1 / tiny, d = IsZ(b) ? 1 / tiny : 1 / b, h = Cx(d);
         for(int i = 1; i < 10000000; i++)
         {
            MultiC an = (a - i) * i;
            b = b + 2;
            d = an * d + b;
            d = IsZ(d) ? 1 / tiny : 1 / d;
            c = b + an / c;
            if(IsZ(c)) c = tiny;
            MultiC del = d * c;
            h = h * del;
            if(L10C(del - 1) < 2 - Dg()) break;
            if(i % 1000 == 0 && Stop()) break;
         }
         return Exp(a * Ln(x) - x) * h;
      }
      // gamma(-m, x) = (-1)^m/m! (E1(x) - e^-x sum_k<m (-1)^k k!/x^(k+1))
      static MultiC UpperNegInt(MultiC a, MultiC x)
      {
         int m;
         MultiFD.Get1F(out m, -a);
         MultiC s = Cx(0), t = 1 / x;
         for(int k = 0; k < m; k++)
         {
            s = s + t;
            t = t * -(k + 1) / x;
         }
         MultiC f = Cx(1);
         for(int k = 2; k <= m; k++) f = f * k;
         MultiC r = (E1(x) - Exp(-x) * s) / f;
         return m % 2 == 1 ? -r : r;
      }

      // erf z = P(1/2, z^2) and erfc z = Q(1/2, z^2) on the right half plane
      static bool LeftHalf(MultiC z) { return z.S || (MultiFD.ZTestF(z) && z.I.S); }
      static MultiC Erf(MultiC z)
      {
         if(IsZ(z)) return Cx(0);
         if(LeftHalf(z)) return -Erf(-z);
         return IncGam(Half(), z * z, 'P');
      }
      static MultiC Erfc(MultiC z)
      {
         if(IsZ(z)) return Cx(1);
         if(LeftHalf(z)) return 2 - Erfc(-z);
         return IncGam(Half(), z * z, 'Q');
      }

      //---------------------------------------------------------------------
      // Exponential integrals: series about 0, the continued fraction of gamma(0, z) far out
      //---------------------------------------------------------------------
      static MultiC E1(MultiC z)
      {
         if(IsZ(z)) return Err("E1 has a pole at 0");
         if(Dbl(z) > 0 && AbsD(z) > Dg() * Ln10 / 4) return UpperCF(Cx(0), z);
         return Redo(() =>
         {
            // -gamma - ln z - sum (-z)^k/(k k!)
            MultiC t = Cx(1), sum = Cx(0);
            double big = double.NegativeInfinity, az = AbsD(z);
            for(int k = 1; k < 10000000; k++)
            {
               t = t * -z / k;
               MultiC term = t / k;
               sum = sum + term;
               big = Math.Max(big, L10C(term));
               if(k > az && Small(term, sum)) break;
               if(k % 1000 == 0 && Stop()) break;
            }
            MultiC r = -Cx(EulerG()) - Ln(z) - sum;
            Lose(big, r);
            return r;
         });
      }
      static MultiC Ei(MultiC z)
      {
         if(IsZ(z)) return Err("Ei has a pole at 0");
         if(Dbl(z) < 0 && AbsD(z) > Dg() * Ln10 / 4)
         {
            MultiC r = -E1(-z);
            if(z.I.S) r = r - TimesI(Cx(Pi()));
            else if(!MultiFD.ZTestF(z.I)) r = r + TimesI(Cx(Pi()));
            return r;
         }
         return Redo(() =>
         {
            // gamma + ln z + sum z^k/(k k!), with ln |z| on the negative axis, where Ei is real
            MultiC t = Cx(1), sum = Cx(0);
            double big = double.NegativeInfinity, az = AbsD(z);
            for(int k = 1; k < 10000000; k++)
            {
               t = t * z / k;
               MultiC term = t / k;
               sum = sum + term;
               big = Math.Max(big, L10C(term));
               if(k > az && Small(term, sum)) break;
               if(k % 1000 == 0 && Stop()) break;
            }
            MultiC l = Ln(z);
            if(Real(z)) MultiFD.ClearF(l.I);
            MultiC r = Cx(EulerG()) + l + sum;
            Lose(big, r);
            return r;
         });
      }

      //---------------------------------------------------------------------
      // Zeta, eta and Dirichlet's beta: Borwein's alternating series on Re s >= 1/2, the
      // functional equations on the left, exact values at the integers where they are known
      //---------------------------------------------------------------------
      // m^-s, multiplied out for small whole s
      static MultiC PowM(int m, MultiC s)
      {
         if(IsInt(s) && L10(s) < 4) { int n; MultiFD.Get1F(out n, s); return PowI(Cx(m), -n); }
         return Exp(-s * Ln(Cx(m)));
      }
      // sum (-1)^k/(k+1)^s (eta) or sum (-1)^k/(2k+1)^s (beta), weighted by Borwein's d_k
      static MultiC AltSum(MultiC s, bool odd)
      {
         double t = Math.Abs(Dbl(s.I));
         int p = Calc.fMC;
         XPCalLst.More((int)(t * Math.PI / 2 / Ln10 / MultiID.muDMax) + 1);
         int n = (int)Math.Ceiling((Dg() * Ln10 + Math.PI * t + Math.Log(1 + 2 * t) + 3) / 1.7627) + 1;
         BigInteger[] d = new BigInteger[n + 1];
         BigInteger term = 1, sum = 1;
         d[0] = 1;
         for(int i = 0; i < n; i++)
         {
            term = term * 4 * (n + i) * (n - i) / ((2 * i + 1) * (2 * i + 2));
            sum += term;
            d[i + 1] = sum;
         }
         MultiC acc = Cx(0);
         for(int k = 0; k < n && !Stop(); k++)
         {
            MultiC v = PowM(odd ? 2 * k + 1 : k + 1, s) * Big(d[k] - d[n]);
            acc = k % 2 == 0 ? acc + v : acc - v;
         }
         MultiC r = -acc / Big(d[n]);
         Calc.fMC = p;
         return r;
      }

      internal static MultiC Zeta(MultiC s)
      {
         if(IsInt(s) && L10(s) < 6)
         {
            int n;
            MultiFD.Get1F(out n, s);
            if(n == 1) return Err("Zeta has a pole at 1");
            if(n == 0) return Half() * -1;
            if(n < 0) return -n % 2 == 0 ? Cx(0) : Cx(Bn(1 - n)) / (n - 1);
            if(n > 10)
            {
               // 1 + 2^-n + 3^-n + ... when few terms do
               double m = Math.Pow(10, (Dg() + 2.0) / (n - 1));
               if(m < 60)
               {
                  MultiC z = Cx(0);
                  for(int j = (int)m + 1; j >= 1; j--) z = z + PowI(Cx(j), -n);
                  return z;
               }
            }
            if(n % 2 == 0)
            {
               // zeta(2k) = (-1)^(k+1) B_2k (2 pi)^2k / (2 (2k)!)
               MultiC f = Cx(B2k(n / 2)) / 2;
               MultiF tp = Pi() * 2;
               for(int j = 1; j <= n; j++) f = f * tp / j;
               return n % 4 == 0 ? -f : f;
            }
            // odd values are kept while the precision stays, for Ri and Polylog
            if(zOddP != Calc.fMC) { zOdd.Clear(); zOddP = Calc.fMC; }
            MultiC zv;
            if(!zOdd.TryGetValue(n, out zv))
            {
               zv = ZetaRight(s);
               if(!MultiID.muErr) zOdd[n] = zv;
            }
            return Cx(zv);
         }
         if(Dbl(s) < 0.5)
         {
            // zeta(s) = 2^s pi^(s-1) sin(pi s/2) gamma(1-s) zeta(1-s)
            return Exp(s * Ln2() + (s - 1) * Ln(Cx(Pi()))) * SinPi(s / 2) * Gam(1 - s) * Zeta(1 - s);
         }
         return ZetaRight(s);
      }
      static Dictionary<int, MultiC> zOdd = new Dictionary<int, MultiC>();
      static int zOddP;
      // zeta = eta / (1 - 2^(1-s)) on Re s >= 1/2; near s = 1 the divisor loses digits, eta gets them back
      static MultiC ZetaRight(MultiC s)
      {
         int p = Calc.fMC;
         MultiC dv = 1 - Exp((1 - s) * Ln2());
         double lost = -L10C(dv);
         if(lost > 0)
         {
            XPCalLst.More((int)(lost / MultiID.muDMax) + 1);
            dv = 1 - Exp((1 - s) * Ln2());
         }
         MultiC r = AltSum(s, false) / dv;
         Calc.fMC = p;
         return r;
      }
      static MultiC Eta(MultiC s)
      {
         if(Dbl(s) >= 0.5) return AltSum(s, false);
         return (1 - Exp((1 - s) * Ln2())) * Zeta(s);
      }
      static MultiC DBeta(MultiC s)
      {
         if(NonPosInt(s) && L10(s) < 6)
         {
            // beta(-n) = E_n / 2
            int n;
            MultiFD.Get1F(out n, -s);
            if(n % 2 == 1) return Cx(0);
            BigInteger e = Secant(n / 2);
            return Cx(Big(n % 4 == 2 ? -e : e)) / 2;
         }
         if(Dbl(s) >= 0.5) return AltSum(s, true);
         // beta(s) = (pi/2)^-u sin(pi u/2) gamma(u) beta(u), u = 1 - s
         MultiC u = 1 - s;
         return Exp(-u * Ln(Cx(Pi() / 2))) * SinPi(u / 2) * Gam(u) * AltSum(u, true);
      }

      //---------------------------------------------------------------------
      // Hurwitz zeta by Euler-Maclaurin: the first N terms, then
      // b^(1-s)/(s-1) + b^-s/2 + sum B_2k/(2k)! s(s+1)...(s+2k-2) b^(-s-2k+1), b = N + a
      //---------------------------------------------------------------------
      static MultiC Hurwitz(MultiC s, MultiC a)
      {
         if(s == MultiCD.cOne) return Err("ZetaH has a pole at s = 1");
         if(NonPosInt(a)) return Err("ZetaH: a must not be 0, -1, -2, ...");
         return Redo(() =>
         {
            int N = ShiftFor(a, 0.5 * Dg() + AbsD(s) + 5);
            MultiC sum = Cx(0);
            double big = double.NegativeInfinity;
            for(int n = 0; n < N; n++)
            {
               MultiC term = Pow(a + n, -s);
               sum = sum + term;
               big = Math.Max(big, L10C(term));
            }
            MultiC b = a + N, bs = Exp(-s * Ln(b));
            MultiC tail = b * bs / (s - 1) + bs / 2;
            big = Math.Max(big, L10C(tail));
            sum = sum + tail;
            MultiC poch = Cx(s), bp = bs / b, b2 = 1 / (b * b);
            MultiF fact = new MultiF(Calc.fMC);
            fact &= 2;
            for(int k = 1; k < 100000 && !MultiID.muErr; k++)
            {
               MultiC term = B2k(k) / fact * poch * bp;
               sum = sum + term;
               big = Math.Max(big, L10C(term));
               if(Small(term, sum)) break;
               poch = poch * (s + (2 * k - 1)) * (s + 2 * k);
               bp = bp * b2;
               fact = fact * ((2 * k + 1) * (2 * k + 2));
            }
            Lose(big, sum);
            return sum;
         });
      }

      //---------------------------------------------------------------------
      // Lerch transcendent Phi(z, s, a) = sum z^n/(n+a)^s for |z| <= 1: Hurwitz zeta at z = 1,
      // else N terms and the tail z^N sum_k Li_-k(z) C(-s, k) b^(-s-k), b = N + a, with
      // Li_-k(z) a polynomial in u = z/(1-z); the tail is asymptotic and good to about
      // e^(-|ln z| b)
      //---------------------------------------------------------------------
      internal static MultiC LerchPhi(MultiC z, MultiC s, MultiC a)
      {
         if(NonPosInt(a)) return Err("Lerch: a must not be 0, -1, -2, ...");
         if(IsZ(z)) return Pow(a, -s);
         if(z == MultiCD.cOne) return Hurwitz(s, a);
         MultiF r2 = (MultiF)z * (MultiF)z + z.I * z.I - 1;
         if(!r2.S && L10(r2) > -Dg() / 2) return Err("Lerch: |x| must not exceed 1");
         return Redo(() => LerchTail(z, s, a));
      }
      static MultiC LerchTail(MultiC z, MultiC s, MultiC a)
      {
         double mu = AbsD(Ln(z)), sa = AbsD(s);
         double bNeed = (Dg() * Ln10 + 10 + sa) / mu + sa;
         if(bNeed > 200000) return Err("Lerch: x is too close to 1");
         int N = (int)Math.Max(0, Math.Ceiling(bNeed - Dbl(a)));
         MultiC sum = Cx(0), zn = Cx(1);
         double big = double.NegativeInfinity;
         for(int n = 0; n < N; n++)
         {
            MultiC term = zn * Pow(a + n, -s);
            sum = sum + term;
            big = Math.Max(big, L10C(term));
            zn = zn * z;
            if(n % 1000 == 0 && Stop()) return Cx(0);
         }
         MultiC b = a + N, bk = Exp(-s * Ln(b)), u = z / (1 - z);
         MultiC tail = bk / (1 - z), bin = Cx(1);
         double least = L10C(tail);
         // Li_-k(z) = P_k(u) with P_0 = u and P_k = u (1+u) P_(k-1)', so the coefficients of u^i
         // go p_i <- i p_i + (i-1) p_(i-1): they are j! S(k+1, j+1) for i = j+1
         List<MultiF> pc = new List<MultiF>();
         pc.Add(new MultiF(1));
         pc.Add(Cx(1));
         List<MultiC> up = new List<MultiC>();
         up.Add(Cx(1));
         up.Add(Cx(u));
         for(int k = 1; k < 4 * Dg() && !Stop(); k++)
         {
            pc.Add(new MultiF(1));
            up.Add(up[k] * u);
            for(int i = k + 1; i >= 1; i--) pc[i] = pc[i] * i + pc[i - 1] * (i - 1);
            MultiC c = Cx(0);
            double cbig = double.NegativeInfinity;
            for(int i = 1; i <= k + 1; i++)
            {
               MultiC v = up[i] * pc[i];
               c = c + v;
               cbig = Math.Max(cbig, L10C(v));
            }
            bin = bin * (-s - (k - 1)) / k;
            bk = bk / b;
            // Li_-k(-1) is 0 for even k: a c_k that cancels to nothing is left out
            if(L10C(c) < cbig - Dg() + 4) continue;
            Lose(cbig, c);
            MultiC term = c * bin * bk;
            // the tail is asymptotic: stop where its terms have clearly turned to grow
            if(L10C(term) > least + 10) break;
            least = Math.Min(least, L10C(term));
            tail = tail + term;
            if(Small(term, tail)) break;
         }
         tail = zn * tail;
         big = Math.Max(big, L10C(tail));
         MultiC r = sum + tail;
         Lose(big, r);
         return r;
      }

      //---------------------------------------------------------------------
      // Polylogarithm Li_s(z): the series for |z| <= 1/2; Jonquiere's relation through two
      // Hurwitz zetas elsewhere for s not whole; for whole s the inversion formula for |z| >= 2
      // and the series in ln z between
      //---------------------------------------------------------------------
      static MultiC Polylog(MultiC s, MultiC z)
      {
         if(IsZ(z)) return Cx(0);
         int n = 0;
         bool whole = IsInt(s) && L10(s) < 6;
         if(whole) MultiFD.Get1F(out n, s);
         if(whole && n <= 0) return Redo(() => LiNeg(-n, z));
         if(z == MultiCD.cOne) return Zeta(s);
         if(whole && n == 1) return -Ln(1 - z);
         double az = AbsD(z);
         if(az <= 0.5) return PolyDirect(s, z);
         if(!whole)
         {
            // Li_s(z) = gamma(1-s)/(2 pi)^(1-s) (i^(1-s) zeta(1-s, 1/2 + q) + i^(s-1) zeta(1-s, 1/2 - q)),
            // q = ln(-z)/(2 pi i)
            MultiC tp = Cx(Pi() * 2), q = -TimesI(Ln(-z)) / tp, h = Half();
            MultiC ip = Exp(TimesI((1 - s) * Pi() / 2));
            MultiC sum = ip * Hurwitz(1 - s, h + q) + Hurwitz(1 - s, h - q) / ip;
            return Gam(1 - s) * Exp((s - 1) * Ln(tp)) * sum;
         }
         if(az >= 2)
         {
            // Li_n(z) = -(-1)^n Li_n(1/z) - (2 pi i)^n/n! B_n(1/2 + ln(-z)/(2 pi i))
            MultiC tpi = TimesI(Cx(Pi() * 2));
            MultiC x = Half() + Ln(-z) / tpi, bp = Cx(0), xp = Cx(1);
            BigInteger bin = 1;
            for(int k = n; k >= 0; k--)
            {
               // B_n(x) = sum_k C(n, k) B_k x^(n-k)
               bp = bp + Cx(Bn(k)) * Big(bin) * xp;
               xp = xp * x;
               bin = bin * k / (n - k + 1);
            }
            MultiC f = Cx(1);
            for(int k = 1; k <= n; k++) f = f * tpi / k;
            MultiC inv = PolyDirect(s, 1 / z);
            return (n % 2 == 0 ? -inv : inv) - f * bp;
         }
         return PolyLnSeries(n, z);
      }
      static MultiC PolyDirect(MultiC s, MultiC z)
      {
         MultiC sum = Cx(0), zk = Cx(1);
         double sr = Math.Abs(Dbl(s));
         for(int k = 1; k < 10000000; k++)
         {
            zk = zk * z;
            MultiC term = zk * PowM(k, s);
            sum = sum + term;
            if(k > 2 * sr + 5 && Small(term, sum)) break;
            if(k % 1000 == 0 && Stop()) break;
         }
         return sum;
      }
      // Li_n(z) = sum_{k != n-1} zeta(n-k) mu^k/k! + mu^(n-1)/(n-1)! (H_(n-1) - ln(-mu)), mu = ln z
      static MultiC PolyLnSeries(int n, MultiC z)
      {
         MultiC mu = Ln(z), t = Cx(1), sum = Cx(0);
         for(int k = 0; k < 100000 && !Stop(); k++)
         {
            if(k > 0) t = t * mu / k;
            MultiC term;
            if(k == n - 1)
            {
               MultiC h = Cx(0);
               for(int j = 1; j < n; j++) h = h + 1 / Cx(j);
               term = t * (h - Ln(-mu));
            }
            else if(n - k >= 2) term = t * Zeta(Cx(n - k));
            else
            {
               int m = k - n;   // zeta(-m) = -B_(m+1)/(m+1), 0 for even m > 0
               if(m > 0 && m % 2 == 0) continue;
               term = t * (m == 0 ? Half() * -1 : Cx(Bn(m + 1)) / -(m + 1));
            }
            sum = sum + term;
            if(k > n + 2 && Small(term, sum)) break;
         }
         return sum;
      }
      // Li_-m(z) = sum_j j! S(m+1, j+1) u^(j+1), u = z/(1-z)
      static MultiC LiNeg(int m, MultiC z)
      {
         if(z == MultiCD.cOne) return Err("Polylog has a pole at x = 1");
         MultiC u = z / (1 - z), up = Cx(u), sum = Cx(0);
         BigInteger[] row = new BigInteger[m + 2];
         row[0] = 1;
         for(int k = 1; k <= m; k++)
            for(int j = k; j >= 0; j--) row[j] = (j + 1) * row[j] + (j > 0 ? row[j - 1] : 0);
         BigInteger f = 1;
         double big = double.NegativeInfinity;
         for(int j = 0; j <= m; j++)
         {
            if(j > 0) f *= j;
            MultiC v = up * Big(f * row[j]);
            sum = sum + v;
            big = Math.Max(big, L10C(v));
            up = up * u;
         }
         Lose(big, sum);
         return sum;
      }

      //---------------------------------------------------------------------
      // For the real-level forms beside: the Riemann-Siegel Z function and the Lerch forms
      //---------------------------------------------------------------------
      // Z(t) = e^(i theta(t)) zeta(1/2 + i t), real for real t, where
      // e^(i theta(t)) = (Gam(1/4 + i t/2) / |Gam(1/4 + i t/2)|) pi^(-i t/2)
      internal static MultiC RiemannSiegelZ(MultiC t)
      {
         MultiC it = TimesI(t);
         MultiC g = Gam(it / 2 + Half() / 2);
         if(MultiID.muErr) return Cx(0);
         MultiC a = new MultiC(Calc.fMC);
         MultiCD.Abs(g, a);
         MultiC z = g / (MultiF)a * Exp(-it / 2 * Ln(Cx(Pi()))) * Zeta(it + Half());
         return Cx((MultiF)z);
      }

      // e^(2 pi i x) with whole and half x exact
      static MultiC Cis2Pi(MultiC x)
      {
         MultiC f = x - RoundR(x);
         if(IsZ(f)) return Cx(1);
         if(f * 2 == Cx(1) || f * 2 == Cx(-1)) return Cx(-1);
         return Exp(TimesI(f * Pi() * 2));
      }
      // form 0: Phi(x, s, a); 1 and 2: the cosine and sine sums sum cos(2 pi n x)/(n+a)^s and
      // sum sin(2 pi n x)/(n+a)^s, the real and imaginary parts of Lerch's zeta function.
      // T takes |n+a|^-s (the n+a = 0 term left out), which keeps them real for a < 0.
      internal static MultiC LerchForm(MultiC x, MultiC s, MultiC a, bool T, int form)
      {
         if(form == 0) return LerchT(x, s, a, T);
         MultiC z = Cis2Pi(x), zc = 1 / z;
         MultiC p = LerchT(z, s, a, T), m = LerchT(zc, s, a, T);
         if(form == 1) return (p + m) / 2;
         return -TimesI(p - m) / 2;
      }
      static MultiC LerchT(MultiC z, MultiC s, MultiC a, bool T)
      {
         if(!T || !(a.S || IsZ(a))) return LerchPhi(z, s, a);
         // the terms with n + a <= 0 one by one, then z^n0 Phi(z, s, a + n0)
         MultiC head = Cx(0), zn = Cx(1), b = Cx(a);
         while(b.S || IsZ(b))
         {
            if(!IsZ(b)) head = head + zn * Pow(-b, -s);
            zn = zn * z;
            b = b + 1;
            if(Stop()) return Cx(0);
         }
         return head + zn * LerchPhi(z, s, b);
      }
   }
}
