using System;

// apply namespace modifier
// in this project
namespace MyNamespace
{
   /// <summary>
   /// A complex matrix number. Rs and Cs give the shape, and the comparison operators treat Rs == 0
   /// as a scalar.
   /// </summary>
   public class MultiZ : MultiC
   {
      public int     Rs,Cs;
      public MultiC[,] E;

      public MultiZ() : base(0)
      // no parameters
      {
         Rs=0; Cs=0;
         E = new MultiC[0,0];
      }

      public MultiZ( int nMaxI ) : base(nMaxI)
      // malloc constructor
      {
         Rs=0; Cs=0;
         E = new MultiC[0,0];
      }

      //---------------------------------------------------------------------
      //Allocate memory elements for Z
      //---------------------------------------------------------------------
      public MultiZ( int nMaxI, int rs, int cs ) : base(0)
      // malloc constructor
      {
         int r,c;
         // A row or column count below 1 makes a scalar. Both counts become 0, E stays empty, and
         // the inherited V and I.V arrays are sized nMaxI+1 with M = nMaxI and N = 1. For example
         // (20, 0, 5) gives a 0x0 E and 21-element arrays.
         if(rs < 1 || cs < 1)
         {
            rs = cs = 0;
            V = new int[nMaxI+1];
            M = nMaxI; N = 1;
            I.V = new int[nMaxI+1];
            I.M = nMaxI; I.N = 1;
         }
         Rs=rs; Cs=cs;
         E = new MultiC[rs,cs];
         for(r=0; r<rs; r++)
         {
            for(c=0; c<cs; c++)
            {
               // Each element gets its own MultiC, so no two elements share storage; a 2x3 shape
               // makes six of them.
               E[r,c] = new MultiC( nMaxI );
            }
         }
      }

      //---------------------------------------------------------------------
      //C = A Set to Z, [R x C] =Z copy
      //---------------------------------------------------------------------
      public static MultiZ operator &(MultiZ left, MultiZ right)
      // posit function: C = A Set to Z, [R x C] =Z copy
      {
         // The & operators assign in place. The source is passed first, then left is overwritten
         // and returned, so a & b changes a instead of making a new value.
         MultiZD.SetToZ(  right, left );
         return left;
      }

      //---------------------------------------------------------------------
      //C = A Set to Z, [R x C] =C copy
      //---------------------------------------------------------------------
      public static MultiZ operator &(MultiZ left, MultiC right)
      // posit function: C = A Set to Z, [R x C] =C copy
      {
         MultiCD.SetToC(  right, left );
         return left;
      }

      //---------------------------------------------------------------------
      //C = A Set to Z, [R x C] =F copy
      //---------------------------------------------------------------------
      public static MultiZ operator &(MultiZ left, MultiF right)
      // posit function: C = A Set to Z, [R x C] =F copy
      {
         MultiZD.SetToFZ(  right, left );
         return left;
      }

      //---------------------------------------------------------------------
      //C = A Set to Z, [R x C] =SI copy
      //---------------------------------------------------------------------
      public static MultiZ operator &(MultiZ left, MultiSI right)
      // posit function: C = A Set to Z, [R x C] =SI copy
      {
         MultiZD.SetToSIZ(  right, left );
         return left;
      }

      //---------------------------------------------------------------------
      //C = A Set to Z, [R x C] =I copy
      //---------------------------------------------------------------------
      public static MultiZ operator &(MultiZ left, int right)
      // posit function: C = A Set to Z, [R x C] =I copy
      {
         MultiZD.SetTo1Z(  right, left );
         return left;
      }

      //---------------------------------------------------------------------
      //C = A Set to Z, [R x C] =IE copy
      //---------------------------------------------------------------------
      public static MultiZ operator &(MultiZ left, long right)
      // posit function: C = A Set to Z, [R x C] =IE copy
      {
         MultiZD.SetToExZ(  right, left );
         return left;
      }

      //---------------------------------------------------------------------
      //C = A Set to Z, [R x C] =DB copy
      //---------------------------------------------------------------------
      public static MultiZ operator &(MultiZ left, double right)
      // posit function: C = A Set to Z, [R x C] =DB copy
      {
         MultiZD.SetToDbZ(  right, left );
         return left;
      }

      //---------------------------------------------------------------------
      //C = A Set to Z, [R x C] =DE copy
      //---------------------------------------------------------------------
      public static MultiZ operator &(MultiZ left, decimal right)
      // posit function: C = A Set to Z, [R x C] =DE copy
      {
         MultiZD.SetToDeZ(  right, left );
         return left;
      }

      //---------------------------------------------------------------------
      //Z1 = Z2 + C Add Z to Z
      //---------------------------------------------------------------------
      public static MultiZ operator +(MultiZ left, MultiZ right)
      // add function: Z1 = Z2 + Z Add Z to Z
      {
         // The arithmetic operators write into a new result of Calc.fMC size, taking its shape
         // from left.
         MultiZ tmp = new MultiZ( Calc.fMC, left.Rs, left.Cs );
         MultiZD.AddZ(  left, right, tmp );
         return tmp;
      }

      //---------------------------------------------------------------------
      //Z1 = Z2 + I Add Z to I
      //---------------------------------------------------------------------
      public static MultiZ operator +(MultiZ left, int right)
      // add function: Z1 = Z2 + I Add Z to I
      {
         // With an int operand, the result starts as a scalar (Rs = Cs = 0) whatever the shape of
         // left.
         MultiZ tmp = new MultiZ( Calc.fMC );
         MultiZD.Add1Z(  left, right, tmp );
         return tmp;
      }

      //---------------------------------------------------------------------
      //Z1 = I + Z2 Add I to Z
      //---------------------------------------------------------------------
      public static MultiZ operator +(int left, MultiZ right)
      // add function: Z1 = I + Z2 Add I to Z
      {
         MultiZ tmp = new MultiZ( Calc.fMC );
         MultiZD.Add1Z(  right, left, tmp );
         return tmp;
      }

      //---------------------------------------------------------------------
      //Z1 = Z2 - Z Sub Z from Z
      //---------------------------------------------------------------------
      public static MultiZ operator -(MultiZ left, MultiZ right)
      // subtract function: Z1 = Z2 - Z Sub Z from Z
      {
         MultiZ tmp = new MultiZ(Calc.fMC, left.Rs, left.Cs );
         MultiZD.SubZ(  left, right, tmp );
         return tmp;
      }

      //---------------------------------------------------------------------
      //Z1 = Z2 - I Subtract I from Z
      //---------------------------------------------------------------------
      public static MultiZ operator -(MultiZ left, int right)
      // subtract function: Z1 = Z2 - I Subtract I from Z
      {
         MultiZ tmp = new MultiZ(Calc.fMC );
         MultiZD.Add1Z(  left, -right, tmp );
         return tmp;
      }

      //---------------------------------------------------------------------
      //Z1 = I - Z2 Subtract Z from I
      //---------------------------------------------------------------------
      public static MultiZ operator -(int left, MultiZ right)
      // subtract function: Z1 = I - Z2 Subtract Z from I
      {
         MultiZ tmp = new MultiZ(Calc.fMC );
         MultiZD.Add1Z(  right, -left, tmp );
         // left - Z is formed as -(Z + (-left)). For example left = 5, Z = 2: 2 - 5 = -3, negated
         // to 3.
         MultiZD.ChSZ(  tmp );
         return tmp;
      }

      //---------------------------------------------------------------------
      //Negate Z
      //---------------------------------------------------------------------
      public static MultiZ operator -(MultiZ x)
      // negate function: Negate Z
      {
         MultiZ tmp = new MultiZ(x.N, x.Rs, x.Cs );
         MultiZD.SetToMS(  x, tmp );
         // The negation is applied to the copy tmp, not to x.
         MultiZD.ChSZ(  tmp );
         return tmp;
      }

      //---------------------------------------------------------------------
      //ZO = Z M Mul Z by A
      //---------------------------------------------------------------------
      public static MultiZ operator *(MultiZ left, MultiZ right)
      // multiply function: ZO = Z M Mul Z by A
      {
         // The product has shape left.Rs x right.Cs; for example 2x3 times 3x4 gives 2x4.
         MultiZ tmp = new MultiZ(Calc.fMC, left.Rs, right.Cs);
         MultiZD.MulZ(  left, right, tmp );
         return tmp;
      }

      //---------------------------------------------------------------------
      //ZO = Z M Mul Z by I
      //---------------------------------------------------------------------
      public static MultiZ operator *(MultiZ left, int right)
      // multiply function: ZO = Z M Mul Z by I
      {
         MultiZ tmp = new MultiZ(Calc.fMC, left.Rs, left.Cs );
         MultiZD.Mul1Z(  left, right, tmp );
         return tmp;
      }

      //---------------------------------------------------------------------
      //ZO = I M Mul Z by I
      //---------------------------------------------------------------------
      public static MultiZ operator *(int left, MultiZ right)
      // multiply function: ZO = I M Mul Z by I
      {
         MultiZ tmp = new MultiZ(Calc.fMC, right.Rs, right.Cs );
         MultiZD.Mul1Z(  right, left, tmp );
         return tmp;
      }

      //---------------------------------------------------------------------
      //Z = A A Div A by A
      //---------------------------------------------------------------------
      public static MultiZ operator /(MultiZ left, MultiZ right)
      // divide function: Z = A A Div A by A
      {
         // The result takes the larger count in each direction, so a scalar (0x0) divided by a 3x3
         // matrix gets a 3x3 result.
         int Rs = Math.Max(left.Rs,right.Rs);
         int Cs = Math.Max(left.Cs,right.Cs);
         MultiZ tmp = new MultiZ(Calc.fMC, Rs, Cs );
         MultiZD.DivZ(  left, right, tmp );
         return tmp;
      }

      //---------------------------------------------------------------------
      //Z = Z A Div Z by A
      //---------------------------------------------------------------------
      public static MultiZ operator /(MultiZ left, MultiC right)
      // divide function: Z = Z A Div Z by A
      {
         MultiZ tmp = new MultiZ(Calc.fMC, left.Rs, left.Cs);
         MultiZD.DivZ(  left, right, tmp );
         return tmp;
      }

      //---------------------------------------------------------------------
      //Z = Z F Div Z by F
      //---------------------------------------------------------------------
      public static MultiZ operator /(MultiZ left, MultiF right)
      // divide function: Z = Z F Div Z by F
      {
         MultiZ tmp = new MultiZ(Calc.fMC, left.Rs, left.Cs );
         MultiZD.DivMF(  left, right, tmp );
         return tmp;
      }

      //---------------------------------------------------------------------
      //Z = Z I Div Z by I
      //---------------------------------------------------------------------
      public static MultiZ operator /(MultiZ left, int right)
      // divide function: Z = Z I Div Z by I
      {
         MultiZ tmp = new MultiZ(Calc.fMC, left.Rs, left.Cs );
         MultiZD.Div1Z(  left, right, tmp );
         return tmp;
      }

      //---------------------------------------------------------------------
      //Int
      //Note that z<=>i equals must be qualified so they work for i<=>z compare
      //The .Net equals method does not work for math types,so define this 1st
      //---------------------------------------------------------------------
      public static bool operator ==(int d1, MultiZ z)
      {
         // C# does not swap operands to find an overload, so both orders are defined. Only scalars
         // compare with an int: for a matrix the error is reported, == gives false and != gives
         // true, so != stays the negation of ==. The int is first turned into a scalar MultiZ so
         // the general comparison can be used.
         if(z.Rs != 0)
         {
            MultiZD.ErrIncompatible();  return false;
         }
         MultiZ iz = new MultiZ(MultiID.sdInInt);
         MultiZD.SetTo1Z(d1,iz);
         return MultiFD.CompFF( iz, z) == 0;
      }

      //---------------------------------------------------------------------
      public static bool operator !=(int d1, MultiZ z)
      {
         if(z.Rs != 0)
         {
            MultiZD.ErrIncompatible();  return true;
         }
         MultiZ iz = new MultiZ(MultiID.sdInInt);
         MultiZD.SetTo1Z(d1,iz);
         return !(MultiFD.CompFF( iz, z) == 0);
      }

      //---------------------------------------------------------------------
      public static bool operator ==(MultiZ z, int d1)
      // equality check function: z == (int)
      {
         if(z.Rs != 0)
         {
            MultiZD.ErrIncompatible();  return false;
         }
         MultiZ iz = new MultiZ(MultiID.sdInInt);
         MultiZD.SetTo1Z(d1,iz);
         return MultiFD.CompFF( iz, z) == 0;
      }

      //---------------------------------------------------------------------
      public static bool operator !=(MultiZ z, int d1)
      // inequality check function: z != (int)
      {
         if(z.Rs != 0)
         {
            MultiZD.ErrIncompatible();  return true;
         }
         MultiZ iz = new MultiZ(MultiID.sdInInt);
         MultiZD.SetTo1Z(d1,iz);
         return !(MultiFD.CompFF( iz, z) == 0);
      }

      //Long
      //For C <-> SI or I compare, define this because .NET does not work for math types

      //---------------------------------------------------------------------
      public static bool operator ==(long ex, MultiZ z)
      {
         // Same rules as the int comparisons, using a long temporary.
         if(z.Rs != 0)
         {
            MultiZD.ErrIncompatible();  return false; //compare Matrix to number
         }
         MultiZ iz = new MultiZ(MultiID.sdInLong);
         MultiZD.SetToExZ(ex,iz);
         return MultiFD.CompFF( iz, z) == 0;
      }

      //---------------------------------------------------------------------
      //C = A compare NOT Equal to Z copy
      //---------------------------------------------------------------------
      public static bool operator !=(long ex, MultiZ z)
      {
         if(z.Rs != 0)
         {
            MultiZD.ErrIncompatible();  return true; //compare Matrix to number
         }
         MultiZ iz = new MultiZ(MultiID.sdInLong);
         MultiZD.SetToExZ(ex,iz);
         return !(MultiFD.CompFF( iz, z) == 0);
      }

      //---------------------------------------------------------------------
      //C = A compare Equal to Z copy
      //---------------------------------------------------------------------
      public static bool operator ==(MultiZ z, long ex)
      {
         if(z.Rs != 0)
         {
            MultiZD.ErrIncompatible();  return false; //compare Matrix to number
         }
         MultiZ iz = new MultiZ(MultiID.sdInLong);
         MultiZD.SetToExZ(ex,iz);
         return MultiFD.CompFF( iz, z) == 0;
      }

      //---------------------------------------------------------------------
      //C = A compare NOT Equal to Z copy
      //---------------------------------------------------------------------
      public static bool operator !=(MultiZ z, long ex)
      {
         if(z.Rs != 0)
         {
            MultiZD.ErrIncompatible();  return true; //compare Matrix to number
         }
         MultiZ iz = new MultiZ(MultiID.sdInLong);
         MultiZD.SetToExZ(ex,iz);
         return !(MultiFD.CompFF( iz, z) == 0);
      }

      //---------------------------------------------------------------------
      //C = A compare Equal to Z copy
      //---------------------------------------------------------------------
      public static bool operator ==(MultiZ x, MultiZ y)
      // equality check function: z == (MultiZ)
      {
         return MultiZD.EqualZ(x,y);
      }

      //---------------------------------------------------------------------
      //C = A compare NOT Equal to Z copy
      //---------------------------------------------------------------------
      public static bool operator !=(MultiZ x, MultiZ y)
      // inequality check function: z != (MultiZ)
      {
         return !MultiZD.EqualZ(x,y);
      }

      //---------------------------------------------------------------------
      //C = A compare Less Than Z copy
      //---------------------------------------------------------------------
      public static bool operator <(MultiZ x, MultiZ y)
      {
         if(x.Rs != 0 || y.Rs != 0)
         {
            MultiZD.ErrNotScalar();  return false;
         }
         // The arguments are passed as (y, x) here and in >, <= and >=, so any change to the order
         // must be made in all four. For a matrix operand all four return false, so !(x < y) does
         // not imply x >= y.
         return MultiFD.CompFF( y, x) < 0;
      }

      //---------------------------------------------------------------------
      //C = A compare Greater Than Z copy
      //---------------------------------------------------------------------
      public static bool operator >(MultiZ x, MultiZ y)
      {
         if(x.Rs != 0 || y.Rs != 0)
         {
            MultiZD.ErrNotScalar();  return false;
         }
         return ( MultiFD.CompFF( y, x) > 0 );
      }

      //---------------------------------------------------------------------
      //C = A compare Less Than or equal to Z copy
      //---------------------------------------------------------------------
      public static bool operator <=(MultiZ x, MultiZ y)
      {
         if(x.Rs != 0 || y.Rs != 0)
         {
            MultiZD.ErrNotScalar();  return false;
         }
         return ( MultiFD.CompFF( y, x) <= 0 );
      }

      //---------------------------------------------------------------------
      //C = A compare greater Than or equal to Z copy
      //---------------------------------------------------------------------
      public static bool operator >=(MultiZ x, MultiZ y)
      {
         if(x.Rs != 0 || y.Rs != 0)
         {
            MultiZD.ErrNotScalar();  return false;
         }
         return ( MultiFD.CompFF( y, x) >= 0 );
      }

      //---------------------------------------------------------------------
      //Increment z Add F to ZO By 1
      //---------------------------------------------------------------------
      public static MultiZ operator ++(MultiZ x)
      // increment function: Increment z Add F to ZO By 1
      {
         if(x.Rs != 0)
         {
            MultiZD.ErrNotScalar();
            // For a matrix a new scalar zero is returned. C# stores the result of ++ back into the
            // operand variable, so that variable must not refer to the shared MultiZD.mZero.
            return new MultiZ(1);
         }
         // A copy is incremented and returned, and the operand object stays as it was, so with
         // postfix x++ the saved old value still reads as the number before the increment.
         MultiZ z = new MultiZ( Calc.fMC ) & x;
         MultiFD.RAddF(  MultiFD.fOne, z );
         return z;
      }

      //---------------------------------------------------------------------
      //Decrement z Sub F from ZO By 1
      //---------------------------------------------------------------------
      public static MultiZ operator --(MultiZ x)
      // decrement function: Decrement z Sub F from ZO By 1
      {
         if(x.Rs != 0)
         {
            MultiZD.ErrNotScalar();
            return new MultiZ(1);
         }
         // Same rule as ++, adding minus one to a copy.
         MultiZ z = new MultiZ( Calc.fMC ) & x;
         MultiFD.RAddF(  MultiFD.fMOne, z );
         return z;
      }

      //---------------------------------------------------------------------
      public override bool Equals(object o)
      {
         return(true);
      }
      public override int GetHashCode()
      {
         return(0);
      }
   }
}
