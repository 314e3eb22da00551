using System;

namespace MyNamespace
{
   /// <summary>
   /// The matrix-level members of MultiZD that work on whole matrices: sums, products, the
   /// inverse and the LU decomposition.
   /// </summary>
   public partial class MultiZD
   {
      /// <summary>
      /// z = x + y: two scalars, or two matrices of one shape.
      /// </summary>
      public static void AddZ(MultiZ x, MultiZ y, MultiZ z)
      {
         if(x.Rs == 0 && y.Rs == 0) { Scalar(z); MultiCD.AddC(x, y, z); return; }
         if(x.Rs != y.Rs || x.Cs != y.Cs) { ErrIncompatible(); return; }
         Shape(z, x.Rs, x.Cs);
         for(int i = 0; i < x.Rs; i++)
            for(int j = 0; j < x.Cs; j++)
               MultiCD.AddC(x.E[i, j], y.E[i, j], z.E[i, j]);
      }

      /// <summary>
      /// z = x * y: a scalar times a scalar or a matrix, or the matrix product; z may be x or y.
      /// </summary>
      public static void MulZ(MultiZ x, MultiZ y, MultiZ z)
      {
         if(x.Rs == 0 && y.Rs == 0) { Scalar(z); MultiCD.MulC(x, y, z); return; }
         if(x.Rs == 0 || y.Rs == 0)
         {
            MultiZ m = x.Rs == 0 ? y : x;
            MultiC s = x.Rs == 0 ? x : y;
            MultiC sc = new MultiC(Calc.fMC);
            sc &= s;
            Shape(z, m.Rs, m.Cs);
            for(int i = 0; i < m.Rs; i++)
               for(int j = 0; j < m.Cs; j++)
                  MultiCD.MulC(m.E[i, j], sc, z.E[i, j]);
            return;
         }
         if(x.Cs != y.Rs) { ErrIncompatible(); return; }
         MultiZ t = new MultiZ(Calc.fMC, x.Rs, y.Cs);
         MultiC p = new MultiC(Calc.fMC);
         for(int i = 0; i < x.Rs; i++)
            for(int j = 0; j < y.Cs; j++)
               for(int k = 0; k < x.Cs; k++)
               {
                  MultiCD.MulC(x.E[i, k], y.E[k, j], p);
                  MultiCD.AddC(t.E[i, j], p, t.E[i, j]);
               }
         Shape(z, x.Rs, y.Cs);
         SetToZ(t, z);
      }

      // z becomes a scalar, or a matrix of the given shape (kept when it has it already)
      static void Scalar(MultiZ z) { if(z.Rs != 0) { z.E = new MultiC[0, 0]; z.Rs = z.Cs = 0; } }
      static void Shape(MultiZ z, int rs, int cs)
      {
         if(z.Rs == rs && z.Cs == cs) return;
         z.E = new MultiC[rs, cs];
         for(int i = 0; i < rs; i++) for(int j = 0; j < cs; j++) z.E[i, j] = new MultiC(Calc.fMC);
         z.Rs = rs; z.Cs = cs;
      }

      /// <summary>
      /// z = the inverse of the square matrix x, from its LU decomposition; a singular x reports
      /// ErrSingular and leaves z as it was.
      /// </summary>
      public static void InvZ(MultiZ x, MultiZ z)
      {
         if(x.Rs == 0 || x.Rs != x.Cs) { ErrNotSquare(); return; }
         bool exSav = MultiFD.expanded; int fMCsav = Calc.fMC; int mMaxSav = MultiID.mMax;
         XPCalLst.Expand();
         int n = x.Rs;
         MultiZ a = new MultiZ(Calc.fMC, n, n);
         a &= x;
         int[] indx = new int[n];
         MultiC d = new MultiC(1);
         bool singular;
         LUdecomp(a, indx, d, out singular);
         if(singular) { ErrSingular(); }
         else
         {
            // the columns of the identity, solved all at once
            MultiZ b = new MultiZ(Calc.fMC, n, n);
            for(int i = 0; i < n; i++) b.E[i, i] &= 1;
            LUbackSub(a, indx, b);
            Calc.SetToNM(b, z);
         }
         MultiFD.expanded = exSav; Calc.fMC = fMCsav; MultiID.mMax = mMaxSav;
         if(!singular) Calc.NormNM(z);
      }

      /// <summary>
      /// LU decomposition in place with row pivoting (largest magnitude in the column): a holds U
      /// on and above the diagonal and the multipliers of L below it, for the rows in pivot order.
      /// indx[k] is the row swapped with row k at step k (LUbackSub replays the swaps), d becomes
      /// +1 or -1 by the parity of the swaps (Determinant multiplies the diagonal onto it), and
      /// singular is set when a pivot is zero; that column is then left as it is.
      /// </summary>
      public static void LUdecomp(MultiZ a, int[] indx, MultiC d, out bool singular)
      {
         int n = a.Rs;
         singular = false;
         d &= 1;
         int p = UserPrec();
         for(int k = 0; k < n; k++)
         {
            int imax = k;
            MultiF big = Mag2(a.E[k, k]);
            for(int i = k + 1; i < n; i++)
            {
               MultiF t = Mag2(a.E[i, k]);
               if(t > big) { big = t; imax = i; }
            }
            indx[k] = imax;
            if(imax != k)
            {
               for(int j = 0; j < n; j++) { MultiC t = a.E[k, j]; a.E[k, j] = a.E[imax, j]; a.E[imax, j] = t; }
               MultiCD.ChSC(d);
            }
            if(MultiCD.ZTestC(a.E[k, k])) { singular = true; continue; }
            for(int i = k + 1; i < n; i++)
            {
               if(MultiCD.ZTestC(a.E[i, k])) continue;
               MultiC l = a.E[i, k] / a.E[k, k];
               a.E[i, k] &= l;
               for(int j = k + 1; j < n; j++)
               {
                  MultiC prod = l * a.E[k, j];
                  long scale = Math.Max(Order(a.E[i, j]), Order(prod));
                  MultiCD.SubC(a.E[i, j], prod, a.E[i, j]);
                  // a difference below the user's precision of its operands is rounding left
                  // over from a cancellation: it is made an exact zero, so a singular matrix
                  // shows a zero pivot
                  if(Below(a.E[i, j], scale, p)) MultiCD.SetToC(MultiCD.cZero, a.E[i, j]);
               }
            }
         }
      }

      /// <summary>
      /// Solves a x = b for each column of b, in place, with a and indx from LUdecomp.
      /// </summary>
      public static void LUbackSub(MultiZ a, int[] indx, MultiZ b)
      {
         int n = a.Rs;
         int p = UserPrec();
         for(int c = 0; c < b.Cs; c++)
         {
            // forward substitution with L (unit diagonal), replaying the row swaps
            for(int i = 0; i < n; i++)
            {
               int ip = indx[i];
               if(ip != i) { MultiC t = b.E[ip, c]; b.E[ip, c] = b.E[i, c]; b.E[i, c] = t; }
               b.E[i, c] &= Reduce(b.E[i, c], a, i, 0, i, b, c, p);
            }
            // back substitution with U
            for(int i = n - 1; i >= 0; i--)
               MultiCD.DivC(Reduce(b.E[i, c], a, i, i + 1, n, b, c, p), a.E[i, i], b.E[i, c]);
         }
      }

      // x less the sum of a[i, j] b[j, c] for j from j0 to j1 - 1; a result below the user's
      // precision of the terms is cancellation left over and becomes an exact zero
      static MultiC Reduce(MultiC x, MultiZ a, int i, int j0, int j1, MultiZ b, int c, int p)
      {
         MultiC sum = new MultiC(Calc.fMC);
         sum &= x;
         long scale = Order(x);
         for(int j = j0; j < j1; j++)
         {
            if(MultiCD.ZTestC(a.E[i, j])) continue;
            MultiC prod = a.E[i, j] * b.E[j, c];
            scale = Math.Max(scale, Order(prod));
            sum &= sum - prod;
         }
         if(Below(sum, scale, p)) sum &= MultiCD.cZero;
         return sum;
      }

      /// <summary>
      /// A row or column vector gives the square diagonal matrix with its elements; any other
      /// matrix gives its diagonal as a column.
      /// </summary>
      public static MultiZ Diagonal(MultiZ x)
      {
         if(x.Rs == 0) { ErrNotMatrix(); return new MultiZ(); }
         MultiZ z;
         if(x.Rs == 1 || x.Cs == 1)
         {
            int n = Math.Max(x.Rs, x.Cs);
            z = new MultiZ(1, n, n);
            for(int i = 0; i < n; i++) z.E[i, i] &= (x.Rs == 1 ? x.E[0, i] : x.E[i, 0]);
         }
         else
         {
            int n = Math.Min(x.Rs, x.Cs);
            z = new MultiZ(1, n, 1);
            for(int i = 0; i < n; i++) z.E[i, 0] &= x.E[i, i];
         }
         return z;
      }

      //---------------------------------------------------------------------
      // Helpers of the matrix functions
      //---------------------------------------------------------------------

      // |x| squared, as a real
      public static MultiF Mag2(MultiC x) { return (MultiF)x * (MultiF)x + x.I * x.I; }

      // The super-digit just above the highest nonzero one of either part (long.MinValue for
      // zero): values whose Orders differ by k differ in size by a factor near 10^(8k).
      public static long Order(MultiC x) { return Math.Max(Order((MultiF)x), Order(x.I)); }
      public static long Order(MultiF x)
      {
         int n = x.N;
         while(n > 0 && x.V[n - 1] == 0) n--;
         return n == 0 ? long.MinValue : x.C + n;
      }

      // True when x is more than p super-digits below the size given by an Order.
      public static bool Below(MultiC x, long scale, int p) { return scale != long.MinValue && Order(x) < scale - p; }

      // The user's precision in super-digits: the working one less the guard digits of Expand.
      public static int UserPrec() { return MultiFD.expanded ? Calc.fMC - MultiFD.fGuard : Calc.fMC; }
   }
}
