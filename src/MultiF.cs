/*
 * Gives real multi-precision floats infix arithmetic and comparison by handing every operator to
 * MultiFD. Binary operators allocate their result at Calc.fMC super-digits, so a result's
 * precision follows the current setting rather than the operands' sizes. Int operands go through
 * MultiFD's int routines, which wrap the int in a MultiF. The & operators assign into the left
 * operand in place and return it.
 */
using System;

namespace MyNamespace
{
   /// <summary>
   /// A real float: the MultiSI mantissa times baseM to the power C (C counts super-digits).
   /// The operators give new values of Calc.fMC size; &amp; copies the right value into the left.
   /// </summary>
   public class MultiF : MultiSI
   {
      /// <summary>
      /// C may be negative: with MultiFD's super-digits of 10^8, 1.5 is V = {50000000, 1} with C =
      /// -1.
      /// </summary>
      public long C;

      /// <summary>
      /// An unsized MultiF has room for one super-digit; MultiFD grows the array when a stored
      /// result needs more.
      /// </summary>
      public MultiF() : base(1) { }

      public MultiF( int nMaxI ) : base(nMaxI) { }

      public static MultiF operator &(MultiF left, MultiF right) { MultiFD.SetToF(right, left); return left; }
      public static MultiF operator &(MultiF left, int right) { MultiFD.SetTo1F(right, left); return left; }
      /// <summary>
      /// A long can span several super-digits, and SetToExF stores them all without rounding.
      /// </summary>
      public static MultiF operator &(MultiF left, long right) { MultiFD.SetToExF(right, left); return left; }
      /// <summary>
      /// A double is converted through its round-trip decimal string, so 0.1 becomes the decimal
      /// 0.1 rather than its binary value.
      /// </summary>
      public static MultiF operator &(MultiF left, double right) { MultiFD.SetToDbF(right, left); return left; }

      /// <summary>
      /// Operands are left unchanged; the result is always a new object.
      /// </summary>
      public static MultiF operator +(MultiF left, MultiF right) { MultiF t = new MultiF(Calc.fMC); MultiFD.AddF(left, right, t); return t; }
      public static MultiF operator +(MultiF left, int right) { MultiF t = new MultiF(Calc.fMC); MultiFD.Add1F(left, right, t); return t; }
      public static MultiF operator +(int left, MultiF right) { MultiF t = new MultiF(Calc.fMC); MultiFD.Add1F(right, left, t); return t; }
      public static MultiF operator -(MultiF left, MultiF right) { MultiF t = new MultiF(Calc.fMC); MultiFD.SubF(left, right, t); return t; }
      /// <summary>
      /// Subtracting an int is done as adding its negation.
      /// </summary>
      public static MultiF operator -(MultiF left, int right) { MultiF t = new MultiF(Calc.fMC); MultiFD.Add1F(left, -right, t); return t; }
      /// <summary>
      /// left - right is computed as right + (-left) and then negated, since Add1F takes the MultiF
      /// first.
      /// </summary>
      public static MultiF operator -(int left, MultiF right) { MultiF t = new MultiF(Calc.fMC); MultiFD.Add1F(right, -left, t); MultiFD.ChSF(t); return t; }
      /// <summary>
      /// Negation keeps x's size instead of Calc.fMC.
      /// </summary>
      public static MultiF operator -(MultiF x) { MultiF t = new MultiF(x.N); MultiFD.SetToF(x, t); MultiFD.ChSF(t); return t; }
      public static MultiF operator *(MultiF left, MultiF right) { MultiF t = new MultiF(Calc.fMC); MultiFD.MulF(left, right, t); return t; }
      public static MultiF operator *(MultiF left, int right) { MultiF t = new MultiF(Calc.fMC); MultiFD.Mul1F(left, right, t); return t; }
      public static MultiF operator *(int left, MultiF right) { MultiF t = new MultiF(Calc.fMC); MultiFD.Mul1F(right, left, t); return t; }
      public static MultiF operator /(MultiF left, MultiF right) { MultiF t = new MultiF(Calc.fMC); MultiFD.DivF(left, right, t); return t; }
      public static MultiF operator /(MultiF left, int right) { MultiF t = new MultiF(Calc.fMC); MultiFD.Div1F(left, right, t); return t; }
      /// <summary>
      /// ++ builds a new value and C# rebinds the variable to it, so other references to the old
      /// object keep the old value.
      /// </summary>
      public static MultiF operator ++(MultiF x) { return x + 1; }
      public static MultiF operator --(MultiF x) { return x - 1; }

      // Comparisons are by value; CompFF(y, x) is the sign of x - y.
      public static bool operator ==(MultiF x, MultiF y) { return MultiFD.CompFF(y, x) == 0; }
      public static bool operator !=(MultiF x, MultiF y) { return MultiFD.CompFF(y, x) != 0; }
      public static bool operator <(MultiF x, MultiF y) { return MultiFD.CompFF(y, x) < 0; }
      public static bool operator >(MultiF x, MultiF y) { return MultiFD.CompFF(y, x) > 0; }
      public static bool operator <=(MultiF x, MultiF y) { return MultiFD.CompFF(y, x) <= 0; }
      public static bool operator >=(MultiF x, MultiF y) { return MultiFD.CompFF(y, x) >= 0; }

      /// <summary>
      /// Any object that is not a MultiF is never equal.
      /// </summary>
      public override bool Equals(object o) { return (o is MultiF) && this == (MultiF)o; }
      /// <summary>
      /// Every value hashes to 0, which agrees with the value equality above.
      /// </summary>
      public override int GetHashCode() { return 0; }
   }
}
