using System;

namespace MyNamespace
{
   /// <summary>
   /// Special functions on real scalars: Gam1, the Lerch forms and Ri, and Euler's constant.
   /// They share the value-level work of XCCalLst's special functions.
   /// </summary>
   public partial class XPCalLst
   {
      // Gam1 is the reciprocal gamma function 1/gamma(x), 0 at the poles of gamma
      public static void GamN1(MultiF x, int zI)
      {
         MultiC c = MultiCD.ToC(x);
         XCCalLst.Put(zI, true, () =>
         {
            if(XCCalLst.IsInt(c) && (c.S || MultiFD.ZTestF(c))) return XCCalLst.Cx(0);
            return 1 / XCCalLst.Gam(c);
         });
      }

      // The Lerch transcendent Phi(x, s, a) = sum x^n/(n+a)^s of real arguments (LerchT with
      // T), and the cosine and sine sums sum cos(2 pi n x)/(n+a)^s and sum sin(2 pi n x)/(n+a)^s,
      // the real and imaginary parts of Lerch's zeta function. T takes |n+a|^-s in place of
      // (n+a)^-s, leaving out the term with n+a = 0, so that a < 0 keeps the values real.
      public static void Lerch(MultiF x, MultiF s, MultiF a, bool T, int zI) { LerchF(x, s, a, T, 0, zI); }
      public static void Lerch1(MultiF x, MultiF s, MultiF a, bool T, int zI) { LerchF(x, s, a, T, 1, zI); }
      public static void Lerch2(MultiF x, MultiF s, MultiF a, bool T, int zI) { LerchF(x, s, a, T, 2, zI); }
      static void LerchF(MultiF x, MultiF s, MultiF a, bool T, int form, int zI)
      {
         MultiC cx = MultiCD.ToC(x), cs = MultiCD.ToC(s), ca = MultiCD.ToC(a);
         XCCalLst.Put(zI, T || !(a.S || MultiFD.ZTestF(a)), () => XCCalLst.LerchForm(cx, cs, ca, T, form));
      }

      // the Riemann-Siegel Z function of t
      public static void RiN(MultiF x, int zI)
      {
         MultiC c = MultiCD.ToC(x);
         XCCalLst.Put(zI, true, () => XCCalLst.RiemannSiegelZ(c));
      }

      //---------------------------------------------------------------------
      // Euler's constant by Brent and McMillan's Bessel function method: with
      // B_k = (n^k/k!)^2, A_k = (A_(k-1) n^2/k + B_k)/k, A_0 = -ln n, gamma = sum A_k / sum B_k
      // up to an error of e^-4n. It is kept, and recomputed only when the precision grows.
      //---------------------------------------------------------------------
      static MultiF eulerG;
      static int eulerGP;
      public static int GetEulerGPtr()
      {
         if(eulerGP < Calc.fMC)
         {
            int p = Calc.fMC, mm = MultiID.mMax;
            More(1);
            int n = (int)Math.Ceiling(Calc.fMC * MultiID.muDMax * Math.Log(10) / 4) + 1;
            int K = (int)Math.Ceiling(3.5911 * n) + 1;
            MultiF nn = new MultiF(Calc.fMC), a = new MultiF(Calc.fMC), b = new MultiF(Calc.fMC);
            nn &= n;
            nn = nn * n;
            a &= (MultiF)XCCalLst.Ln(XCCalLst.Cx(nn));
            a = a / -2;
            b &= 1;
            MultiF u = a, v = b;
            for(int k = 1; k <= K; k++)
            {
               b = b * nn / k / k;
               a = (a * nn / k + b) / k;
               u = u + a;
               v = v + b;
            }
            eulerG = u / v;
            Calc.fMC = p;
            MultiID.mMax = mm;
            eulerGP = p;
         }
         int i;
         Common.LFind("EulerG", out i);
         if(i == 0) Common.InitNAdd(1, "EulerG", out i);
         Calc.SetToN(eulerG, i);
         Calc.NormN(i);
         return i;
      }
   }
}
