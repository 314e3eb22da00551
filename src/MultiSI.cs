using System;

namespace MyNamespace
{
   /// <summary>
   /// An integer magnitude in super-digits of MultiID.muDMax decimal digits, lowest first:
   /// V[0..N-1] are in use, M is the top index of V, and S is the sign (true = negative).
   /// </summary>
   public class MultiSI
   {
      public int[] V;
      public int N, M;
      public bool S;

      public MultiSI() : this(1) { }

      public MultiSI( int nMaxI )
      // malloc constructor
      {
         if(nMaxI < 0) nMaxI = 0;
         V = new int[nMaxI+1];
         M = nMaxI; N = 1; S = false;
      }
   }
}
