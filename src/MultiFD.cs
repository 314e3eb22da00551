/*
 * Implements the arithmetic behind MultiF on arrays of base 10^8 super-digits, stored lowest
 * first, with a long exponent C and a separate sign. Every result passes through Store, which
 * trims zero digits at both ends and rounds half up to the working precision from Prec. Addition
 * aligns both operands in one array. Multiplication uses schoolbook or Hartley-transform
 * convolution. Division and square root refine a double estimate by Newton steps at doubling
 * precision, each step built from MulP and AddP. Parse and FormatF convert to and from text in
 * MultiID's bases, going through BigInteger when the base is not 10.
 */
using System;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;
using System.Windows.Forms;

namespace MyNamespace
{
   /// <summary>
   /// Operations on MultiF (real floats) and their constants. A value is
   /// (S ? -1 : 1) x (sum of V[k] baseM^k, k &lt; N) x baseM^C; results are rounded to Calc.fMC
   /// super-digits. Long products use the Fast Hartley Transform.
   /// </summary>
   public class MultiFD
   {
      public static MultiF fZero = new MultiF(1);
      public static MultiF fOne = Int(1);
      public static MultiF fTwo = Int(2);
      public static MultiF fMOne = Int(-1);
      public static bool expanded;       // true while a function works with guard super-digits
      public static int fGuard = 2;      // guard super-digits added by XPCalLst.Expand
      public static int fRound = 50000000; // 0 = truncate the display, else round it
      public static int fTn = 1;         // super-digits left out of the display
      public static bool scieN;          // always write scientific notation
      public static bool writeExtra;     // mark a display that leaves digits out with "..."
      public static int fhtMin = 64;     // shortest operand (super-digits) that FHT multiplies

      /// <summary>
      /// Each V entry lies in 0 to B - 1. Eight-digit decimal groups map one to one onto
      /// super-digits, which Parse, SetToBigF and Digits10 depend on.
      /// </summary>
      const int B = 100000000;

      /// <summary>
      /// Builds a fresh MultiF on each call, so the int overloads can reuse the general routines.
      /// </summary>
      static MultiF Int(int i) { MultiF f = new MultiF(1); SetTo1F(i, f); return f; }
      /// <summary>
      /// At least 1, so Store keeps at least one digit when it rounds.
      /// </summary>
      static int Prec() { return Calc.fMC < 1 ? 1 : Calc.fMC; }

      //---------------------------------------------------------------------
      // Storing: digits d[0..n-1] (lowest first, d is scratch) times B^c, rounded to p digits
      //---------------------------------------------------------------------
      static void Store(int[] d, int n, long c, bool s, MultiF z, int p)
      {
         while(n > 0 && d[n-1] == 0) n--;
         // Leading zero digits were dropped above, so n == 0 means zero, which is stored in
         // ClearF's form with the sign cleared.
         if(n == 0) { ClearF(z); return; }
         int lo = 0;
         if(n > p)
         {
            // Keeps the p highest digits. d[lo-1], the highest digit dropped, decides rounding,
            // which is half up in magnitude because the sign is kept apart.
            lo = n - p;
            if(d[lo-1] >= B/2)
            {
               int i = lo;
               // Carries through a run of B - 1 digits. Example: p = 2, n = 3, d = {60000000,
               // 99999999, 99999999} gives lo = 1; both kept digits roll to 0, i reaches n, and
               // the result is 1 times B^(c + 3).
               while(i < n && d[i] == B - 1) { d[i] = 0; i++; }
               if(i == n) { Grow(z, 1); z.V[0] = 1; z.N = 1; z.C = c + n; z.S = s; return; }
               d[i]++;
            }
         }
         while(d[lo] == 0) lo++;
         // Low zero digits are skipped and counted into C, so V never ends in zeros at the bottom.
         // d is written in place, so callers pass a scratch array.
         Grow(z, n - lo);
         Array.Copy(d, lo, z.V, 0, n - lo);
         z.N = n - lo; z.C = c + lo; z.S = s;
      }
      static void Grow(MultiSI z, int n)
      {
         // Grow replaces the array only when it is too short and copies nothing, so callers fill
         // all n digits afterwards.
         if(z.V.Length < n) { z.V = new int[n]; z.M = n - 1; }
      }
      /// <summary>
      /// N can count leading zero digits, for example after SetToSIF copies a MultiSI, so the
      /// routines measure with Top.
      /// </summary>
      static int Top(MultiF x)
      { // digits in use, leading zeros left out; 0 for zero
         int n = x.N;
         while(n > 0 && x.V[n-1] == 0) n--;
         return n;
      }

      /// <summary>
      /// Zero is V[0] = 0, N = 1, C = 0 with the sign unset.
      /// </summary>
      public static void ClearF(MultiF z) { z.V[0] = 0; z.N = 1; z.C = 0; z.S = false; }
      public static bool ZTestF(MultiF x) { return Top(x) == 0; }
      /// <summary>
      /// Zero keeps S false, so there is no negative zero.
      /// </summary>
      public static void ChSF(MultiF z) { if(Top(z) > 0) z.S = !z.S; }
      /// <summary>
      /// Copy gives Store a scratch array, so rounding does not alter z's digits before they are
      /// written back.
      /// </summary>
      public static void NormF(MultiF z) { Store(Copy(z), z.N, z.C, z.S, z, Prec()); }
      static int[] Copy(MultiF x) { int[] d = new int[x.N + 1]; Array.Copy(x.V, d, x.N); return d; }

      public static void SetToF(MultiF x, MultiF z)
      {
         // A value copied onto itself is left as it is.
         if(object.ReferenceEquals(x, z)) return;
         // At least one digit is copied, so zero keeps a V[0]. Leading zeros above Top are not
         // copied.
         int n = Math.Max(Top(x), 1);
         Grow(z, n);
         Array.Copy(x.V, z.V, n);
         z.N = n; z.C = x.C; z.S = x.S && Top(x) > 0;
      }
      public static void SetToSIF(MultiSI x, MultiF z)
      {
         // A plain MultiSI has no exponent, so it is taken as an integer with C = 0.
         if(x is MultiF) { SetToF((MultiF)x, z); return; }
         int n = Math.Max(x.N, 1);
         Grow(z, n);
         Array.Copy(x.V, z.V, n);
         z.N = n; z.C = 0; z.S = x.S;
      }
      public static void SetTo1F(int d1, MultiF z) { SetToExF(d1, z); }
      public static void SetToExF(long ext, MultiF z)
      {
         // The magnitude is formed as -(ext + 1) + 1 in ulong, which also handles long.MinValue,
         // whose negation does not fit in a long.
         ulong u = ext < 0 ? (ulong)(-(ext + 1)) + 1 : (ulong)ext;
         int[] d = new int[MultiID.sdInLong];
         for(int i = 0; i < MultiID.sdInLong; i++) { d[i] = (int)(u % B); u /= B; }
         // The precision equals the digit count, so Store never rounds a long; it only trims
         // zeros.
         Store(d, MultiID.sdInLong, 0, ext < 0, z, MultiID.sdInLong);
      }
      public static void SetToDbF(double db, MultiF z)
      {
         // NaN and infinities report an error and leave z at zero.
         if(double.IsNaN(db) || double.IsInfinity(db)) { MultiID.MuWriteErr("Not a finite number"); ClearF(z); return; }
         int k;
         // The round-trip string reads back as the same double. It is parsed in base 10 with at
         // least 3 super-digits, whatever Prec is.
         Parse(db.ToString("R", CultureInfo.InvariantCulture), 10, out k, z, Math.Max(Prec(), 3));
      }
      public static void SetToDeF(decimal de, MultiF z)
      {
         int k;
         // The decimal's string is exact, and 4 super-digits hold all 29 of a decimal's possible
         // significant digits.
         Parse(de.ToString(CultureInfo.InvariantCulture), 10, out k, z, Math.Max(Prec(), 4));
      }

      //---------------------------------------------------------------------
      // Conversions out
      //---------------------------------------------------------------------
      public static double ToDouble(MultiF x)
      {
         int n = Top(x);
         if(n == 0) return 0;
         double m = 0;
         // Only the top three super-digits feed the double; the skipped lower digits are accounted
         // for in the power of B. Example: n = 5 and C = -2 take V[4], V[3] and V[2] and scale by
         // B^0.
         for(int i = n - 1; i >= Math.Max(0, n - 3); i--) m = m * B + x.V[i];
         double r = m * Math.Pow(B, x.C + Math.Max(0, n - 3));
         return x.S ? -r : r;
      }
      public static void Get1F(out int n, MultiF x)
      { // the integer part as an int
         n = 0;
         int t = Top(x);
         // The digit positions above the point (t + C) are checked against MultiID.sdInInt. On an
         // error, n stays 0.
         if(t + x.C > MultiID.sdInInt) { MultiID.MuWriteErr("Number is too large for an integer"); return; }
         long v = 0;
         // Digits below the point (i + C < 0) are skipped, truncating towards zero. Example: 3.5
         // is V = {50000000, 3}, C = -1; only V[1] is taken, giving n = 3.
         for(int i = t - 1; i >= 0; i--) if(i + x.C >= 0) v = v * B + x.V[i];
         // A positive C appends that many zero super-digits.
         for(long c = x.C; c > 0; c--) v *= B;
         if(x.S) v = -v;
         if(v > int.MaxValue || v < int.MinValue) { MultiID.MuWriteErr("Number is too large for an integer"); return; }
         n = (int)v;
      }
      public static void GetDbInF(out double db, double low, double high, MultiF z)
      {
         // An out-of-range value is reported, but db still holds it.
         db = ToDouble(z);
         if(db < low || db > high) { MultiID.MuWriteErr("Number is outside [" + low + ", " + high + "]"); }
      }
      public static BigInteger ToBig(MultiF x)
      { // the mantissa as an integer, signed; the value is that times B^C
         BigInteger r = BigInteger.Zero;
         // The result ignores C; DigitsB applies the exponent itself.
         for(int i = Top(x) - 1; i >= 0; i--) r = r * B + x.V[i];
         return x.S ? -r : r;
      }
      public static void SetToBigF(BigInteger v, MultiF z, int p)
      {
         bool s = v.Sign < 0;
         v = BigInteger.Abs(v);
         string t = v.ToString(CultureInfo.InvariantCulture);
         // Each group of 8 decimal digits from the right forms one super-digit. Example:
         // "123456789" gives n = 2, d = {23456789, 1}.
         int n = (t.Length + 7) / 8;
         int[] d = new int[n + 1];
         for(int i = 0; i < n; i++)
         {
            int end = t.Length - 8*i, start = Math.Max(0, end - 8);
            d[i] = int.Parse(t.Substring(start, end - start), CultureInfo.InvariantCulture);
         }
         Store(d, n, 0, s, z, p);
      }

      //---------------------------------------------------------------------
      // Comparison: CompFF(x, y) is the sign of y - x, so MultiZ's x < y is CompFF(y, x) < 0
      //---------------------------------------------------------------------
      public static int CompFF(MultiF x, MultiF y) { return Cmp(y, x); }
      static int Cmp(MultiF x, MultiF y)
      { // sign of x - y
         int nx = Top(x), ny = Top(y);
         // Zero has sign 0 whatever its S flag, so it sorts between negatives and positives.
         int sx = nx == 0 ? 0 : (x.S ? -1 : 1), sy = ny == 0 ? 0 : (y.S ? -1 : 1);
         if(sx != sy) return sx < sy ? -1 : 1;
         if(sx == 0) return 0;
         // For two negatives the larger magnitude is the smaller value, hence the factor sx.
         return sx * CmpMag(x, nx, y, ny);
      }
      static int CmpMag(MultiF x, int nx, MultiF y, int ny)
      {
         // nx and ny come from Top, so the top digits are nonzero, and C + n alone decides
         // whenever it differs.
         long tx = x.C + nx, ty = y.C + ny;
         if(tx != ty) return tx < ty ? -1 : 1;
         // Walks from the top down to the lower C, reading a missing position as 0. Example: 1 (V
         // = {1}, C = 0) against 1.5 (V = {50000000, 1}, C = -1): the digits at 0 match, and at -1
         // the 0 loses.
         for(long e = tx - 1; e >= Math.Min(x.C, y.C); e--)
         {
            int a = e >= x.C ? x.V[e - x.C] : 0, b = e >= y.C ? y.V[e - y.C] : 0;
            if(a != b) return a < b ? -1 : 1;
         }
         return 0;
      }

      //---------------------------------------------------------------------
      // Add and subtract
      //---------------------------------------------------------------------
      public static void AddF(MultiF x, MultiF y, MultiF z) { AddP(x, x.S, y, y.S, z, Prec()); }
      /// <summary>
      /// y's sign is passed inverted rather than negating y, so y is not changed.
      /// </summary>
      public static void SubF(MultiF x, MultiF y, MultiF z) { AddP(x, x.S, y, !y.S, z, Prec()); }
      public static void RAddF(MultiF x, MultiF z) { AddF(z, x, z); }
      public static void Add1F(MultiF x, int d1, MultiF z) { AddF(x, Int(d1), z); }

      static void AddP(MultiF x, bool xs, MultiF y, bool ys, MultiF z, int p)
      {
         int nx = Top(x), ny = Top(y);
         // y is left out when its top lies more than p + 2 super-digits below x's top, and x is
         // only rounded into z. The next line is the mirror case.
         if(ny == 0 || (nx > 0 && y.C + ny < x.C + nx - p - 2)) { Store(Copy(x), nx, x.C, xs, z, p); return; }
         if(nx == 0 || x.C + nx < y.C + ny - p - 2) { Store(Copy(y), ny, y.C, ys, z, p); return; }
         long lo = Math.Min(x.C, y.C), top = Math.Max(x.C + nx, y.C + ny);
         // The extra slot takes the carry out of an addition.
         int len = (int)(top - lo) + 1;
         int[] a = new int[len], b = new int[len];
         // Both operands are copied into their own arrays at offset C - lo, so z may be the same
         // object as x or y.
         Array.Copy(x.V, 0, a, (int)(x.C - lo), nx);
         Array.Copy(y.V, 0, b, (int)(y.C - lo), ny);
         bool s = xs;
         if(xs == ys)
         {
            int carry = 0;
            for(int i = 0; i < len; i++) { int t = a[i] + b[i] + carry; carry = t >= B ? 1 : 0; a[i] = carry == 1 ? t - B : t; }
         }
         else
         {
            int c = CmpMag(x, nx, y, ny);
            // Equal magnitudes with opposite signs give exact zero.
            if(c == 0) { ClearF(z); return; }
            // The smaller magnitude is always taken from the larger, which also gives the sign, so
            // no borrow leaves the top.
            if(c < 0) { int[] t = a; a = b; b = t; s = ys; }
            int borrow = 0;
            for(int i = 0; i < len; i++) { int t = a[i] - b[i] - borrow; borrow = t < 0 ? 1 : 0; a[i] = borrow == 1 ? t + B : t; }
         }
         Store(a, len, lo, s, z, p);
      }

      //---------------------------------------------------------------------
      // Multiply: schoolbook, or the Fast Hartley Transform for long operands
      //---------------------------------------------------------------------
      public static void MulF(MultiF x, MultiF y, MultiF z) { MulP(x, y, z, Prec()); }
      public static void SqF(MultiF x, MultiF z) { MulF(x, x, z); }
      public static void Mul1F(MultiF x, int d1, MultiF z) { MulF(x, Int(d1), z); }
      public static void RMul1F(int d1, MultiF z) { Mul1F(z, d1, z); }

      static void MulP(MultiF x, MultiF y, MultiF z, int p)
      {
         int nx = Top(x), ny = Top(y);
         if(nx == 0 || ny == 0) { ClearF(z); return; }
         // digits far below the result's precision cannot change it
         int ox = Math.Max(0, nx - (p + 2)), oy = Math.Max(0, ny - (p + 2));
         // Example: p = 4 and nx = 10 give ox = 4, so only x's top 6 digits enter the product. The
         // rest are truncated, and the exponent is raised by ox.
         int na = nx - ox, nb = ny - oy;
         int[] r;
         // The transform is used when forced, or when allowed and the shorter kept operand has at
         // least fhtMin digits.
         if(MultiID.forceFHT || (MultiID.allowFHT && Math.Min(na, nb) >= fhtMin))
            r = MulFHT(x.V, ox, na, y.V, oy, nb);
         else
            r = MulSchool(x.V, ox, na, y.V, oy, nb);
         // Exponents add and the signs combine by inequality. r is a new array, so z may be x or
         // y.
         Store(r, na + nb, x.C + ox + y.C + oy, x.S != y.S, z, p);
      }
      static int[] MulSchool(int[] a, int oa, int na, int[] b, int ob, int nb)
      {
         int[] r = new int[na + nb + 1];
         for(int i = 0; i < na; i++)
         {
            long ai = a[oa + i], carry = 0;
            // Zero digits add nothing and are skipped.
            if(ai == 0) continue;
            for(int j = 0; j < nb; j++)
            {
               // r[i + j] < B and the digit product is below B^2 = 10^16, so t fits well within a
               // long.
               long t = r[i + j] + ai * b[ob + j] + carry;
               carry = t / B; r[i + j] = (int)(t - carry * B);
            }
            // The row's last carry is pushed into higher positions until it runs out.
            for(int k = i + nb; carry != 0; k++) { long t = r[k] + carry; carry = t / B; r[k] = (int)(t - carry * B); }
         }
         return r;
      }
      static int[] MulFHT(int[] a, int oa, int na, int[] b, int ob, int nb)
      {
         // each super-digit is split into pieces of 10^4, or of 10^2 when the transform is so
         // long that 10^4 pieces would lose precision in double sums
         int len = na + nb;
         // Small pieces are chosen once len exceeds 2^18 super-digits; per is the number of pieces
         // per super-digit and pb is their radix.
         bool small = 2L * len > (1L << 19);
         int per = small ? 4 : 2, pb = small ? 100 : 10000;
         // n becomes the smallest power of two holding per * len pieces, the full product length,
         // so the cyclic convolution does not wrap.
         int n = 1;
         while(n < per * len) n <<= 1;
         double[] fa = Split(a, oa, na, n, per, pb), fb = Split(b, ob, nb, n, per, pb);
         FHT(fa); FHT(fb);
         double[] fc = new double[n];
         for(int k = 0; k < n; k++)
         {
            // nk is the mirrored index (n - k) mod n. Combining both transforms at k and nk gives
            // the Hartley transform of the convolution.
            int nk = (n - k) & (n - 1);
            fc[k] = 0.5 * (fa[k] * (fb[k] + fb[nk]) + fa[nk] * (fb[k] - fb[nk]));
         }
         // A second FHT inverts the transform up to the factor n, which the division by n below
         // removes.
         FHT(fc);
         int[] r = new int[len + 1];
         double carry = 0;
         for(int k = 0; k < per * len; k++)
         {
            // Rounding to the nearest integer removes the floating-point error; carries are then
            // taken in base pb.
            double t = Math.Round(fc[k] / n) + carry;
            carry = Math.Floor(t / pb);
            int piece = (int)(t - carry * pb);
            int idx = k / per, pos = k % per;
            // Piece k adds to super-digit k / per with weight pb^(k % per). Example: per = 2, pb =
            // 10000, k = 5 adds to r[2] times 10000.
            r[idx] += piece * (pos == 0 ? 1 : pos == 1 ? pb : pos == 2 ? pb * pb : pb * pb * pb);
         }
         return r;
      }
      static double[] Split(int[] a, int oa, int na, int n, int per, int pb)
      {
         double[] f = new double[n];
         for(int i = 0; i < na; i++)
         {
            int v = a[oa + i];
            // Pieces go lowest first, so piece i * per + j weighs pb^j within super-digit i.
            for(int j = 0; j < per; j++) { f[i * per + j] = v % pb; v /= pb; }
         }
         return f;
      }
      /// <summary>
      /// In-place Fast Hartley Transform, radix 2, decimation in time. Applied twice it gives the
      /// input times its length.
      /// </summary>
      public static void FHT(double[] f)
      {
         int n = f.Length;
         // Reorders f by bit-reversed index; n must be a power of two, which MulFHT ensures.
         for(int i = 1, j = 0; i < n; i++)
         {
            int bit = n >> 1;
            for(; (j & bit) != 0; bit >>= 1) j ^= bit;
            j ^= bit;
            if(i < j) { double t = f[i]; f[i] = f[j]; f[j] = t; }
         }
         double[] o = new double[n];
         // Each stage merges pairs of half-length transforms. The second half is copied to o first
         // because the butterfly reads it at k and at (half - k) mod half while f is overwritten.
         for(int len = 2; len <= n; len <<= 1)
         {
            int half = len >> 1;
            double th = 2 * Math.PI / len;
            double[] cs = new double[half], sn = new double[half];
            // Cosines and sines are recomputed for each stage length.
            for(int k = 0; k < half; k++) { cs[k] = Math.Cos(th * k); sn[k] = Math.Sin(th * k); }
            for(int s = 0; s < n; s += len)
            {
               Array.Copy(f, s + half, o, 0, half);
               for(int k = 0; k < half; k++)
               {
                  double e = f[s + k];
                  double t = cs[k] * o[k] + sn[k] * o[(half - k) & (half - 1)];
                  f[s + k] = e + t;
                  f[s + half + k] = e - t;
               }
            }
         }
      }

      //---------------------------------------------------------------------
      // Divide and square root, by Newton's method at growing precision
      //---------------------------------------------------------------------
      public static void DivF(MultiF x, MultiF y, MultiF z)
      {
         int p = Prec();
         // A zero divisor reports an error and gives zero.
         if(Top(y) == 0) { MultiID.MuWriteErr("Division by zero"); ClearF(z); return; }
         if(Top(x) == 0) { ClearF(z); return; }
         // The reciprocal and the first quotient carry two guard digits beyond p.
         MultiF r = Recip(y, p + 2);
         MultiF q = new MultiF(p + 2), t = new MultiF(2*p + 4);
         MulP(x, r, q, p + 2);
         // one correction step: q + r (x - q y)
         MulP(q, y, t, 2*p + 6);
         AddP(x, x.S, t, !t.S, t, 2*p + 6);
         // t is reused in place: first x - q y, then r times it.
         MulP(t, r, t, p + 2);
         // Only this final sum rounds to p.
         AddP(q, q.S, t, t.S, z, p);
      }
      public static void Div1F(MultiF x, int d1, MultiF z) { DivF(x, Int(d1), z); }

      static MultiF Recip(MultiF y, int p)
      {
         int n = Top(y);
         double d = 0;
         // Estimated in doubles from the top three digits: y is about d times B^e, so 1/y is about
         // (1/d) times B^-e. Example: n = 5 and C = -2 give e = 0.
         for(int i = n - 1; i >= Math.Max(0, n - 3); i--) d = d * B + y.V[i];
         long e = y.C + Math.Max(0, n - 3);
         MultiF r = new MultiF(p);
         SetToDbF(1.0 / d, r);
         // The estimate is made for the magnitude; y's sign is copied onto it.
         if(y.S) r.S = true;
         r.C -= e;
         MultiF t = new MultiF(p);
         // Each Newton step, r + r (1 - y r), roughly doubles the correct digits, so q doubles up
         // to p. Example: p = 10 runs passes at q = 4, 8 and 10.
         for(int q = 2; ; )
         {
            q = Math.Min(2*q, p);
            MulP(y, r, t, q + 2);              // y r, close to 1
            AddP(fOne, false, t, !t.S, t, q + 2); // 1 - y r
            MulP(r, t, t, q + 2);
            AddP(r, r.S, t, t.S, r, q + 2);
            if(q == p) break;
         }
         return r;
      }

      public static void SqRootF(MultiF x, MultiF z)
      {
         int p = Prec();
         int n = Top(x);
         if(n == 0) { ClearF(z); return; }
         // A negative input reports an error and gives zero.
         if(x.S) { MultiID.MuWriteErr("Square root of a negative number"); ClearF(z); return; }
         int m = Math.Min(n, 3);
         double d = 0;
         for(int i = n - 1; i >= n - m; i--) d = d * B + x.V[i];
         long e = x.C + n - m;
         // e is made even so that sqrt(B^e) = B^(e/2); an odd e moves one factor B into d.
         // Example: V = {2}, C = 1 gives d = 2 times 10^8, e = 0.
         if((e & 1) != 0) { d *= B; e--; }
         MultiF r = new MultiF(p + 2);        // 1/sqrt(x)
         // r converges to 1/sqrt(x), so the iteration needs no division.
         SetToDbF(1.0 / Math.Sqrt(d), r);
         r.C -= e / 2;
         MultiF t = new MultiF(p + 2);
         // Each pass is r + r (1 - x r^2) / 2, with precision doubling until p + 2.
         for(int q = 2; ; )
         {
            q = Math.Min(2*q, p + 2);
            MulP(r, r, t, q + 2);
            MulP(x, t, t, q + 2);               // x r^2, close to 1
            AddP(fOne, false, t, !t.S, t, q + 2);
            MulP(r, t, t, q + 2);
            DivHalf(t);
            AddP(r, r.S, t, t.S, r, q + 2);
            if(q == p + 2) break;
         }
         MultiF s = new MultiF(p + 2);
         MulP(x, r, s, p + 2);                 // s = x r, then s + r (x - s^2) / 2
         // s^2 is formed at 2p + 6 digits because x - s^2 nearly cancels.
         MulP(s, s, t, 2*p + 6);
         AddP(x, false, t, !t.S, t, 2*p + 6);
         MulP(r, t, t, p + 2);
         DivHalf(t);
         AddP(s, false, t, t.S, z, p);
      }
      public static void RSqRtF(MultiF z) { SqRootF(z, z); }
      static void DivHalf(MultiF t)
      { // t / 2, exact: times B/2 and one super-digit lower
         // A precision of t.N + 2 exceeds the product's at most t.N + 1 digits, so Store does not
         // round.
         MulP(t, Int(B / 2), t, t.N + 2);
         t.C -= 1;
      }

      //---------------------------------------------------------------------
      // Integer part (towards zero) and Lop (the lowest super-digit left out)
      //---------------------------------------------------------------------
      public static void IntF(MultiF x, MultiF z)
      {
         int n = Top(x);
         // A value with no digits below the point is already an integer.
         if(x.C >= 0 || n == 0) { SetToF(x, z); return; }
         // All digits lie below the point, so the integer part is 0.
         if(n + x.C <= 0) { ClearF(z); return; }
         int drop = (int)(-x.C);
         int[] d = new int[n - drop];
         Array.Copy(x.V, drop, d, 0, n - drop);
         // int.MaxValue precision means no rounding, so dropping the -C lowest digits truncates
         // towards zero. Example: 3.5 (V = {50000000, 3}, C = -1) keeps {3} with C = 0.
         Store(d, n - drop, 0, x.S, z, int.MaxValue);
      }
      public static void LopF(MultiF x, MultiF z)
      {
         int n = Top(x);
         if(n <= 1) { ClearF(z); return; }
         int[] d = new int[n - 1];
         Array.Copy(x.V, 1, d, 0, n - 1);
         // Example: 3B + 7 (V = {7, 3}, C = 0) becomes 3B (V = {3}, C = 1). A single digit or zero
         // gives zero.
         Store(d, n - 1, x.C + 1, x.S, z, int.MaxValue);
      }

      //---------------------------------------------------------------------
      // Reading a number: digits, an optional point and fraction, and for bases up to 14 an
      // optional exponent e[+-]digits (a power of the base). k is the count of characters read,
      // 0 when s does not start with a number.
      //---------------------------------------------------------------------
      public static void ValueF10(string s, out int k, MultiF z) { Parse(s, 10, out k, z, Math.Max(Prec(), MultiID.mMax)); }
      /// <summary>
      /// Reads in MultiID.baseI with at least MultiID.mMax super-digits of precision.
      /// </summary>
      public static void ValueF(string s, out int k, MultiF z) { Parse(s, MultiID.baseI, out k, z, Math.Max(Prec(), MultiID.mMax)); }

      static int DigitOf(char ch)
      {
         // A character's value is its index in MultiID.digits, ignoring case; a character not
         // found gives -1 and ends the number.
         return MultiID.digits.IndexOf(char.ToUpperInvariant(ch));
      }
      static void Parse(string s, int b, out int k, MultiF z, int p)
      {
         StringBuilder dig = new StringBuilder();
         int i = 0, frac = 0;
         bool neg = false;
         if(i < s.Length && (s[i] == '-' || s[i] == '+')) { neg = s[i] == '-'; i++; }
         bool any = false, point = false;
         for(; i < s.Length; i++)
         {
            int v = DigitOf(s[i]);
            // Only the first point is taken; frac counts the digits after it.
            if(s[i] == '.' && !point) { point = true; continue; }
            if(v < 0 || v >= b) break;
            dig.Append(s[i]); any = true;
            if(point) frac++;
         }
         // Without a digit nothing counts as read, not even a sign, and z is zero.
         if(!any) { k = 0; ClearF(z); return; }
         long ex = 0;
         // An 'e' with no digits after it is left unread, so k stops before it.
         if(b <= 14 && i < s.Length && (s[i] == 'e' || s[i] == 'E'))
         {
            int j = i + 1;
            bool eneg = false;
            if(j < s.Length && (s[j] == '-' || s[j] == '+')) { eneg = s[j] == '-'; j++; }
            int start = j;
            long ev = 0;
            for(; j < s.Length && DigitOf(s[j]) >= 0 && DigitOf(s[j]) < b; j++) ev = ev * b + DigitOf(s[j]);
            if(j > start) { ex = eneg ? -ev : ev; i = j; }
         }
         k = i;
         string ds = dig.ToString();
         // Each fraction digit lowers the exponent by one, so ds is an integer times b^e.
         long e = ex - frac;
         if(b == 10)
         {
            ds = ds.TrimStart('0');
            if(ds.Length == 0) { ClearF(z); return; }
            // r = e mod 8, kept nonnegative; r zeros are appended so the rest of the exponent is
            // whole super-digits. Example: "1.5" gives ds = "15", e = -1, r = 7, c = -1, d =
            // {50000000, 1}.
            long r = ((e % 8) + 8) % 8;
            ds = ds + new string('0', (int)r);
            long c = (e - r) / 8;
            int n = (ds.Length + 7) / 8;
            int[] d = new int[n + 1];
            for(int q = 0; q < n; q++)
            {
               int end = ds.Length - 8*q, start = Math.Max(0, end - 8);
               d[q] = int.Parse(ds.Substring(start, end - start), CultureInfo.InvariantCulture);
            }
            Store(d, n, c, neg, z, p);
            return;
         }
         // Other bases build the exact integer in a BigInteger.
         BigInteger num = BigInteger.Zero;
         foreach(char ch in ds) num = num * b + DigitOf(ch);
         if(neg) num = -num;
         if(e >= 0) { SetToBigF(num * BigInteger.Pow(b, (int)e), z, p); return; }
         BigInteger den = BigInteger.Pow(b, (int)(-e));
         // Precision stays at most two super-digits above Prec, even when p asks for more.
         int pp = Math.Min(p, Prec() + 2);
         // num is scaled by 10^(8 kk), which is B^kk, before the truncating division. kk adds to
         // pp + 2 the super-digits that den's extra length removes, and z.C then drops by kk to
         // undo the scale.
         int kk = pp + 2 + (den.ToString().Length - num.ToString().Length) / 8 + 1;
         if(kk < 0) kk = 0;
         SetToBigF(num * BigInteger.Pow(10, 8 * kk) / den, z, pp);
         z.C -= kk;
      }

      //---------------------------------------------------------------------
      // Writing a number in MultiID.baseO. On a display (box) the digits are limited by maxDis
      // and grouped by muDpG; a file gets every digit. fTn super-digits are left out, and the
      // last digit shown is rounded unless fRound is 0.
      //---------------------------------------------------------------------
      public static string FormatF(MultiF x, bool display) { return FormatF(x, display, scieN); }
      public static string FormatF(MultiF x, bool display, bool scie)
      {
         int b = MultiID.baseO;
         int n = Top(x);
         if(n == 0) return "0";
         // The super-digits kept after leaving fTn out are scaled by MultiID.muDMax.
         int avail = Math.Max(1, Calc.fMC - fTn) * MultiID.muDMax;
         int sig10 = display ? Math.Min(avail, MultiID.maxDis) : avail;
         // Converts the decimal digit count to base b; 1e-9 stops Floor losing a digit to
         // rounding. Example: sig10 = 16 and b = 2 give 16 times 3.32, so 53.
         int sig = Math.Max(1, (int)Math.Floor(sig10 * Math.Log(10) / Math.Log(b) + 1e-9));
         string ds; long e; bool cut;
         if(b == 10) Digits10(x, n, sig, out ds, out e, out cut);
         else DigitsB(x, n, b, sig, out ds, out e, out cut);
         StringBuilder sb = new StringBuilder();
         if(x.S) sb.Append('-');
         // Plain notation is used when the leading digit's exponent e lies from -6 to sig - 1 and
         // scientific notation is not forced.
         if(!scie && e >= -6 && e < sig)
         {
            // ip takes the digits up to position e, padding with zeros. For e < 0, fp starts with
            // -e - 1 zeros. Example: ds = "15", e = -2 gives 0.015.
            string ip = e < 0 ? "0" : (ds.Length > e + 1 ? ds.Substring(0, (int)e + 1) : ds + new string('0', (int)e + 1 - ds.Length));
            string fp = e < 0 ? new string('0', (int)(-e - 1)) + ds : (ds.Length > e + 1 ? ds.Substring((int)e + 1) : "");
            sb.Append(Group(ip, true, display));
            if(fp.Length > 0) sb.Append('.').Append(Group(fp, false, display));
         }
         else
         {
            sb.Append(ds[0]);
            if(ds.Length > 1) sb.Append('.').Append(Group(ds.Substring(1), false, display));
            string es = ToBase(BigInteger.Abs(e), b);
            // Bases up to 14 write e with a sign always shown; larger bases write *10^ with only a
            // minus. The exponent digits are in base b.
            sb.Append(b <= 14 ? "e" : "*10^").Append(e < 0 ? "-" : (b <= 14 ? "+" : "")).Append(es);
         }
         // cut is set when nonzero digits were dropped.
         if(writeExtra && cut) sb.Append("...");
         return sb.ToString();
      }
      static string Group(string s, bool fromRight, bool display)
      {
         int g = MultiID.muDpG;
         // Groups only on a display, with a positive group size, and for strings longer than one
         // group.
         if(!display || g <= 0 || s.Length <= g) return s;
         StringBuilder sb = new StringBuilder();
         for(int i = 0; i < s.Length; i++)
         {
            // Example: g = 3 turns "1234567" into "1,234,567".
            int pos = fromRight ? s.Length - i : i;
            if(i > 0 && pos % g == 0) sb.Append(',');
            sb.Append(s[i]);
         }
         return sb.ToString();
      }
      static void Digits10(MultiF x, int n, int sig, out string ds, out long e, out bool cut)
      {
         // The top super-digit is unpadded and the rest take 8 digits each, so s is the exact
         // decimal mantissa.
         StringBuilder sb = new StringBuilder(x.V[n-1].ToString(CultureInfo.InvariantCulture));
         for(int i = n - 2; i >= 0; i--) sb.Append(x.V[i].ToString("D8", CultureInfo.InvariantCulture));
         string s = sb.ToString();
         // e is the power of ten of s's first digit.
         e = s.Length - 1 + 8 * x.C;
         cut = false;
         if(s.Length > sig)
         {
            // Rounds half up on the first dropped digit when fRound is nonzero; otherwise the
            // digits are truncated.
            bool up = fRound != 0 && s[sig] >= '5';
            cut = s.Substring(sig).TrimEnd('0').Length > 0;
            char[] c = s.Substring(0, sig).ToCharArray();
            int i = sig - 1;
            if(up)
            {
               // Example: s = "19996" with sig = 3 rounds to "200", trimmed to "2". When every
               // digit is 9, the result is 1 followed by zeros and e grows.
               while(i >= 0 && c[i] == '9') { c[i] = '0'; i--; }
               if(i < 0) { s = "1" + new string(c); e++; }
               else { c[i]++; s = new string(c); }
            }
            else s = new string(c);
         }
         // Trailing zeros carry nothing once e is fixed.
         ds = s.TrimEnd('0');
         if(ds.Length == 0) ds = "0";
      }
      static void DigitsB(MultiF x, int n, int b, int sig, out string ds, out long e, out bool cut)
      {
         double top = 0;
         for(int i = n - 1; i >= Math.Max(0, n - 2); i--) top = top * B + x.V[i];
         double lg = Math.Log10(top) + 8.0 * (x.C + Math.Max(0, n - 2));
         // The double estimate of the leading exponent may be off by one; the loop below corrects
         // it.
         e = (long)Math.Floor(lg / Math.Log10(b));
         BigInteger m = BigInteger.Abs(ToBig(x));
         string s = "";
         cut = false;
         for(int tries = 0; tries < 3; tries++)
         {
            // q = |x| times b^(sig - 1 - e), rounded, should have exactly sig digits; x's value is
            // m times 10^(8C).
            long k = sig - 1 - e;
            BigInteger num = m, den = BigInteger.One;
            if(x.C >= 0) num *= BigInteger.Pow(10, (int)(8 * x.C)); else den *= BigInteger.Pow(10, (int)(-8 * x.C));
            if(k >= 0) num *= BigInteger.Pow(b, (int)k); else den *= BigInteger.Pow(b, (int)(-k));
            BigInteger rem;
            BigInteger q = BigInteger.DivRem(num, den, out rem);
            cut = !rem.IsZero;
            if(fRound != 0 && rem * 2 >= den) q += 1;
            s = ToBase(q, b);
            if(s.Length == sig) break;
            // One digit too many that ends in zero, as after rounding up to a power of b, is
            // absorbed by raising e. Any other length error shifts e, and another of at most three
            // tries runs.
            if(s.Length == sig + 1 && s.TrimEnd('0').Length <= sig) { s = s.Substring(0, sig); e++; break; }
            e += s.Length - sig;
         }
         ds = s.TrimEnd('0');
         if(ds.Length == 0) ds = "0";
      }
      public static string ToBase(BigInteger v, int b)
      {
         if(v.IsZero) return "0";
         StringBuilder sb = new StringBuilder();
         // Digits come out lowest first and are inserted in front; callers pass nonnegative
         // values.
         while(!v.IsZero) { BigInteger r; v = BigInteger.DivRem(v, b, out r); sb.Insert(0, MultiID.digits[(int)r]); }
         return sb.ToString();
      }
   }
}
