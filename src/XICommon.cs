using System;

namespace MyNamespace
{
   /// <summary>
   /// Integer functions on list values.
   /// </summary>
   public class XICommon
   {
      public static void Primorial(int zI) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
      public static void BinoS(MultiZ n, MultiZ k, MultiC z) { throw new NotImplementedException("Matrix, polynomial and quaternion functions: the missing matrix-level members"); }
   }
}
