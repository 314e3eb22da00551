/*
 * Exercises matrix, polynomial and quaternion functions through the command language, comparing
 * the display text of each result. Polynomials are column vectors with the highest power first, so
 * {1;-3;2} is x² - 3x + 2. Several tests check that a function leaves its argument unchanged, and
 * the last test calls XZCalLst.QuickSortC directly.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace MyNamespace
{
   /// <summary>
   /// Matrix, polynomial and quaternion functions through the command language.
   /// </summary>
   public class MatrixTests : CommandTests
   {
      public MatrixTests()
      {
         // With automatic display off, assignments inside a command write nothing, so the expected
         // strings hold only the results of plain expressions.
         Common.autoD = false;
      }

      [Fact]
      public void DiagonalBuildsAMatrixFromAVectorAndReadsAMatrixsDiagonal()
      {
         Assert.Equal("{1,0,0;0,2,0;0,0,3}", Run("Diagonal({1,2,3})"));
         // A non-square matrix gives its leading diagonal 1, 4 as a column; a column vector
         // round-trips through a diagonal matrix.
         Assert.Equal("{1;4}", Run("Diagonal({1,2;3,4;5,6})"));
         Assert.Equal("{1;2;3;4}", Run("Diagonal(Diagonal({1;2;3;4}))"));
         Assert.StartsWith("Error: Cannot use a scalar as a matrix", Run("Diagonal(3)"));
      }

      [Fact]
      public void InverseDeterminantAndSolve()
      {
         // det(a) = 4·6 - 7·2 = 10, so the inverse is {6,-7;-2,4}/10.
         Assert.Equal("{0.6,-0.7;-0.2,0.4}\n{1,0;0,1}", Run("a = {4,7;2,6}; Inv(a); Inv(a)*a"));
         Assert.Equal("4", Run("Det({2,-1,0;-1,2,-1;0,-1,2})"));
         // a row exchange flips the sign
         Assert.Equal("-1", Run("Det({0,0,1;0,1,0;1,0,0})"));
         // a singular matrix cancels to an exact zero pivot
         Assert.Equal("0", Run("Det({1,2,3;4,5,6;7,8,9})"));
         // For 2x + y = 3 and x + 3y = 5 the determinant is 5, x = (9 - 5)/5 = 0.8 and y = (10 -
         // 3)/5 = 1.4.
         Assert.Equal("{0.8;1.4}", Run("Solve({2,1;1,3}, {3;5})"));
         // 1 - (1/3)3 in the elimination is an exact zero, not rounding left over
         Assert.Equal("{1;0}", Run("Solve({1,2;3,4}, {1;3})"));
         // Here the determinant is 2 - i·(-i) = 1, so the inverse is the adjugate {2,-i;i,1}.
         Assert.Equal("{2,-1i;1i,1}", Run("Inv({1,1i;-1i,2})"));
         // A negative power inverts; {1,1;1,0}^10 holds Fibonacci numbers F11 = 89, F10 = 55 and
         // F9 = 34.
         Assert.Equal("{7,10;15,22}\n{-2,1;1.5,-0.5}\n{89,55;55,34}", Run("{1,2;3,4}^2; {1,2;3,4}^-1; {1,1;1,0}^10"));
      }

      [Fact]
      public void LinearAlgebraErrors()
      {
         Assert.Equal("Error: Matrix is singular", Run("Inv({1,2;2,4})"));
         Assert.Equal("Error: Matrix is singular", Run("Solve({1,2;2,4}, {1;2})"));
         Assert.Equal("Error: Matrices are incompatible", Run("Solve({2,1;1,3}, {3;5;1})"));
         Assert.Equal("Error: This is not a square matrix", Run("Det({1,2,3;4,5,6})"));
         Assert.Equal("Error: This is not a square matrix", Run("Inv({1,2,3})"));
         Assert.Equal("Error: This is not a square matrix", Run("CharPoly({1,2})"));
         Assert.Equal("Error: A matrix power needs an integer exponent", Run("{1,2;3,4}^0.5"));
      }

      [Fact]
      public void DecompositionsAndEigen()
      {
         // L (multipliers) below the diagonal, U on and above it, rows in pivot order
         Assert.Equal("{6,3;0.66666666666666666666666666666667,1}", Run("Decomp({4,3;6,3})"));
         // singular values smallest first, and u diag(w) v^H gives the matrix back
         Assert.Equal("{0.51430058065864427249187324348138,9.5255180915651082152532097646797}",
            Run("SVD({1,2;3,4;5,6})"));
         // MatU, MatW and MatV are left by the last SVD call and rebuild its matrix.
         Assert.Equal("{1,2;3,4;5,6}", Run("MatU*Diagonal(MatW)*ConjTran(MatV)"));
         Assert.Equal("{0.6,-0.7;-0.2,0.4}", Run("SVD({4,7;2,6}); SVDInv(MatU, MatW, MatV)").Split('\n')[1]);
         // SVD2's u is square: its third column completes the first two to an orthonormal basis
         Assert.Equal("{-0.40824829046386301636621401245098;0.81649658092772603273242802490196;-0.40824829046386301636621401245098}",
            Run("u = SVD2({1,2;3,4;5,6}); Extract(MatU, 3)"));
         // SolveH gives a nonzero solution of A·x = 0: 1·(-2) + 2·1 = 0.
         Assert.Equal("{-2;1}", Run("SolveH({1,2;2,4})"));
         Assert.Equal("{2;3}", Run("EigenVa({2,0;0,3})"));
         // {2,1;1,2} has eigenvalues 1 and 3 with eigenvectors (-1, 1) and (1, 1) as columns.
         Assert.Equal("{-1,1;1,1}", Run("EigenVe2({2,1;1,2})"));
         // the double root 2 gives both its vectors and leaves room for the one of 3
         Assert.Equal("{1,0,0;0,1,0;0,0,1}", Run("EigenVe2({2,0,0;0,2,0;0,0,3})"));
         // EigenVa leaves its argument as it was
         Assert.Equal("{1,2;3,4}", Run("b = {1,2;3,4}; e = EigenVa(b); b"));
         // For a 2×2 matrix the coefficients are 1, -trace and det: -5 and 4 - 6 = -2.
         Assert.Equal("{1;-5;-2}", Run("CharPoly({1,2;3,4})"));
         // A Jordan block at 2 with 3 gives (x - 2)²(x - 3); 2I gives x - 2; {1,i;i,-1} squares to
         // zero since 1 + i·i = 0, giving x².
         Assert.Equal("{1;-7;16;-12}\n{1;-2}\n{1;0;0}", Run("MinPoly({2,1,0;0,2,0;0,0,3}); MinPoly({2,0;0,2}); MinPoly({1,1i;1i,-1})"));
         // Scaling by 100 makes both off-diagonal entries 1 while the diagonal stays.
         Assert.Equal("{1,1;1,1}", Run("Balance({1,100;0.01,1})"));
         // The Hessenberg form keeps the characteristic polynomial: trace 16, principal minors 2 -
         // 11 - 3 = -12 and det -3.
         Assert.Equal("{1;-16;-12;3}", Run("CharPoly(Hess({1,2,3;4,5,6;7,8,10}))"));
         // Row 3's 7 is pivoted up to the subdiagonal, and the entry below it is zero.
         Assert.Equal("{1,4.1428571428571428571428571428571,2;7,14.571428571428571428571428571429,8;0,0.5306122448979591836734693877551,0.42857142857142857142857142857143}",
            Run("Hess({1,2,3;4,5,6;7,8,10})"));
      }

      [Fact]
      public void Polynomials()
      {
         // Roots of x² - 3x + 2 are shown as a column, smaller first.
         Assert.Equal("{1;2}", Run("PolRoots({1;-3;2})"));
         // Pi is found when taking its slot enlarges the list
         Run("v1 = 1; v2 = 2; v3 = 3; v4 = 4");
         Assert.DoesNotContain("Error", Run("PolRoots({1;0;0;0;0;-1})"));
         Assert.Equal("{1;-3;2}", Run("PolMul({1;-1}, {1;-2})"));
         // x³ + 5 over x + 1 gives x² - x + 1 with remainder 4; 9x² + 6x + 1 is (3x + 1)², so its
         // remainder is zero.
         Assert.Equal("{1;-1;1}\n{4}\n{0}", Run("PolDiv({1;0;0;5}, {1;1}); PolMod({1;0;0;5}, {1;1}); PolMod({9;6;1}, {3;1})"));
         // Integ leaves a zero constant: ∫(2x - 3) = x² - 3x.
         Assert.Equal("{2;-3}\n{1;-3;0}", Run("Deriv({1;-3;2}); Integ({2;-3})"));
         // T3 = 4x³ - 3x, P3 = (5x³ - 3x)/2, and the sixth cyclotomic polynomial is x² - x + 1.
         Assert.Equal("{4;0;-3;0}\n{2.5;0;-1.5;0}\n{1;-1;1}", Run("Cheby(3); Legen(3); Cyclo(6)"));
         Assert.Equal("{1;-7;16;-12}", Run("PolMul(PolMul({1;-2}, {1;-2}), {1;-3})"));
         Assert.Equal("{2,2}", Run("QuadRoot({1,1}, {-3,0}, {2,-4})"));
         Assert.Equal("Error: Division by zero", Run("PolDiv({1;2}, {0})"));
         // Polynomials must be column vectors; a row vector is rejected.
         Assert.Equal("Error: This is not a column vector", Run("PolMul({1,2}, {1;2})"));
      }

      [Fact]
      public void PolynomialFunctionsLeaveTheirArgumentsAlone()
      {
         // PolMonic divides by the leading 2 into a new value; p keeps its entries.
         Assert.Equal("{1;2;3}\n{2;4;6}", Run("p = {2;4;6}; q = PolMonic(p); q; p"));
         // PolNorm drops the leading zero.
         Assert.Equal("{1;2}\n{0;1;2}", Run("s = {0;1;2}; PolNorm(s); s"));
         Assert.Equal("2\n{2;0;-2}", Run("t = {2;0;-2}; PolSturm(t); t"));
         // The companion matrix is built from the monic x² + 2x + 3.
         Assert.Equal("{0,-3;1,-2}\n{2;4;6}", Run("p = {2;4;6}; CompM(p); p"));
      }

      [Fact]
      public void QuaternionsAndRotations()
      {
         Run("q = {0;0;0.7071067811865475244008443621048490392848;0.7071067811865475244008443621048490392848}");
         // q turns the frame by 90 degrees about z: the vector's coordinates turn the other way
         Assert.Equal("{0;-1;0}", Run("RotateQ(q, {1;0;0})"));
         // QToM gives the rotation matrix with the same effect as q on the vector above.
         Assert.Equal("{0,1,0;-1,0,0;0,0,1}", Run("m = QToM(q); m"));
         Assert.Equal("{0;-1;0}", Run("RotateM(m, {1;0;0})"));
         Assert.Equal("{0;0;0.70710678118654752440084436210485;0.70710678118654752440084436210485}", Run("MToQ(m)"));
         // With the scalar part last, q·q = (0, 0, 2·0.7071², 0.7071² - 0.7071²) = (0, 0, 1, 0), a
         // half turn about z.
         Assert.Equal("{0;0;1;0}", Run("MulQ(q, q)"));
         // RToQ takes an axis and an angle, here z and π/2, and QToR gives them back.
         Assert.Equal("{0;0;1;1.5707963267948966192313216916398}", Run("QToR(RToQ({0;0;1;Pi/2}))"));
         Assert.Equal("Error: This is not a rotation matrix", Run("MToQ({1,2;3,4})"));
         Assert.Equal("Error: This is not a quaternion", Run("MulQ({1;2;3}, q)"));
      }

      [Fact]
      public void IntegerFunctions()
      {
         Assert.Equal("210\n1\n{30,210;210,1}", Run("Primorial(10); Primorial(1); Primorial({5,7;10,1})"));
         Assert.Equal("1.9590340644999083431262508198206e+415", Run("Primorial(1000)"));
         Assert.Equal("120\n100891344545564193334812497256\n0\n6", Run("BinoS(10, 3); BinoS(100, 50); BinoS(5, 7); BinoS(-3, 2)"));
         Assert.Equal("{120,10}", Run("BinoS({10,5}, {3,2})"));
         Assert.Equal("Error: Matrices are incompatible", Run("BinoS({10,5}, 3)"));
      }

      [Fact]
      public void SortFlagsWhetherAnythingMoved()
      {
         MultiZ x = new MultiZ(1, 3, 1);
         x.E[0, 0] &= 3; x.E[1, 0] &= 1; x.E[2, 0] &= 2;
         // swapped is cleared before each call so the assertion after it reflects that call alone.
         XZCalLst.swapped = false;
         // Sorts rows 0 to 2 by column 0 ascending; 3, 1, 2 has to move, so swapped is set.
         XZCalLst.QuickSortC(x, 0, 2, 0);
         Assert.True(XZCalLst.swapped);
         Assert.True(x.E[0, 0] == MultiCD.ToC(1) && x.E[2, 0] == MultiCD.ToC(3));
         XZCalLst.swapped = false;
         XZCalLst.QuickSortC(x, 0, 2, 0);
         // On already sorted data nothing moves and swapped stays false.
         Assert.False(XZCalLst.swapped);
      }
   }
}
