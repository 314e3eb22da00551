using System;

namespace MyNamespace
{
   /// <summary>
   /// Complex-scalar list functions: each XZCalLst function hands a scalar here, and the result
   /// goes to the list slot zI.
   /// </summary>
   public partial class XCCalLst
   {
      public static void AddN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void SubN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void MulN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void MulN(MultiC x, MultiF y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RMulN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RMulNF(MultiF x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RDivNF(MultiF x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void InvN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void PowN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void PowNC(MultiC x, MultiC y, MultiC z) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void PowMN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RSqN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void SqRootN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RCuRtN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RSqRtRemN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void DivIntN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void DivRemN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void ModN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void AbsN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void SignN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void MagN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void MeanCN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void MaxN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void MinN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void CeilingN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void FloorN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RoundN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void IntN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void FracN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void AndN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void OrN(MultiC x, MultiC y, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void NotN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void ExpN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RExpN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void ExpLN(MultiC x, bool bL1, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void LnLN(MultiC x, bool bL1, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void LogN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void SinN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void CosN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void TanN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RCotN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RSecN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RCscN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void ASinN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void ACosN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void ATanN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void ATan2N(MultiC y, MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RACotN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RASecN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RACscN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void SinHN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void CosHN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void TanHN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RCotHN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RSecHN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RCscHN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void ASinHN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void ACosHN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void ATanHN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RACotHN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RASecHN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void RACscHN(int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void ToDegN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void ToRadN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void QuadRoot(MultiC a, MultiC b, MultiC c, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void GCD(MultiC a, MultiC b, MultiC z) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void GCDN(MultiC a, MultiC b, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void LCM(MultiC a, MultiC b, MultiC z) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void LCMN(MultiC a, MultiC b, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
      public static void FibN(MultiC x, int zI) { throw new NotImplementedException("Real and complex functions: arithmetic, powers, exponentials, logarithms, trigonometry"); }
   }
}
