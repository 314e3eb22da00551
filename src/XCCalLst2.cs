using System;

namespace MyNamespace
{
   /// <summary>
   /// Special functions on complex scalars: gamma, beta, incomplete gamma, error functions, zeta family, polylogarithm, exponential and logarithmic integrals, Lerch.
   /// </summary>
   public partial class XCCalLst
   {
      public static void GamN(MultiC x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void PsiN(MultiC x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void BetaN(MultiC x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void BetaL(MultiC x, MultiC z) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void BetaCN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void GamPN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void GamQN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void GamLN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void GamUN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void ErfN(MultiC x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void ErfCN(MultiC x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void NormC(MultiC x, MultiC m, MultiC s, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void ZetaN(MultiC x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void EtaN(MultiC x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void LambdaN(MultiC x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void PolylogN(MultiC s, MultiC x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void LiN(MultiC x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void EiN(MultiC x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void E1N(MultiC x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void Lerch(MultiC x, MultiC s, MultiC a, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void BinoGN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void CalSFTn(int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      // the start-up text's Bernoulli and Euler numbers, Bern(n) and EulerN(n) in the language
      public static void BernN(MultiC x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
      public static void EulerNN(MultiC x, int zI) { throw new NotImplementedException("Special functions: gamma, zeta, error functions, integrals, Lerch"); }
   }
}
