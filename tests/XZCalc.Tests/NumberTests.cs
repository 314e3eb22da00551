/*
 * Tests MultiZ arithmetic and formatting directly, without the command parser, writing each result
 * through MultiZD.WriteZ into memory and comparing the text. The settings these tests change are
 * static, so the constructor rebuilds Global and resets precision, bases, scientific notation and
 * the Hartley-product switches before every test, and the assembly attribute stops xUnit from
 * running test classes in parallel over that shared state. Text is public so that other tests can
 * format a MultiZ the same way.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyNamespace
{
   /// <summary>
   /// The number package as MultiZ and MultiZD use it.
   /// </summary>
   public class NumberTests
   {
      public NumberTests()
      {
         new Global();
         // fMC = 5 with fTn = 1 is the precision at which results show 32 significant digits.
         Calc.fMC = 5; MultiFD.fTn = 1; MultiFD.fRound = 50000000; MultiFD.scieN = false;
         MultiID.baseO = 10; MultiID.baseI = 10; MultiID.allowFHT = true; MultiID.forceFHT = false;
         MultiID.muErr = false;
      }

      // what MultiZD.WriteZ writes to a file
      public static string Text(MultiZ z)
      {
         MemoryStream ms = new MemoryStream();
         StreamWriter w = new StreamWriter(ms);
         int tot = 0;
         MultiZD.WriteZ(null, w, z, ref tot, 0);
         // The writer is flushed so its buffered text reaches the stream before it is read; a
         // leading byte order mark is trimmed so the strings compare.
         w.Flush();
         return System.Text.Encoding.UTF8.GetString(ms.ToArray()).TrimStart('\uFEFF');
      }
      /// <summary>
      /// Z wraps an int in a scalar MultiZ.
      /// </summary>
      static MultiZ Z(int i) { MultiZ z = new MultiZ(1); z &= i; return z; }

      [Fact]
      public void ArithmeticRoundsAtTheWorkingPrecision()
      {
         // 1/3·3 shows 1 because the product is rounded at the working precision.
         Assert.Equal("1", Text(Z(1) / Z(3) * Z(3)));
         Assert.Equal("-0.75", Text(Z(3) / Z(-4)));
         Assert.Equal("12", Text(Z(5) + Z(7)));
         Assert.Equal("-2", Text(Z(5) - Z(7)));
         MultiZ x = Z(1) / Z(3);
         x++;
         Assert.Equal("1.3333333333333333333333333333333", Text(x));
         // an operand subtracted from itself leaves zero in the caller's result
         MultiZ d = Z(9);
         // SubZ puts x - x into d, overwriting d's 9; RSubZ below subtracts in place.
         MultiZD.SubZ(x, x, d);
         Assert.Equal("0", Text(d));
         MultiZD.RSubZ(x, x);
         Assert.Equal("0", Text(x));
      }

      [Fact]
      public void PowerOfTwoKeepsEveryDigit()
      {
         // fMC = 10 gives room for all 61 digits of 2^200.
         Calc.fMC = 10;
         MultiZ p = Z(1);
         for(int i = 0; i < 200; i++) p = p * Z(2);
         Assert.Equal("1606938044258990275541962092341162602522202993782792835301376", Text(p));
      }

      [Fact]
      public void HartleyProductsAgreeWithSchoolbookProducts()
      {
         Calc.fMC = 300;
         MultiZ x = Z(1) / Z(7) + Z(12345), y = Z(22) / Z(13);
         // With the Hartley product disallowed the first product is schoolbook; forcing it for the
         // second makes both methods compute the same 300-word product.
         MultiID.allowFHT = false;
         string school = Text(x * y);
         MultiID.forceFHT = true;
         string fht = Text(x * y);
         Assert.Equal(school, fht);
         Assert.StartsWith("20891.7802197802197802", fht);
         Assert.True(fht.Length > 2300);
      }

      [Fact]
      public void SquareRootOfTwoThroughNormV()
      {
         MultiZ v = new MultiZ(1, 2, 1), n = new MultiZ(1);
         v.E[0, 0] &= 1; v.E[1, 0] &= 1;
         // The norm of (1, 1) is √2.
         MultiZD.NormV(v, n);
         Assert.Equal("1.4142135623730950488016887242097", Text(n));
      }

      [Fact]
      public void SameValueInBases10And16And2()
      {
         // 511/2 = 255.5 is FF.8 in base 16 and 11111111.1 in base 2.
         MultiZ x = Z(511) / Z(2);
         Assert.Equal("255.5", Text(x));
         MultiID.baseO = 16;
         Assert.Equal("FF.8", Text(x));
         MultiID.baseO = 2;
         Assert.Equal("11111111.1", Text(x));
         MultiID.baseO = 10;
         MultiFD.scieN = true;
         Assert.Equal("2.555e+2", Text(x));
      }

      [Fact]
      public void MatrixIsWrittenRowByRow()
      {
         MultiZ m = new MultiZ(1, 2, 2);
         m.E[0, 0] &= 1; m.E[0, 1] &= 2; m.E[1, 0] &= 3; m.E[1, 1] &= -4;
         m.E[1, 1].I &= 1;
         string nl = MultiID.nL;
         // Each element is followed by "+" and a newline, and each row end by ";+" then a line
         // holding only "+".
         Assert.Equal("{1," + "+" + nl + "2;+" + nl + "+" + nl + "3,+" + nl + "-4 + 1i}", Text(m));
      }

      [Fact]
      public void ComparisonOperators()
      {
         Assert.True(Z(2) < Z(3));
         Assert.False(Z(3) < Z(2));
         Assert.True(Z(3) > Z(-5));
         Assert.True(Z(3) >= Z(3) && Z(3) <= Z(3));
         Assert.True(Z(-3) <= Z(-2));
         Assert.True(Z(4) == 4 && 4 == Z(4) && Z(4) != 5);
         Assert.False(MultiID.muErr);
         MultiZ m = new MultiZ(1, 1, 2);
         // A 1×2 matrix compared with a scalar gives false and sets muErr.
         Assert.False(m < Z(1));
         Assert.True(MultiID.muErr);
      }

      [Fact]
      public void DivisionByZeroIsReported()
      {
         // Division by zero returns 0 and sets muErr rather than throwing.
         MultiZ q = Z(1) / Z(0);
         Assert.True(MultiID.muErr);
         Assert.Equal("0", Text(q));
      }
   }
}
