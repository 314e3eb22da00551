/*
 * Gives complex values infix arithmetic. Each binary operator allocates a fresh MultiC at the
 * current Calc.fMC size and hands both operands to MultiCD. When one side is real or an int, it is
 * either widened with MultiCD.ToC or handed to MultiFD one part at a time. The & operators are the
 * only ones that write into an existing object: they overwrite the left operand and return it, so
 * assignments can be chained.
 */
using System;

namespace MyNamespace
{
   /// <summary>
   /// A complex float: the object itself is the real part and I is the imaginary part.
   /// </summary>
   public class MultiC : MultiF
   {
      public MultiF I;

      /// <summary>
      /// Both parts start with room for one super-digit; MultiFD routines such as SetToF grow the
      /// arrays when a result needs more.
      /// </summary>
      public MultiC() : base(1) { I = new MultiF(1); }

      public MultiC( int nMaxI ) : base(nMaxI) { I = new MultiF(nMaxI); }

      /// <summary>
      /// nMaxR sizes the real part and nMaxI the imaginary part.
      /// </summary>
      public MultiC( int nMaxR, int nMaxI ) : base(nMaxR) { I = new MultiF(nMaxI); }

      public static MultiC operator &(MultiC left, MultiC right) { MultiCD.SetToC(right, left); return left; }
      /// <summary>
      /// Copying a real value also clears I, so no imaginary part from before survives.
      /// </summary>
      public static MultiC operator &(MultiC left, MultiF right) { MultiFD.SetToF(right, left); MultiFD.ClearF(left.I); return left; }
      public static MultiC operator &(MultiC left, int right) { MultiFD.SetTo1F(right, left); MultiFD.ClearF(left.I); return left; }

      public static MultiC operator +(MultiC left, MultiC right) { MultiC t = new MultiC(Calc.fMC); MultiCD.AddC(left, right, t); return t; }
      public static MultiC operator +(MultiC left, MultiF right) { return left + MultiCD.ToC(right); }
      public static MultiC operator +(MultiF left, MultiC right) { return MultiCD.ToC(left) + right; }
      public static MultiC operator +(MultiC left, int right) { return left + MultiCD.ToC(right); }
      public static MultiC operator -(MultiC left, MultiC right) { MultiC t = new MultiC(Calc.fMC); MultiCD.SubC(left, right, t); return t; }
      public static MultiC operator -(MultiC left, MultiF right) { return left - MultiCD.ToC(right); }
      public static MultiC operator -(MultiF left, MultiC right) { return MultiCD.ToC(left) - right; }
      public static MultiC operator -(MultiC left, int right) { return left - MultiCD.ToC(right); }
      public static MultiC operator -(int left, MultiC right) { return MultiCD.ToC(left) - right; }
      /// <summary>
      /// Unlike the binary operators, negation keeps the sizes of x's two parts rather than using
      /// Calc.fMC.
      /// </summary>
      public static MultiC operator -(MultiC x) { MultiC t = new MultiC(x.N, x.I.N); MultiCD.SetToC(x, t); MultiCD.ChSC(t); return t; }
      public static MultiC operator *(MultiC left, MultiC right) { MultiC t = new MultiC(Calc.fMC); MultiCD.MulC(left, right, t); return t; }
      /// <summary>
      /// A real factor scales each part on its own, (a + bi) r = ar + (br)i, with no full complex
      /// product.
      /// </summary>
      public static MultiC operator *(MultiC left, MultiF right) { MultiC t = new MultiC(Calc.fMC); MultiFD.MulF(left, right, t); MultiFD.MulF(left.I, right, t.I); return t; }
      public static MultiC operator *(MultiF left, MultiC right) { return right * left; }
      public static MultiC operator *(MultiC left, int right) { MultiC t = new MultiC(Calc.fMC); MultiFD.Mul1F(left, right, t); MultiFD.Mul1F(left.I, right, t.I); return t; }
      public static MultiC operator *(int left, MultiC right) { return right * left; }
      public static MultiC operator /(MultiC left, MultiC right) { MultiC t = new MultiC(Calc.fMC); MultiCD.DivC(left, right, t); return t; }
      /// <summary>
      /// Dividing by a real likewise divides each part separately.
      /// </summary>
      public static MultiC operator /(MultiC left, MultiF right) { MultiC t = new MultiC(Calc.fMC); MultiFD.DivF(left, right, t); MultiFD.DivF(left.I, right, t.I); return t; }
      public static MultiC operator /(MultiF left, MultiC right) { return MultiCD.ToC(left) / right; }
      public static MultiC operator /(MultiC left, int right) { MultiC t = new MultiC(Calc.fMC); MultiCD.Div1C(left, right, t); return t; }
      public static MultiC operator /(int left, MultiC right) { return MultiCD.ToC(left) / right; }

      // Equality takes both parts; the order comparisons are those of CompCC (real part first).
      public static bool operator ==(MultiC x, MultiC y) { return MultiCD.CompCC(x, y) == 0; }
      public static bool operator !=(MultiC x, MultiC y) { return MultiCD.CompCC(x, y) != 0; }

      /// <summary>
      /// Any object that is not a MultiC, a MultiF real value included, is never equal.
      /// </summary>
      public override bool Equals(object o) { return (o is MultiC) && this == (MultiC)o; }
      /// <summary>
      /// Every value hashes to 0, which agrees with the value equality above whatever the stored
      /// digits look like.
      /// </summary>
      public override int GetHashCode() { return 0; }
   }
}
