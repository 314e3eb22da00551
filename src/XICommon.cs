using System;
using System.Collections;

namespace MyNamespace
{
   /// <summary>
   /// Integer functions on list values.
   /// </summary>
   public class XICommon
   {
      // the sieve below stays within a few megabytes
      const int primorialMax = 100000000;

      /// <summary>
      /// The integer n in slot zI becomes the product of the primes up to n (1 below 2).
      /// </summary>
      public static void Primorial(int zI)
      {
         int n;
         MultiFD.Get1F(out n, Common.nList[zI]);
         if(MultiID.muErr) return;
         if(n > primorialMax) { MultiID.MuWriteErr("Primorial: argument must be <= " + primorialMax); return; }
         bool exSav = MultiFD.expanded; int fMCsav = Calc.fMC; int mMaxSav = MultiID.mMax;
         XPCalLst.Expand();
         MultiF z = new MultiF(Calc.fMC);
         z &= 1;
         // composite[i] for the odd number 2i + 1
         BitArray composite = new BitArray(Math.Max(n / 2 + 1, 1));
         if(n >= 2) MultiFD.RMul1F(2, z);
         for(int i = 1; 2 * i + 1 <= n; i++)
         {
            if(composite[i]) continue;
            int pr = 2 * i + 1;
            MultiFD.RMul1F(pr, z);
            for(long j = (long)pr * pr; j <= n; j += 2 * pr) composite[(int)(j / 2)] = true;
            if((i & 0xFFFF) == 0) { MultiID.MuInterrupt(); if(MultiID.muAbort) break; }
         }
         MultiFD.expanded = exSav; Calc.fMC = fMCsav; MultiID.mMax = mMaxSav;
         Calc.SetToN(z, zI);
      }

      /// <summary>
      /// z = n choose k for integers n and k: the product of (n - k + i) / i for i = 1 to k,
      /// which is an integer at every step (so exact while it fits the precision); 0 for k &lt; 0
      /// or k &gt; n &gt;= 0, and the usual (-1)^k (k - n - 1 choose k) for n &lt; 0. z may be n.
      /// </summary>
      public static void BinoS(MultiZ n, MultiZ k, MultiC z)
      {
         if(n.Rs != 0 || k.Rs != 0) { MultiZD.ErrNotScalar(); return; }
         bool exSav = MultiFD.expanded; int fMCsav = Calc.fMC; int mMaxSav = MultiID.mMax;
         XPCalLst.Expand();
         MultiF nF = new MultiF(Calc.fMC), kF = new MultiF(Calc.fMC), r = new MultiF(Calc.fMC);
         nF &= (MultiF)n; kF &= (MultiF)k;
         r &= 1;
         // n choose k = n choose n - k for 0 <= k <= n: the shorter product
         if(!nF.S && !kF.S && kF <= nF && nF - kF < kF) kF &= nF - kF;
         if(kF.S || (!nF.S && kF > nF)) r &= 0;
         else
         {
            int kk;
            MultiFD.Get1F(out kk, kF);
            MultiF b = nF - kF;
            for(int i = 1; i <= kk && !MultiID.muErr; i++)
            {
               r &= r * (b + i) / i;
               if((i & 0xFFFF) == 0) { MultiID.MuInterrupt(); if(MultiID.muAbort) break; }
            }
         }
         MultiFD.expanded = exSav; Calc.fMC = fMCsav; MultiID.mMax = mMaxSav;
         z &= r;
      }
   }
}
