using System;

namespace MyNamespace
{
   /// <summary>
   /// Special functions on real scalars: Gam1, the Lerch forms and Ri.
   /// </summary>
   public partial class XPCalLst
   {
      public static void GamN1(MultiF x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void Lerch(MultiF x, MultiF s, MultiF a, bool T, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void Lerch1(MultiF x, MultiF s, MultiF a, bool T, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void Lerch2(MultiF x, MultiF s, MultiF a, bool T, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void RiN(MultiF x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      // the list index of Euler's constant (EulerG in the language) at the working precision
      public static int GetEulerGPtr() { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
   }
}
