/*
 * Checks the real and complex elementary functions through the command language by their full
 * display text, so each expected string is exact to the last digit shown at the precision given in
 * the summary. Tests that need other settings, such as degree mode or a thousand-digit display,
 * set them at their start. The last test also checks that a failed command leaves the calculator
 * usable.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace MyNamespace
{
   /// <summary>
   /// The real and complex functions through the command language. At Calc.fMC = 5 and fTn = 1
   /// the display shows 32 significant digits; the values compared are those (python's mpmath
   /// gives the same digits).
   /// </summary>
   public class ElementaryTests : CommandTests
   {
      [Fact]
      public void ArithmeticAndPowers()
      {
         Assert.Equal("1.4142135623730950488016887242097", Run("2^0.5"));
         // (1+i)^(1+i) is taken on the principal branch, as exp((1+i)·Ln(1+i)).
         Assert.Equal("0.2739572538301210711303421174175 + 0.58370075875861462751496189677717i", Run("(1+i)^(1+i)"));
         // integral powers are exact while they fit
         Assert.Equal("1267650600228229401496703205376", Run("2^100"));
         Assert.Equal("0.25", Run("2^-2"));
         // The power takes the principal cube root 2·e^(iπ/3) = 1 + 1.732…i, while CuRt gives the
         // real root -3.
         Assert.Equal("1 + 1.7320508075688772935274463415059i", Run("(-8)^(1/3)"));
         Assert.Equal("-3", Run("CuRt(-27)"));
         Assert.Equal("2i", Run("SqRt(-4)"));
         // 4 is the integer root since 16 ≤ 17 < 25, and Re then shows the remainder 17 - 16 = 1.
         Assert.Equal("4\n1", Run("SqRtRem(17); Re"));
      }

      [Fact]
      public void ExponentialsAndLogarithms()
      {
         Assert.Equal("2.7182818284590452353602874713527", Run("Exp(1)"));
         // The principal logarithm of -1 is iπ.
         Assert.Equal("3.1415926535897932384626433832795i", Run("Ln(-1)"));
         // the imaginary part left by the rounding of Pi is cleared
         Assert.Equal("-1", Run("Exp(i*Pi)"));
         Assert.Equal("1i", Run("(-1)^0.5"));
         // Log is base 10: 10^3 = 1000.
         Assert.Equal("3", Run("Log(1000)"));
         // ExpL and LnL give exp(x) - 1 and ln(1 + x) with the digits a small x would lose
         Assert.Equal("1.000000000000000000005e-20", Run("ExpL(1e-20)"));
         // ln(1 + x) = x - x²/2 + …, giving 1e-20 - 5e-41.
         Assert.Equal("9.99999999999999999995e-21", Run("LnL(1e-20)"));
      }

      [Fact]
      public void Trigonometry()
      {
         Assert.Equal("0.8414709848078965066525023216303", Run("Sin(1)"));
         // outside [-1, 1] on the principal branches
         Assert.Equal("1.316957896924816708625046347308i", Run("ACos(2)"));
         // ASin(2) = π/2 - ACos(2), so its imaginary part is the negated one above.
         Assert.Equal("1.5707963267948966192313216916398 - 1.316957896924816708625046347308i", Run("ASin(2)"));
         // ATan2 takes y first: the point (-1, 1) lies in the second quadrant at 3π/4.
         Assert.Equal("2.3561944901923449288469825374596", Run("ATan2(1, -1)"));
         Assert.Equal("1.8508157176809256179117532413987", Run("Sec(1)"));
         Assert.Equal("1.5707963267948966192313216916398", Run("ACot(0)"));
         Assert.Equal("180", Run("ToDeg(Pi)"));
      }

      [Fact]
      public void DegreeModeIsExactAtRightAngles()
      {
         // Arguments and results of the trigonometric functions are in degrees from here on.
         Calc.degMode = true;
         Assert.Equal("0.5", Run("Sin(30)"));
         Assert.Equal("1", Run("Tan(45)"));
         Assert.Equal("0", Run("Sin(180)"));
         Assert.Equal("30", Run("ASin(0.5)"));
         Assert.Equal("135", Run("ATan2(1, -1)"));
         // tan 90° has no value, and it is reported rather than shown as a huge number.
         Assert.StartsWith("Error: Division by zero", Run("Tan(90)"));
      }

      [Fact]
      public void Hyperbolic()
      {
         Assert.Equal("0.63496391478473610825508220299151 + 1.2984575814159772948260423658078i", Run("SinH(1+i)"));
         Assert.Equal("1.4436354751788103424932767402731", Run("ASinH(2)"));
         Assert.Equal("0.54930614433405484569762261846126 - 1.5707963267948966192313216916398i", Run("ATanH(2)"));
         // For an argument below 1, ACosH(0.5) = i·acos(0.5) = iπ/3.
         Assert.Equal("1.0471975511965977461542144610932i", Run("ACosH(0.5)"));
         Assert.Equal("1.0373147207275480958778097647678", Run("CotH(2)"));
         // a large negative real part loses no digits and is no division by zero
         Assert.Equal("-1257719335459583503132890587126.1", Run("SinH(-70)"));
         // tanh(-1000) rounds to -1, and tan(-110i) = -i·tanh(110) rounds to -1i.
         Assert.Equal("-1\n-1i", Run("TanH(-1000); Tan(-110i)"));
      }

      [Fact]
      public void RoundingAndIntegers()
      {
         // Halves round away from zero, in both signs.
         Assert.Equal("3", Run("Round(2.5)"));
         Assert.Equal("-3", Run("Round(-2.5)"));
         Assert.Equal("-3", Run("Floor(-2.5)"));
         Assert.Equal("-2", Run("Ceiling(-2.5)"));
         // Frac keeps the sign: -2.5 minus its integer part -2 is -0.5.
         Assert.Equal("-0.5", Run("Frac(-2.5)"));
         // The remainder takes the divisor's sign: -7 = 3·(-3) + 2, which DivRem shows as quotient
         // -3 and remainder 2.
         Assert.Equal("2", Run("Mod(-7, 3)"));
         Assert.Equal("-3\n2", Run("DivRem(-7, 3); Re"));
         Assert.Equal("6", Run("GCD(12, 18)"));
         Assert.Equal("36", Run("LCM(12, 18)"));
         Assert.Equal("2.6525285981219105863630848e+32", Run("Fac(30)"));
         // Fac2(9, 2) steps down by 2: 9·7·5·3·1 = 945.
         Assert.Equal("945", Run("Fac2(9, 2)"));
         Assert.Equal("354224848179261915075", Run("Fib(100)"));
         // AFib inverts Fib: Fib(10) = 55.
         Assert.Equal("10", Run("AFib(55)"));
         // past the range of a double
         Assert.Equal("1915.6610626508509432894462200771", Run("AFib(1e400)"));
         Assert.Equal("1\n0", Run("IsFib(55); IsFib(56)"));
      }

      [Fact]
      public void Logic()
      {
         // Not(2) is 0 because any nonzero value counts as true.
         Assert.Equal("0\n1\n1\n0", Run("And(1, 0); Or(1, 0); Not(0); Not(2)"));
         Assert.Equal("2\n1", Run("Max(1, 2); Min(1, 2)"));
      }

      [Fact]
      public void PiToAThousandDigits()
      {
         Calc.fMC = 126; MultiID.maxDis = 1000;
         string pi = Run("Pi");
         // The display is "3", the point and 999 more digits, 1000 significant digits in all.
         Assert.Equal(1001, pi.Length);
         Assert.StartsWith("3.14159265358979323846264338327950288419716939937510", pi);
         Assert.EndsWith("593751957781857780532171226806613001927876611195909216420199", pi);
      }

      [Fact]
      public void Errors()
      {
         Assert.Equal("Error: Logarithm of zero", Run("Ln(0)"));
         Assert.Equal("Error: Division by zero", Run("1/0"));
         Assert.StartsWith("Error:", Run("0^-1"));
         Assert.StartsWith("Error:", Run("Mod(1, 0)"));
         Assert.StartsWith("Error:", Run("ASec(0)"));
         Assert.StartsWith("Error:", Run("GCD(1.5, 2)"));
         Assert.StartsWith("Error:", Run("Fac(-1)"));
         // the next command still works
         Assert.Equal("2", Run("1 + 1"));
      }
   }
}
