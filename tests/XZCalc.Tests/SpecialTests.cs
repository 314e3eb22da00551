using System;
using System.Windows.Forms;
using Xunit;

namespace MyNamespace
{
   /// <summary>
   /// The special functions through the command language. At Calc.fMC = 5 a value shows about
   /// 32 digits; the checks take the first 25 of the known values.
   /// </summary>
   public class SpecialTests : CommandTests
   {
      static void Is(string want, string cmd) { Assert.StartsWith(want, Run(cmd)); }
      // the leading digits of two displays agree
      static void Same(string a, string b) { Assert.Equal(Run(b).Substring(0, 25), Run(a).Substring(0, 25)); }

      [Fact]
      public void GammaAndBeta()
      {
         Same("Gam(0.5)^2", "Pi");
         Assert.Matches(@"^0\.4980156681183560427136911\d* - 0\.1549498283018106851249551\d*i$", Run("Gam(1+i)"));
         Is("-0.5772156649015328606065120", "Psi(1)");
         Same("-Psi(1)", "EulerG");
         Is("0.1963495408493620774039152", "BetaC(2.5, 1.5)");
         Is("14.4375", "BinoG(5.5, 2.5)");
         // Gam1 is 1/gamma, 0 at the poles; Beta of one argument is Dirichlet's: Catalan's constant
         Assert.Equal("0", Run("Gam1(-2)"));
         Is("0.9159655941772190150546035", "Beta(2)");
         Same("BetaL(2)", "Beta(2)");
         // the terms of Stieltjes' fraction behind Gam
         Is("0.2523809523809523809523809", "SFTn(2)");
      }

      [Fact]
      public void IncompleteGammaAndErrorFunctions()
      {
         Is("0.3614300768962049234080878", "GamP(2.5, 1.7)");
         Is("0.8488767894583206247780682", "GamU(2.5, 1.7)");
         Same("GamL(2.5, 1.7) / Gam(2.5)", "GamP(2.5, 1.7)");
         Same("1 - GamQ(2.5, 1.7)", "GamP(2.5, 1.7)");
         Is("0.0152030199797071013256011", "GamU(-2, 1.7)");
         Is("0.8427007929497148693412206", "Erf(1)");
         // far out erfc keeps its digits: it is not 1 - erf
         Is("2.088487583762544757000786", "ErfC(10)");
         Is("0.8413447460685429485852325", "NormC(1, 0, 1)");
         Same("NormC(3, 1, 2)", "NormC(1, 0, 1)");
      }

      [Fact]
      public void ZetaFamilyAndPolylog()
      {
         Same("Zeta(2)", "Pi^2/6");
         Assert.Matches(@"e-3[01]$", Run("Abs(Zeta(0.5+14.134725141734693790457251983562i))"));
         Is("0.0083333333333333333333333", "Zeta(-3)");
         Is("0.9015426773696957140498036", "Eta(3)");
         Same("Eta(1)", "Ln(2)");
         Same("Lambda(2)", "Pi^2/8");
         Is("0.5822405264650125059026563", "Polylog(2, 0.5)");
         Same("Dilog(-1)", "-Pi^2/12");
         // beyond 1 the principal branch: Li2(2) = Pi^2/4 - i Pi ln 2
         Same("Imag(Dilog(2))", "-Pi*Ln(2)");
         // the Riemann-Siegel Z function, real on the critical line
         Is("-1.5491945461810223890852173", "Ri(10)");
      }

      [Fact]
      public void ExponentialAndLogarithmicIntegrals()
      {
         Is("1.895117816355936755466520", "Ei(1)");
         Is("0.2193839343955202736771637", "E1(1)");
         Same("Ei(-1)", "-E1(1)");
         Is("1.045163780117492784844588", "Li(2)");
      }

      [Fact]
      public void LerchForms()
      {
         // Lerch(x, s, 1) = Polylog(s, x)/x and Lerch(1, s, a) is Hurwitz's zeta
         Same("Lerch(0.5, 2, 1) * 0.5", "Polylog(2, 0.5)");
         Is("64.66386996876846016666898", "ZetaH(3, 0.25)");
         Assert.Matches(@"^8\.957068952022461281209337\d* \+ 0\.2709725566350221263895980\d*i$", Run("Lerch(0.5i, 2, 1/3)"));
         // with T the terms are |n+a|^-s
         Is("3.513730819589681889728064", "LerchT(0.5, 2, -1.5)");
         // sum cos(2 pi n/6)/(n+1/2)^2
         Is("4.070396837784986872529966", "Lerch1(1/6, 2, 0.5)");
      }

      [Fact]
      public void BernoulliAndEulerNumbersAndEulersConstant()
      {
         Is("-529.1242424242424242424242", "Bern(20)");
         Is("-0.5", "Bern(1)");
         Is("-50521", "EulerN(10)");
         Is("0.5772156649015328606065120", "EulerG");
         // working it out leaves the guard digits of the functions after it alone
         Assert.False(MultiFD.expanded);
      }

      [Fact]
      public void PolesAndBadArgumentsAreErrors()
      {
         Assert.StartsWith("Error:", Run("Gam(0)"));
         Assert.StartsWith("Error:", Run("Gam(-3)"));
         Assert.StartsWith("Error:", Run("Zeta(1)"));
         Assert.StartsWith("Error:", Run("E1(0)"));
         Assert.StartsWith("Error:", Run("Li(1)"));
         Assert.StartsWith("Error:", Run("Bern(-2)"));
         Assert.StartsWith("Error:", Run("Lerch(2, 2, 1)"));
         Assert.StartsWith("Error:", Run("NormC(1, 0, 0)"));
      }
   }
}
