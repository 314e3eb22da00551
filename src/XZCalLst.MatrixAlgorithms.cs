using System;
using System.Collections.Generic;

namespace MyNamespace
{
   /// <summary>
   /// The other part of XZCalLst: characteristic and minimal polynomials, polynomial products
   /// and quotients, sorting, singular value decomposition, balancing and Hessenberg form.
   /// </summary>
   public partial class XZCalLst
   {
      /// <summary>
      /// Characteristic polynomial det(tI - x) as a column, highest power first (monic), by the
      /// Faddeev-LeVerrier recurrence: M(1) = I, c(k) = -trace(x M(k)) / k,
      /// M(k+1) = x M(k) + c(k) I.
      /// </summary>
      public static void CharPoly(MultiZ x, MultiZ z)
      {
         if(x.Rs == 0 || x.Rs != x.Cs) { MultiZD.ErrNotSquare(); return; }
         bool exSav = MultiFD.expanded; int fMCsav = Calc.fMC; int mMaxSav = MultiID.mMax;
         XPCalLst.Expand();
         int n = x.Rs;
         MultiZ c = new MultiZ(Calc.fMC, n + 1, 1);
         c.E[0, 0] &= 1;
         MultiZ m = new MultiZ(Calc.fMC, n, n);
         MultiZ xm = new MultiZ(Calc.fMC, n, n);   // x M(k-1), zero for k = 1
         for(int k = 1; k <= n; k++)
         {
            Calc.SetToNM(xm, m);
            for(int i = 0; i < n; i++) m.E[i, i] &= m.E[i, i] + c.E[k - 1, 0];
            MultiZD.MulZ(x, m, xm);
            MultiC tr = new MultiC(Calc.fMC);
            for(int i = 0; i < n; i++) tr &= tr + xm.E[i, i];
            c.E[k, 0] &= -tr / k;
         }
         MultiFD.expanded = exSav; Calc.fMC = fMCsav; MultiID.mMax = mMaxSav;
         Calc.SetToNM(c, z);
         Calc.NormNM(z);
      }

      /// <summary>
      /// zI = x^y for a square matrix x and an integer y, by repeated squaring; a negative y
      /// takes the inverse first, and y = 0 gives the identity.
      /// </summary>
      public static void PowMat(MultiZ x, MultiZ y, int zI)
      {
         if(x.Rs != x.Cs) { MultiZD.ErrNotSquare(); return; }
         MultiF yi = new MultiF(Calc.fMC);
         MultiFD.IntF(y, yi);
         if(yi != (MultiF)y || !MultiFD.ZTestF(y.I)) { MultiID.MuWriteErr("A matrix power needs an integer exponent"); return; }
         int k;
         MultiFD.Get1F(out k, yi);
         if(MultiID.muErr) return;
         bool exSav = MultiFD.expanded; int fMCsav = Calc.fMC; int mMaxSav = MultiID.mMax;
         XPCalLst.Expand();
         int n = x.Rs;
         MultiZ b = new MultiZ(Calc.fMC, n, n), r = new MultiZ(Calc.fMC, n, n);
         if(k < 0) MultiZD.InvZ(x, b); else b &= x;
         for(int i = 0; i < n; i++) r.E[i, i] &= 1;
         for(long e = Math.Abs((long)k); e > 0 && !MultiID.muErr; e >>= 1)
         {
            if((e & 1) != 0) MultiZD.MulZ(r, b, r);
            if(e > 1) MultiZD.MulZ(b, b, b);
         }
         MultiFD.expanded = exSav; Calc.fMC = fMCsav; MultiID.mMax = mMaxSav;
         if(MultiID.muErr) return;
         Calc.SetToN(r, zI);
         Calc.NormN(zI);
      }

      /// <summary>
      /// Minimal polynomial (monic, highest power first): the first power x^k that is a
      /// combination of I, x, ..., x^(k-1). The powers are reduced one after another against the
      /// earlier ones by elimination, each carrying the polynomial it stands for; a power whose
      /// remainder falls below the user's precision ends the search with its polynomial.
      /// </summary>
      public static void MinPoly(MultiZ x, MultiZ z)
      {
         if(x.Rs == 0 || x.Rs != x.Cs) { MultiZD.ErrNotSquare(); return; }
         bool exSav = MultiFD.expanded; int fMCsav = Calc.fMC; int mMaxSav = MultiID.mMax;
         XPCalLst.Expand();
         int p = MultiZD.UserPrec();
         int n = x.Rs, nn = n * n;
         List<MultiC[]> rs = new List<MultiC[]>(), ps = new List<MultiC[]>();
         List<int> piv = new List<int>();
         MultiZ pw = new MultiZ(Calc.fMC, n, n);
         for(int i = 0; i < n; i++) pw.E[i, i] &= 1;
         MultiC[] q = null;
         int k;
         for(k = 0; k <= n; k++)
         {
            if(k > 0) MultiZD.MulZ(x, pw, pw);
            MultiC[] v = new MultiC[nn];
            long scale = long.MinValue;
            for(int i = 0; i < nn; i++)
            {
               v[i] = new MultiC(Calc.fMC);
               v[i] &= pw.E[i / n, i % n];
               scale = Math.Max(scale, MultiZD.Order(v[i]));
            }
            q = new MultiC[n + 1];   // q[j] is the coefficient of t^j
            for(int j = 0; j <= n; j++) { q[j] = new MultiC(Calc.fMC); if(j == k) q[j] &= 1; }
            for(int b = 0; b < rs.Count; b++)
            {
               if(MultiCD.ZTestC(v[piv[b]])) continue;
               MultiC f = v[piv[b]] / rs[b][piv[b]];
               for(int i = 0; i < nn; i++)
               {
                  MultiC prod = f * rs[b][i];
                  scale = Math.Max(scale, MultiZD.Order(prod));
                  v[i] &= v[i] - prod;
               }
               v[piv[b]] &= MultiCD.cZero;
               for(int j = 0; j < b + 1; j++) q[j] &= q[j] - f * ps[b][j];
            }
            int best = -1;
            MultiF big = new MultiF(1);
            for(int i = 0; i < nn; i++)
            {
               if(MultiZD.Below(v[i], scale, p) || MultiCD.ZTestC(v[i])) continue;
               MultiF t = MultiZD.Mag2(v[i]);
               if(best < 0 || t > big) { big = t; best = i; }
            }
            // by Cayley-Hamilton x^n always depends on the lower powers
            if(best < 0 || k == n) break;
            rs.Add(v); ps.Add(q); piv.Add(best);
         }
         MultiZ y = new MultiZ(Calc.fMC, k + 1, 1);
         for(int i = 0; i <= k; i++) y.E[i, 0] &= q[k - i];
         MultiFD.expanded = exSav; Calc.fMC = fMCsav; MultiID.mMax = mMaxSav;
         Calc.NormNM(y);
         Calc.SetToNM(y, z);
      }

      /// <summary>
      /// Long division of polynomial columns u / v: z gets the quotient when div, else the
      /// remainder. A coefficient that cancels below the user's precision of the terms that made
      /// it is taken as zero, so an exact factor leaves the remainder 0.
      /// </summary>
      public static void PolDiv(MultiZ u, MultiZ v, bool div, MultiZ z)
      {
         if(u.Cs != 1 || v.Cs != 1) { MultiZD.ErrNotColumn(); return; }
         MultiZ uu = new MultiZ(), vv = new MultiZ();
         Calc.SetToNM(u, uu); Calc.SetToNM(v, vv);
         PolNorm(uu); PolNorm(vv);
         if(vv.Rs == 1 && MultiCD.ZTestC(vv.E[0, 0])) { MultiID.MuWriteErr("Division by zero"); return; }
         bool exSav = MultiFD.expanded; int fMCsav = Calc.fMC; int mMaxSav = MultiID.mMax;
         XPCalLst.Expand();
         int p = MultiZD.UserPrec();
         int n = uu.Rs, m = vv.Rs;
         MultiZ quot = new MultiZ(Calc.fMC, Math.Max(n - m + 1, 1), 1);
         MultiZ rem = new MultiZ(Calc.fMC, Math.Max(Math.Min(m - 1, n), 1), 1);
         if(n < m) { Calc.SetToNM(uu, rem); }
         else
         {
            MultiC[] r = new MultiC[n];
            long[] sc = new long[n];
            for(int i = 0; i < n; i++) { r[i] = new MultiC(Calc.fMC); r[i] &= uu.E[i, 0]; sc[i] = MultiZD.Order(r[i]); }
            for(int i = 0; i < n; i++)
            {
               if(MultiZD.Below(r[i], sc[i], p)) r[i] &= MultiCD.cZero;
               if(i > n - m) { rem.E[i - (n - m + 1), 0] &= r[i]; continue; }
               MultiC qi = r[i] / vv.E[0, 0];
               quot.E[i, 0] &= qi;
               for(int j = 1; j < m; j++)
               {
                  MultiC prod = qi * vv.E[j, 0];
                  sc[i + j] = Math.Max(sc[i + j], MultiZD.Order(prod));
                  r[i + j] &= r[i + j] - prod;
               }
            }
         }
         MultiFD.expanded = exSav; Calc.fMC = fMCsav; MultiID.mMax = mMaxSav;
         MultiZ res = div ? quot : rem;
         PolNorm(res);
         Calc.NormNM(res);
         Calc.SetToNM(res, z);
      }

      /// <summary>
      /// Product of polynomial columns; z may be u or v.
      /// </summary>
      public static void PolMul(MultiZ u, MultiZ v, MultiZ z)
      {
         if(u.Cs != 1 || v.Cs != 1) { MultiZD.ErrNotColumn(); return; }
         bool exSav = MultiFD.expanded; int fMCsav = Calc.fMC; int mMaxSav = MultiID.mMax;
         XPCalLst.Expand();
         MultiZ y = new MultiZ(Calc.fMC, u.Rs + v.Rs - 1, 1);
         for(int i = 0; i < u.Rs; i++)
            for(int j = 0; j < v.Rs; j++)
               y.E[i + j, 0] &= y.E[i + j, 0] + u.E[i, 0] * v.E[j, 0];
         MultiFD.expanded = exSav; Calc.fMC = fMCsav; MultiID.mMax = mMaxSav;
         Calc.NormNM(y);
         PolNorm(y);
         Calc.SetToNM(y, z);
      }

      /// <summary>
      /// Sorts rows left to right of column c ascending (real part, then imaginary part);
      /// swapped is set when the column was not in order already.
      /// </summary>
      public static void QuickSortC(MultiZ x, int left, int right, int c)
      {
         if(left >= right) return;
         MultiC pivot = x.E[right, c];
         int i = left - 1;
         for(int j = left; j < right; j++)
            if(MultiCD.CompCC(x.E[j, c], pivot) < 0) { i++; Swap(x, i, c, j, c); }
         Swap(x, i + 1, c, right, c);
         QuickSortC(x, left, i, c);
         QuickSortC(x, i + 2, right, c);
      }

      /// <summary>
      /// Sorts columns left to right of row r ascending, as QuickSortC does a column.
      /// </summary>
      public static void QuickSortR(MultiZ x, int left, int right, int r)
      {
         if(left >= right) return;
         MultiC pivot = x.E[r, right];
         int i = left - 1;
         for(int j = left; j < right; j++)
            if(MultiCD.CompCC(x.E[r, j], pivot) < 0) { i++; Swap(x, r, i, r, j); }
         Swap(x, r, i + 1, r, right);
         QuickSortR(x, left, i, r);
         QuickSortR(x, i + 2, right, r);
      }

      // exchanges two elements; only unequal ones count as a swap
      static void Swap(MultiZ x, int i1, int j1, int i2, int j2)
      {
         if(MultiCD.CompCC(x.E[i1, j1], x.E[i2, j2]) == 0) return;
         MultiC t = x.E[i1, j1]; x.E[i1, j1] = x.E[i2, j2]; x.E[i2, j2] = t;
         swapped = true;
      }

      /// <summary>
      /// Singular value decomposition a = u diag(w) v^H by one-sided Jacobi rotations: a (m x n)
      /// is replaced by u (m x n), w gets the n singular values as a row, smallest first, and v
      /// the n x n unitary v. A singular value below the user's precision of the largest is
      /// made an exact 0, and its column of u is 0.
      /// </summary>
      public static void SVD(MultiZ a, MultiZ w, MultiZ v)
      {
         if(a.Rs == 0) { MultiZD.ErrNotMatrix(); return; }
         bool exSav = MultiFD.expanded; int fMCsav = Calc.fMC; int mMaxSav = MultiID.mMax;
         XPCalLst.Expand();
         int p = MultiZD.UserPrec();
         int m = a.Rs, n = a.Cs;
         MultiZ uu = new MultiZ(Calc.fMC, m, n);
         uu &= a;
         MultiZ vv = new MultiZ(Calc.fMC, n, n);
         for(int i = 0; i < n; i++) vv.E[i, i] &= 1;
         Jacobi(uu, vv);
         MultiZ ww = new MultiZ(Calc.fMC, 1, n);
         long top = long.MinValue;
         for(int j = 0; j < n; j++)
         {
            ww.E[0, j] &= Sqrt(ColNorm2(uu, j));
            top = Math.Max(top, MultiZD.Order(ww.E[0, j]));
         }
         for(int j = 0; j < n; j++)
         {
            bool zero = MultiCD.ZTestC(ww.E[0, j]) || MultiZD.Below(ww.E[0, j], top, p);
            if(zero) ww.E[0, j] &= MultiCD.cZero;
            for(int i = 0; i < m; i++)
               uu.E[i, j] &= zero ? MultiCD.cZero : uu.E[i, j] / (MultiF)ww.E[0, j];
         }
         MultiFD.expanded = exSav; Calc.fMC = fMCsav; MultiID.mMax = mMaxSav;
         Calc.NormNM(uu); Calc.NormNM(ww); Calc.NormNM(vv);
         Calc.SetToNM(uu, a); Calc.SetToNM(ww, w); Calc.SetToNM(vv, v);
         SortUWV(a, w, v);
      }

      // Rotates pairs of columns of u (and v alike) until every pair is orthogonal to the
      // working precision: the rotation of columns p, q makes conj(u_p) . u_q zero.
      static void Jacobi(MultiZ u, MultiZ v)
      {
         int n = u.Cs;
         int k = Calc.fMC - 1;
         for(int sweep = 0; sweep < 60; sweep++)
         {
            bool rotated = false;
            for(int p = 0; p < n - 1; p++)
               for(int q = p + 1; q < n; q++)
               {
                  MultiF alpha = ColNorm2(u, p), beta = ColNorm2(u, q);
                  MultiC gamma = new MultiC(Calc.fMC);
                  for(int i = 0; i < u.Rs; i++) gamma &= gamma + Conj(u.E[i, p]) * u.E[i, q];
                  MultiF g2 = MultiZD.Mag2(gamma), ab = alpha * beta;
                  if(MultiFD.ZTestF(g2) || MultiFD.ZTestF(ab)) continue;
                  if(MultiZD.Order(g2) < MultiZD.Order(ab) - 2 * k) continue;
                  rotated = true;
                  MultiF g = Sqrt(g2);
                  MultiC ec = Conj(gamma / g);
                  MultiF zeta = (beta - alpha) / (g * 2);
                  MultiF t = MultiFD.fOne / (Abs(zeta) + Sqrt(zeta * zeta + 1));
                  if(zeta.S) t = -t;
                  MultiF c = MultiFD.fOne / Sqrt(t * t + 1), s = c * t;
                  Rotate(u, p, q, c, s, ec);
                  Rotate(v, p, q, c, s, ec);
               }
            if(!rotated) break;
            MultiID.MuInterrupt(); if(MultiID.muAbort) break;
         }
      }

      // columns p, q become c p - s ec q and s p + c ec q
      static void Rotate(MultiZ x, int p, int q, MultiF c, MultiF s, MultiC ec)
      {
         for(int i = 0; i < x.Rs; i++)
         {
            MultiC xp = new MultiC(Calc.fMC), xq = x.E[i, q] * ec;
            xp &= x.E[i, p];
            x.E[i, p] &= xp * c - xq * s;
            x.E[i, q] &= xp * s + xq * c;
         }
      }

      static MultiF ColNorm2(MultiZ x, int j)
      {
         MultiF t = new MultiF(Calc.fMC);
         for(int i = 0; i < x.Rs; i++) t &= t + MultiZD.Mag2(x.E[i, j]);
         return t;
      }

      static MultiF Sqrt(MultiF x) { MultiF t = new MultiF(Calc.fMC); MultiFD.SqRootF(x, t); return t; }

      /// <summary>
      /// Full singular value decomposition of the first a.Cs - p columns of a, taken with as many
      /// rows as columns when it has fewer (zero rows added): u is square and unitary, w the row
      /// of singular values (smallest first) and v as in SVD. a is left as it is, except that its
      /// last p columns b are replaced by u^H b (a then needs at least as many rows as columns).
      /// </summary>
      public static void CSVD(MultiZ a, int p, MultiZ u, MultiZ w, MultiZ v)
      {
         int n = a.Cs - p;
         int mm = Math.Max(a.Rs, n);
         if(a.Rs == 0) { MultiZD.ErrNotMatrix(); return; }
         if(p < 0 || n < 1 || (p > 0 && mm != a.Rs)) { MultiZD.ErrIncompatible(); return; }
         bool exSav = MultiFD.expanded; int fMCsav = Calc.fMC; int mMaxSav = MultiID.mMax;
         XPCalLst.Expand();
         MultiZ uu = new MultiZ(Calc.fMC, mm, n), ww = new MultiZ(), vv = new MultiZ();
         for(int i = 0; i < a.Rs; i++)
            for(int j = 0; j < n; j++) uu.E[i, j] &= a.E[i, j];
         SVD(uu, ww, vv);
         // u is completed to a square unitary matrix: the columns of zero singular values and
         // the ones past n take, one by one, the unit vector that keeps most of its length
         // once made orthogonal to the columns already in place
         MultiZ full = new MultiZ(Calc.fMC, mm, mm);
         bool[] have = new bool[mm];
         for(int j = 0; j < n; j++)
         {
            have[j] = !MultiCD.ZTestC(ww.E[0, j]);
            for(int i = 0; i < mm; i++) full.E[i, j] &= uu.E[i, j];
         }
         for(int j = 0; j < mm; j++)
         {
            if(have[j]) continue;
            MultiC[] best = null;
            MultiF bestN = new MultiF(1);
            for(int e = 0; e < mm; e++)
            {
               MultiC[] t = new MultiC[mm];
               for(int i = 0; i < mm; i++) { t[i] = new MultiC(Calc.fMC); if(i == e) t[i] &= 1; }
               for(int pass = 0; pass < 2; pass++)
                  for(int c = 0; c < mm; c++)
                  {
                     if(!have[c]) continue;
                     MultiC dot = new MultiC(Calc.fMC);
                     for(int i = 0; i < mm; i++) dot &= dot + Conj(full.E[i, c]) * t[i];
                     for(int i = 0; i < mm; i++) t[i] &= t[i] - dot * full.E[i, c];
                  }
               MultiF nrm = new MultiF(Calc.fMC);
               for(int i = 0; i < mm; i++) nrm &= nrm + MultiZD.Mag2(t[i]);
               if(best == null || nrm > bestN) { best = t; bestN = nrm; }
            }
            MultiF len = Sqrt(bestN);
            for(int i = 0; i < mm; i++) full.E[i, j] &= best[i] / len;
            have[j] = true;
         }
         for(int jb = n; jb < a.Cs; jb++)
         {
            MultiC[] b = new MultiC[mm];
            for(int i = 0; i < mm; i++)
            {
               b[i] = new MultiC(Calc.fMC);
               for(int k = 0; k < mm; k++) b[i] &= b[i] + Conj(full.E[k, i]) * a.E[k, jb];
            }
            for(int i = 0; i < mm; i++) a.E[i, jb] &= b[i];
         }
         MultiFD.expanded = exSav; Calc.fMC = fMCsav; MultiID.mMax = mMaxSav;
         Calc.NormNM(full);
         if(p > 0) Calc.NormNM(a);
         Calc.SetToNM(full, u); Calc.SetToNM(ww, w); Calc.SetToNM(vv, v);
      }

      /// <summary>
      /// z = v diag(1/w) u^H, the (pseudo-)inverse of the matrix that SVD split into u, w and v;
      /// singular values below the user's precision of the largest count as zero and are left
      /// out. Only the first v.Cs columns of u are used.
      /// </summary>
      public static void SVDInv(MultiZ u, MultiZ w, MultiZ v, MultiZ z)
      {
         bool exSav = MultiFD.expanded; int fMCsav = Calc.fMC; int mMaxSav = MultiID.mMax;
         XPCalLst.Expand();
         int p = MultiZD.UserPrec();
         int m = u.Rs, n = v.Rs;
         long top = long.MinValue;
         for(int k = 0; k < n; k++) top = Math.Max(top, MultiZD.Order(w.E[0, k]));
         MultiC[] inv = new MultiC[n];
         for(int k = 0; k < n; k++)
            if(!MultiCD.ZTestC(w.E[0, k]) && !MultiZD.Below(w.E[0, k], top, p)) inv[k] = MultiCD.cOne / w.E[0, k];
         MultiZ y = new MultiZ(Calc.fMC, n, m);
         for(int i = 0; i < n; i++)
            for(int j = 0; j < m; j++)
               for(int k = 0; k < n; k++)
                  if(!(inv[k] is null)) y.E[i, j] &= y.E[i, j] + v.E[i, k] * inv[k] * Conj(u.E[j, k]);
         MultiFD.expanded = exSav; Calc.fMC = fMCsav; MultiID.mMax = mMaxSav;
         Calc.NormNM(y);
         Calc.SetToNM(y, z);
      }

      /// <summary>
      /// Balances a square matrix by similarity with powers of 10 (exact in decimal), so that
      /// each row and its column have sums of magnitudes of one size; the eigenvalues stay.
      /// </summary>
      public static MultiZ Balance(MultiZ x)
      {
         if(x.Rs == 0 || x.Rs != x.Cs) { MultiZD.ErrNotSquare(); return MultiZD.mZero; }
         bool exSav = MultiFD.expanded; int fMCsav = Calc.fMC; int mMaxSav = MultiID.mMax;
         XPCalLst.Expand();
         int n = x.Rs;
         MultiZ a = new MultiZ(Calc.fMC, n, n);
         a &= x;
         bool done = false;
         while(!done)
         {
            done = true;
            for(int i = 0; i < n; i++)
            {
               MultiF c = new MultiF(Calc.fMC), r = new MultiF(Calc.fMC);
               for(int j = 0; j < n; j++)
               {
                  if(j == i) continue;
                  c &= c + Abs((MultiF)a.E[j, i]) + Abs(a.E[j, i].I);
                  r &= r + Abs((MultiF)a.E[i, j]) + Abs(a.E[i, j].I);
               }
               if(MultiFD.ZTestF(c) || MultiFD.ZTestF(r)) continue;
               MultiF s = c + r;
               // f = 10^e brings c (scaled by f^2) within a factor 10 of r
               int e = 0;
               MultiF g = r / 10;
               while(c < g) { e++; c &= c * 100; }
               g = r * 10;
               while(c > g) { e--; c &= c / 100; }
               // only a gain of more than 5% is worth a change
               if((c + r) * 20 < s * Pow10(e) * 19)
               {
                  done = false;
                  MultiF f = Pow10(e), fi = Pow10(-e);
                  for(int j = 0; j < n; j++) a.E[i, j] &= a.E[i, j] * fi;
                  for(int j = 0; j < n; j++) a.E[j, i] &= a.E[j, i] * f;
               }
            }
         }
         MultiFD.expanded = exSav; Calc.fMC = fMCsav; MultiID.mMax = mMaxSav;
         Calc.NormNM(a);
         return a;
      }

      // 10^e exactly: a super-digit 10^(e mod 8) and the exponent e div 8
      static MultiF Pow10(int e)
      {
         int q = (int)Math.Floor(e / 8.0), r = e - 8 * q;
         MultiF f = new MultiF(1);
         f &= (int)Math.Pow(10, r);
         f.C += q;
         return f;
      }

      /// <summary>
      /// Upper Hessenberg form of a square matrix by elimination with row pivoting, each step a
      /// similarity (rows and columns exchanged and combined alike), so the eigenvalues stay.
      /// </summary>
      public static MultiZ Hess(MultiZ x)
      {
         if(x.Rs == 0 || x.Rs != x.Cs) { MultiZD.ErrNotSquare(); return MultiZD.mZero; }
         bool exSav = MultiFD.expanded; int fMCsav = Calc.fMC; int mMaxSav = MultiID.mMax;
         XPCalLst.Expand();
         int n = x.Rs;
         MultiZ a = new MultiZ(Calc.fMC, n, n);
         a &= x;
         for(int m = 1; m < n - 1; m++)
         {
            int ip = m;
            MultiF big = MultiZD.Mag2(a.E[m, m - 1]);
            for(int j = m + 1; j < n; j++)
            {
               MultiF t = MultiZD.Mag2(a.E[j, m - 1]);
               if(t > big) { big = t; ip = j; }
            }
            if(ip != m)
            {
               for(int j = 0; j < n; j++) { MultiC t = a.E[ip, j]; a.E[ip, j] = a.E[m, j]; a.E[m, j] = t; }
               for(int j = 0; j < n; j++) { MultiC t = a.E[j, ip]; a.E[j, ip] = a.E[j, m]; a.E[j, m] = t; }
            }
            if(MultiFD.ZTestF(big)) continue;
            for(int i = m + 1; i < n; i++)
            {
               if(MultiCD.ZTestC(a.E[i, m - 1])) continue;
               MultiC y = a.E[i, m - 1] / a.E[m, m - 1];
               a.E[i, m - 1] &= MultiCD.cZero;
               for(int j = m; j < n; j++) a.E[i, j] &= a.E[i, j] - y * a.E[m, j];
               for(int j = 0; j < n; j++) a.E[j, m] &= a.E[j, m] + y * a.E[j, i];
            }
         }
         MultiFD.expanded = exSav; Calc.fMC = fMCsav; MultiID.mMax = mMaxSav;
         Calc.NormNM(a);
         return a;
      }
   }
}
