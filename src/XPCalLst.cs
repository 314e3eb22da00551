using System;
using System.Numerics;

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

      //---------------------------------------------------------------------
      // The precision protocol in two calls (Enter saves and expands, Leave restores), and More,
      // which raises the precision for a while: its caller restores fMC and mMax itself.
      //---------------------------------------------------------------------
      public static void Enter(out bool ex, out int mc, out int mm)
      {
         ex = MultiFD.expanded; mc = Calc.fMC; mm = MultiID.mMax;
         Expand();
      }
      public static void Leave(bool ex, int mc, int mm)
      {
         MultiFD.expanded = ex; Calc.fMC = mc; MultiID.mMax = mm;
      }
      public static void More(int k)
      {
         Calc.fMC += k;
         if(MultiID.mMax < Calc.fMC) MultiID.mMax = Calc.fMC;
      }

      //---------------------------------------------------------------------
      // Small helpers on MultiF
      //---------------------------------------------------------------------
      public static MultiF Int(long i) { MultiF f = new MultiF(MultiID.sdInLong); MultiFD.SetToExF(i, f); return f; }
      public static MultiF Copy(MultiF x) { MultiF f = new MultiF(x.N); MultiFD.SetToF(x, f); return f; }
      public static MultiF Half() { MultiF h = new MultiF(1); h.V[0] = MultiID.baseM / 2; h.N = 1; h.C = -1; return h; }
      public static bool Zero(MultiF x) { return MultiFD.ZTestF(x); }
      // the super-digit just above the top one: |x| < B^Mag(x) <= B |x| (x not zero)
      public static long Mag(MultiF x) { return x.C + x.N; }
      // |term| is below the last super-digit of sum's precision
      static bool Small(MultiF term, MultiF sum)
      {
         return Zero(term) || (!Zero(sum) && Mag(term) < Mag(sum) - Calc.fMC - 1);
      }
      public static MultiF Abs(MultiF x) { MultiF t = Copy(x); t.S = false; return t; }
      // 2^-m for m a multiple of 8: 5^m 10^-m, exact
      static MultiF Pow2Neg(int m)
      {
         MultiF t = new MultiF(Calc.fMC);
         MultiFD.SetToBigF(BigInteger.Pow(5, m), t, Calc.fMC + 2);
         t.C -= m / 8;
         return t;
      }

      public static bool IsIntF(MultiF x)
      {
         MultiF t = new MultiF(x.N);
         MultiFD.IntF(x, t);
         return t == x;
      }
      public static MultiF FloorF(MultiF x)
      {
         MultiF t = new MultiF(x.N);
         MultiFD.IntF(x, t);
         if(x.S && t != x) t = t - 1;
         return t;
      }
      public static MultiF CeilF(MultiF x)
      {
         MultiF t = new MultiF(x.N);
         MultiFD.IntF(x, t);
         if(!x.S && t != x) t = t + 1;
         return t;
      }
      // half-way cases go away from zero: Round(2.5) is 3, Round(-2.5) is -3
      public static MultiF RoundF(MultiF x)
      {
         int mc = Calc.fMC, mm = MultiID.mMax;
         More(1 + (int)Math.Max(0, Mag(x)));
         MultiF t = new MultiF(Calc.fMC);
         MultiFD.IntF(Abs(x) + Half(), t);
         Calc.fMC = mc; MultiID.mMax = mm;
         if(x.S) MultiFD.ChSF(t);
         return t;
      }
      // the integer value of an integral x
      public static BigInteger ToBigInt(MultiF x)
      {
         BigInteger v = MultiFD.ToBig(x);
         if(x.C >= 0) return v * BigInteger.Pow(MultiID.baseM, (int)x.C);
         return v / BigInteger.Pow(MultiID.baseM, (int)(-x.C));
      }
      public static MultiF FromBig(BigInteger v)
      {
         MultiF t = new MultiF(Calc.fMC);
         MultiFD.SetToBigF(v, t, Calc.fMC);
         return t;
      }
      // x as a non-negative integer, or an error naming the function
      static bool NonNegInt(MultiF x, string fn, out BigInteger n)
      {
         n = BigInteger.Zero;
         if(x.S || !IsIntF(x)) { MultiID.MuWriteErr(fn + ": the argument must be a non-negative integer"); return false; }
         n = ToBigInt(x);
         return true;
      }

      //---------------------------------------------------------------------
      // The constants Pi and ln 10: list values named "Pi" and "Ln10", computed again when the
      // working precision is longer than the value they hold.
      //---------------------------------------------------------------------
      public static int GetPiPtr() { return Constant("Pi", true); }
      public static int GetLn10Ptr() { return Constant("Ln10", false); }
      public static void YankCon()
      {
         int i;
         Common.LFind("Pi", out i);
         if(i != 0) GetPiPtr();
         Common.LFind("Ln10", out i);
         if(i != 0) GetLn10Ptr();
      }
      // the slot first: finding it may enlarge Common.nList
      public static MultiF PiF() { int i = GetPiPtr(); return Copy(Common.nList[i]); }
      public static MultiF Ln10F() { int i = GetLn10Ptr(); return Copy(Common.nList[i]); }

      static int Constant(string name, bool pi)
      {
         int i;
         Common.LFind(name, out i);
         if(i != 0 && Common.nList[i].Rs == 0 && Common.nList[i].N >= Calc.fMC) return i;
         // one super-digit more than asked, so that the last one asked is right
         int mc = Calc.fMC, mm = MultiID.mMax;
         More(1);
         MultiF v = pi ? PiAGM() : Ln10AGM();
         Calc.fMC = mc; MultiID.mMax = mm;
         if(i == 0) Common.InitNAdd(1, name, out i);
         Calc.SetToN(v, i);
         // a run stopped halfway keeps one super-digit, so the next call computes it again
         if(MultiID.muAbort) { Calc.fMC = 1; Calc.NormN(i); Calc.fMC = mc; }
         return i;
      }

      // Gauss-Legendre: the digits double with each step of the arithmetic-geometric mean
      static MultiF PiAGM()
      {
         MultiF a = Int(1), b = Half(), t = Half() * Half(), w = Int(1);
         MultiFD.SqRootF(b, b);
         while(true)
         {
            MultiF an = (a + b) * Half();
            MultiF d = a - an;
            MultiF bn = new MultiF(Calc.fMC);
            MultiFD.SqRootF(a * b, bn);
            t = t - w * d * d;
            w = w * 2;
            a = an; b = bn;
            if(Zero(d) || Mag(d) < -(Calc.fMC / 2) - 1) break;
            MultiID.MuInterrupt();
            if(MultiID.muAbort) break;
         }
         MultiF s = a + b;
         return s * s / (t * 4);
      }

      static MultiF AGM(MultiF a, MultiF b)
      {
         while(true)
         {
            MultiF an = (a + b) * Half();
            MultiF bn = new MultiF(Calc.fMC);
            MultiFD.SqRootF(a * b, bn);
            MultiF d = a - bn;
            a = an; b = bn;
            if(Zero(d) || Mag(d) < Mag(a) - Calc.fMC / 2 - 1) break;
            MultiID.MuInterrupt();
            if(MultiID.muAbort) break;
         }
         return (a + b) * Half();
      }

      // ln s = Pi / (2 AGM(1, 4/s)) to within ln(s)/s^2: with s = 2^m and s = 10 2^m the
      // difference is ln 10
      static MultiF Ln10AGM()
      {
         int mc = Calc.fMC, mm = MultiID.mMax;
         More(1);
         int m = 8 * ((int)(13.3 * (Calc.fMC + 1)) / 8 + 2);
         MultiF pi = PiF();
         MultiF e1 = Pow2Neg(m) * 4;    // 4 / 2^m
         MultiF e2 = e1 / 10;           // 4 / (10 2^m)
         MultiF l1 = pi / (AGM(Int(1), e2) * 2), l2 = pi / (AGM(Int(1), e1) * 2);
         MultiF r = l1 - l2;
         Calc.fMC = mc; MultiID.mMax = mm;
         MultiFD.NormF(r);
         return r;
      }

      //---------------------------------------------------------------------
      // Real kernels at the working precision Calc.fMC (callers add the guard digits); angles in
      // radians unless deg is set.
      //---------------------------------------------------------------------

      // exp(r) - 1 for |r| < 10: the Taylor series of r / 2^m, then m times e -> e (e + 2)
      static MultiF ExpM1Small(MultiF r)
      {
         if(Zero(r)) return new MultiF(1);
         int mc = Calc.fMC, mm = MultiID.mMax;
         int m = 8 * ((int)Math.Sqrt(13.3 * Calc.fMC) / 8 + 1);
         More(1 + m / 26);
         MultiF y = r * Pow2Neg(m);
         MultiF s = Copy(y), t = Copy(y);
         for(int n = 2; ; n++)
         {
            t = t * y / n;
            if(Small(t, s)) break;
            s = s + t;
         }
         for(int j = 0; j < m; j++) s = s * (s + 2);
         Calc.fMC = mc; MultiID.mMax = mm;
         MultiFD.NormF(s);
         return s;
      }

      public static MultiF ExpF(MultiF x)
      {
         if(Zero(x)) return Int(1);
         double xd = MultiFD.ToDouble(x);
         if(xd > 1e15) { MultiID.MuWriteErr("Exp: the argument is too large"); return new MultiF(1); }
         if(xd < -1e15) return new MultiF(1);
         int mc = Calc.fMC, mm = MultiID.mMax;
         // exp(x) = B^k exp(x - k ln B): the digits of k ln B above the point come extra
         More(1 + (int)Math.Max(0, Mag(x)));
         MultiF lnB = Ln10F() * MultiID.muDMax;
         long k = (long)Math.Round(xd / MultiFD.ToDouble(lnB));
         MultiF e = ExpM1Small(x - lnB * Int(k)) + 1;
         e.C += k;
         Calc.fMC = mc; MultiID.mMax = mm;
         MultiFD.NormF(e);
         return e;
      }

      // exp(x) - 1, exact in its own digits also for small x
      public static MultiF ExpM1F(MultiF x)
      {
         if(Zero(x) || Mag(x) > 0) return ExpF(x) - 1;
         int mc = Calc.fMC, mm = MultiID.mMax;
         More(1);
         MultiF e = ExpM1Small(x);
         Calc.fMC = mc; MultiID.mMax = mm;
         MultiFD.NormF(e);
         return e;
      }

      // ln x for x > 0: x = m B^e, then Halley's iteration y += 2 (m - exp y) / (m + exp y)
      public static MultiF LnF(MultiF x)
      {
         MultiF d = x - 1;
         if(Zero(d)) return new MultiF(1);
         int mc = Calc.fMC, mm = MultiID.mMax;
         long e = 0;
         MultiF m;
         if(Mag(d) <= 0)
         {
            // near 1 the digits that 1 cancels are added, and the start is ln(1 + d) in doubles
            More(1 + (int)Math.Max(0, -Mag(d)));
            m = Copy(x);
            d = x - 1;
         }
         else
         {
            More(1);
            e = Mag(x) - 1;
            m = Copy(x);
            m.C -= e;
         }
         double dd = MultiFD.ToDouble(d);
         MultiF y = new MultiF(Calc.fMC);
         y &= Math.Abs(dd) < 1e-3 ? dd - dd * dd / 2 + dd * dd * dd / 3 : Math.Log(MultiFD.ToDouble(m));
         // each step triples the right super-digits, so it works at three times those it has
         int p = Calc.fMC, good = 1, extra = p - mc;
         for(int it = 0; it < 100; it++)
         {
            Calc.fMC = Math.Min(p, 3 * good + extra + 2);
            MultiF ey = ExpF(y);
            MultiF dl = (m - ey) * 2 / (m + ey);
            y = y + dl;
            good = Math.Min(3 * good, 1 << 28);
            if(Calc.fMC == p && (Zero(dl) || Mag(dl) < Mag(y) - p / 3 - 1)) break;
         }
         Calc.fMC = p;
         if(e != 0) y = y + Ln10F() * MultiID.muDMax * Int(e);
         Calc.fMC = mc; MultiID.mMax = mm;
         MultiFD.NormF(y);
         return y;
      }

      // ln(1 + x), exact in its own digits also for small x
      public static MultiF Ln1PF(MultiF x)
      {
         int mc = Calc.fMC, mm = MultiID.mMax;
         if(!Zero(x) && Mag(x) < 0) More((int)(-Mag(x)));
         MultiF r = LnF(x + 1);
         Calc.fMC = mc; MultiID.mMax = mm;
         MultiFD.NormF(r);
         return r;
      }

      // sin and cos: x less the nearest multiple of a right angle (exact in degrees), then
      // y = 1 - cos of it from the series of r / 2^m and m times y -> 2 y (2 - y)
      public static void SinCosF(MultiF x, bool deg, out MultiF s, out MultiF c)
      {
         if(Zero(x)) { s = new MultiF(1); c = Int(1); return; }
         int mc = Calc.fMC, mm = MultiID.mMax;
         More(1 + (int)Math.Max(0, Mag(x)));
         MultiF unit = deg ? Int(90) : PiF() * Half();
         MultiF kf = RoundF(x / unit);
         int q = (int)(((ToBigInt(kf) % 4) + 4) % 4);
         MultiF r = x - unit * kf;
         if(deg && !Zero(r)) r = r * PiF() / 180;
         if(Zero(r)) { s = new MultiF(1); c = Int(1); }
         else
         {
            int m = 8 * ((int)Math.Sqrt(6.6 * Calc.fMC) / 8 + 1);
            More(1 + m / 26);
            MultiF a = r * Pow2Neg(m);
            MultiF a2 = a * a;
            MultiF t = a2 * Half(), y = Copy(t);
            for(int n = 3; ; n += 2)
            {
               t = -t * a2 / (n * (n + 1));
               if(Small(t, y)) break;
               y = y + t;
            }
            for(int j = 0; j < m; j++) y = y * 2 * (2 - y);
            c = 1 - y;
            s = new MultiF(Calc.fMC);
            MultiFD.SqRootF(y * (2 - y), s);
            if(r.S) MultiFD.ChSF(s);
         }
         MultiF s0 = s, c0 = c;
         if(q == 1) { s = c0; c = -s0; }
         else if(q == 2) { s = -s0; c = -c0; }
         else if(q == 3) { s = -c0; c = s0; }
         Calc.fMC = mc; MultiID.mMax = mm;
         MultiFD.NormF(s); MultiFD.NormF(c);
      }

      // atan x: for |x| > 1 from atan(1/x); Newton's step corrected by atan u = u - u^3/3
      public static MultiF ATanF(MultiF x)
      {
         if(Zero(x)) return new MultiF(1);
         int mc = Calc.fMC, mm = MultiID.mMax;
         More(1);
         bool inv = Abs(x) > MultiFD.fOne;
         MultiF t = inv ? Int(1) / x : Copy(x);
         MultiF y = new MultiF(Calc.fMC);
         y &= Math.Atan(MultiFD.ToDouble(t));
         // each step makes the right super-digits five times as many; it works at four times
         int p = Calc.fMC, good = 1;
         for(int it = 0; it < 100; it++)
         {
            Calc.fMC = Math.Min(p, 4 * good + 2);
            MultiF s, c;
            SinCosF(y, false, out s, out c);
            MultiF u = (t * c - s) / (c + t * s);
            y = y + u - u * u * u / 3;
            good = Math.Min(4 * good, 1 << 28);
            if(Calc.fMC == p && (Zero(u) || Mag(u) < Mag(y) - p / 5 - 1)) break;
         }
         Calc.fMC = p;
         if(inv)
         {
            MultiF h = PiF() * Half();
            if(x.S) MultiFD.ChSF(h);
            y = h - y;
         }
         Calc.fMC = mc; MultiID.mMax = mm;
         MultiFD.NormF(y);
         return y;
      }

      // the angle of the point (x, y), in (-Pi, Pi]; 0 for the origin
      public static MultiF ATan2F(MultiF y, MultiF x)
      {
         if(Zero(x))
         {
            if(Zero(y)) return new MultiF(1);
            MultiF h = PiF() * Half();
            if(y.S) MultiFD.ChSF(h);
            return h;
         }
         int mc = Calc.fMC, mm = MultiID.mMax;
         More(1);
         MultiF a = ATanF(y / x);
         if(x.S) a = y.S ? a - PiF() : a + PiF();
         Calc.fMC = mc; MultiID.mMax = mm;
         MultiFD.NormF(a);
         return a;
      }

      // asin and acos of -1 <= x <= 1, from the angle of (sqrt(1 - x^2), x)
      public static MultiF ASinF(MultiF x) { return ATan2F(x, SqRtOneMinusSq(x)); }
      public static MultiF ACosF(MultiF x) { return ATan2F(SqRtOneMinusSq(x), x); }
      static MultiF SqRtOneMinusSq(MultiF x)
      {
         MultiF t = new MultiF(Calc.fMC);
         MultiFD.SqRootF((1 - x) * (1 + x), t);
         return t;
      }

      // an angle in radians in the working unit (degrees when Calc.degMode)
      public static MultiF FromRadF(MultiF x) { return Calc.degMode ? x * 180 / PiF() : x; }

      // x mod y = x - y floor(x / y), with the sign of y; the quotient's integer digits come extra
      public static MultiF ModF(MultiF x, MultiF y)
      {
         if(Zero(y)) { MultiID.MuWriteErr("Mod: division by zero"); return new MultiF(1); }
         int mc = Calc.fMC, mm = MultiID.mMax;
         More(1 + (int)Math.Max(0, Mag(x) - Mag(y)));
         MultiF r = x - y * FloorF(x / y);
         Calc.fMC = mc; MultiID.mMax = mm;
         MultiFD.NormF(r);
         return r;
      }

      // x^p for real x and p: integer powers by squaring, others as exp(p ln x) for x > 0
      public static MultiF PowF(MultiF x, MultiF p)
      {
         if(Zero(p)) return Int(1);
         if(Zero(x))
         {
            if(p.S) { MultiID.MuWriteErr("Division by zero"); }
            return new MultiF(1);
         }
         int mc = Calc.fMC, mm = MultiID.mMax;
         MultiF r;
         if(IsIntF(p) && Mag(p) <= 2)
         {
            long n = (long)ToBigInt(p), k = Math.Abs(n);
            More(1 + (int)(Math.Log10(k) / MultiID.muDMax));
            MultiF b = Copy(x);
            r = Int(1);
            while(k > 0)
            {
               if((k & 1) != 0) r = r * b;
               k >>= 1;
               if(k > 0) b = b * b;
            }
            if(n < 0) r = Int(1) / r;
         }
         else if(x.S)
         {
            MultiID.MuWriteErr("A negative number to a fractional power is not real");
            r = new MultiF(1);
         }
         else
         {
            // exp multiplies the absolute error of p ln x into a relative one
            double w = Math.Abs(MultiFD.ToDouble(p) * Math.Log(Math.Max(1e-300, Math.Abs(MultiFD.ToDouble(x)))));
            if(double.IsInfinity(w) || double.IsNaN(w)) w = 1e15;
            More(1 + (int)(Math.Log10(Math.Max(1, w)) / MultiID.muDMax));
            r = ExpF(p * LnF(x));
         }
         Calc.fMC = mc; MultiID.mMax = mm;
         MultiFD.NormF(r);
         return r;
      }

      //---------------------------------------------------------------------
      // List functions on reals: the result goes to slot zI at the working precision
      //---------------------------------------------------------------------
      static void Put(MultiF r, int zI, bool ex, int mc, int mm)
      {
         if(!(r is null)) Calc.SetToN(r, zI);
         Leave(ex, mc, mm);
         Calc.NormN(zI);
      }

      public static void SetToNM(MultiF x, MultiF z) { MultiFD.SetToF(x, z); }
      public static void NormNM(MultiF z)
      {
         MultiFD.NormF(z);
         if(z is MultiC) MultiFD.NormF(((MultiC)z).I);
      }

      // the integer part of slot zI, its super-digits laid out with C = 0 for XICommon
      public static void RIntSIN(int zI)
      {
         MultiN z = Common.nList[zI];
         MultiF t = new MultiF(z.N);
         MultiFD.IntF(z, t);
         int sh = (int)Math.Max(0, t.C);
         int[] v = new int[t.N + sh + 1];
         Array.Copy(t.V, 0, v, sh, t.N);
         z.V = v; z.M = v.Length - 1; z.N = t.N + sh; z.C = 0; z.S = t.S && !Zero(t);
      }

      // a random integer between the slots' values, both included
      static Random rng = new Random();
      public static void RRIntN(int yI, int zI)
      {
         MultiF a = CeilF(Common.nList[yI]), b = FloorF(Common.nList[zI]);
         if(a > b) { a = CeilF(Common.nList[zI]); b = FloorF(Common.nList[yI]); }
         if(a > b) { MultiID.MuWriteErr("RInt: no integer lies in the range"); return; }
         BigInteger lo = ToBigInt(a), span = ToBigInt(b) - lo + 1;
         byte[] rb = new byte[span.ToByteArray().Length + 8];
         rng.NextBytes(rb);
         rb[rb.Length - 1] = 0;
         BigInteger r = new BigInteger(rb) % span;
         Calc.SetToN(FromBig(lo + r), zI);
      }

      public static void Mod(MultiF x, MultiF y, MultiF z)
      {
         bool ex; int mc, mm;
         Enter(out ex, out mc, out mm);
         MultiF r = ModF(x, y);
         Leave(ex, mc, mm);
         MultiFD.SetToF(r, z);
         MultiFD.NormF(z);
      }

      public static void MaxN(MultiF x, MultiF y, int zI) { Calc.SetToN(x >= y ? x : y, zI); }

      public static void AddN(MultiF x, MultiF y, int zI)
      {
         bool ex; int mc, mm;
         Enter(out ex, out mc, out mm);
         Put(x + y, zI, ex, mc, mm);
      }

      public static void SinN(MultiF x, int zI)
      {
         bool ex; int mc, mm;
         Enter(out ex, out mc, out mm);
         MultiF s, c;
         SinCosF(x, Calc.degMode, out s, out c);
         Put(s, zI, ex, mc, mm);
      }

      public static void CosN(MultiF x, int zI)
      {
         bool ex; int mc, mm;
         Enter(out ex, out mc, out mm);
         MultiF s, c;
         SinCosF(x, Calc.degMode, out s, out c);
         Put(c, zI, ex, mc, mm);
      }

      // outside [-1, 1] the arcsine is complex
      public static void ASinN(MultiF x, int zI)
      {
         if(Abs(x) > MultiFD.fOne) { XCCalLst.ASinN(MultiCD.ToC(x), zI); return; }
         bool ex; int mc, mm;
         Enter(out ex, out mc, out mm);
         Put(FromRadF(ASinF(x)), zI, ex, mc, mm);
      }

      // the logarithm of a negative number is complex
      public static void LnN(MultiF x, int zI)
      {
         if(x.S || Zero(x)) { XCCalLst.LnLN(MultiCD.ToC(x), false, zI); return; }
         bool ex; int mc, mm;
         Enter(out ex, out mc, out mm);
         Put(LnF(x), zI, ex, mc, mm);
      }

      public static void PowNF(MultiF b, MultiF p, MultiF z)
      {
         bool ex; int mc, mm;
         Enter(out ex, out mc, out mm);
         MultiF r = PowF(b, p);
         Leave(ex, mc, mm);
         MultiFD.SetToF(r, z);
         MultiFD.NormF(z);
      }

      // the binomial coefficient of x over a whole y: exact for integral x
      public static void BinoN(MultiF x, MultiF y, int zI)
      {
         if(!IsIntF(y)) { MultiID.MuWriteErr("Bino: the second argument must be an integer"); return; }
         bool ex; int mc, mm;
         Enter(out ex, out mc, out mm);
         MultiF r;
         if(y.S) r = new MultiF(1);
         else
         {
            BigInteger k = ToBigInt(y);
            if(IsIntF(x))
            {
               BigInteger n = ToBigInt(x), c = BigInteger.One;
               for(BigInteger i = 1; i <= k && !c.IsZero; i++) c = c * (n - k + i) / i;
               r = FromBig(c);
            }
            else
            {
               int p = Calc.fMC;
               More(1 + (int)(BigInteger.Log10(k + 1) / MultiID.muDMax));
               r = Int(1);
               for(BigInteger i = 1; i <= k; i++) r = r * (x - FromBig(k - i)) / FromBig(i);
               Calc.fMC = p;
            }
         }
         Put(r, zI, ex, mc, mm);
      }

      //---------------------------------------------------------------------
      // Factorials: Fac multiplies exactly (up to 20000!, whose exact product takes a second;
      // beyond, as FacS), FacS in floating point at the working precision. With MFlag the
      // product is taken modulo the list value FMB (slot fMBI).
      //---------------------------------------------------------------------
      static BigInteger Prod(BigInteger a, BigInteger b, BigInteger step)
      { // a (a - step) (a - 2 step) ... down to b (b > 0), by halves so the factors stay even
         if(a < b) return BigInteger.One;
         BigInteger n = (a - b) / step;
         if(n < 16)
         {
            BigInteger r = BigInteger.One;
            for(BigInteger i = a; i >= b; i -= step) r *= i;
            return r;
         }
         BigInteger mid = a - (n / 2) * step;
         return Prod(a, mid, step) * Prod(mid - step, b, step);
      }
      static bool Modulus(int fMBI, out BigInteger m)
      {
         m = BigInteger.Zero;
         MultiN f = Common.nList[fMBI];
         if(f.Rs != 0 || !MultiFD.ZTestF(f.I) || f.S || Zero(f) || !IsIntF(f))
         {
            MultiID.MuWriteErr("FMB must be a positive integer");
            return false;
         }
         m = ToBigInt(f);
         return true;
      }
      static BigInteger ProdMod(BigInteger a, BigInteger step, BigInteger m)
      {
         BigInteger r = BigInteger.One % m;
         for(BigInteger i = a; i > 0 && !r.IsZero; i -= step) r = r * i % m;
         return r;
      }

      public static void FacN(MultiF x, int zI, bool MFlag, int fMBI)
      {
         BigInteger n, m = BigInteger.One;
         if(!NonNegInt(x, "Fac", out n)) return;
         if(MFlag && !Modulus(fMBI, out m)) return;
         if(!MFlag && n > 20000) { FacSN(x, zI, false, fMBI); return; }
         bool ex; int mc, mm;
         Enter(out ex, out mc, out mm);
         Put(FromBig(MFlag ? ProdMod(n, 1, m) : Prod(n, 1, 1)), zI, ex, mc, mm);
      }

      public static void FacSN(MultiF x, int zI, bool MFlag, int fMBI)
      {
         BigInteger n, m;
         if(!NonNegInt(x, "FacS", out n)) return;
         if(MFlag) { FacN(x, zI, true, fMBI); return; }
         bool ex; int mc, mm;
         Enter(out ex, out mc, out mm);
         // each product rounds once: log n more digits cover them
         More(1 + (int)(BigInteger.Log10(n + 1) / MultiID.muDMax));
         MultiF r = Int(1);
         for(long i = 2; i <= (long)n; i++)
         {
            r = r * Int(i);
            if((i & 0xFFFF) == 0) { MultiID.MuInterrupt(); if(MultiID.muAbort) break; }
         }
         Put(r, zI, ex, mc, mm);
      }

      // the multifactorial x!y = x (x - y) (x - 2y) ..., down to the last positive factor
      public static void Fac2N(MultiF x, MultiF y, int zI, bool MFlag)
      {
         BigInteger n, k, m = BigInteger.Zero;
         if(!NonNegInt(x, "Fac2", out n) || !NonNegInt(y, "Fac2", out k)) return;
         if(k.IsZero) { MultiID.MuWriteErr("Fac2: the step must be positive"); return; }
         if(MFlag)
         {
            int fMBI;
            if(!Common.FMBIok(zI, out fMBI) || !Modulus(fMBI, out m)) return;
         }
         bool ex; int mc, mm;
         Enter(out ex, out mc, out mm);
         BigInteger r = MFlag ? ProdMod(n, k, m) : n.IsZero ? BigInteger.One : Prod(n, n - (n - 1) / k * k, k);
         Put(FromBig(r), zI, ex, mc, mm);
      }

      //---------------------------------------------------------------------
      // Fibonacci numbers: F(t) = (phi^t - cos(Pi t) phi^-t) / sqrt 5 continues them to all t
      //---------------------------------------------------------------------
      public static BigInteger FibBig(long n)
      { // fast doubling: F(2k) = F(k) (2 F(k+1) - F(k)), F(2k+1) = F(k)^2 + F(k+1)^2
         if(n < 0) { BigInteger f = FibBig(-n); return (n & 1) == 0 ? -f : f; }
         BigInteger a = 0, b = 1;
         for(int bit = 62; bit >= 0; bit--)
         {
            BigInteger c = a * (2 * b - a), d = a * a + b * b;
            if(((n >> bit) & 1) != 0) { a = d; b = c + d; } else { a = c; b = d; }
         }
         return a;
      }
      public static MultiF LnPhiF()
      {
         MultiF s = new MultiF(Calc.fMC);
         MultiFD.SqRootF(Int(5), s);
         return LnF((s + 1) * Half());
      }

      // the inverse of F(t): t in [0, 1] for 0 <= x <= 1, else t >= 2, by Newton's method
      public static void AFibN(MultiF x, int zI)
      {
         if(x.S) { MultiID.MuWriteErr("AFib: the argument must not be negative"); return; }
         bool ex; int mc, mm;
         Enter(out ex, out mc, out mm);
         More(1);
         MultiF lp = LnPhiF(), pi = PiF(), r5 = new MultiF(Calc.fMC);
         MultiFD.SqRootF(Int(5), r5);
         bool low = x <= MultiFD.fOne;
         double t0 = low ? MultiFD.ToDouble(x) : Math.Max(2, MultiFD.ToDouble(LnF(x * r5) / lp));
         MultiF t = new MultiF(Calc.fMC);
         t &= t0;
         for(int it = 0; it < 200; it++)
         {
            MultiF ep = ExpF(t * lp), em = Int(1) / ep, s, c;
            SinCosF(pi * t, false, out s, out c);
            MultiF f = (ep - c * em) / r5 - x;
            MultiF df = (lp * ep + (pi * s + lp * c) * em) / r5;
            MultiF dt = f / df;
            t = t - dt;
            if(low ? t.S : t < MultiFD.fTwo) t &= low ? new MultiF(1) : Int(2);
            if(Zero(dt) || Mag(dt) < Mag(t) - Calc.fMC + 1) break;
         }
         Put(t, zI, ex, mc, mm);
      }

      // the index n of a Fibonacci number x = F(n) (the smaller for 1), or -1
      static long FibIndex(MultiF x)
      {
         if(x.S || !IsIntF(x)) return -1;
         BigInteger v = ToBigInt(x);
         if(v < 2) return (long)v;
         double lnv = BigInteger.Log(v);
         long n = (long)Math.Round((lnv + Math.Log(Math.Sqrt(5))) / Math.Log((1 + Math.Sqrt(5)) / 2));
         for(long k = Math.Max(0, n - 1); k <= n + 1; k++) if(FibBig(k) == v) return k;
         return -1;
      }
      // IsFib: 1 when the value is a Fibonacci number, else 0
      public static void RIsFibN(int zI)
      {
         Calc.SetToN(Int(FibIndex(Common.nList[zI]) >= 0 ? 1 : 0), zI);
      }
      // IsFib2: the index n of a Fibonacci number F(n), else -1
      public static void RIsFib2N(int zI)
      {
         Calc.SetToN(Int(FibIndex(Common.nList[zI])), zI);
      }

      public static void GCD(MultiF a, MultiF b, MultiF z)
      {
         if(!IsIntF(a) || !IsIntF(b)) { MultiID.MuWriteErr("GCD: the arguments must be integers"); return; }
         MultiFD.SetToBigF(BigInteger.GreatestCommonDivisor(ToBigInt(a), ToBigInt(b)), z, int.MaxValue);
      }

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

      //---------------------------------------------------------------------
      // Special functions on real scalars: Gam1, the Lerch forms and Ri, and Euler's constant.
      // They share the value-level work of XCCalLst's special functions.
      //---------------------------------------------------------------------

      // Gam1 is the reciprocal gamma function 1/gamma(x), 0 at the poles of gamma
      public static void GamN1(MultiF x, int zI)
      {
         MultiC c = MultiCD.ToC(x);
         XCCalLst.Put(zI, true, () =>
         {
            if(XCCalLst.IsInt(c) && (c.S || MultiFD.ZTestF(c))) return XCCalLst.Cx(0);
            return 1 / XCCalLst.Gam(c);
         });
      }

      // The Lerch transcendent Phi(x, s, a) = sum x^n/(n+a)^s of real arguments (LerchT with
      // T), and the cosine and sine sums sum cos(2 pi n x)/(n+a)^s and sum sin(2 pi n x)/(n+a)^s,
      // the real and imaginary parts of Lerch's zeta function. T takes |n+a|^-s in place of
      // (n+a)^-s, leaving out the term with n+a = 0, so that a < 0 keeps the values real.
      public static void Lerch(MultiF x, MultiF s, MultiF a, bool T, int zI) { LerchF(x, s, a, T, 0, zI); }
      public static void Lerch1(MultiF x, MultiF s, MultiF a, bool T, int zI) { LerchF(x, s, a, T, 1, zI); }
      public static void Lerch2(MultiF x, MultiF s, MultiF a, bool T, int zI) { LerchF(x, s, a, T, 2, zI); }
      static void LerchF(MultiF x, MultiF s, MultiF a, bool T, int form, int zI)
      {
         MultiC cx = MultiCD.ToC(x), cs = MultiCD.ToC(s), ca = MultiCD.ToC(a);
         XCCalLst.Put(zI, T || !(a.S || MultiFD.ZTestF(a)), () => XCCalLst.LerchForm(cx, cs, ca, T, form));
      }

      // the Riemann-Siegel Z function of t
      public static void RiN(MultiF x, int zI)
      {
         MultiC c = MultiCD.ToC(x);
         XCCalLst.Put(zI, true, () => XCCalLst.RiemannSiegelZ(c));
      }

      //---------------------------------------------------------------------
      // Euler's constant by Brent and McMillan's Bessel function method: with
      // B_k = (n^k/k!)^2, A_k = (A_(k-1) n^2/k + B_k)/k, A_0 = -ln n, gamma = sum A_k / sum B_k
      // up to an error of e^-4n. It is kept, and recomputed only when the precision grows.
      //---------------------------------------------------------------------
      static MultiF eulerG;
      static int eulerGP;
      public static int GetEulerGPtr()
      {
         if(eulerGP < Calc.fMC)
         {
            int p = Calc.fMC, mm = MultiID.mMax;
            More(1);
            int n = (int)Math.Ceiling(Calc.fMC * MultiID.muDMax * Math.Log(10) / 4) + 1;
            int K = (int)Math.Ceiling(3.5911 * n) + 1;
            MultiF nn = new MultiF(Calc.fMC), a = new MultiF(Calc.fMC), b = new MultiF(Calc.fMC);
            nn &= n;
            nn = nn * n;
            a &= (MultiF)XCCalLst.Ln(XCCalLst.Cx(nn));
            a = a / -2;
            b &= 1;
            MultiF u = a, v = b;
            for(int k = 1; k <= K; k++)
            {
               b = b * nn / k / k;
               a = (a * nn / k + b) / k;
               u = u + a;
               v = v + b;
            }
            eulerG = u / v;
            Calc.fMC = p;
            MultiID.mMax = mm;
            eulerGP = p;
         }
         int i;
         Common.LFind("EulerG", out i);
         if(i == 0) Common.InitNAdd(1, "EulerG", out i);
         Calc.SetToN(eulerG, i);
         Calc.NormN(i);
         return i;
      }
   }
}
