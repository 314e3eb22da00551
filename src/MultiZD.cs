using MyNamespace;
using System.Windows.Forms;
using System.IO;

namespace MyNamespace
{
    public partial class MultiZD //defines constants, export: operations for z type
    {
        public static MultiZ mZero;//[Rs=0,Cs=0]
        public static MultiZ mOne;
        public static MultiZ mTwo;
        public static MultiZ vZero;
        /// <summary>
        /// Creating an instance resets the shared constants, so they exist only after the first
        /// construction.
        /// </summary>
        public MultiZD()
        {
          mZero = new MultiZ(1);//[Rs=0,Cs=0]
          mOne = new MultiZ(1);
          SetTo1Z(1, mOne);
          mTwo = new MultiZ(1);
          SetTo1Z(2, mTwo);
          vZero = new MultiZ(1, 1, 1);
        }
        /// <summary>
        /// Two scalars are compared by value. A shape mismatch reports an error and returns false.
        /// Elements are compared through CompFF, which takes the part that C converts to.
        /// </summary>
        public static bool EqualZ(MultiZ x, MultiZ y)
        {//x=y
          bool b;
          // Rs of 0 marks a scalar. Its value is held in the object itself, not in E.
          if (x.Rs == 0 & y.Rs == 0) { return MultiFD.CompFF(y, x) == 0; }
          if (x.Rs != y.Rs | x.Cs != y.Cs) {
            ErrIncompatible();
            return false;
          }
          else {
            for (int i = 0; i < x.Rs; i++) {
              for (int j = 0; j < x.Cs; j++) {
                b = MultiFD.CompFF(x.E[i, j], y.E[i, j]) == 0;
                if (!b) {
                  return false;
                }
              }
            }
            return true;
          }
        }
        public static void Matrix(int nMaxI, int rs,int cs, out MultiZ z) { z = new MultiZ(nMaxI, rs,cs); }
        public static void DoneZ(ref MultiZ z) { z = new MultiZ(); }
        public static void ClearZ(ref MultiZ z) { SetToZ(new MultiZ(z.M,z.Rs,z.Cs), z); }
        /// <summary>
        /// The object's own scalar part is negated as well as every element.
        /// </summary>
        public static void ChSZ(MultiZ z)
        {//negates
          MultiCD.ChSC(z);//scalar
          for (int i = 0; i < z.Rs; i++) {//also negates matrix
            for (int j = 0; j < z.Cs; j++) {
              MultiCD.ChSC(z.E[i, j]);
            }
          }
        }
        /// <summary>
        /// Copies the scalar part too, then every element. Sizes must already match, because
        /// nothing is resized.
        /// </summary>
        public static void SetToZ(MultiZ x, MultiZ z)
        {//x=z, both maintained
          int xR = x.Rs;
          int xC = x.Cs;
          if (xR != z.Rs | xC != z.Cs) { ErrIncompatible(); return; };
          MultiCD.SetToC(x, z);
          for (int i = 0; i < xR; i++) {
            for (int j = 0; j < xC; j++) {
              MultiCD.SetToC(x.E[i, j], z.E[i, j]);
            }
          }
        }
        /// <summary>
        /// Rs = 0 marks a scalar, so dropping E and the sizes is enough to turn a matrix into a
        /// scalar before assigning the value.
        /// </summary>
        public static void SetToSIZ(MultiSI x, MultiZ z)
        {//x=z, z is reset as scalar
          if (z.Rs > 0) {//z not scalar, will be cleared
            z.E = new MultiC[0, 0];
            z.Rs = z.Cs = 0;
          }
          MultiFD.SetToSIF(x, z);
        }
        public static void SetToMS(MultiZ x, MultiZ z)
        { //same dimensions, x is a - but as usual you cannot use vector as vertical or v.v.
          int xR = x.Rs;
          int xC = x.Cs;
          if (xR != z.Rs | xC != z.Cs) { ErrIncompatible(); return; };
          MultiCD.SetToCS(x, z);
          for (int i = 0; i < xR; i++) {
            for (int j = 0; j < xC; j++) {
              MultiCD.SetToCS(x.E[i, j], z.E[i, j]);
            }
          }
        }
        public static void SetToFZ(MultiF x, MultiZ z)
        {//x=z, z is reset as scalar
          if (z.Rs > 0) {//z not scalar, will be cleared
            z.E = new MultiC[0, 0];
            z.Rs = z.Cs = 0;
          }
          MultiFD.SetToF(x, z);
        }
        public static void NormZ(MultiZ z) {//normalize
          MultiFD.NormF(z);
          for (int i = 0; i < z.Rs; i++) {
            for (int j = 0; j < z.Cs; j++) {
              MultiFD.NormF(z.E[i, j]);
            }
          }
        }
        public static void RAddZ(MultiZ x, MultiZ z) { AddZ(z, x, z); }//z=z+x
        public static void RSubZ(MultiZ x, MultiZ z)
        {//z=z-x
          // Negating x when x is z would negate z too, so the aliased case is handled directly as
          // zero.
          if (object.ReferenceEquals(x, z)) {
            ClearZ(ref z);
            return;
          }
          // x is temporarily negated and restored afterwards. x must not be read elsewhere during
          // this call.
          ChSZ(x); RAddZ(x, z); ChSZ(x);//change, add, change back
        }
        public static void SubZ(MultiZ x, MultiZ y, MultiZ z)
        {//z=x-y
          // x - x is zero whatever its value, and it skips the temporary negation of a shared
          // operand.
          if (object.ReferenceEquals(x, y)) { ClearZ(ref z); return; }
          if (object.ReferenceEquals(x, z)) { RSubZ(y, z); return; }
          // With y equal to z, RSubZ gives z = y - x, and the negation turns it into x - y.
          if (object.ReferenceEquals(y, z)) { RSubZ(x, z); ChSZ(z); return; }
          ChSZ(y); AddZ(x, y, z); ChSZ(y);//change, add, change back
        }
        public static void SetTo1Z(int d1, MultiZ z)
        {//z=d1, z is reset as scalar
          if (z.Rs > 0) {//z not scalar, will be cleared
            z.E = new MultiC[0, 0];
            z.Rs = z.Cs = 0;
          }
          MultiFD.SetTo1F(d1, z);
        }
        public static void SetToExZ(long ext, MultiZ z)
        {//z=ext, z is reset as scalar
          if (z.Rs > 0) {//z not scalar, will be cleared
            z.E = new MultiC[0, 0];
            z.Rs = z.Cs = 0;
          }
          MultiFD.SetToExF(ext, z);
        }
        public static void SetToDbZ(double db, MultiZ z)
        {//z=db, z is reset as scalar
          if (z.Rs > 0) {//z not scalar, will be cleared
            z.E = new MultiC[0, 0];
            z.Rs = z.Cs = 0;
          }
          MultiFD.SetToDbF(db, z);
        }
        public static void SetToDeZ(decimal de, MultiZ z)
        {//z=de, z is reset as scalar
          if (z.Rs > 0) {//z not scalar, will be cleared
            z.E = new MultiC[0, 0];
            z.Rs = z.Cs = 0;
          }
          MultiFD.SetToDeF(de, z);
        }
        /// <summary>
        /// Only scalars are accepted. For a matrix, db stays 0 after the error.
        /// </summary>
        public static void GetDbInZ(out double db, double low, double high, MultiZ z)
        {//get db in between [low,high] - does not change z value
          db = 0;
          if (z.Rs != 0) {//not z scalar
            ErrIncompatible();
            return;
          }
          MultiFD.GetDbInF(out db, low, high, z);
        }

        /// <summary>
        /// Both operands must be scalars.
        /// </summary>
        public static void Add1Z(MultiZ x, int d1, MultiZ z)
        {//z=x+1, has method to detect constant
          if (x.Rs != 0 | z.Rs != 0) {//not z scalar
            ErrIncompatible();
            return;
          }
          MultiFD.Add1F(x, d1, z);
        }
        /// <summary>
        /// writeBool is switched off while elements are written and restored at the end, including
        /// after an abort.
        /// </summary>
        public static void WriteFixedL(RichTextBox outB, StreamWriter outF, MultiZ x, ref int tot, int width)
        { //writes matrix all in one with no cr
          if (x.Rs == 0) { MultiCD.WriteFixedL(outB, outF, x, ref tot, width); return; }
          bool bTemp;//save since setting to false
          bTemp = MultiID.writeBool;
          MultiID.writeBool = false;
          MultiID.WriteT(outB, outF, "{", ref tot, width);
          int xR = x.Rs; int xC = x.Cs;
          for (int i = 0; i < xR; i++) {
            for (int j = 0; j < xC; j++) {
              // An abort leaves the closing brace unwritten. The outer check stops the row loop as
              // well.
              MultiID.MuInterrupt(); if (MultiID.muAbort) break;
              MultiCD.WriteFixedL(outB, outF, x.E[i, j], ref tot, width);//re-writes , each time
              if (MultiID.diagOn & Calc.listOn) {
                MultiID.WriteT(" N=" + x.E[i, j].N + " M=" + x.E[i, j].M + " U=" + x.E[i, j].V.GetUpperBound(0), ref tot);
              }
              if (i == xR - 1 & j == xC - 1) {
                MultiID.WriteT(outB, outF, "}", ref tot, width);//end of bracket, so restore to default
              }
              else if (j == xC - 1) {
                // ";" ends a row and ",", ends an element. Each separator is followed by a line
                // break.
                MultiID.WriteTLn(outB, outF, ";+", ref tot, width); MultiID.WriteTLn(outB, outF, "+", ref tot, width);
              }
              else {
                MultiID.WriteTLn(outB, outF, ",+", ref tot, width);
              }
            }
            if (MultiID.muAbort) break;
          }
          MultiID.writeBool = bTemp;
        }
        /// <summary>
        /// Writes characters k - j of st one at a time, inserting "," every muDpG digits. didZ
        /// marks the starting count, so no separator comes before the first digit.
        /// </summary>
        private static void Write1Z(string st, ref int j, int k, ref int did, int didZ, RichTextBox outB, StreamWriter outF, ref int tot, int width)
        {//j=digit count, k=dim size
          while (j < k) {
            j = j + 1;//j is actual place
            if (did != didZ & MultiID.muDpG > 0 & did % MultiID.muDpG == 0) { MultiID.WriteT(outB, outF, ",", ref tot, width); }
            MultiID.WriteT(outB, outF, st.Substring(j - 1, 1), ref tot, width);
            did = did + 1;//did is digit count
          }
        }
        public static void WriteZ(MultiZ z, ref int tot) { WriteZ(MultiID.outS, null, z, ref tot, 0); }//recursive call
        /// <summary>
        /// Same layout as WriteFixedL, but it also prints the imaginary-part sizes in diagnostic
        /// mode.
        /// </summary>
        public static void WriteZ(RichTextBox outB, StreamWriter outF, MultiZ x, ref int tot, int width)
        {//writes matrix
          if (x.Rs == 0) { MultiCD.WriteC(outB, outF, x, ref tot, width); return; }
          bool bTemp;//save since setting to false
          bTemp = MultiID.writeBool;
          MultiID.writeBool = false;
          MultiID.WriteT(outB, outF, "{", ref tot, width);
          int xR = x.Rs; int xC = x.Cs;
          for (int i = 0; i < xR; i++) {
            for (int j = 0; j < xC; j++) {
              MultiID.MuInterrupt(); if (MultiID.muAbort) break;
              MultiCD.WriteC(outB, outF, x.E[i, j], ref tot, width);//re-writes , each time
              if (MultiID.diagOn & Calc.listOn) {
                MultiID.WriteT(" N=" + x.E[i, j].N + " M=" + x.E[i, j].M, ref tot);
                MultiID.WriteT(" U=" + x.E[i, j].V.GetUpperBound(0), ref tot);
                MultiID.WriteT(" I.N=" + x.E[i, j].I.N + " I.M=" + x.E[i, j].I.M, ref tot);
                MultiID.WriteT(" I.U=" + x.E[i, j].I.V.GetUpperBound(0), ref tot);
              }
              if (i == xR - 1 & j == xC - 1) {
                MultiID.WriteT(outB, outF, "}", ref tot, width);//end of bracket, so restore to default
              }
              else if (j == xC - 1) {
                MultiID.WriteTLn(outB, outF, ";+", ref tot, width); MultiID.WriteTLn(outB, outF, "+", ref tot, width);
              }
              else {
                MultiID.WriteTLn(outB, outF, ",+", ref tot, width);
              }
            }
            if (MultiID.muAbort) break;
          }
          MultiID.writeBool = bTemp;
        }
        /// <summary>
        /// Every element is multiplied by d1. A scalar is multiplied directly.
        /// </summary>
        public static void RMul1Z(int d1, MultiZ z)
        {//z=z*d1, a global mul call with method to detect constant
          if (z.Rs == 0) { MultiFD.RMul1F(d1, z); return; }//scalar
          for (int i = 0; i < z.Rs; i++) {
            for (int j = 0; j < z.Cs; j++) {
              MultiFD.RMul1F(d1, z.E[i, j]);
            }
          }
        }
        /// <summary>
        /// z is overwritten by x first, so z and x must already have the same shape.
        /// </summary>
        public static void Mul1Z(MultiZ x, int d1, MultiZ z)
        { //z=x*d1, call this if need to save x 
          SetToZ(x, z);
          RMul1Z(d1, z);
        }
        public static void RSqZ(MultiZ z) { MulZ(z, z, z); }//z=z**2
        public static void RDivMF(MultiF x, MultiZ z) { DivMF(z, x, z); }//z=z/x
        /// <summary>
        /// The int divisor is turned into a real scalar so the general division path can be used.
        /// </summary>
        public static void RDiv1Z(int d1, MultiZ z) { MultiF f = new MultiF(MultiID.sdInInt); MultiFD.SetTo1F(d1, f); RDivMF(f, z); }

        public static void Div1Z(MultiZ u, int d1, MultiZ z) { SetToZ(u, z); RDiv1Z(d1, z); }//z=u/d1
        /// <summary>
        /// The scalar is inverted once, and the matrix is then multiplied by that reciprocal.
        /// </summary>
        public static void DivZ(MultiZ u, MultiC d, MultiZ z)//divide by scalar with cFree
        {//z=u/d
          MultiZ b = new MultiZ(Calc.fMC);
          b &= MultiCD.cOne / d;
          MulZ(u, b, z);
        }
        /// <summary>
        /// Division by a square matrix means multiplying by its inverse. A scalar u is allowed; a
        /// matrix u must be square and the same size as d.
        /// </summary>
        public static void DivZ(MultiZ u, MultiZ d, MultiZ z)
        {//z=u/d
          if (u.Rs == 0 & d.Rs == 0) { MultiCD.DivC(u, d, z); return; }//both scalar
          if (d.Rs != d.Cs) {//not square
            ErrNotSquare();
            return;
          }
          if (u.Rs > 0 & d.Rs > 0) {//u and d
            if (u.Rs != u.Cs | u.Rs != d.Rs) {//already squared
              ErrIncompatible();
              return;
            }
          }
          //now u is either a scalar or det(d)!=0
          if (d.Rs == 0) { //z=u/d, see MulMZ.cs
            MultiZ temp1 = new MultiZ(Calc.fMC);
            temp1 &= MultiCD.cOne / (MultiC)d;//scalar
            MulZ(u, temp1, z);
            return;
          }
          //not u scalar if d scalar, is d not scalar now
          bool temp2 = MultiFD.expanded; int temp3 = Calc.fMC; int temp4 = MultiID.mMax; XPCalLst.Expand();
          MultiZ invD = new MultiZ(Calc.fMC, d.Rs, d.Cs);
          InvZ(d, invD);//invD, see InvMZ.cs
          MulZ(u, invD, z);//z=u*d'  see our devMul.cs
          MultiFD.expanded = temp2; Calc.fMC = temp3; MultiID.mMax = temp4;
          NormZ(z);
        }
        /// <summary>
        /// Real and imaginary parts are divided separately by the real scalar d.
        /// </summary>
        public static void DivMF(MultiZ u, MultiF d, MultiZ z)//divide by scalar with cFree
        {//z=u/d
          bool temp2 = MultiFD.expanded; int temp3 = Calc.fMC; int temp4 = MultiID.mMax; XPCalLst.Expand();
          z &= (MultiF)u / d;
          z.I &= u.I / d;
          MultiFD.expanded = temp2; Calc.fMC = temp3; MultiID.mMax = temp4;
          NormZ(z);
        }
        /// <summary>
        /// Only the elements whose C value equals the smallest C among nonzero parts are lopped,
        /// and the rest are copied. All-zero parts are ignored when finding that minimum.
        /// </summary>
        public static void LopZ(MultiZ x, MultiZ z)
        {//uses Lop including *10 if necessary for >~9 digits
          if (x.Rs == 0) { MultiCD.LopC(x, z); return; }//vector with Lop..D special call
          long minC = long.MaxValue;
          for (int i = 0; i < x.Rs; i++) {
            for (int j = 0; j < x.Cs; j++) {
              // Zero parts are skipped so their C does not set the minimum.
              if (x.E[i, j].C < minC && (MultiF)x.E[i, j] != MultiFD.fZero) {
                minC = x.E[i, j].C;
              }

              if (x.E[i, j].I.C < minC && x.E[i, j].I != MultiFD.fZero) {
                minC = x.E[i, j].I.C;
              }
            }
          }


          for (int i = 0; i < x.Rs; i++) {
            for (int j = 0; j < x.Cs; j++) {
              if (x.E[i, j].C == minC) { MultiFD.LopF(x.E[i, j], z.E[i, j]); }
              else { MultiFD.SetToF(x.E[i, j], z.E[i, j]); }
              if (x.E[i, j].I.C == minC) { MultiFD.LopF(x.E[i, j].I, z.E[i, j].I); }
              else { MultiFD.SetToF(x.E[i, j].I, z.E[i, j].I); }
            }
          }
        }
        public static void RLopZ(MultiZ z) { LopZ(z, z); }

        /// <summary>
        /// True only if every element passes ZTestC. A scalar is tested directly.
        /// </summary>
        public static bool ZTestZ(MultiZ z)
        {
          if (z.Rs == 0) { return MultiCD.ZTestC(z); }//scalar
          for (int i = 0; i < z.Rs; i++) {
            for (int j = 0; j < z.Cs; j++) {
              if (!MultiCD.ZTestC(z.E[i, j])) { return false; }//scalar
            }
          }
          return true;
        }
        /// <summary>
        /// Quaternion product with w in row 3. Rows 0 to 2 are the vector part, and row 3 is w1·w2
        /// minus the dot product of the vector parts.
        /// </summary>
        public static void MulQ(MultiZ x, MultiZ y, MultiZ z)
        {//z=x*y
          if (NotQ(x) | NotQ(y)) { ErrNotQuat(); return; }
          // Precision state is saved and XPCalLst.Expand widens it for guard digits. Every path
          // after this point must restore expanded, fMC and mMax, or later calculations keep the
          // widened setting. Early returns happen only before the save.
          bool temp2 = MultiFD.expanded; int temp3 = Calc.fMC; int temp4 = MultiID.mMax; XPCalLst.Expand();
          // The product goes into a temporary first, so z may be the same object as x or y.
          MultiZ temp5 = new MultiZ(Calc.fMC, 4, 1);
          temp5.E[0, 0] &= x.E[0, 0] * y.E[3, 0] + x.E[1, 0] * y.E[2, 0] - x.E[2, 0] * y.E[1, 0] + x.E[3, 0] * y.E[0, 0];
          temp5.E[1, 0] &= -x.E[0, 0] * y.E[2, 0] + x.E[1, 0] * y.E[3, 0] + x.E[2, 0] * y.E[0, 0] + x.E[3, 0] * y.E[1, 0];
          temp5.E[2, 0] &= x.E[0, 0] * y.E[1, 0] - x.E[1, 0] * y.E[0, 0] + x.E[2, 0] * y.E[3, 0] + x.E[3, 0] * y.E[2, 0];
          temp5.E[3, 0] &= -x.E[0, 0] * y.E[0, 0] - x.E[1, 0] * y.E[1, 0] - x.E[2, 0] * y.E[2, 0] + x.E[3, 0] * y.E[3, 0];
          SetToZ(temp5, z);
          MultiFD.expanded = temp2; Calc.fMC = temp3; MultiID.mMax = temp4;
        }
        /// <summary>
        /// The vector becomes a pure quaternion with w = 0.
        /// </summary>
        public static void AugQ(MultiZ x, MultiZ z)
        {//x is a vector 3x1, turns into augmented quat 4x1
          if (x.Rs != 3 | x.Cs != 1 | z.Rs != 4 | z.Cs != 1) { ErrIncompatible(); }
          else {
            z.E[0, 0] &= x.E[0, 0];
            z.E[1, 0] &= x.E[1, 0];
            z.E[2, 0] &= x.E[2, 0];
            z.E[3, 0] &= MultiFD.fZero;
          }
          if (NotQ(z)) { ErrNotQuat(); }
        }
        /// <summary>
        /// Copies rows 0 to 2 of the quaternion, so w is dropped.
        /// </summary>
        public static void VPartQ(MultiZ x, MultiZ z)
        {//returns the vector part of a quaternion [0..2]x0  out as 3x1
          if (NotQ(x)) { ErrNotQuat(); return; }
          if (z.Rs != 3 | z.Cs != 1) { ErrIncompatible(); return; }
          z.E[0, 0] &= x.E[0, 0];
          z.E[1, 0] &= x.E[1, 0];
          z.E[2, 0] &= x.E[2, 0];
        }
        /// <summary>
        /// Scans from w (row 3) upward to the first nonzero component. If that component is
        /// negative, the whole quaternion is negated, so q and -q map to one principal form. An
        /// all-zero input stops at row 0 and is copied unchanged.
        /// </summary>
        public static void PrinQ(MultiZ x, MultiZ z)
        {//standardizes z so it has principal part>=0 for input quat
          // z and x may be the same object.
          if (NotQ(x) | z.Rs != 4 | z.Cs != 1) { ErrNotQuat(); return; }
          int i = 3;//start at bottom
          while (i > 0 && (MultiF)x.E[i, 0] == MultiFD.fZero) { i--; }//go until reach 0
          if (x.E[i, 0].S) { EqQ(x, z); } else { z &= x; }
        }
        /// <summary>
        /// Converts a 3x3 rotation matrix to a quaternion stored as x, y, z, w in rows 0 to 3. It
        /// uses the largest of four trace-derived values, so the division below never uses a small
        /// divisor.
        /// </summary>
        public static void MToQ(MultiZ x, MultiZ z)
        {//method 1, demands positive trace
         //faster than R-to-R, better on silly large z, faster for angle since never need mul by 360
         //x is rotation matrix, z turns into unique quaternion [0..3]x0
          if (NotRZ(x)) { ErrNotRotationZ(); return; }
          if (z.Rs != 4 | z.Cs != 1) { ErrIncompatible(); return; }
          bool temp2 = MultiFD.expanded; int temp3 = Calc.fMC; int temp4 = MultiID.mMax; XPCalLst.Expand();
          MultiF t = new MultiF(Calc.fMC); MultiF r0 = new MultiF(Calc.fMC); MultiF r1 = new MultiF(Calc.fMC); MultiF r2 = new MultiF(Calc.fMC);
          // With q = (a, b, c, w), the four values are t = 4a², r0 = 4b², r1 = 4c² and r2 = 4w². A
          // rotation matrix makes all four non-negative, and any negative one rejects the matrix.
          t &= MultiFD.fOne + (MultiF)x.E[0, 0] - (MultiF)x.E[1, 1] - (MultiF)x.E[2, 2];
          r0 &= MultiFD.fOne - (MultiF)x.E[0, 0] + (MultiF)x.E[1, 1] - (MultiF)x.E[2, 2];
          r1 &= MultiFD.fOne - (MultiF)x.E[0, 0] - (MultiF)x.E[1, 1] + (MultiF)x.E[2, 2];
          r2 &= MultiFD.fOne + (MultiF)x.E[0, 0] + (MultiF)x.E[1, 1] + (MultiF)x.E[2, 2];
          if (t.S | r0.S | r1.S | r2.S) {
            ErrNotRotationZ();//this is sneaky since all 4 >0 when at least 1 <0, not <4%, not just det<01%
            //and then it's not informative when nonRotation goes through with approx rather than exact result
            //but ErrNotRotation goes after the answer, so can fix matrix if small error
          }
          else {
            // Mw records which component is largest: 0 for a, 1 for b, 2 for c, 3 for w. Only that
            // component is taken from a square root, and the other three are taken from
            // off-diagonal sums or differences divided by it.
            int Mw = 0;
            if (t < r0) { Mw = 1; t &= r0; }//t is the larger
            if (t < r1) { Mw = 2; t &= r1; }
            if (t < r2) { Mw = 3; t &= r2; }
            // For the identity matrix, t = 1, r0 = 1, r1 = 1 and r2 = 4, so Mw is 3. sqrt(4) = 2
            // gives r0 = 1 (the w value) and r1 = 4, and the result is (0, 0, 0, 1).
            MultiFD.SqRootF(t, t);
            // After the square root, t holds 2|q_Mw|. So r0 = t/2 is the component itself, and r1
            // = 2t is 4|q_Mw|, the divisor for the other three components.
            r0 &= t / MultiFD.fTwo;//r0 is the divisor and new t, r1 and r2 are mulStan
            r1 &= t * MultiFD.fTwo;
            if (Mw == 0) {
              z.E[0, 0] &= r0;//= t/4
              z.E[1, 0] &= (x.E[0, 1] + x.E[1, 0]) / r1;//stan by 4/r1=1/t
              z.E[2, 0] &= (x.E[2, 0] + x.E[0, 2]) / r1;
              z.E[3, 0] &= (x.E[1, 2] - x.E[2, 1]) / r1;
            }
            if (Mw == 1) {
              z.E[0, 0] &= (x.E[0, 1] + x.E[1, 0]) / r1;//stan by 4/r1=1/t
              z.E[1, 0] &= r0;
              z.E[2, 0] &= (x.E[1, 2] + x.E[2, 1]) / r1;
              z.E[3, 0] &= (x.E[2, 0] - x.E[0, 2]) / r1;
            }
            if (Mw == 2) {
              z.E[0, 0] &= (x.E[2, 0] + x.E[0, 2]) / r1;//stan by 4/r1=1/t
              z.E[1, 0] &= (x.E[1, 2] + x.E[2, 1]) / r1;
              z.E[2, 0] &= r0;
              z.E[3, 0] &= (x.E[0, 1] - x.E[1, 0]) / r1;
            }
            if (Mw == 3) {
              z.E[0, 0] &= (x.E[1, 2] - x.E[2, 1]) / r1;//stan by 4/r1=1/t
              z.E[1, 0] &= (x.E[2, 0] - x.E[0, 2]) / r1;
              z.E[2, 0] &= (x.E[0, 1] - x.E[1, 0]) / r1;
              z.E[3, 0] &= r0;
            }
            // q and -q give the same rotation, so the sign is fixed to make the result unique.
            PrinQ(z, z);
          }
          MultiFD.expanded = temp2; Calc.fMC = temp3; MultiID.mMax = temp4;
        }
        /// <summary>
        /// Standard rotation matrix of a quaternion, with w in row 3. It equals a true rotation
        /// only for a unit quaternion. A quaternion and its negation give the same matrix.
        /// </summary>
        public static void QToZ(MultiZ x, MultiZ z)
        {//x is a quaternion, z turns into 3x3 rotation matrix
         //not efficient, but quats are not efficient for calcs
          if (NotQ(x)) { ErrNotQuat(); return; }
          if (z.Rs != 3 | z.Cs != 3) { ErrIncompatible(); return; }
          bool temp2 = MultiFD.expanded; int temp3 = Calc.fMC; int temp4 = MultiID.mMax; XPCalLst.Expand();
          z.E[0, 0] &= x.E[0, 0] * x.E[0, 0] - x.E[1, 0] * x.E[1, 0] - x.E[2, 0] * x.E[2, 0] + x.E[3, 0] * x.E[3, 0];
          z.E[1, 1] &= -x.E[0, 0] * x.E[0, 0] + x.E[1, 0] * x.E[1, 0] - x.E[2, 0] * x.E[2, 0] + x.E[3, 0] * x.E[3, 0];
          z.E[2, 2] &= -x.E[0, 0] * x.E[0, 0] - x.E[1, 0] * x.E[1, 0] + x.E[2, 0] * x.E[2, 0] + x.E[3, 0] * x.E[3, 0];
          z.E[0, 1] &= (x.E[0, 0] * x.E[1, 0] + x.E[2, 0] * x.E[3, 0]) * MultiFD.fTwo;
          z.E[0, 2] &= (x.E[0, 0] * x.E[2, 0] - x.E[1, 0] * x.E[3, 0]) * MultiFD.fTwo;
          z.E[1, 0] &= (x.E[0, 0] * x.E[1, 0] - x.E[2, 0] * x.E[3, 0]) * MultiFD.fTwo;
          z.E[1, 2] &= (x.E[1, 0] * x.E[2, 0] + x.E[0, 0] * x.E[3, 0]) * MultiFD.fTwo;
          z.E[2, 0] &= (x.E[0, 0] * x.E[2, 0] + x.E[1, 0] * x.E[3, 0]) * MultiFD.fTwo;
          z.E[2, 1] &= (x.E[1, 0] * x.E[2, 0] - x.E[0, 0] * x.E[3, 0]) * MultiFD.fTwo;
          MultiFD.expanded = temp2; Calc.fMC = temp3; MultiID.mMax = temp4;
        }
        /// <summary>
        /// Output rows 0 to 2 hold the unit axis and row 3 holds the full rotation angle, in
        /// degrees or radians according to Calc.degMode.
        /// </summary>
        public static void QToR(MultiZ x, MultiZ z)
        {//4x1 quaternion converted to rotation unit vector,angle
          if (NotQ(x)) { ErrNotQuat(); return; }
          if (z.Rs != 4 | z.Cs != 1) { ErrIncompatible(); return; }
          bool temp2 = MultiFD.expanded; int temp3 = Calc.fMC; int temp4 = MultiID.mMax; XPCalLst.Expand();
          MultiF t = new MultiF(Calc.fMC);
          MultiZ w = new MultiZ(Calc.fMC);
          // t is the length of the vector part, which is sin(half angle) for a unit quaternion.
          t &= (MultiF)(x.E[0, 0] * x.E[0, 0] + x.E[1, 0] * x.E[1, 0] + x.E[2, 0] * x.E[2, 0]);
          MultiFD.RSqRtF(t);//interface sometimes dumps approx at +-1
          // Rounding can push t slightly above 1, which is outside the domain of the arcsine.
          if (t > MultiFD.fOne) { t &= MultiFD.fOne; }//added for safety bolt
          int Nw; Common.InitNAdd(1, "QToR-tI", out Nw);
          XPCalLst.ASinN(t, Nw);
          // The arcsine only gives half angles up to 90. A negative w means the half angle is 180
          // minus that value (or pi minus it in radian mode). Example: w = -0.5 and t ≈ 0.866 give
          // a half angle of 180 - 60 = 120, so the angle is 240.
          if (x.E[3, 0].S) {//bolt added for sign 2004431 was 2004430
            if (Calc.degMode) { XPCalLst.AddN(180*MultiFD.fOne, -Common.nList[Nw], Nw); }
            else { int hPtr = XPCalLst.GetPiPtr(); XPCalLst.AddN(Common.nList[hPtr], -Common.nList[Nw], Nw); }
          }
          // A zero vector part has no defined axis. The axis is set to zero instead of dividing by
          // zero.
          if (t == MultiFD.fZero) {
            z.E[0, 0] &= MultiFD.fZero;
            z.E[1, 0] &= MultiFD.fZero;
            z.E[2, 0] &= MultiFD.fZero;
          }
          else {
            z.E[0, 0] &= x.E[0, 0] / t;
            z.E[1, 0] &= x.E[1, 0] / t;
            z.E[2, 0] &= x.E[2, 0] / t;
          }
          // The half angle in the work slot is doubled to give the full angle.
          z.E[3, 0] &= (MultiC)Common.nList[Nw] * MultiFD.fTwo;
          Common.LDelete(Nw);
          MultiFD.expanded = temp2; Calc.fMC = temp3; MultiID.mMax = temp4;
        }
        /// <summary>
        /// Axis rows 0 to 2 are scaled by sin(angle/2), and w is cos(angle/2). For axis (0, 0, 1)
        /// and angle 180, the result is (0, 0, 1, 0).
        /// </summary>
        public static void RToQ(MultiZ x, MultiZ z)
        {//rotation unit vector,angle converted to 4x1 quaternion z
         //not efficient, but quats are not efficient for calcs
          if (NotQ(x)) { ErrNotRotationZ(); return; }
          if (z.Rs != 4 | z.Cs != 1) { ErrIncompatible(); return; }
          bool temp2 = MultiFD.expanded; int temp3 = Calc.fMC; int temp4 = MultiID.mMax; XPCalLst.Expand();
          MultiF t = new MultiF(Calc.fMC);
          int Nw; Common.InitNAdd(1, "RToQ-tI", out Nw);
          t &= (MultiF)(x.E[3, 0] / MultiFD.fTwo);
          XPCalLst.SinN(t, Nw);
          z.E[0, 0] &= (MultiC)Common.nList[Nw] * x.E[0, 0];
          z.E[1, 0] &= (MultiC)Common.nList[Nw] * x.E[1, 0];
          z.E[2, 0] &= (MultiC)Common.nList[Nw] * x.E[2, 0];
          XPCalLst.CosN(t, Nw);
          z.E[3, 0] &= (MultiC)Common.nList[Nw];
          Common.LDelete(Nw);
          MultiFD.expanded = temp2; Calc.fMC = temp3; MultiID.mMax = temp4;
        }
        public static void MToR(MultiZ x, MultiZ z) {
          if (NotRZ(x)) { ErrNotRotationZ(); return; }
          if (z.Rs != 4 | z.Cs != 1) { ErrIncompatible(); return; }
          // The quaternion is built in z and then converted in place into axis and angle.
          MToQ(x, z); QToR(z, z);
        }
        public static void RToZ(MultiZ x, MultiZ z) { //x is 4x1 rotation unit vector,angle turned into 3x3 rotation matrix
          // Unlike the other checks, this one continues after reporting the error.
          if (NotQ(x)) { ErrNotRotationZ(); }
          if (z.Rs != 3 | z.Cs != 3) { ErrIncompatible(); return; }
          bool temp2 = MultiFD.expanded; int temp3 = Calc.fMC; int temp4 = MultiID.mMax; XPCalLst.Expand();
          MultiZ temp5 = new MultiZ(Calc.fMC, 4, 1);
          RToQ(x, temp5); QToZ(temp5, z);
          MultiFD.expanded = temp2; Calc.fMC = temp3; MultiID.mMax = temp4;
        }
        /// <summary>
        /// Computes conj(x) * (y, 0) * x and keeps the vector part. The operand order sets the
        /// rotation direction.
        /// </summary>
        public static void RotateQ(MultiZ x, MultiZ y, MultiZ z)
        {//z is vector 3x1 rotated by quaternion x
          if (NotQ(x)) { ErrNotQuat(); return; }
          if (y.Rs != 3 | y.Cs != 1 | z.Rs != 3 | z.Cs != 1) { ErrIncompatible(); return; }
          MultiZ temp1 = new MultiZ(Calc.fMC, 4, 1);
          MultiZ temp2 = new MultiZ(Calc.fMC, 4, 1);
          AugQ(y, temp1);
          InvQ(x, temp2);
          MulQ(temp2, temp1, temp2);
          MulQ(temp2, x, temp2);
          VPartQ(temp2, z);
        }
        /// <summary>
        /// Rotation is a plain matrix-by-vector product.
        /// </summary>
        public static void RotateZ(MultiZ x, MultiZ y, MultiZ z)
        {//z is vector 3x1 rotated by rotation matrix x
          if (NotRZ(x)) { ErrNotRotationZ(); }
          if (y.Rs != 3 | y.Cs != 1 | z.Rs != 3 | z.Cs != 1) { ErrIncompatible(); return; }
          MulZ(x, y, z);
        }
        /// <summary>
        /// A quaternion here is a 4x1 column with no imaginary parts.
        /// </summary>
        public static bool NotQ(MultiZ x)
        {
          if (x.Rs != 4 || x.Cs != 1) return true;
          for (int i = 0; i<4; i++) {
            if (x.E[i, 0].I != MultiFD.fZero) return true; }
          return false;
        }
        public static bool NotRZ(MultiZ x)
        {//not 3x3 or has imaginary parts
          if (x.Rs != 3 | x.Cs != 3) { return true; }
          for (int i = 0; i < 3; i++) { for (int j = 0; j < 3; j++) {
            if (x.E[i, j].I != MultiFD.fZero) return true; } }
          return false;
        }

        /// <summary>
        /// -q gives the same rotation as q.
        /// </summary>
        public static void EqQ(MultiZ x, MultiZ z)
        {//z=equivalent rotation
          if (NotQ(x) | z.Rs != 4 | z.Cs != 1) { ErrNotQuat(); return; }
          z &=-x;
        }
        /// <summary>
        /// Negating everything and then flipping w back gives the conjugate (-x, -y, -z, w). This
        /// equals the inverse only when the norm is 1.
        /// </summary>
        public static void InvQ(MultiZ x, MultiZ z)
        {//z=inverse, does not check if x is an unit quaternion, 4x1
          EqQ(x, z);
          MultiCD.ChSC(z.E[3, 0]);
        }
        /// <summary>
        /// A zero-length input leaves temp5 at zero, so z becomes zero instead of failing on a
        /// divide by zero.
        /// </summary>
        public static void NormQ(MultiZ x, MultiZ z)
        {//normalize, for QQ and RR, 4x1
          if (NotQ(x) | z.Rs != 4 | z.Cs != 1) { ErrNotQuat(); return; }
          bool temp2 = MultiFD.expanded; int temp3 = Calc.fMC; int temp4 = MultiID.mMax; XPCalLst.Expand();
          MultiZ temp5 = new MultiZ(Calc.fMC, 4, 1);
          MultiZ temp6 = new MultiZ(Calc.fMC);
          NormV(x, temp6);
          if (temp6 != mZero) temp5 &= x / temp6;
          SetToZ(temp5, z);
          MultiFD.expanded = temp2; Calc.fMC = temp3; MultiID.mMax = temp4;
        }
        /// <summary>
        /// The angle is zeroed before taking the length, so only the axis is scaled to unit length.
        /// The angle is then reduced modulo 360, or 2π in radian mode. A zero axis leaves the axis
        /// zero and the angle also zero.
        /// </summary>
        public static void NormR(MultiZ x, MultiZ z)
        {//normalize removing multiples of 360 from angle
          if (NotQ(x) | z.Rs != 4 | z.Cs != 1) { ErrNotRotationZ(); return; }
          bool temp2 = MultiFD.expanded; int temp3 = Calc.fMC; int temp4 = MultiID.mMax; XPCalLst.Expand();
          MultiZ temp5 = new MultiZ(Calc.fMC, 4, 1);
          MultiZ temp6 = new MultiZ(Calc.fMC);
          temp5 &= x; temp5.E[3, 0] &= mZero;
          NormV(temp5, temp6);
          if (temp6 != mZero) {
            temp5 &= temp5 / temp6;
            int pPos;
            if (Calc.degMode) { XPCalLst.Mod(x.E[3, 0], 180 * MultiFD.fTwo, temp5.E[3, 0]); }
            else { pPos = XPCalLst.GetPiPtr(); XPCalLst.Mod(x.E[3, 0], (MultiC)Common.nList[pPos] * MultiFD.fTwo, temp5.E[3, 0]); }
          }
          SetToZ(temp5, z);
      MultiFD.expanded = temp2; Calc.fMC = temp3; MultiID.mMax = temp4;
        }
        /// <summary>
        /// Euclidean length, including imaginary parts. For a row (3, 4i), the squares are 9 + 16,
        /// giving 5.
        /// </summary>
        public static void NormV(MultiZ x, MultiZ z)
        {//length of a vector for |QQ| etc.
         //assumes Cs=1 for Rs>1
          if (x.Rs != 1 & x.Cs != 1) { ErrNotVector(); return; }
          if (z.Rs != 0) { ErrNotScalar(); return; }
          bool temp2 = MultiFD.expanded; int temp3 = Calc.fMC; int temp4 = MultiID.mMax; XPCalLst.Expand();
          MultiF temp5 = new MultiF(Calc.fMC);
          if (x.Rs == 1) {
            for (int j = 0; j < x.Cs; j++) { temp5 += (MultiF)x.E[0, j] * (MultiF)x.E[0, j]; temp5 += x.E[0, j].I * x.E[0, j].I; }
          }
          else {
            for (int i = 0; i < x.Rs; i++) { temp5 += (MultiF)x.E[i, 0] * (MultiF)x.E[i, 0]; temp5 += x.E[i, 0].I * x.E[i, 0].I; }
          }
          MultiFD.RSqRtF(temp5);
          SetToFZ(temp5, z);
          MultiFD.expanded = temp2; Calc.fMC = temp3; MultiID.mMax = temp4;
        }
        public static void ErrElementOfScalar() { MultiID.MuWriteErr("Cannot set an element of a scalar"); }
        public static void ErrNotScalar() { MultiID.MuWriteErr("Cannot use a matrix as a scalar"); }
        public static void ErrNotMatrix() { MultiID.MuWriteErr("Cannot use a scalar as a matrix"); }
        public static void ErrOutside() { MultiID.MuWriteErr("Element outside of matrix"); }
        public static void ErrIncompatible() { MultiID.MuWriteErr("Matrices are incompatible"); }
        public static void ErrSingular() { MultiID.MuWriteErr("Matrix is singular"); }
        public static void ErrNotSquare() { MultiID.MuWriteErr("This is not a square matrix"); }
        public static void ErrNotVector() { MultiID.MuWriteErr("This is not a vector"); }
        public static void ErrNotColumn() { MultiID.MuWriteErr("This is not a column vector"); }
        public static void ErrNotQuat() { MultiID.MuWriteErr("This is not a quaternion"); }
        public static void ErrNotRotationZ() { MultiID.MuWriteErr("This is not a rotation matrix"); }
      }
}
