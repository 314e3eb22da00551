using System;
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

      // sinh from exp(x) - 1, so that it keeps its digits near 0
      public static void SinhCoshF(MultiF x, out MultiF sh, out MultiF ch)
      {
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
            XPCalLst.More(1 + (int)(Math.Log10(k) / 8));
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
            XPCalLst.More(1 + (int)(Math.Log10(Math.Max(1, w)) / 8));
            MultiC l = LnC(x);
            r = ExpC(y * l);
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
               MultiC l = LnC(z);
               return ExpC(l / 3);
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
   }
}
