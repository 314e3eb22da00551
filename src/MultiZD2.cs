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
            MultiC s = x.Rs == 0 ? (MultiC)x : (MultiC)y;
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

      public static void InvZ(MultiZ x, MultiZ z) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
      public static void LUdecomp(MultiZ a, int[] indx, MultiC d, out bool singular) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
      public static void LUbackSub(MultiZ a, int[] indx, MultiZ b) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
      public static MultiZ Diagonal(MultiZ x) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
   }
}
