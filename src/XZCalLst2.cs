using System;

namespace MyNamespace
{
   /// <summary>
   /// The other part of XZCalLst: characteristic and minimal polynomials, polynomial products
   /// and quotients, sorting, singular value decomposition, balancing and Hessenberg form.
   /// </summary>
   public partial class XZCalLst
   {
      public static void CharPoly(MultiZ x, MultiZ z) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
      public static void MinPoly(MultiZ x, MultiZ z) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
      public static void PolDiv(MultiZ u, MultiZ v, bool div, MultiZ z) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
      public static void PolMul(MultiZ u, MultiZ v, MultiZ z) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
      public static void QuickSortC(MultiZ x, int left, int right, int c) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
      public static void QuickSortR(MultiZ x, int left, int right, int r) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
      public static void SVD(MultiZ a, MultiZ w, MultiZ v) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
      public static void CSVD(MultiZ a, int p, MultiZ u, MultiZ w, MultiZ v) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
      public static void SVDInv(MultiZ u, MultiZ w, MultiZ v, MultiZ z) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
      public static MultiZ Balance(MultiZ x) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
      public static MultiZ Hess(MultiZ x) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
   }
}
