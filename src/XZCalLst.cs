using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;


namespace MyNamespace
{
public partial class XZCalLst {

// List and test values of Z (matrices)

  public static bool swapped;
  /// <summary>
  /// Subtracted from user-supplied row and column numbers to get array indices, and added back when
  /// FormatN writes indices; with uFirst 1, user column 3 becomes index 2.
  /// </summary>
  public static int uFirst; // this is either 0 or 1

  // Constructor
  //------------

  public XZCalLst() {
    // Both fields set here are static, so constructing any instance resets the 1-based index
    // convention and Common.saveI for every static method in the class.
    uFirst = 1;
    Common.saveI = 2;
  }
  
  
  /// <summary>
  /// Sums the diagonal of x into z. Only the leading square block counts, because the loop runs to
  /// min(Rs, Cs). A scalar x is rejected with ErrNotMatrix.
  /// </summary>
  public static void Trace(MultiZ x, MultiZ z) {
    if(x.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    // The three globals are saved here and put back before the sum is stored, so the caller's
    // settings survive the XPCalLst.Expand call.
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    // t is created after Expand, so it is sized with the Calc.fMC that Expand left in place.
    MultiC t = new MultiC(Calc.fMC);
    // For a 2x3 matrix, min is 2 and the sum is E[0,0] + E[1,1]; min keeps i inside both
    // dimensions.
    int min = Math.Min(x.Rs, x.Cs);
    for(int i=0; i<min; i++) {
      t += x.E[i,i];
    }
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    // Storing happens after the restore, so the value reaches z under the caller's settings.
    Calc.SetToNM(t, z);
  }
  
  
  /// <summary>
  /// Slot form of Trace: computes into a fresh MultiZ and copies it into slot zI with Calc.SetToN.
  /// The repeated matrix check makes the scalar case fail before Trace runs.
  /// </summary>
  public static void TraceN(MultiZ x, int zI) {
    if(x.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    MultiZ zTemp = new MultiZ();
    Trace(x, zTemp);
    Calc.SetToN(zTemp, zI);
  }
  
  
  /// <summary>
  /// Checks whether every off-diagonal element equals MultiCD.cZero and writes 1 or 0 as a scalar
  /// into slot zI. For [[1,0],[0,2]] the result is 1; for [[1,5],[0,2]] the scan stops at E[0,1]
  /// and the result is 0.
  /// </summary>
  public static void IsDiagN(MultiZ x, int zI) {
    // returns 1 (true) if matrix is diagonal, else 0
    if((x.Rs==0)||(x.Rs!=x.Cs)) {
      // A scalar or a non-square matrix is not reported as an error here: zI is only cleared and
      // no 1 is written.
      Calc.ClearN(zI);
      return;
    }
    int resultbool = 1;
    for(int i=0; i<x.Rs; i++) {
      for(int j=0; j<x.Cs; j++) {
        // Entries with i==j are skipped, so diagonal values, zero or not, never affect the result.
        if(i!=j && x.E[i,j] != MultiCD.cZero) {
          resultbool = 0;
          break;
        }
      }
      // The inner break only leaves the column loop; this check also stops the row loop once a
      // non-zero is found.
      if(resultbool == 0) { break; }
    }
    Calc.ClearN(zI);
    // ClearN resets zI first, then the flag is written straight into V[0], which makes zI a plain
    // scalar 1 or 0.
    Common.nList[zI].V[0] = resultbool;
  }
  

  /// <summary>
  /// Builds the n by n Hilbert matrix from the scalar n in x, with element (i,j) = 1/(i+j+1); n=2
  /// gives [[1, 1/2], [1/2, 1/3]]. The matrix is built under XPCalLst.Expand, stored in zI, and
  /// then the settings are restored and zI is normalized.
  /// </summary>
  public static void HilbertN(MultiZ x, int zI) {
    int n;
    // n is read before the scalar test but is used only after both tests pass.
    MultiFD.Get1F(out n, x);
    if(x.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    // A size below 1 is reported as incompatible instead of producing an empty matrix.
    if(n<1) {
      MultiZD.ErrIncompatible();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    // zTemp is allocated after Expand, so its elements use the expanded Calc.fMC.
    MultiZ zTemp = new MultiZ(Calc.fMC, n, n);
    for(int i=0; i<n; i++) {
      for(int j=0; j<n; j++) {
        // Divides the constant one by the 0-based index sum plus one and writes the result
        // straight into zTemp.E[i,j].
        MultiCD.Div1C(MultiCD.cOne, (i+j+1), zTemp.E[i,j]);
      }
    }
    Calc.SetToN(zTemp, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    // NormN runs after the restore, so the stored matrix is normalized to the caller's settings.
    Calc.NormN(zI);
  }
  
  /// <summary>
  /// Fills a size by size matrix whose element (i,j) is XPCalLst.BinoN evaluated at 0-based i and
  /// j. Each result passes through the temporary slot indexNPascal before it is copied into
  /// zI.E[i,j].
  /// </summary>
  public static void PascalN(MultiZ x, int zI) {
    int size;
    MultiFD.Get1F(out size, x);
    if(x.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    if(size<1) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexNPascal;
    // The temporary slot must be released with Common.LDelete on the error path and on the normal
    // exit alike.
    Common.InitNAdd(1, "PascalN-tI", out indexNPascal);
    MultiF iF = new MultiF(1);
    MultiF jF = new MultiF(1);
    // zI is reshaped before the loop; if an error stops the loop part way, zI keeps the elements
    // already written.
    MatrixN(size, size, zI);
    for(int i=0; i<size; i++) {
      // iF and jF are reused on every pass, with &= loading the loop counters into them.
      iF &= i;
      for(int j=0; j<size; j++) {
        jF &= j;
        XPCalLst.BinoN(iF, jF, indexNPascal);
        // Stops at the first element whose BinoN call sets MultiID.muErr.
        if(MultiID.muErr) {
          Common.LDelete(indexNPascal);
          return;
        }
        Calc.SetToNM(Common.nList[indexNPascal], Common.nList[zI].E[i, j]);
      }
    }
    Common.LDelete(indexNPascal);
  }
  
  
  /// <summary>
  /// Stores whatever MultiZD.Diagonal returns for x into slot zI; this method makes no shape checks
  /// of its own.
  /// </summary>
  public static void DiagonalN(MultiZ x, int zI) {
    Calc.SetToN(MultiZD.Diagonal(x), zI);
  }
  
  
  /// <summary>
  /// Removes 0-based column c. The result is built in tempZ and copied to z only at the end, so
  /// callers may pass the same object as x and z, as SolveH and EigenVe do. For a 2x4 matrix and
  /// c=1, columns 0, 2 and 3 become columns 0, 1 and 2.
  /// </summary>
  public static void Del(MultiZ x, int c, MultiZ z) {
    // z gets x (matrix) with column c deleted
    if(c<0 || c>=x.Cs) {
      // An out-of-range column deletes nothing: z becomes an unchanged copy of x.
      Calc.SetToNM(x, z);
      return;
    }
    if(x.Cs==1) { // not a column, therefore z is unjustified
      // Deleting the only column leaves no matrix, so z is set to the scalar zero.
      Calc.SetToNM(MultiCD.cZero, z);
      return;
    }
    MultiZ tempZ = new MultiZ(1, x.Rs, x.Cs - 1);
    for(int i=0; i<x.Rs; i++) {
      // Columns to the left of c keep their positions.
      for(int j=0; j<c; j++) {
        Calc.SetToNM(x.E[i, j], tempZ.E[i, j]);
      }    
    }
    for(int i=0; i<x.Rs; i++) {
      // Columns to the right of c move one place left, hence the j-1 in the target.
      for(int j=c+1; j<x.Cs; j++) {
        Calc.SetToNM(x.E[i, j], tempZ.E[i, j-1]);
      }    
    }
    Calc.SetToNM(tempZ, z);
  }
  
  
  /// <summary>
  /// Checks that x is a matrix and y a scalar, accepts a 1-based column number from 1 to x.Cs,
  /// converts it with uFirst and calls Del. The result goes to slot zI.
  /// </summary>
  public static void DelN(MultiZ x, MultiZ y, int zI) {
    // zI gets x (matrix) with column y (int) deleted
    int c;
    // The column number is read before the scalar check; a matrix y is then rejected before c is
    // used.
    MultiFD.Get1F(out c, y);
    if(x.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    if(y.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    // This range check keeps Del from taking its silent out-of-range path, which would return x
    // unchanged.
    if(c<1 || c>x.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    // With uFirst 1, a user column of 1 becomes array index 0.
    c = c - uFirst;
    MultiZ zTemp = new MultiZ();
    Del(x, c, zTemp);
    Calc.SetToN(zTemp, zI);
  }
  
  /// <summary>
  /// Row counterpart of Del: removes 0-based row r. An out-of-range r copies x unchanged, a one-row
  /// matrix gives scalar zero, and the result is built apart from z so z may be the same object as
  /// x.
  /// </summary>
  public static void DelR(MultiZ x, int r, MultiZ z) {
    // z gets x (matrix) with row r deleted
    if(r<0 || r>=x.Rs) {
      Calc.SetToNM(x, z);
      return;
    }
    if(x.Rs==1) { // not a row, therefore z is unjustified
      Calc.SetToNM(MultiCD.cZero, z);
      return;
    }
    MultiZ tempZ = new MultiZ(1, x.Rs - 1, x.Cs);
    // Rows above r are copied straight across.
    for(int i=0; i<r; i++) {
      for(int j=0; j<x.Cs; j++) {
        Calc.SetToNM(x.E[i, j], tempZ.E[i, j]);
      }    
    }
    // Rows below r move up one place, hence the i-1 in the target.
    for(int i=r+1; i<x.Rs; i++) {
      for(int j=0; j<x.Cs; j++) {
        Calc.SetToNM(x.E[i, j], tempZ.E[i-1, j]);
      }    
    }
    Calc.SetToNM(tempZ, z);
  }

  /// <summary>
  /// Validates a 1-based row number from 1 to x.Rs, converts it with uFirst and stores DelR's
  /// result in slot zI.
  /// </summary>
  public static void DelRN(MultiZ x, MultiZ y, int zI) {
    // zI gets x (matrix) with row y (int) deleted
    int r;
    MultiFD.Get1F(out r, y);
    if(x.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    if(y.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    if(r<1 || r>x.Rs) {
      MultiZD.ErrIncompatible();
      return;
    }
    r = r - uFirst;
    MultiZ zTemp = new MultiZ();
    DelR(x, r, zTemp);
    Calc.SetToN(zTemp, zI);
  }

  /// <summary>
  /// Copies the 1-based column y of x into an x.Rs by 1 matrix held in slot zI.
  /// </summary>
  public static void ExtractN(MultiZ x, MultiZ y, int zI) {
    // zI gets a column of x (matrix) with column given by y (int)
    int c;
    MultiFD.Get1F(out c, y);
    if(x.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    if(y.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    if(c<1 || c>x.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    // Subtracting uFirst turns the checked 1-based column into an array index.
    c = c - uFirst;
    int indexZTempN;
    // The column is built in a temporary slot and copied with SetToII at the end. This keeps x
    // readable throughout, which matters when x is the value held in slot zI.
    Common.InitNAdd(1, "ExtractN-tI", out indexZTempN);
    MatrixN(x.Rs, 1, indexZTempN);
    for(int i=0; i<x.Rs; i++) {
      Calc.SetToNM(x.E[i, c], Common.nList[indexZTempN].E[i, 0]);
    }
    Calc.SetToII(indexZTempN, zI);
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Row counterpart of ExtractN: copies the 1-based row y of x into a 1 by x.Cs matrix in slot zI,
  /// also through a temporary slot.
  /// </summary>
  public static void ExtractRN(MultiZ x, MultiZ y, int zI) {
    // zI gets a row of x (matrx) with row given by y (int)
    int r;
    MultiFD.Get1F(out r, y);
    if(x.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    if(y.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    if(r<1 || r>x.Rs) {
      MultiZD.ErrIncompatible();
      return;
    }
    r = r - uFirst;
    int indexZTempN;
    Common.InitNAdd(1, "ExtractRN-tI", out indexZTempN);
    MatrixN(1, x.Cs, indexZTempN);
    for(int i=0; i<x.Cs; i++) {
      Calc.SetToNM(x.E[r, i], Common.nList[indexZTempN].E[0, i]);
    }
    Calc.SetToII(indexZTempN, zI);
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Joins x and y side by side. Both must have the same row count, so a 2x2 and a 2x3 give a 2x5
  /// matrix.
  /// </summary>
  public static void ConcatN(MultiZ x, MultiZ y, int zI) {
    // zI gets complex matrix in form: (x|y)
    if(x.Rs==0 || y.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    if(x.Rs!=y.Rs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ConcatN-tI", out indexZTempN);
    // The temporary has room for the columns of both inputs.
    MatrixN(x.Rs, x.Cs + y.Cs, indexZTempN);
    for(int i=0; i<x.Rs; i++) {
      for(int j=0; j<x.Cs; j++) {
        Calc.SetToNM(x.E[i,j], Common.nList[indexZTempN].E[i,j]);
      }
    }
    for(int i=0; i<y.Rs ; i++) {
      for(int j=0; j<y.Cs ; j++) {
        // y's columns are shifted right by x.Cs so they follow x's.
        Calc.SetToNM(y.E[i,j], Common.nList[indexZTempN].E[i,j+x.Cs]);
      }
    }
    // The finished matrix is copied into zI and the temporary is released.
    Calc.SetToII(indexZTempN, zI);
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Stacks y below x. Both must have the same column count, so a 2x3 and a 1x3 give a 3x3 matrix.
  /// </summary>
  public static void ConcatRN(MultiZ x, MultiZ y, int zI) {
    // zI gets complex matrix in form: (x|y)
    if(x.Rs==0 || y.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    if(x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ConcatRN-tI", out indexZTempN);
    MatrixN(x.Rs + y.Rs, x.Cs, indexZTempN);
    for(int i=0; i<x.Rs; i++) {
      for(int j=0; j<x.Cs; j++) {
        Calc.SetToNM(x.E[i,j], Common.nList[indexZTempN].E[i,j]);
      }
    }
    for(int i=0; i<y.Rs ; i++) {
      for(int j=0; j<y.Cs ; j++) {
        // y's rows are offset by x.Rs so they land below x's.
        Calc.SetToNM(y.E[i,j], Common.nList[indexZTempN].E[i+x.Rs,j]);
      }
    }
    Calc.SetToII(indexZTempN, zI);
    Common.LDelete(indexZTempN);
  }


  /// <summary>
  /// Evaluates a0 + 1/(a1 + 1/(a2 + ...)) from a row or column of terms. It uses the convergent
  /// recurrences h_k = a_k h_(k-1) + h_(k-2) and k_k = a_k k_(k-1) + k_(k-2). For terms [1, 2, 2]
  /// the convergents are 1/1, 3/2 and 7/5, so the result is 1.4.
  /// </summary>
  public static void ContFracVN(MultiZ x, int zI) {
    // z = evaluation of continued fraction with terms given by x
    // x must be a matrix with a single row or a single column
    if((x.Rs != 1) && (x.Cs != 1)) {
      MultiZD.ErrNotVector();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    // n is the vector length, whichever orientation x has.
    int n = Math.Max(x.Rs, x.Cs);
    MultiF a = new MultiF(Calc.fMC);
    MultiF b = new MultiF(Calc.fMC);
    MultiF pD = new MultiF(Calc.fMC);
    MultiF qD = new MultiF(Calc.fMC);
    MultiF result = new MultiF(Calc.fMC);
    MultiF denom = new MultiF(Calc.fMC);
    
    // Seeds: b and qD hold the values before the first term (1 and 0), while result and denom hold
    // the first convergent a0/1.
    b &= MultiFD.fOne;
    qD &= MultiFD.fZero;
    // The casts to MultiF keep only real parts, as RealN does with the same cast, so imaginary
    // parts of the terms do not enter the result.
    result &= (MultiF)x.E[0, 0];
    denom &= MultiFD.fOne;
    // With a single term the loop does not run and the result is a0 divided by 1.
    for(int i=1; i<n; i++) {
      // Shifts the window: a and pD take the values from two steps back, and b and qD the values
      // from one step back.
      a &= b;
      pD &= qD;  
      b &= result;
      qD &= denom;
      if(x.Rs==1) { // x is a matrix with a single row
        result &= (MultiF)(x.E[0, i] * b) + a;
        denom &= (MultiF)(x.E[0, i] * qD) + pD;
      }
      else { // x is a matrix with a single column
        result &= (MultiF)(x.E[i, 0] * b) +  a;
        denom &= (MultiF)(x.E[i, 0] * qD) + pD;
      }
    }
    // b is reused to hold the final quotient of numerator over denominator.
    b &= result / denom;
    Calc.SetToN(b, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    // zI is normalized after the settings are restored.
    Calc.NormN(zI);
  }


  /// <summary>
  /// Inserts all columns of y before the 1-based column cF of x; cF = x.Cs+1 appends y at the
  /// right. For a 2x3 x, a 2x1 y and cF=2, the result columns are x0, y0, x1, x2.
  /// </summary>
  public static void InsertN(MultiZ x, MultiZ y, MultiZ cF, int zI) {
    // zI gets complex matrix in form: (x[1:c]|y|x[p:n])
    int c;
    MultiFD.Get1F(out c, cF);
    if(x.Rs==0 || y.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    if(cF.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    if(x.Rs!=y.Rs) {
      MultiZD.ErrIncompatible();
      return;
    }
    // The upper bound is x.Cs+1, which allows appending after the last column.
    if(c<1 || c>x.Cs+1) {
      MultiZD.ErrIncompatible();
      return;
    }
    c -= uFirst;
    int indexZTempN;
    Common.InitNAdd(1, "InsertN-tI", out indexZTempN);
    MatrixN(x.Rs, x.Cs+y.Cs, indexZTempN);
    for(int i=0; i<x.Rs; i++) {
      // Columns of x before the insertion point keep their places.
      for(int j=0; j<c; j++) {
        Calc.SetToNM(x.E[i,j], Common.nList[indexZTempN].E[i,j]);
      }
    }
    for(int i=0; i<y.Rs ; i++) {
      for(int j=0; j<y.Cs ; j++) {
        // y's columns start at index c.
        Calc.SetToNM(y.E[i,j], Common.nList[indexZTempN].E[i,j+c]);
      }
    }
    for(int i=0; i<y.Rs ; i++) {
      for(int j=c; j<x.Cs ; j++) {
        // The remaining columns of x move right by y.Cs.
        Calc.SetToNM(x.E[i,j], Common.nList[indexZTempN].E[i,j+y.Cs]);
      }
    }
    Calc.SetToII(indexZTempN, zI);
    Common.LDelete(indexZTempN);
  }
  
  
  /// <summary>
  /// Row form of InsertN: inserts all rows of y before the 1-based row rF of x, and rF = x.Rs+1
  /// appends them below. x and y must have the same column count.
  /// </summary>
  public static void InsertRN(MultiZ x, MultiZ y, MultiZ rF, int zI) {
    // zI gets complex matrix in form: (x[1:r]|y|x[r+1:n]')'
    int r;
    MultiFD.Get1F(out r, rF);
    if(x.Rs==0 || y.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    if(rF.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    if(x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    // Allows r up to x.Rs+1 so that y can be appended after the last row.
    if(r<1 || r>x.Rs+1) {
      MultiZD.ErrIncompatible();
      return;
    }
    r -= uFirst;
    int indexZTempN;
    Common.InitNAdd(1, "InsertRN-tI", out indexZTempN);
    MatrixN(x.Rs+y.Rs, x.Cs, indexZTempN);
    for(int i=0; i<r; i++) {
      for(int j=0; j<x.Cs; j++) {
        Calc.SetToNM(x.E[i,j], Common.nList[indexZTempN].E[i,j]);
      }
    }
    for(int i=0; i<y.Rs ; i++) {
      for(int j=0; j<y.Cs ; j++) {
        // y's rows start at row r of the result.
        Calc.SetToNM(y.E[i,j], Common.nList[indexZTempN].E[i+r,j]);
      }
    }
    for(int i=r; i<x.Rs ; i++) {
      for(int j=0; j<y.Cs ; j++) {
        // The rest of x's rows move down by y.Rs.
        Calc.SetToNM(x.E[i,j], Common.nList[indexZTempN].E[i+y.Rs,j]);
      }
    }
    Calc.SetToII(indexZTempN, zI);
    Common.LDelete(indexZTempN);
  }
    

  /// <summary>
  /// Replaces the value in slot zI with the 1x2 matrix [rows, columns], so a 3x4 matrix becomes [3,
  /// 4]. A scalar slot is cleared instead.
  /// </summary>
  public static void RSizeN(int zI) {
    // size of (0-v-0 or 0-M-0)
    int rs = Common.nList[zI].Rs;
    if(rs==0) {
      Calc.ClearN(zI);
      return;
    }
    // Both sizes are read before MatrixN reshapes zI and overwrites them.
    int cs = Common.nList[zI].Cs;
    MatrixN(1, 2, zI);
    Common.nList[zI].E[0,0] &= rs;
    Common.nList[zI].E[0,1] &= cs;
  }


  /// <summary>
  /// Real range on slots yI and zI. Two scalars go straight to XPCalLst.RRIntN. Equal-shaped
  /// matrices are handled element by element through two temporary slots, and each result replaces
  /// the matching element of zI.
  /// </summary>
  public static void RRIntN(int yI, int zI) {
    // Real range N - calls X version directly or
    // divides matrix into elements and performs
    // RRIntN on each in turn
    int jrs = Common.nList[yI].Rs;
    int zrs = Common.nList[zI].Rs;
    int jms = Common.nList[yI].Cs;
    int zms = Common.nList[zI].Cs;
    if(jrs==0 && zrs==0) {
      XPCalLst.RRIntN(yI, zI);
      return;
    }
    // A scalar paired with a matrix also fails here, because their Rs values differ.
    if((jrs!=zrs) || (jms!=zms)) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexYTempN;
    Common.InitNAdd(1, "RRIntN-tyI", out indexYTempN);
    int indexZTempN;
    Common.InitNAdd(1, "RRIntN-tzI", out indexZTempN);
    
    for(int i=0; i<jrs; i++) {
      for(int j=0; j<jms; j++) {
        // The casts to MultiF pass only the real parts of the elements into the temporaries.
        XPCalLst.SetToNM(
          (MultiF)Common.nList[yI].E[i,j],
          (MultiF)Common.nList[indexYTempN]);
        XPCalLst.SetToNM(
          (MultiF)Common.nList[zI].E[i,j],
          (MultiF)Common.nList[indexZTempN]);
        XPCalLst.RRIntN(indexYTempN, indexZTempN);
        // On error both temporaries are deleted in reverse order of creation; elements already
        // processed stay changed.
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          Common.LDelete(indexYTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
            Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
    Common.LDelete(indexYTempN);
  }

  
  /// <summary>
  /// In-place add: slot zI is both the left operand and the target. AddN reads each element before
  /// it writes the same index, so the aliasing does no harm.
  /// </summary>
  public static void RAddN(MultiZ x, int zI) {
    // add x to the N zI
    AddN(Common.nList[zI], x, zI);
  }
  
  
  /// <summary>
  /// In-place subtract, slot zI minus x, with the same aliasing as RAddN.
  /// </summary>
  public static void RSubN(MultiZ x, int zI) {
    // subtract x from the N zI
    SubN(Common.nList[zI], x, zI);
  }
  
  
  /// <summary>
  /// Element-wise sum of two equal-shaped matrices into slot zI; two scalars go to XCCalLst.AddN. A
  /// scalar plus a matrix is rejected, because their Rs values differ.
  /// </summary>
  public static void AddN(MultiZ x, MultiZ y, int zI) {
    // add y to x and set zI
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.AddN((MultiC)x, (MultiC)y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    // sizes of zI and z2 must be same as x1, x2
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs)   {
      // zI is reshaped only when its shape differs from x's, so an operand that already lives in
      // zI is not wiped before it is read.
      MatrixN(x.Rs, x.Cs, zI);
    }
    
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        // Each sum is written into the existing element of zI.
        Calc.SetToNM(x.E[i,j] + y.E[i,j],
              Common.nList[zI].E[i,j]);
      }
    }
  }


  /// <summary>
  /// Element-wise x minus y, following the same rules as AddN: scalars go to XCCalLst.SubN, shapes
  /// must match, and zI is reshaped only when needed.
  /// </summary>
  public static void SubN(MultiZ x, MultiZ y, int zI) {
    // set zI to x minus y
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.SubN((MultiC)x, (MultiC)y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    // sizes of zI and z2 must be same as x1, x2
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs)   {
      MatrixN(x.Rs, x.Cs, zI);
    }
    
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        Calc.SetToNM(x.E[i,j] - y.E[i,j],
              Common.nList[zI].E[i,j]);
      }
    }
  }


  /// <summary>
  /// Writes z to outF as script text. A scalar is handed to XPCalLst.FormatN, and when
  /// MultiFD.ZTestF(z.I) is false it is written as separate " .r" and " .i" entries. A matrix gets
  /// a header, a Mat(rows, cols) line and one Set line per element.
  /// </summary>
  public static void FormatN(System.IO.StreamWriter outF, string name,
      MultiZ z) {
    // write M or N to file specified by StreamWriter outF
    // written in form: Put(fname, row#, col#, data);
    string xName;
    if(z.Rs==0) { // N
      xName = name;
      // When the imaginary part fails ZTestF, the real and imaginary parts are written as two
      // separately named values.
      if(!MultiFD.ZTestF(z.I)) {
        xName = name + " .r";
      }
      XPCalLst.FormatN(outF, xName, z);
      if(!MultiFD.ZTestF(z.I)) {
        MultiID.WriteLn(null,outF, "Rem End of real part");
        XPCalLst.FormatN(outF, name + " .i", z.I);
      }
    }
    else { // M
      // Five output settings are saved and overridden, among them a base of 10 so the numbers can
      // be read back; all five are restored after the element loop.
      bool oldWriteBool = MultiID.writeBool;
      MultiID.writeBool = false;
      int oldBaseO = MultiID.baseO;
      MultiID.baseO = 10; // to enable read back in
      int oldfTn = MultiFD.fTn;
      MultiFD.fTn = 0;
      bool oldWriteExtra = MultiFD.writeExtra;
      MultiFD.writeExtra = false;
      string oldNLc = MultiID.nLc;
      // During the write, nLc is replaced by a dash followed by MultiID.nL.
      MultiID.nLc = "-" + MultiID.nL;
      MultiID.WriteLn(null,outF, "@Echo Off" );
      MultiID.WriteLn(null,outF, "Rem  Code file for matrix " + name);
      int rs = z.Rs;
      int cs = z.Cs;
      MultiID.WriteLn(null,outF);
      // The matrix size is declared first, e.g. "A = Mat(2, 3);", before any element is set.
      MultiID.WriteLn(null,outF, name + " = Mat(" + rs + ", "
          + cs + ");");
      for(int r=0; r<rs; r++) {
        for(int c=0; c<cs; c++) {
          // offset tracks the position in the current output line and is threaded by ref through
          // WriteT, WriteC and WriteTLn.
          int offset = 0;
          MultiID.WriteLn(null,outF);
          // Indices are written with uFirst added back, so with uFirst 1 element E[0,1] becomes "A
          // = Set(A, 1, 2, ...);".
          MultiID.WriteT(null,outF, name + " = Set(" + name + ", "
              + (r + uFirst) + ", " + (c + uFirst)
              + ", ", ref offset);
          MultiCD.WriteC(null,outF, z.E[r,c], ref offset , 0);
          MultiID.WriteTLn(null,outF, ");", ref offset);
        }
      }
      // Restores the five saved settings.
      MultiID.writeBool = oldWriteBool;
      MultiID.baseO = oldBaseO;
      MultiFD.fTn = oldfTn;
      MultiFD.writeExtra = oldWriteExtra;
      MultiID.nLc = oldNLc;
    }
  }


  /// <summary>
  /// Multiplies x by the result of Calc.RepUnitN applied to a copy of y, all under XPCalLst.Expand,
  /// then restores the settings and normalizes zI.
  /// </summary>
  public static void RepUnitTCN(MultiC x, MultiC y, int zI) {
    // returns x replaced with Unit of y, if y is zero, x replaced with 0
    // local variable for y unit conversion
    int indexCTempN;
    Common.InitNAdd(1, "RepUnitTCN-tI", out indexCTempN);
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    // y is copied into the temporary slot first, because RepUnitN works in place on a slot.
    Calc.SetToN(y, indexCTempN);
    Calc.RepUnitN(indexCTempN);
    XCCalLst.MulN(x, (MultiC)Common.nList[indexCTempN], zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    // Normalization follows the restore so zI ends at the caller's settings; the temporary is
    // released last.
    Calc.NormN(zI);
    Common.LDelete(indexCTempN);
  }


  /// <summary>
  /// Element-wise RepUnitTCN over equal-shaped matrices; two scalars call RepUnitTCN directly. Each
  /// element's result passes through a temporary slot before it lands in zI.
  /// </summary>
  public static void RepUnitTN(MultiZ x, MultiZ y, int zI) {
    // xI is replaced by unit of correspondingly placed elements
    // of y, or, if those elements are zero, xI  is replaced by 0
    if(x.Rs==0 && y.Rs==0) {
      RepUnitTCN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    
    // local variable for y unit conversion
    int indexZTempN;
    Common.InitNAdd(1, "RepUnitTN-tI", out indexZTempN);
      
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs)   {
      MatrixN(x.Rs, x.Cs, zI);
    }
    
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        // The temporary slot is the target, so zI's element is replaced only after RepUnitTCN
        // succeeds.
        RepUnitTCN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
            Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }


  /// <summary>
  /// Compares two complex values with MultiCD.CompCC and writes scalar 1 to zI when the relation
  /// holds; otherwise zI is left cleared. The two-character op2 is tested first, so op "&lt;" with
  /// op2 "&lt;=" means less-or-equal, and op decides only when op2 matches none of its forms.
  /// </summary>
  public static void CompCCN(MultiC x, MultiC y, string op, string op2,
      int zI) {
    // Only the sign of compr is used: negative, zero or positive.
    int compr = MultiCD.CompCC(x, y);
    bool p;
    if(op2 == "<=") {
      p = compr <= 0;
    }
    else if(op2 == "<>" || op2 == "!=") {
      // "<>" and "!=" both mean not-equal.
      p = compr != 0;
    }
    else if(op2 == ">=") {
      p = compr >= 0;
    }
    else if(op2 == "==") {
      p = compr == 0;
    }
    else if(op == "<") {
      p = compr < 0;
    }
    else if(op == "=") {
      // A single "=" is equality, just like "==".
      p = compr == 0;
    }
    else if(op == ">") {
      p = compr > 0;
    }
    else {
      // An unrecognized operator counts as false, so zI stays cleared.
      p = false;
    }
    // ClearN comes first, so a false result leaves zI cleared and only a true result writes V[0].
    Calc.ClearN(zI);
    if(p) {
      Common.nList[zI].V[0] = 1;
    }
  }

  /// <summary>
  /// Applies CompCCN to two scalars, or element by element to two equal-shaped matrices, giving a
  /// scalar or a matrix of 1s and 0s in zI.
  /// </summary>
  public static void CompN(MultiZ x, MultiZ y, string op, string op2,
      int zI) {
    // zI gets representation of comparison
    int xTemp;
    if(x.Rs==0 && y.Rs==0) {
      // Even the scalar result goes through a temporary slot and is then copied into zI with
      // SetToNM.
      Common.InitNAdd(1, "CompN-tI", out xTemp);
      CompCCN(x, y, op, op2, xTemp);
      Calc.SetToNM(
          Common.nList[xTemp],
          Common.nList[zI]);
      Common.LDelete(xTemp);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    // The temporary is created only after the shape check, so the error return needs no cleanup.
    Common.InitNAdd(1, "CompN-tI", out xTemp);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        CompCCN(x.E[i,j], y.E[i,j], op, op2, xTemp);
        if(MultiID.muErr) {
          Common.LDelete(xTemp);
          return;
        }
        Calc.SetToNM(Common.nList[xTemp],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(xTemp);
  }
  
  
  /// <summary>
  /// Element-wise logical and through XCCalLst.AndN. Two scalars are passed on directly, and two
  /// matrices must have equal shapes.
  /// </summary>
  public static void AndN(MultiZ x, MultiZ y, int zI) {
    // set zI to x and y
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.AndN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "AndN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.AndN(x.E[i,j], y.E[i,j], indexZTempN);
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  
  /// <summary>
  /// Element-wise logical or through XCCalLst.OrN, with the same shape rules as AndN and an early
  /// exit when an element sets MultiID.muErr.
  /// </summary>
  public static void OrN(MultiZ x, MultiZ y, int zI) {
    // set zI to x or y
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.OrN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "OrN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.OrN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  
  /// <summary>
  /// Multiplies two scalars, a scalar and a matrix, or two matrices. Only the matrix-matrix case
  /// runs under XPCalLst.Expand with restore and NormN; it needs x.Cs == y.Rs and gives x.Rs by
  /// y.Cs, so 2x3 times 3x4 gives 2x4.
  /// </summary>
  public static void MulN(MultiZ x, MultiZ y, int zI) {
    // set zI to x multiplied by y
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.MulN((MultiC)x, (MultiC)y, zI);
      return;
    }
    // The inner-dimension test applies only when both operands are matrices; a scalar on either
    // side skips it.
    if(x.Rs!=0 && y.Rs!=0) {
      if(x.Cs!=y.Rs) {
        MultiZD.ErrIncompatible();
        return;
      }
    }  
    MultiZ zTempZ;
    if(x.Rs==0) { // i.e. scalar
      // Scalar times matrix: the result takes y's shape and MultiZD.MulZ does the scaling.
      zTempZ = new MultiZ(Calc.fMC, y.Rs, y.Cs);
      MultiZD.MulZ(x,y,zTempZ);
      Calc.SetToN(zTempZ, zI);
      return;
    }
    if(y.Rs==0) { // i.e. scalar
      // Matrix times scalar: the result takes x's shape.
      zTempZ = new MultiZ(Calc.fMC, x.Rs, x.Cs);
      MultiZD.MulZ(x,y,zTempZ);
      Calc.SetToN(zTempZ, zI);
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    // MulZ writes into this separate buffer and SetToN copies it afterwards, so zI may hold x or
    // y, which RPYMN relies on.
    zTempZ = new MultiZ(Calc.fMC, x.Rs, y.Cs);
    MultiZD.MulZ(x,y,zTempZ);
    Calc.SetToN(zTempZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }
  
  
  /// <summary>
  /// Quaternion product of x and y through MultiZD.MulQ into a 4x1 buffer, under XPCalLst.Expand,
  /// followed by restore and normalization. This method makes no shape checks.
  /// </summary>
  public static void MulQN(MultiZ x, MultiZ y, int zI) {
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ zTempZ = new MultiZ(Calc.fMC, 4, 1);
    MultiZD.MulQ(x,y,zTempZ);
    Calc.SetToN(zTempZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }

  /// <summary>
  /// Squares the matrix in slot zI in place. A scalar goes to XCCalLst.RSqN, and a non-square
  /// matrix is reported as an error.
  /// </summary>
  public static void RSqN(int zI) {
    // replace square matrix xI with MatrixZD.SqZ(xI)
    if(Common.nList[zI].Rs==0) {
      XCCalLst.RSqN(zI);
      return;
    }
    if(Common.nList[zI].Rs!=Common.nList[zI].Cs) {
      MultiZD.ErrNotSquare();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ zTempZ = new MultiZ(Calc.fMC,
        Common.nList[zI].Rs,
        Common.nList[zI].Cs);
    // The slot's value is copied into an expanded-size buffer, because MultiZD.RSqZ works on its
    // argument in place.
    zTempZ &= Common.nList[zI];
    MultiZD.RSqZ(zTempZ);
    Calc.SetToN(zTempZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }

  /// <summary>
  /// Two scalars go to XCCalLst.PowN, and a matrix with a scalar exponent goes to PowMat. Otherwise
  /// x and y must have equal shapes, and each element of x is raised to the matching element of y.
  /// </summary>
  public static void PowN(MultiZ x, MultiZ y, int zI) {
    // set zI to xI raised to yI as a matrix power.
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.PowN(x, y, zI);
      return;
    }
    // A scalar base with a matrix exponent does not take this branch and fails the shape test
    // below.
    if(x.Rs!=0 && y.Rs==0) { PowMat(x, y, zI); return; } // a matrix to a scalar power
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "PowN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.PowN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  
  /// <summary>
  /// In-place power of slot zI; the slot is both the base and the target.
  /// </summary>
  public static void RPowN(MultiZ p, int zI) {
    // raise the Z zI to power p
    PowN(Common.nList[zI], p, zI);
  }


  /// <summary>
  /// Element-by-element power: each x.E[i,j] is raised to y.E[i,j] with XCCalLst.PowMN. Two scalars
  /// are passed on directly.
  /// </summary>
  public static void PowMN(MultiZ x, MultiZ y, int zI) {
    // set zI to xI raised to yI element by element.
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.PowMN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "PowMN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.PowMN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  
  
  /// <summary>
  /// In-place element-wise power of slot zI.
  /// </summary>
  public static void RPowMN(MultiZ p, int zI) {
    // raise each element of the Z zI to power p
    PowMN(Common.nList[zI], p, zI);
  }
  
  
  /// <summary>
  /// Divides u by d through MultiZD.DivZ. The result is shaped like u when d is a scalar; otherwise
  /// it is n by n with n the larger row count, so two 3x3 inputs give a 3x3 quotient.
  /// </summary>
  public static void DivN(MultiZ u, MultiZ d, int zI) {
    MultiZ quot;
    int n = 1;
    if(d.Rs==0) {
      quot = new MultiZ(Calc.fMC, u.Rs, u.Cs);
    }
    else {
      n = Math.Max(u.Rs, d.Rs);
      quot = new MultiZ(Calc.fMC, n, n);
    }
    MultiZD.DivZ(u, d, quot);
    Calc.SetToN(quot, zI);
  }
  
  
  /// <summary>
  /// Element-wise division with remainder. Quotients go into zI. After each scalar XCCalLst.DivRemN
  /// call, the remainder in the named slot "Re" is copied into zRem, and at the end the whole
  /// remainder matrix replaces "Re".
  /// </summary>
  public static void DivRemN(MultiZ x, MultiZ y, int zI) {
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.DivRemN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int zri;
    Common.InitNAdd(1, "DivRemN-tI", out zri);
    int zRem;
    Common.InitNAdd(1, "DivRemN-x2MI", out zRem);
    MatrixN(x.Rs, x.Cs, zRem);
    int zReminderI;
    // LFindAdd finds or creates the slot named "Re", where remainders are published.
    Common.LFindAdd("Re", out zReminderI);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.DivRemN(x.E[i,j], y.E[i,j], zri);
        if(MultiID.muErr) {
          // On error both temporaries are released, and both "Re" and zI are set to the zero
          // matrix.
          Common.LDelete(zRem);
          Common.LDelete(zri);
          Calc.SetToN(MultiZD.mZero, zReminderI);
          Calc.SetToN(MultiZD.mZero, zI);
          return;
        }
        Calc.SetToNM(Common.nList[zri],
          Common.nList[zI].E[i,j]);
        // "Re" is read right after the call, before the next element's call overwrites it.
        Calc.SetToNM(Common.nList[zReminderI],
          Common.nList[zRem].E[i,j]);
      }
    }
    // After the loop, "Re" receives the full remainder matrix.
    Calc.SetToII(zRem, zReminderI);
    Common.LDelete(zRem);
    Common.LDelete(zri);
  }


  /// <summary>
  /// Element-wise integer division through XCCalLst.DivIntN. Two scalars are passed on directly,
  /// and matrix shapes must match.
  /// </summary>
  public static void DivIntN(MultiZ x, MultiZ y, int zI) {
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.DivIntN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "DivIntN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.DivIntN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XPCalLst.FacSN. MFlag and fMBI are passed unchanged to every element call, and a
  /// scalar x is handed over directly.
  /// </summary>
  public static void FacSN(MultiZ x, int zI, bool MFlag, int fMBI) {
    if(x.Rs==0) {
      XPCalLst.FacSN(x, zI, MFlag, fMBI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "FacN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XPCalLst.FacSN(x.E[i,j], indexZTempN, MFlag, fMBI);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise x!y through XPCalLst.Fac2N over equal-shaped matrices; two scalars go straight
  /// through with MFlag forwarded.
  /// </summary>
  public static void Fac2N(MultiZ x, MultiZ y, int zI, bool MFlag) {
    // zI = x!y
    if(x.Rs==0 && y.Rs==0) {
      XPCalLst.Fac2N(x, y, zI, MFlag);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "Fac2N-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XPCalLst.Fac2N(x.E[i,j], y.E[i,j], indexZTempN, MFlag);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  
  /// <summary>
  /// Element-wise XPCalLst.FacN with MFlag and fMBI forwarded; a scalar x is handled by
  /// XPCalLst.FacN alone.
  /// </summary>
  public static void FacN(MultiZ x, int zI, bool MFlag, int fMBI) {
    if(x.Rs==0) {
      XPCalLst.FacN(x, zI, MFlag, fMBI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "FacN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XPCalLst.FacN(x.E[i,j], indexZTempN, MFlag, fMBI);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Applies XPCalLst.AFibN to a scalar or to each element, then clears the imaginary part of every
  /// result and normalizes it.
  /// </summary>
  public static void AFibN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XPCalLst.AFibN(x, zI);
      MultiFD.ClearF(Common.nList[zI].I);
      Calc.NormN(zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "AFibN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XPCalLst.AFibN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        // The imaginary part is cleared before the element is copied, just as in the scalar
        // branch.
        MultiFD.ClearF(Common.nList[indexZTempN].I);
        Calc.NormN(indexZTempN);
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.FibN; a scalar x goes straight through.
  /// </summary>
  public static void FibN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.FibN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "FibN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.FibN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  

  /// <summary>
  /// Scalar-only test on slot zI. A non-zero imaginary part gives 0 at once, without calling
  /// XPCalLst.RIsFibN.
  /// </summary>
  public static void RIsFibN(int zI) {
    if(Common.nList[zI].Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    if(Common.nList[zI].I!=MultiFD.fZero) {
      Calc.SetToN(MultiFD.fZero, zI);
      return;
    }
    XPCalLst.RIsFibN(zI);
  }

  /// <summary>
  /// Same checks as RIsFibN, followed by XPCalLst.RIsFib2N.
  /// </summary>
  public static void RIsFib2N(int zI) {
    if(Common.nList[zI].Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    if(Common.nList[zI].I!=MultiFD.fZero) {
      Calc.SetToN(MultiFD.fZero, zI);
      return;
    }
    XPCalLst.RIsFib2N(zI);
  }

  /// <summary>
  /// Three-argument element-wise XPCalLst.Lerch1. Three scalars go straight through; otherwise x, s
  /// and a must share one shape, and T is forwarded unchanged.
  /// </summary>
  public static void Lerch1(MultiZ x, MultiZ s, MultiZ a, bool T, int zI) {
    if(x.Rs==0 && s.Rs==0 && a.Rs==0) {
      XPCalLst.Lerch1(x, s, a, T, zI);
      return;
    }
    if(
        x.Rs!=s.Rs || x.Rs!=a.Rs ||
        x.Cs!=s.Cs || x.Cs!=a.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "Lerch1-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XPCalLst.Lerch1(x.E[i,j], s.E[i,j], a.E[i,j], T, indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Like Lerch1, but calls XPCalLst.Lerch with its flag fixed to true.
  /// </summary>
  public static void LerchT(MultiZ x, MultiZ s, MultiZ a, int zI) {
    if(x.Rs==0 && s.Rs==0 && a.Rs==0) {
      XPCalLst.Lerch(x, s, a, true, zI);
      return;
    }
    if(
        x.Rs!=s.Rs || x.Rs!=a.Rs ||
        x.Cs!=s.Cs || x.Cs!=a.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "LerchT-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XPCalLst.Lerch(x.E[i,j], s.E[i,j], a.E[i,j], true, indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// T selects the route. True goes to LerchT and the XPCalLst routine; false uses XCCalLst.Lerch
  /// with the same shape rules.
  /// </summary>
  public static void Lerch(MultiZ x, MultiZ s, MultiZ a, bool T, int zI) {
    if(T) {
      LerchT(x, s, a, zI);
      return;
    }
    if(x.Rs==0 && s.Rs==0 && a.Rs==0) {
      XCCalLst.Lerch(x, s, a, zI);
      return;
    }
    if(
        x.Rs!=s.Rs || x.Rs!=a.Rs ||
        x.Cs!=s.Cs || x.Cs!=a.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "Lerch-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.Lerch(x.E[i,j], s.E[i,j], a.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XPCalLst.Lerch2 with T forwarded; the shapes of x, s and a must match unless all
  /// three are scalars.
  /// </summary>
  public static void Lerch2(MultiZ x, MultiZ s, MultiZ a, bool T, int zI) {
    if(x.Rs==0 && s.Rs==0 && a.Rs==0) {
      XPCalLst.Lerch2(x, s, a, T, zI);
      return;
    }
    if(
        x.Rs!=s.Rs || x.Rs!=a.Rs ||
        x.Cs!=s.Cs || x.Cs!=a.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "Lerch2-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XPCalLst.Lerch2(x.E[i,j], s.E[i,j], a.E[i,j], T, indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Builds three 3x3 matrices from r, p and y using CosN and SinN, and stores their product in
  /// slot zI. The product is computed as the y matrix times the p matrix, then times the r matrix.
  /// Entries not set below keep the values MatrixN gave them.
  /// </summary>
  public static void RPYMN(MultiZ r, MultiZ p, MultiZ y, int zI) {
    // r is roll (radians), p is pitch and y is yaw
    // zI repaced by complex numebr computed from:
    // [1 0 0; 0  cos(r)  sin(r); 0 -sin(r) cos(r)];
    // *[cos(p) 0 sin(p); 0 1 0; -sin(p) 0  cos(p)]
    // *[cos(y) sin(y) 0; -sin(y) cos(y) 0; 0 0 1]

    int indexZTempN;
    Common.InitNAdd(1, "RPYMN-tI", out indexZTempN);
    
    int indexZ1N;
    Common.InitNAdd(1, "RPYMN-rI", out indexZ1N);
    MatrixN(3, 3, indexZ1N);
    // indexZTempN is reused for every cosine and sine; each value is copied out before the next
    // call overwrites it.
    CosN(r, indexZTempN);
    Calc.SetToNM((MultiC)Common.nList[indexZTempN],
      Common.nList[indexZ1N].E[1,1]);
    SinN(r, indexZTempN);
    Calc.SetToNM((MultiC)Common.nList[indexZTempN],
      Common.nList[indexZ1N].E[1,2]);
    // E[2,1] takes the negation of the sine already stored at E[1,2], and E[2,2] repeats the
    // cosine from E[1,1].
    Calc.SetToNM(-Common.nList[indexZ1N].E[1,2],
      Common.nList[indexZ1N].E[2,1]);
    Calc.SetToNM(Common.nList[indexZ1N].E[1,1],
      Common.nList[indexZ1N].E[2,2]);
    // The r matrix keeps 1 at E[0,0].
    Calc.SetToNM(MultiCD.cOne, Common.nList[indexZ1N].E[0,0]);

    int indexZ2N;
    Common.InitNAdd(1, "RPYMN-pI", out indexZ2N);
    MatrixN(3, 3, indexZ2N);
    CosN(p, indexZTempN);
    Calc.SetToNM((MultiC)Common.nList[indexZTempN],
      Common.nList[indexZ2N].E[0,0]);
    SinN(p, indexZTempN);
    // In the p matrix the sine sits at E[2,0] and its negation at E[0,2].
    Calc.SetToNM((MultiC)Common.nList[indexZTempN],
      Common.nList[indexZ2N].E[2,0]);
    Calc.SetToNM(-Common.nList[indexZ2N].E[2,0], 
        Common.nList[indexZ2N].E[0,2]);
    Calc.SetToNM(Common.nList[indexZ2N].E[0,0],
        Common.nList[indexZ2N].E[2,2]);
    Calc.SetToNM(MultiCD.cOne, Common.nList[indexZ2N].E[1,1]);

    int indexZ3N;
    Common.InitNAdd(1, "RPYMN-yI", out indexZ3N);
    MatrixN(3, 3, indexZ3N);
    CosN(y, indexZTempN);
    Calc.SetToNM((MultiC)Common.nList[indexZTempN],
      Common.nList[indexZ3N].E[0,0]);
    SinN(y, indexZTempN);
    // In the y matrix the sine sits at E[0,1] and its negation at E[1,0].
    Calc.SetToNM((MultiC)Common.nList[indexZTempN],
      Common.nList[indexZ3N].E[0,1]);
    Calc.SetToNM(-Common.nList[indexZ3N].E[0,1],
      Common.nList[indexZ3N].E[1,0]);
    Calc.SetToNM(Common.nList[indexZ3N].E[0,0],
      Common.nList[indexZ3N].E[1,1]);
    Calc.SetToNM(MultiCD.cOne, Common.nList[indexZ3N].E[2,2]);

    // MulN builds its result separately before writing the target, so indexZ3N can be both an
    // operand and the target.
    MulN(Common.nList[indexZ3N], Common.nList[indexZ2N], indexZ3N);
    MulN(Common.nList[indexZ3N], Common.nList[indexZ1N], indexZ3N);
    
    Calc.SetToII(indexZ3N, zI);
    
    // Temporaries are released in reverse order of creation.
    Common.LDelete(indexZ3N);
    Common.LDelete(indexZ2N);
    Common.LDelete(indexZ1N);
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.GamN; a scalar goes straight through.
  /// </summary>
  public static void GamN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.GamN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "GamN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.GamN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.BetaN, with a temporary slot per element and an early exit on
  /// MultiID.muErr.
  /// </summary>
  public static void BetaN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.BetaN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "BetaN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.BetaN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  
  /// <summary>
  /// XCCalLst.BetaL takes its target as a MultiZ, so slot objects are passed instead of indices,
  /// for the scalar and per-element calls alike.
  /// </summary>
  public static void BetaL(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.BetaL(x, Common.nList[zI]);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "BetaL-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.BetaL(x.E[i,j], Common.nList[indexZTempN]);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }



  /// <summary>
  /// Element-wise XCCalLst.ErfN following the shared pattern: scalar pass-through, reshape of zI if
  /// needed, and a per-element temporary.
  /// </summary>
  public static void ErfN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.ErfN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ErfN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.ErfN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }


  /// <summary>
  /// Element-wise XCCalLst.ErfCN.
  /// </summary>
  public static void ErfCN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.ErfCN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ErfCN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.ErfCN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }


  /// <summary>
  /// Element-wise XCCalLst.EtaN.
  /// </summary>
  public static void EtaN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.EtaN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "EtaN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.EtaN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }


  /// <summary>
  /// Element-wise XCCalLst.LambdaN.
  /// </summary>
  public static void LambdaN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.LambdaN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "LambdaN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.LambdaN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }


  /// <summary>
  /// Element-wise XCCalLst.ZetaN.
  /// </summary>
  public static void ZetaN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.ZetaN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ZetaN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.ZetaN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  
  /// <summary>
  /// Element-wise XPCalLst.GamN1; unlike its neighbours it calls the XPCalLst routine.
  /// </summary>
  public static void GamN1(MultiZ x, int zI) {
    if(x.Rs==0) {
      XPCalLst.GamN1(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "GamN1-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XPCalLst.GamN1(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.PsiN.
  /// </summary>
  public static void PsiN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.PsiN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "PsiN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.PsiN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  
  /// <summary>
  /// In-place FacN of slot zI with MFlag false, so fMBI is only a placeholder. The imaginary part
  /// is cleared and the slot normalized afterwards.
  /// </summary>
  public static void RFacN(int zI) {
    int fMBI = 1; // dummy
    FacN(Common.nList[zI], zI, false, fMBI);
    MultiFD.ClearF(Common.nList[zI].I);
    Calc.NormN(zI);
  }
  
  
  /// <summary>
  /// In-place FacSN of slot zI with MFlag false and a placeholder fMBI.
  /// </summary>
  public static void RFacSN(int zI) {
    int fMBI = 1; // dummy
    FacSN(Common.nList[zI], zI, false, fMBI);
  }
  
  
  /// <summary>
  /// Runs FacN with MFlag true only when Common.FMBIok accepts zI and supplies fMBI; otherwise zI
  /// is left as it is.
  /// </summary>
  public static void RFacMBN(int zI) {
    int fMBI;
    if(Common.FMBIok(zI, out fMBI)) {
      FacN(Common.nList[zI], zI, true, fMBI);
    }
  }
  
  
  /// <summary>
  /// FacSN counterpart of RFacMBN, with the same FMBIok gate.
  /// </summary>
  public static void RFacMBSN(int zI) {
    int fMBI;
    if(Common.FMBIok(zI, out fMBI)) {
      FacSN(Common.nList[zI], zI, true, fMBI);
    }
  }
  


  /// <summary>
  /// In-place forms like this one pass the slot's own value as x and the same slot as the target.
  /// </summary>
  public static void RBetaN(int zI) {
    BetaN(Common.nList[zI], zI);
  }

  public static void RErfN(int zI) {
    ErfN(Common.nList[zI], zI);
  }

  public static void RErfCN(int zI) {
    ErfCN(Common.nList[zI], zI);
  }

  public static void REtaN(int zI) {
    EtaN(Common.nList[zI], zI);
  }

  public static void RLambdaN(int zI) {
    LambdaN(Common.nList[zI], zI);
  }

  public static void RZetaN(int zI) {
    ZetaN(Common.nList[zI], zI);
  }

  public static void RGamN(int zI) {
    GamN(Common.nList[zI], zI);
  }
  
  /// <summary>
  /// In-place GamN1, followed by clearing the imaginary part and normalizing the slot.
  /// </summary>
  public static void RGamN1(int zI) {
    GamN1(Common.nList[zI], zI);
    MultiFD.ClearF(Common.nList[zI].I);
    Calc.NormN(zI);
  }
  
  
  public static void RPsiN(int zI) {
    PsiN(Common.nList[zI], zI);
  }


  /// <summary>
  /// Element-wise XCCalLst.SqRootN; a scalar goes straight through.
  /// </summary>
  public static void SqRootN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.SqRootN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "SqRootN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.SqRootN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }


  /// <summary>
  /// In-place cube root. Each element is loaded into a temporary slot, because XCCalLst.RCuRtN
  /// works on a slot index, and is then copied back over the same element.
  /// </summary>
  public static void RCuRtN(int zI) { 
    // CubeRoot N
    int rs = Common.nList[zI].Rs;
    if(rs==0) {
      XCCalLst.RCuRtN(zI);
      return;
    }
    int cs = Common.nList[zI].Cs;
    int zTempI;
    Common.InitNAdd(1, "RCuRtN-tI", out zTempI);
    for(int i=0; i<rs; i++) {
      for(int j=0; j<cs; j++) {
        Calc.SetToNM(Common.nList[zI].E[i,j], Common.nList[zTempI]);
        XCCalLst.RCuRtN(zTempI);
        if(MultiID.muErr) {
          Common.LDelete(zTempI);
          return;
        }
        Calc.SetToNM(Common.nList[zTempI], Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(zTempI);
  }


  public static void RSqRtN(int zI) { 
    // SqRt N
    SqRootN(Common.nList[zI], zI);
  }


  /// <summary>
  /// In-place square root with remainders. Roots replace the elements of zI; after each element the
  /// remainder in the "Re" slot goes into a matrix that finally replaces "Re".
  /// </summary>
  public static void RSqRtRemN(int zI) {
    int rs = Common.nList[zI].Rs;
    if(rs==0) {
      XCCalLst.RSqRtRemN(zI);
      return;
    }
    int zReminderI;
    Common.LFindAdd("Re", out zReminderI);
    // Refuses when "Re" would be zI itself, since roots and remainders would overwrite each other,
    // or when it equals Common.iTop.
    if((zI==zReminderI) || (zReminderI==Common.iTop)) {
      MultiID.MuWriteErr("Cannot set same location to both SqRt and"
          + " remainder, continuing...");
      return;
    }
    int zRTempI;
    Common.InitNAdd(1, "RSqRtRemN-tI", out zRTempI);
    int zRemTempI;
    Common.InitNAdd(1, "RSqRtRemN-reMI", out zRemTempI);
    MatrixN(Common.nList[zI].Rs, Common.nList[zI].Cs,
        zRemTempI);
    for(int i=0; i<Common.nList[zI].Rs ; i++) {
      for(int j=0; j<Common.nList[zI].Cs ; j++) {
        // The element is loaded into the scalar temporary slot before the in-place call.
        Calc.SetToN(Common.nList[zI].E[i,j], zRTempI);
        XCCalLst.RSqRtRemN(zRTempI);
        if(MultiID.muErr) {
          Common.LDelete(zRemTempI);
          Common.LDelete(zRTempI);
          // On error, after the temporaries are released, both "Re" and zI are set to the zero
          // matrix.
          Calc.SetToN(MultiZD.mZero, zReminderI);
          Calc.SetToN(MultiZD.mZero, zI);
          return;
        }
        Calc.SetToNM(Common.nList[zRTempI],
          Common.nList[zI].E[i,j]);
        Calc.SetToNM(Common.nList[zReminderI],
          Common.nList[zRemTempI].E[i,j]);
      }
    }
    // After the loop, "Re" receives the whole remainder matrix.
    Calc.SetToII(zRemTempI, zReminderI);
    Common.LDelete(zRemTempI);
    Common.LDelete(zRTempI);
  }


  /// <summary>
  /// Solves x*z = y for a square x and an n by 1 y: LU decomposition of a copy of x, then
  /// back-substitution on a copy of y. A singular x raises MultiZD.ErrSingular and no solution is
  /// stored, though NormN still runs on zI.
  /// </summary>
  public static void SolveN(MultiZ x, MultiZ y, int zI) {
    // if x is a square real matrix, then zI gets vector z
    // such that x*z = y
    if(x.Rs!=x.Cs || y.Rs!=x.Rs || y.Cs!=1) {
      MultiZD.ErrIncompatible();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    int n = x.Rs;
    MultiZ a = new MultiZ(Calc.fMC, n, n);
    // LUdecomp overwrites its argument, so x is copied into a first.
    a &= x;
    int[] indx = new int[n];
    MultiC d = new MultiC();
    bool singular;
    MultiZD.LUdecomp(a, indx, d, out singular);
    if(singular) {
      MultiZD.ErrSingular();
    }
    else { // not singular - proceed
      MultiZ newy = new MultiZ(Calc.fMC, n, 1);
      // LUbackSub works in place and turns newy into the solution.
      newy &= y;
      MultiZD.LUbackSub(a, indx, newy);
      Calc.SetToN(newy, zI);
    }
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }



  /// <summary>
  /// Runs SVD on a copy of x padded to at least x.Cs rows and keeps the columns of vZ whose entry
  /// in wZ is zero after normalization. Each kept column is scaled so its last non-zero entry is 1;
  /// zero columns and adjacent duplicate columns are removed, and a message is printed when any
  /// are.
  /// </summary>
  public static void SolveH(MultiZ x, MultiZ z) {
    // z gets a matrix whose columns are solutions to
    // ||x*z - z|| < epsilon which do not come from linear combination
    int m = x.Rs;
    int n = x.Cs;
    if(m==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    // The padding makes the copy at least square: m = max(Rs, Cs).
    if(m<n) {
      m = n;
    }
    MultiZ xZ = new MultiZ(Calc.fMC, m, n);
    MultiZ wZ = new MultiZ(Calc.fMC, 1, n);
    MultiZ vZ = new MultiZ(Calc.fMC, n, n);
    
    // Only x's own rows are copied; the padding rows keep their initial values.
    for(int i=0; i<x.Rs; i++) {
      for(int j=0; j<n; j++) {
        MultiCD.SetToC(x.E[i,j], xZ.E[i,j]);
      }
    }
    SVD(xZ, wZ, vZ);
    
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    // wZ is normalized under the restored settings before the zero test, and Expand is applied
    // again for the scaling work.
    Calc.NormNM(wZ);
    XPCalLst.Expand();
    int icol;
    // Columns are deleted from the highest index down, so deletions do not shift the indices still
    // to be visited.
    for(icol = n - 1 ; icol >=0; icol--) {
      if(wZ.E[0,icol] != MultiCD.cZero) {
        Del(vZ, icol, vZ);
      }
    }
    
    int ncvm = vZ.Cs;
    MultiZ v = new MultiZ(1 , n, ncvm);
    for(int icv=0; icv<ncvm; icv++) {
      for(int i=0; i<n; i++) {
        Calc.SetToNM(vZ.E[i,icv], v.E[i,icv]);
      }
    }
    // NormNMCol runs with Calc.fMC lowered by MultiFD.fGuard, and the guard is added back right
    // after.
    Calc.fMC -= MultiFD.fGuard;
    Calc.NormNMCol(v);
        Calc.fMC += MultiFD.fGuard;
    MultiC scale = new MultiC();
    bool found = false;
    // Each column is scaled by its last non-zero entry so that entry becomes 1; a column (2, 4)
    // becomes (0.5, 1). An all-zero column is deleted and sets found.
    for(int jcv=v.Cs-1; jcv>=0; jcv--) {
      Calc.SetToNM(MultiCD.cZero, scale);
      for(int j=n-1; j>=0; j--) {
        if(v.E[j,jcv] != MultiCD.cZero) {
          Calc.SetToNM(v.E[j,jcv], scale);
          break;
        }
      }
      if(scale == MultiCD.cZero) {
        Del(v, jcv, v);
        found = true;
      }
      else {
        for(int j=0; j<n; j++) {
          Calc.SetToNM(v.E[j,jcv] / scale, v.E[j,jcv]);
        }
      }
    }
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormNM(v);
    // Only neighbouring columns are compared, so equal columns that are not adjacent both remain.
    for(int jcv=v.Cs - 1; jcv>0; jcv--) {
      // only check to adjacent columns
      int flag = 0;
      for(int j=0; j<n ; j++) {
        if(v.E[j,jcv] != v.E[j,jcv - 1]) {
          break;
        }
        flag++;
      }
      // flag counts matching rows up to the first difference; reaching n means the whole column
      // matched.
      if(flag == n) { // identical columns, so delete one
        Del(v, jcv, v);
        found = true;
      }
    }
    Calc.SetToNM(v, z);
    if(found) {MultiID.WriteLn("Not all vectors found"); }
  }

  /// <summary>
  /// Rejects a scalar, then stores SolveH's result in slot zI.
  /// </summary>
  public static void SolveHN(MultiZ x, int zI) {
    // if x is a matrix whose columns are the collection of vectors
    // for which ||x*z - z|| < epsilon, then zI gets a matrix whose
    // columns are solutions to x*z=z
    if(x.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    MultiZ z = new MultiZ();
    SolveH(x, z);
    Calc.SetToN(z, zI);
  }

  

  /// <summary>
  /// Clamps a scalar to [low, high], and a matrix z returns low. For low 1 and high 5, z=7 gives 5
  /// and z=-3 gives 1.
  /// </summary>
  public static int Get1InM(int low, int high, MultiZ z) {
    // if z is an int (and low <= z <= high) then return z
    // else return low
    if(z.Rs!=0) {
      return(low);
    }
    int res;
    // When N plus C exceeds 1, the value is replaced by 100000000, negated when z.S is set, so it
    // clamps to the matching end instead of being read as an int.
    if((z.N + z.C)>1L) { // i.e., will not fit in an int
      res = 100000000;
      if(z.S) {
        res = -res;
      }
    }
    else {
      MultiFD.Get1F(out res, z);
    }
    if(res<low) {
      return(low);
    }
    else if(res>high) {
      return(high);
    }
    else {
      return(res);
    }
  }
    

  /// <summary>
  /// Sorts every column over its full length by passing 1 as the left bound and x.Rs as the right
  /// bound to SortCS.
  /// </summary>
  public static void SortC(MultiZ x) {
    // sort columns of x
    MultiZ rightM = new MultiZ(2);
    MultiFD.SetTo1F(x.Rs, rightM);
    SortCS(x, MultiZD.mOne, rightM);
  }


  /// <summary>
  /// Sorts each column of x independently between the 1-based row bounds in leftM and rightM, each
  /// clamped to 1..x.Rs by Get1InM. A matrix rightM means the last row, and a matrix leftM clamps
  /// to row 1. Reversed bounds are swapped, so leftM 4 and rightM 2 sort rows 2 to 4.
  /// </summary>
  public static void SortCS(MultiZ x, MultiZ leftM, MultiZ rightM) {
    // sort columns of x
    swapped = false;
    if(x.Rs==0) {
      return;
    }
    int left = Get1InM(1, x.Rs, leftM) - uFirst;
    int right = Get1InM(1, x.Rs, rightM);
    if(rightM.Rs!=0) {
      // A matrix rightM overrides the clamped value with the last row; uFirst is subtracted once
      // afterwards on both paths.
      right = x.Rs;
    }
    right -= uFirst;
    if(left>right) {
      int temp = left;
      left = right;
      right = temp;
    }
    for(int i=0; i<x.Cs; i++) {
      QuickSortC(x, left, right, i);
    }
    // Neither message is printed when Common.quiet is set.
    if(swapped) {
      if(!Common.quiet) {
        MultiID.WriteLn(
          "SortC: Some elements were swapped");
      }
    }
    else {
      if(!Common.quiet) {
        MultiID.WriteLn(
          "SortC: No elements were swapped");
      }
    }
  }


  /// <summary>
  /// Sorts every row over all x.Cs columns through SortRS.
  /// </summary>
  public static void SortR(MultiZ x) { // sort rows (numbers on Stack)
    MultiZ rightM = new MultiZ(2);
    MultiFD.SetTo1F(x.Cs, rightM);
    SortRS(x, MultiZD.mOne, rightM);
  }


  /// <summary>
  /// Row counterpart of SortCS: the bounds are 1-based column numbers clamped to 1..x.Cs, and each
  /// row is sorted between them.
  /// </summary>
  public static void SortRS(MultiZ x, MultiZ leftM, MultiZ rightM) {
    swapped = false;
    if(x.Rs==0) {
      return;
    }
    int left = Get1InM(1, x.Cs, leftM) - uFirst;
    int right = Get1InM(1, x.Cs, rightM);
    if(rightM.Rs!=0) {
      right = x.Cs;
    }
    right = right - uFirst;
    if(left>right) {
      int temp = left;
      left = right;
      right = temp;
    }
    for(int i=0; i<x.Rs; i++) {
      QuickSortR(x, left, right, i);
    }
    if(swapped) {
      if(!Common.quiet) {
        MultiID.WriteLn("SortR: Some elements were swapped");
      }
    }
    else {
      if(!Common.quiet) {
        MultiID.WriteLn("SortR: No elements were swapped");
      }
    }
  }
  

  /// <summary>
  /// Finds the pivot columns of x's reduced row echelon form and copies the matching columns of the
  /// original x into z. If RREF puts pivots in columns 0 and 2, z gets x's columns 0 and 2.
  /// </summary>
  public static void Image(MultiZ x, MultiZ z) { // range of a matrix
    int rs = x.Rs;
    int cs = x.Cs;
    if(rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    MultiZ yZ = new MultiZ();
    MultiZ qZ = new MultiZ(1, rs, cs);
    // The following automatically makes reduced row
    // echelon form if yZ is recast
    RREF(x, yZ);
    int ic = 0;
    int nv = 0;
    // ic carries on from the last pivot, so each row's search starts to the right of the previous
    // pivot column, where echelon form places the next one.
    for(int ir=0; ir<rs; ir++) {
      while(ic<cs) {
        // A pivot is recognised as an entry equal to MultiCD.cOne, the value RREF writes at each
        // pivot.
        if(yZ.E[ir,ic] == MultiCD.cOne) {
          for(int i=0; i<rs; i++) {
            Calc.SetToNM(x.E[i,ic], qZ.E[i,nv]);
          }
          nv++;
          ic++;
          break;
        }
        ic++;
      }
    }
    // qZ was allocated with cs columns; setting Cs to nv trims it to the columns found.
    qZ.Cs = nv;
    Calc.SetToNM(qZ, z);
  }
  

  /// <summary>
  /// Rejects a scalar, then stores Image's result in slot zI.
  /// </summary>
  public static void ImageN(MultiZ x, int zI) {
    // replace x with its range
    if(x.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    Image(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }




  /// <summary>
  /// The rank is the row count minus the number of all-zero rows at the bottom of the reduced row
  /// echelon form. A 3x3 matrix whose reduced form ends in one zero row has rank 2.
  /// </summary>
  public static void Rank(MultiZ x, MultiZ z) {
    int rs = x.Rs;
    int cs = x.Cs;
    if(rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    int rank = rs;
    bool zeroFound = true;
    MultiZ tempz = new MultiZ();
    // The following automatically makes reduced row
    // echelon form if yZ is recast
    RREF(x, tempz);
    // Rows are checked from the bottom up; the first row with a non-zero entry ends the count.
    for(int i=rs-1; i>=0; i--) {
      for(int j=0; j<cs; j++) {
        if(tempz.E[i,j] != MultiCD.cZero) {
          zeroFound = false;
          break;
        }
      }
      if(!zeroFound) {
        break;
      }
      rank--;
    }
    // The rank is written into z as a scalar.
    MultiZD.SetTo1Z(rank, z);
  }


  /// <summary>
  /// Rejects a scalar, then stores Rank's result in slot zI.
  /// </summary>
  public static void RankN(MultiZ x, int zI) {
    // replace x with its rank
    if(x.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    Rank(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }


  /// <summary>
  /// Takes the real part of a scalar, or of each element, through the cast to MultiF.
  /// </summary>
  public static void RealN(MultiZ x, int zI) {
    // returns the real parts of x
    if(x.Rs==0) {
      Calc.SetToN((MultiF)x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "RealN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        Calc.SetToN((MultiF)x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }


  public static void ImagN(MultiZ x, int zI) {
    // returns the imaginary parts of x
    if(x.Rs==0) {
      Calc.SetToN(x.I, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "RealN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        Calc.SetToN(x.E[i,j].I, indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Returns a new complex value with x's real part and negated imaginary part, sized from x.M and
  /// x.I.M; x itself is not changed.
  /// </summary>
  public static MultiC Conj(MultiC x) {
    MultiC cTemp = new MultiC(x.M, x.I.M);
    cTemp &= (MultiF)x;
    cTemp.I &= (-x.I);
    return(cTemp);
  }

  /// <summary>
  /// Squared modulus re^2 + im^2, returned with the imaginary part cleared; 3+4i gives 25.
  /// </summary>
  public static MultiC Abs2(MultiC x) {
    MultiC zTemp = new MultiC(Calc.fMC);
    MultiFD.SqF(x, zTemp);
    MultiFD.SqF(x.I, zTemp.I);
    // RAddF adds the squared imaginary part into the real part of zTemp.
    MultiFD.RAddF(zTemp.I, zTemp);
    MultiFD.ClearF(zTemp.I);
    return(zTemp);
  }


  /// <summary>
  /// Complex magnitude through MultiCD.Abs, returned in a new value at the current Calc.fMC.
  /// </summary>
  public static MultiC Abs(MultiC x) {
    MultiC zTemp=new MultiC(Calc.fMC);
    MultiCD.Abs(x, zTemp);
    return(zTemp);
  }

  /// <summary>
  /// Real absolute value, returning -x for negative input.
  /// </summary>
  public static MultiF Abs(MultiF x) {
    if(x<MultiFD.fZero) {
      return(-x);
    }
    return(x);
  }

  /// <summary>
  /// Returns x when x &gt;= y, so a tie returns x.
  /// </summary>
  public static MultiF Max(MultiF x, MultiF y) {
    if(x>=y) {
      return(x);
    }
    return(y);
  }

  /// <summary>
  /// Returns x when x is zero or y is non-negative, otherwise -x; Sign(3, -1) is -3 and Sign(-3,
  /// -1) is 3.
  /// </summary>
  public static MultiF Sign(MultiF x, MultiF y) {
    if(x==MultiFD.fZero) {
      return(x);
    }
    if(y>=MultiFD.fZero) {
      return(x);
    }
    return(-x);
  }

  /// <summary>
  /// Computes sqrt(x^2 + y^2); a zero argument returns the other's magnitude directly. (3, 4) gives
  /// 5.
  /// </summary>
  public static MultiF Pythag(MultiF x, MultiF y) {
    if(x==MultiFD.fZero) {
      return(Abs(y));
    }
    if(y==MultiFD.fZero) {
      return(Abs(x));
    }
    MultiF zTempF = new MultiF(Calc.fMC);
    zTempF = x*x + y*y;
    MultiFD.SqRootF(zTempF, zTempF);
    return(zTempF);
  }

  
  /// <summary>
  /// Insertion sort of the values in row 0 of w, ascending from left to right; the matching columns
  /// of u and v move with each value. w = [3, 1, 2] ends as [1, 2, 3].
  /// </summary>
  public static void SortUWV(MultiZ u, MultiZ w, MultiZ v) {
    // Sort eigenvalues (and vectors) (smallest at lower-right)
    // w is lambda, u and v are corresponding vectors
    int m = u.Rs;
    int n = u.Cs;
    int i, j, k;
    
    MultiC p = new MultiC(1);
    MultiZ uZ = new MultiZ(1, m, 1);
    MultiZ vZ = new MultiZ(1, n, 1);
    for(j=1 ; j < n ; j++) {
      // Column j's value and its u and v columns are held aside while larger entries shift right.
      Calc.SetToNM(w.E[0,j], p);
      for(k=0 ; k < m ; k++) {
        Calc.SetToNM(u.E[k,j], uZ.E[k,0]);
      }
      for(k=0 ; k < n ; k++) {
        Calc.SetToNM(v.E[k,j], vZ.E[k,0]);
      }
      for(i=j-1 ; i>=0 ; i--) {
        // <= stops the shift at an equal value, so equal entries keep their order.
        if(w.E[0,i] <= p) {
          break;
        }
        Calc.SetToNM(w.E[0,i], w.E[0,i+1]);
        for(k=0 ; k < m ; k++) {
          Calc.SetToNM(u.E[k,i], u.E[k,i+1]);
        }
        for(k=0 ; k < n ; k++) {
          Calc.SetToNM(v.E[k,i], v.E[k,i+1]);
        }
      }
      // i+1 is the gap left by the shifting, and the held column goes there.
      Calc.SetToNM(p, w.E[0,i+1]);
      for(k=0 ; k < m ; k++) {
        Calc.SetToNM(uZ.E[k,0], u.E[k,i+1]);
      }
      for(k=0 ; k < n ; k++) {
        Calc.SetToNM(vZ.E[k,0], v.E[k,i+1]);
      }
    }
  }
  
  
  /// <summary>
  /// Rejects a scalar, then passes a to CSVD with 0 as the second argument.
  /// </summary>
  public static void SVD2(MultiZ a, MultiZ u, MultiZ w, MultiZ v) {
    int m = a.Rs;
    // note: int n = a.Cs;
    if(m==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    CSVD(a, 0, u, w, v);
  }
  
  /// <summary>
  /// Copies x into a buffer padded to max(rows, cols) rows and runs SVD on it. The buffer, wZ and
  /// vZ are published in the named slots MatU, MatW and MatV, and slot zI gets wZ.
  /// </summary>
  public static void SVDN(MultiZ x, int zI) {
    int rs = x.Rs;
    int cs = x.Cs;
    if(rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    // Padding to at least cs rows keeps the buffer at least square.
    if(rs<cs) {
      rs = cs;
    }
    MultiZ xZ = new MultiZ(Calc.fMC, rs, cs);
    MultiZ wZ = new MultiZ(Calc.fMC, 1, cs);
    MultiZ vZ = new MultiZ(Calc.fMC, cs, cs);
    
    for(int i=0; i<x.Rs; i++) {
      for(int j=0; j<cs; j++) {
        MultiCD.SetToC(x.E[i,j], xZ.E[i,j]);
      }
    }
    // SVD works on xZ in place; the changed buffer is what is saved as MatU.
    SVD(xZ, wZ, vZ);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    int matUI, matWI, matVI;
    Common.LFindAdd("MatU", out matUI);
    Common.LFindAdd("MatW", out matWI);
    Common.LFindAdd("MatV", out matVI);
    Calc.SetToN(xZ, matUI);
    Calc.SetToN(wZ, matWI);
    Calc.SetToN(vZ, matVI);
    Calc.SetToN(wZ, zI);
  }


  /// <summary>
  /// Like SVDN, but calls SVD2 with x unpadded and a square u buffer of max(rows, cols) on each
  /// side.
  /// </summary>
  public static void SVD2N(MultiZ x, int zI) {
    int rs = x.Rs;
    int cs = x.Cs;
    if(rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    if(rs<cs) {
      rs = cs;
    }
    MultiZ xZ = new MultiZ(Calc.fMC, rs, rs);
    MultiZ wZ = new MultiZ(Calc.fMC, 1, cs);
    MultiZ vZ = new MultiZ(Calc.fMC, cs, cs);
    
    SVD2(x, xZ, wZ, vZ);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    int matUI, matWI, matVI;
    Common.LFindAdd("MatU", out matUI);
    Common.LFindAdd("MatW", out matWI);
    Common.LFindAdd("MatV", out matVI);
    Calc.SetToN(xZ, matUI);
    Calc.SetToN(wZ, matWI);
    Calc.SetToN(vZ, matVI);
    Calc.SetToN(wZ, zI);
  }

  /// <summary>
  /// Checks that u has at least as many rows, and at least as many columns, as v has rows; that w
  /// is one row of that width; and that v is square. It then fills an nrowu by ncolv buffer with
  /// SVDInv under Expand and stores it in zI.
  /// </summary>
  public static void SVDInvN(MultiZ u, MultiZ w, MultiZ v, int zI) {
    // Singular Value Inverse:
    // replace zI with inv(x), where SVD(x,u,w,v) has been called
    int nrowu = u.Rs;
    int ncolv = v.Rs;
    if(nrowu==0 || ncolv==0 || nrowu<ncolv ||
        u.Cs<ncolv || w.Rs!=1 || w.Cs!=ncolv || v.Cs!=ncolv) {
      MultiZD.ErrIncompatible();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ xZ = new MultiZ(Calc.fMC, nrowu, ncolv);
    SVDInv(u, w, v, xZ);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.SetToN(xZ, zI);
  }



  /// <summary>
  /// Builds the n-th cyclotomic polynomial as the product of (x - e^(2 pi i k/n)) over 1 &lt;= k
  /// &lt;= n with gcd(k, n) = 1, then rounds it. For n=4, k=1 and k=3 give the roots i and -i, so
  /// the result is [1; 0; 1], i.e. x^2 + 1.
  /// </summary>
  public static void Cyclo(MultiZ x, MultiZ z) { //Cyclotomic polynomial
    if(x.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    MultiF n = new MultiF();
    // Only the integer part of x is used.
    MultiFD.IntF(x, n);
    if(n<MultiFD.fOne) {
      MultiID.MuWriteErr("Cyclo: argument must be >= 1");
      return;
    }
    int fMCsav = Calc.fMC;
    // Calc.fMC is set to 3 for the whole computation and restored at the end.
    Calc.fMC = 3;
    MultiF ji = new MultiF();
    MultiF mm = new MultiF();
    MultiZ kk = new MultiZ(1, 2, 1);
    MultiZ pp = new MultiZ(1, 1, 1);
    int pI = XPCalLst.GetPiPtr();
    int tI;
    Common.InitNAdd(1, "Cyclo-tI", out tI);
    int eI;
    Common.InitNAdd(1, "Cyclo-eI", out eI);
    
    kk.E[0,0] &= MultiCD.cOne;
    pp.E[0,0] &= MultiCD.cOne;
    // tI is set to 2, multiplied by the value in the pi slot, divided by n and multiplied by i,
    // which gives 2 pi i / n.
    Calc.SetToN(MultiCD.cTwo, tI);
    XCCalLst.RMulNF(Common.nList[pI], tI);
    XCCalLst.RDivNF(n, tI);
    XCCalLst.RMulN(MultiCD.ci, tI);
    // The loop stops early when the error or abort flag is raised.
    for(ji &= MultiFD.fOne ; ji <= n ; ji++) {
      if(MultiID.muErr || MultiID.muAbort) {
        break;
      }
      XPCalLst.GCD(ji, n, mm);
      if(mm == MultiFD.fOne) {
        // e^(tI * k) is the k-th root of unity; its negation becomes the constant term of the
        // linear factor [1; -root].
        XCCalLst.MulN((MultiC)Common.nList[tI], ji, eI);
        XCCalLst.RExpN(eI);
        Calc.SetToNM(-Common.nList[eI], kk.E[1,0]);
        // pp is both the input and the output of PolMul, so it accumulates the product.
        PolMul(kk, pp, pp);
      }
    }
    Common.LDelete(eI);
    Calc.SetToN(pp, tI);
    // RRoundN rounds the product in place in the temporary slot before it is copied to z.
    RRoundN(tI);
    Calc.SetToNM(Common.nList[tI], z);
    Common.LDelete(tI);
    Calc.fMC = fMCsav;
  }
  
  /// <summary>
  /// Rejects a matrix argument, then stores Cyclo's result in slot zI.
  /// </summary>
  public static void CycloN(MultiZ x, int zI) {
    if(x.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    Cyclo(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }

  /// <summary>
  /// Factorial of a MultiF through XPCalLst.FacSN in a temporary slot, returned as a new value at
  /// the current Calc.fMC.
  /// </summary>
  public static MultiF FacF(MultiF x) {
    int zTempI;
    Common.InitNAdd(1, "FacF-zI", out zTempI);
    XPCalLst.FacSN(x, zTempI, false, 0);
    MultiF fTemp = new MultiF(Calc.fMC);
    XPCalLst.SetToNM((MultiF)Common.nList[zTempI], fTemp);
    Common.LDelete(zTempI);
    return(fTemp);
  }

  /// <summary>
  /// Returns b raised to p, computed by XPCalLst.PowNF into a new value at the current Calc.fMC.
  /// </summary>
  public static MultiF PowNF(MultiF b, MultiF p) {
    // b raised to power e
    MultiF fTemp = new MultiF(Calc.fMC);
    XPCalLst.PowNF(b, p, fTemp);
    return(fTemp);
  }

  /// <summary>
  /// Coefficients of the Legendre polynomial P_n, leading term first, where n is the integer part
  /// of x. y[0] = (2n)!/(2^n (n!)^2), and each coefficient two places lower is y[n-i] = -y[n-i-2]
  /// (i+2)(i+1) / ((n-i)(n+i+1)). For n=2, y[0] = 24/16 = 1.5 and y[2] = -1.5*2*1/(2*3) = -0.5, so
  /// P_2 = 1.5x^2 - 0.5.
  /// </summary>
  public static void Legen(MultiZ x, MultiZ z) {
    // Legendre polynomial
    // output is polynomial of degree floor(x/2)
    if(x.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    MultiF ff = new MultiF();
    MultiF mm = new MultiF();
    MultiFD.IntF(x, ff);
    int n;
    MultiFD.Get1F(out n, ff);
    if(n<0) {
      MultiID.MuWriteErr("Legen: argument must be >= 0");
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    // The n+1 rows hold degrees n down to 0; rows at an odd distance from the top are never
    // written and keep their initial values.
    MultiZ y = new MultiZ(1, (n+1), 1);
    XPCalLst.SetToNM(FacF(ff+ff)/(PowNF(MultiFD.fTwo, ff)
      * PowNF(FacF(ff), MultiFD.fTwo)), (MultiF)y.E[0,0]);
    // i steps down by 2 from n-2; for n below 2 the loop does not run and only y[0] is set, giving
    // [1] for n=0 and [1; 0] for n=1.
    for(int i=n-2; i>=0; i-=2) {
      MultiFD.SetTo1F(i, mm);
      // The expression is evaluated with ff = n and mm = i.
      Calc.SetToNM(-y.E[n - i - 2,0]
          * (mm + MultiFD.fTwo) * (mm + MultiFD.fOne)
          / ((ff - mm)
              * (ff + mm + MultiFD.fOne)),
          y.E[n - i , 0]);
    }
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.SetToNM(y, z);
  }

  public static void LegenN(MultiZ x, int zI) {
    if(x.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    Legen(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }

  /// <summary>
  /// Coefficients of the Chebyshev polynomial T_n, leading term first, from T_j = 2x T_(j-1) -
  /// T_(j-2). Here t = 2x, f = T_(j-1) and a = T_(j-2); for n=2 this gives [2; 0; 0] - [1] = [2; 0;
  /// -1], i.e. 2x^2 - 1.
  /// </summary>
  public static void Cheby(MultiZ x, MultiZ z) {
    // Chebychev polynomial
    if(x.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    MultiF ir = new MultiF();
    MultiFD.IntF(x, ir);
    // Clearing the sign flag S makes a negative argument count by its magnitude.
    ir.S = false;
    int n;
    MultiFD.Get1F(out n, ir);
    
    MultiZ y = new MultiZ(1, n+1, 1);
    MultiZ a, f, t, h;
    int j;
    if(n < 2) {
      // For n=0 the result is [1]; for n=1 it is [1; 0], i.e. x.
      y.E[0, 0] &= MultiFD.fOne;
      Calc.SetToNM(y, z);
    }
    else {
      a = new MultiZ(1, 1, 1);
      f = new MultiZ(1, 2, 1);
      t = new MultiZ(1, 2, 1);
      h = new MultiZ();
      a.E[0, 0] &= MultiFD.fOne;
      f.E[0, 0] &= MultiFD.fOne;
      t.E[0, 0] &= MultiFD.fTwo;
      for(j = 2; j <= n; j++) {
        PolMul(t, f, h);
        // PolAdd aligns constant terms, so adding the negated shorter a to the longer product
        // subtracts correctly.
        PolAdd(h, -a, y);
        // The window moves only while more terms remain, so y holds T_n at the end.
        if(j < n) {
          Calc.SetToNM(f, a);
          Calc.SetToNM(y, f);
        }
      }
      Calc.SetToNM(y, z);
    }
  }
  /// <summary>
  /// Rejects a matrix argument, then stores Cheby's result in slot zI.
  /// </summary>
  public static void ChebyN(MultiZ x, int zI) {
    if(x.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    Cheby(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }
  
    
  /// <summary>
  /// Stores the LU-decomposed copy of the square matrix x in zI; the pivot order, d and the
  /// singular flag are discarded.
  /// </summary>
  public static void DecompN(MultiZ x, int zI) {
    // Do LUdecomp (LU decomposition) on xI, and replace
    if(x.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    if(x.Cs != x.Rs) {
      MultiZD.ErrNotSquare();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    int n = x.Rs;
    // working copy of xI
    MultiZ a = new MultiZ(Calc.fMC, n, n);
    a &= x;
    int[] indx = new int[n];
    MultiC d = new MultiC();
    bool singular;
    MultiZD.LUdecomp(a, indx, d, out singular);
    Calc.SetToN(a, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }




  /// <summary>
  /// Gauss-Jordan reduction with partial pivoting on a copy of x. Pivots are sought only in the
  /// first cs-e columns, but every row operation spans all cs columns, so the e trailing augmented
  /// columns are carried along. For [[2,4],[1,3]] the first pivot gives [[1,2],[0,1]] and the
  /// second gives the identity.
  /// </summary>
  public static void RREF(MultiZ x, int e, MultiZ z) {
    // modified from Press, et al., Ch 2 p36
    int rs = x.Rs;
    int cs = x.Cs;
    int cols = cs-e;
    int ir = 0;
    int ic;
    MultiC big = new MultiC();
    MultiC a = new MultiC();
    MultiC temp = new MultiC();
    MultiZ hZ = new MultiZ();
    Calc.SetToNM(x, hZ);
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    // EPSILON and sum are created with MultiFD.fGuard fewer units than the expanded Calc.fMC, for
    // the cancellation test below.
    MultiC EPSILON = new MultiC(Calc.fMC-MultiFD.fGuard);
    MultiC sum = new MultiC(Calc.fMC-MultiFD.fGuard);
    // ir counts the pivot rows found so far; the loop ends when either columns or rows run out.
    for(ic=0; ic<cols && ir<rs; ic++) {
      Calc.SetToNM(hZ.E[ir, ic], big);
      int jj = ir;
      for(int i=ir+1; i<rs; i++) {
        Calc.SetToNM(hZ.E[i, ic], a);
        // Partial pivoting picks the row at or below ir with the largest magnitude in column ic.
        if(Abs(a) > Abs(big)) {
          Calc.SetToNM(a, big);
          jj = i;
        }
      }
      // A column with no non-zero entry at or below ir is skipped without advancing ir.
      if(big != MultiCD.cZero) {
        // Swaps rows jj and ir while dividing the new pivot row by big; when jj == ir the row is
        // just divided in place. The pivot entry itself is set to 1 afterwards instead of being
        // divided.
        for(int j=0; j<cs; j++) {
          if(j != ic) {
            Calc.SetToNM(hZ.E[jj, j], temp);
          }
          Calc.SetToNM(hZ.E[ir, j], hZ.E[jj, j]);
          if(j != ic) {
            Calc.SetToNM(temp / big, hZ.E[ir, j]);
          }
        }
        Calc.SetToNM(MultiCD.cOne, hZ.E[ir, ic]);
        // Clears column ic in every other row by subtracting row_i[ic] times the pivot row.
        for(int i=0; i<rs; i++) {
          if(i != ir) {
            for(int j=0; j < cs; j++) {
              if(j != ic) {
                sum &= hZ.E[i, j];
                Calc.SetToNM(
                    hZ.E[i, j] - hZ.E[i, ic] * hZ.E[ir, j],
                    hZ.E[i, j]);
                // If subtracting the new value from the old leaves the old value unchanged at the
                // smaller size, the new value is treated as cancellation residue and set to exact
                // zero.
                EPSILON &= sum - hZ.E[i, j];
                if(EPSILON == sum) {
                  Calc.SetToNM(MultiCD.cZero, hZ.E[i, j]);
                }
              }
            }
            // The pivot-column entry of each other row is set to exact zero instead of being
            // computed.
            Calc.SetToNM(MultiCD.cZero, hZ.E[i, ic]);
          }
        }
        ir++;
      }
    }
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    // The reduced copy is stored after the settings are restored.
    Calc.SetToNM(hZ, z);
  }



  /// <summary>
  /// Reduces all columns, with no augmented part.
  /// </summary>
  public static void RREF(MultiZ x, MultiZ z) { // reduce to echelon form
    RREF(x, 0, z);
  }

  /// <summary>
  /// Rejects a scalar, then stores the reduced row echelon form in slot zI.
  /// </summary>
  public static void RREFN(MultiZ x, int zI) {
    // replace x with its RREF
    if(x.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    RREF(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }

  /// <summary>
  /// Reduces the join [x | y] with pivots limited to x's columns and returns the part that was y.
  /// For an invertible square x the left block becomes the identity, so the result solves x*z = y.
  /// </summary>
  public static void RREFa(MultiZ x, MultiZ y, MultiZ z) {
    // reduce join of x, y to echelon form, result in y and z
    int zTempI;
    Common.InitNAdd(1, "RREFa-tI", out zTempI);
    ConcatN(x, y, zTempI);
    MultiZ reducedZ = new MultiZ();
    RREF(Common.nList[zTempI], y.Cs, reducedZ);
    // || short-circuits, so E[x.Rs-1, x.Cs-1] is read only for a square x. A zero there means the
    // last column had no pivot: the message is printed, but the result is still produced.
    if((x.Rs != x.Cs) ||
       (reducedZ.E[x.Rs-1, x.Cs-1] == MultiCD.cZero)) {
      MultiID.WriteDLn("Matrix is singular");
    }
    // zTempI is reused: the joined matrix is no longer needed once reducedZ holds the reduced copy.
    MatrixN(y.Rs, y.Cs, zTempI);
    for(int i=0; i<y.Rs; i++) {
      for(int j=0; j<y.Cs; j++) {
        // Copies columns x.Cs onward, which hold the transformed y.
        Calc.SetToNM(reducedZ.E[i, j+x.Cs],
          Common.nList[zTempI].E[i, j]);
      }
    }
    Calc.SetToNM(Common.nList[zTempI], z);
    Common.LDelete(zTempI);
  }
  /// <summary>
  /// Requires two matrices with the same row count before calling RREFa.
  /// </summary>
  public static void RREFaN(MultiZ x, MultiZ y, int zI) {
    if((x.Rs==0) || (y.Rs==0)) {
      MultiZD.ErrNotMatrix();
      return;
    }
    if(x.Rs!=y.Rs) {
      MultiZD.ErrIncompatible();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    RREFa(x, y, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }


  /// <summary>
  /// Inverse of a scalar through XCCalLst.InvN, or of a square matrix through MultiZD.InvZ under
  /// Expand, followed by restore and normalization.
  /// </summary>
  public static void InvN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.InvN(x, zI);
      return;
    }
    if(x.Cs != x.Rs) {
      MultiZD.ErrNotSquare();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ hZ = new MultiZ(Calc.fMC, x.Rs, x.Rs);
    MultiZD.InvZ(x, hZ);
    Calc.SetToN(hZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }

  /// <summary>
  /// In-place inverse of slot zI.
  /// </summary>
  public static void RInvN(int zI) {
    InvN(Common.nList[zI], zI);
  }

  /// <summary>
  /// Copies slot zI into the named slot "FMB", found or created by LFindAdd; nothing happens when
  /// zI already is that slot.
  /// </summary>
  public static void SetFMBN(int zI) {
    // create literal 0,1 in factorial base (i.e., (1,0,0,...))in FMBILoc
    int zFMBILoc;
    Common.LFindAdd("FMB", out zFMBILoc);
    if(zFMBILoc==zI) {
      return;
    }
    Calc.SetToII(zI, zFMBILoc);
  }

  /// <summary>
  /// When Common.FMBIok accepts zI and yields the slot fMBI, and that slot fails Common.ZTestN or
  /// holds a matrix, slot zI is reduced modulo its value with RModN.
  /// </summary>
  public static void ModFMBN(MultiZ x, int zI) {
    int fMBI;
    if(Common.FMBIok(zI, out fMBI)) {
      if(!Common.ZTestN(fMBI) || Common.nList[fMBI].Rs!=0) {
        RModN(Common.nList[fMBI], zI);
      }
    }
  }

  /// <summary>
  /// Passes slot zI's own value to ModFMBN.
  /// </summary>
  public static void RModFMBN(int zI) {
    ModFMBN(Common.nList[zI], zI);
  }

  /// <summary>
  /// Element-wise XCCalLst.SinN; a scalar goes straight through.
  /// </summary>
  public static void SinN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.SinN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "SinN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.SinN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  /// <summary>
  /// In-place sine of slot zI.
  /// </summary>
  public static void RSinN(int zI) {
    // Sin N
    SinN(Common.nList[zI], zI);
  }


/// <summary>
/// Copies x into zI, then flips the sign of the imaginary part of the copy, or of each element,
/// with MultiFD.ChSF; x itself is not changed.
/// </summary>
public static void ConjN(MultiZ x, int zI) {
    // conjugate N
    Calc.SetToN(x, zI);
    if(x.Rs==0) {
      MultiFD.ChSF(Common.nList[zI].I);
      return;
    } 
    for(int i=0 ; i<x.Rs ; i++) {
      for(int j=0 ; j<x.Cs ; j++) {
        MultiFD.ChSF(Common.nList[zI].E[i, j].I);
      }
    }
  }
  
  
  /// <summary>
  /// In-place conjugate of slot zI.
  /// </summary>
  public static void RConjN(int zI) {
    ConjN(Common.nList[zI], zI);
  }

  /// <summary>
  /// Element-wise XCCalLst.SignN; a scalar goes straight through.
  /// </summary>
  public static void SignN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.SignN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "SignN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.SignN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RSignN(int zI) {
    // Sign N
    SignN(Common.nList[zI], zI);
  }


  /// <summary>
  /// Element-wise XCCalLst.CosN; a scalar goes straight through.
  /// </summary>
  public static void CosN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.CosN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "CosN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.CosN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RCosN(int zI) {
    // Cos N
    CosN(Common.nList[zI], zI);
  }

  /// <summary>
  /// Overload without forCot: passes a local false by ref.
  /// </summary>
  public static void TanN(MultiZ x, int zI) {
    bool placeHolder = false;
    TanN(x, zI, ref placeHolder);
  }

  /// <summary>
  /// Element-wise XCCalLst.TanN; a scalar goes straight through.
  /// </summary>
  public static void TanN(MultiZ x, int zI, ref bool forCot) {
    // replace N by its tan. If forCot is true result is reciprocal
    // of result
    if(x.Rs==0) {
      XCCalLst.TanN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "TanN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.TanN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  /// <summary>
  /// In-place tangent of slot zI.
  /// </summary>
  public static void RTanN(int zI) {
    TanN(Common.nList[zI], zI);
  }



  /// <summary>
  /// Element-wise XCCalLst.ATanN; a scalar goes straight through.
  /// </summary>
  public static void ATanN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.ATanN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ATanN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.ATanN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RATanN(int zI) {
    // Arc Tan N
    ATanN(Common.nList[zI], zI);
  }

  /// <summary>
  /// Element-wise two-argument arctangent, y first and x second, paired by position; two scalars go
  /// to XCCalLst.ATan2N.
  /// </summary>
  public static void ATan2N(MultiZ y, MultiZ x, int zI) {
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.ATan2N(y, x, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ATan2N-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.ATan2N(y.E[i,j], x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }



  /// <summary>
  /// Copies x into zI first, so a matrix zI already has x's shape, then overwrites each element
  /// with its XCCalLst.AbsN value.
  /// </summary>
  public static void AbsN(MultiZ x, int zI) {
    Calc.SetToN(x, zI);
    if(x.Rs==0) {
      XCCalLst.AbsN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "AbsN-tI", out indexZTempN);
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
      XCCalLst.AbsN(x.E[i,j], indexZTempN);
      Calc.SetToNM(Common.nList[indexZTempN],
        Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.MagN over two equal-shaped matrices.
  /// </summary>
  public static void MagN(MultiZ x, MultiZ y, int zI) {
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.MagN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "MagN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.MagN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.MeanCN over two equal-shaped matrices.
  /// </summary>
  public static void MeanCN(MultiZ x, MultiZ y, int zI) {
    // complex Mean
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.MeanCN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "MeanCN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.MeanCN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.MaxN, choosing per position between x and y.
  /// </summary>
  public static void MaxN(MultiZ x, MultiZ y, int zI) {
    // complex max
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.MaxN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "MaxN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.MaxN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  
  /// <summary>
  /// Element-wise XCCalLst.MinN, choosing per position between x and y.
  /// </summary>
  public static void MinN(MultiZ x, MultiZ y, int zI) {
    // complex min
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.MinN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "MinN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.MinN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.ModN over two equal-shaped matrices.
  /// </summary>
  public static void ModN(MultiZ x, MultiZ y, int zI) {
    // complex mod
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.ModN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ModN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.ModN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  
  /// <summary>
  /// In-place form: slot zI becomes its own value mod x.
  /// </summary>
  public static void RModN(MultiZ x, int zI) {
    // N mod x
    ModN(Common.nList[zI], x, zI);
  }

  /// <summary>
  /// Element-wise XCCalLst.GamPN over two equal-shaped matrices.
  /// </summary>
  public static void GamPN(MultiZ x, MultiZ y, int zI) {
    // incomplete gamma function P
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.GamPN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "GamPN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.GamPN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.GamQN over two equal-shaped matrices.
  /// </summary>
  public static void GamQN(MultiZ x, MultiZ y, int zI) {
    // incomplete gamma function Q
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.GamQN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "GamQN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.GamQN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.GamLN over two equal-shaped matrices.
  /// </summary>
  public static void GamLN(MultiZ x, MultiZ y, int zI) {
    // incomplete gamma function L
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.GamLN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "GamLN", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.GamLN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.GamUN over two equal-shaped matrices.
  /// </summary>
  public static void GamUN(MultiZ x, MultiZ y, int zI) {
    // incomplete gamma function U
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.GamUN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "GamUN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.GamUN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.BetaCN over two equal-shaped matrices.
  /// </summary>
  public static void BetaCN(MultiZ x, MultiZ y, int zI) {
    // Complex Beta function
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.BetaCN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "BetaCN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.BetaCN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }


  /// <summary>
  /// Element-wise XCCalLst.BinoGN over two equal-shaped matrices.
  /// </summary>
  public static void BinoGN(MultiZ x, MultiZ y, int zI) {
    // Generalized Binomial coefficient, gamma(x + 1)
    // /gamma(y + 1)/gamma(x + 1 - y)
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.BinoGN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "BinoGN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.BinoGN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  
 
  /// <summary>
  /// Element-wise GCD into a caller-supplied MultiZ; z is reshaped with Matrix only when its shape
  /// differs from a's.
  /// </summary>
  public static void GCD(MultiZ a, MultiZ b, MultiZ z) {
    // Greatest Common Divisor
    if(a.Rs==0 && b.Rs==0) {
      XCCalLst.GCD(a, b, z);
      return;
    }
    if(a.Rs!=b.Rs || a.Cs!=b.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "GCD-tI", out indexZTempN);
    if(z.Rs!=a.Rs || z.Cs!=a.Cs) {
      Matrix(a.Rs, a.Cs, z);
    }
    for(int i=0; i<a.Rs ; i++) {
      for(int j=0; j<a.Cs ; j++) {
        XCCalLst.GCDN(a.E[i,j], b.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          z.E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Computes GCD into a fresh MultiZ and copies it into slot zI.
  /// </summary>
  public static void GCDN(MultiZ a, MultiZ b, int zI) {
    // Greatest Common Divisor
    MultiZ z = new MultiZ();
    GCD(a, b, z);
    Calc.SetToN(z, zI);
  }

  /// <summary>
  /// Element-wise LCM into a caller-supplied MultiZ, with the same reshaping rule as GCD.
  /// </summary>
  public static void LCM(MultiZ a, MultiZ b, MultiZ z) {
    // Least Common Multiple
    if(a.Rs==0 && b.Rs==0) {
      XCCalLst.LCM(a, b, z);
      return;
    }
    if(a.Rs!=b.Rs || a.Cs!=b.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "GCD-tI", out indexZTempN);
    if(z.Rs!=a.Rs || z.Cs!=a.Cs) {
      Matrix(a.Rs, a.Cs, z);
    }
    for(int i=0; i<a.Rs ; i++) {
      for(int j=0; j<a.Cs ; j++) {
        XCCalLst.LCMN(a.E[i,j], b.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          z.E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Computes LCM into a fresh MultiZ and copies it into slot zI.
  /// </summary>
  public static void LCMN(MultiZ a, MultiZ b, int zI) {
    // Least Common Multiple
    MultiZ z = new MultiZ();
    LCM(a, b, z);
    Calc.SetToN(z, zI);
  }


  /// <summary>
  /// Element-wise XCCalLst.ASinN; a scalar goes straight through.
  /// </summary>
  public static void ASinN(MultiZ x, int zI) {
    // Arcsin N
    if(x.Rs==0) {
      XCCalLst.ASinN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ASinN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.ASinN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RASinN(int zI) {
    // Arc Sin N
    ASinN(Common.nList[zI], zI);
  }


  /// <summary>
  /// Element-wise XCCalLst.ACosN; a scalar goes straight through.
  /// </summary>
  public static void ACosN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.ACosN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ACosN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.ACosN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  public static void RACosN(int zI) {
    // Arc Cos N
    ACosN(Common.nList[zI], zI);
  }

  /// <summary>
  /// bL1 is forwarded to XCCalLst.ExpLN for each element; RExpLN passes true and ExpN passes false.
  /// </summary>
  public static void ExpLN(MultiZ x, bool bL1, int zI) {
    if(x.Rs==0) {
      XCCalLst.ExpLN(x, bL1, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ExpLN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.ExpLN(x.E[i,j], bL1, indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RExpLN(int zI) {
    // Exponential N, returning L1
    ExpLN(Common.nList[zI], true, zI);
  }
  
  
  public static void ExpN(MultiZ x, int zI) {
    // Exponential N, returns complex number
    ExpLN(x, false, zI);
  }
  
  
  public static void RExpN(int zI) {
    // Exponential N
    ExpN(Common.nList[zI], zI);
  }

  /// <summary>
  /// bL1 is forwarded to XCCalLst.LnLN for each element; RLnLN passes true and LnN passes false.
  /// </summary>
  public static void LnLN(MultiZ y, bool bL1, int zI) {
    if(y.Rs==0) {
      XCCalLst.LnLN(y, bL1, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "LnLN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= y.Rs ||
        Common.nList[zI].Cs!= y.Cs) {
      MatrixN(y.Rs, y.Cs, zI);
    }
    for(int i=0; i<y.Rs ; i++) {
      for(int j=0; j<y.Cs ; j++) {
        XCCalLst.LnLN(y.E[i,j], bL1, indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RLnLN(int zI) {
    // Natural Log N, returning Ln1
    LnLN(Common.nList[zI], true, zI);
  }
  
  
  public static void LnN(MultiZ x, int zI) {
    // Natural Log N, returning complex number
    LnLN(x, false, zI);
  }
  
  
  public static void RLnN(int zI) {
    // Natural Log N
    LnN(Common.nList[zI], zI);
  }
  
  /// <summary>
  /// Element-wise XCCalLst.LogN; a scalar goes straight through.
  /// </summary>
  public static void LogN(MultiZ x, int zI) {
    // log base 10
    if(x.Rs==0) {
      XCCalLst.LogN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "LogN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.LogN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RLogN(int zI) {
    LogN(Common.nList[zI], zI);
  }
  
  
  /// <summary>
  /// Element-wise XCCalLst.SinHN; a scalar goes straight through.
  /// </summary>
  public static void SinHN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.SinHN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "SinHN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.SinHN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RSinHN(int zI) {
    SinHN(Common.nList[zI], zI);
  }

  /// <summary>
  /// Element-wise XPCalLst.RiN; a scalar goes straight through.
  /// </summary>
  public static void RiN(MultiZ x, int zI) {
    // Riemann-Siegel Z Function
    if(x.Rs==0) {
      XPCalLst.RiN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "RiN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XPCalLst.RiN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.LiN; a scalar goes straight through.
  /// </summary>
  public static void LiN(MultiZ x, int zI) {
    // Logarithmic Integral Li
    if(x.Rs==0) {
      XCCalLst.LiN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "LiN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.LiN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.EiN; a scalar goes straight through.
  /// </summary>
  public static void EiN(MultiZ x, int zI) {
    // Exponential Integral Ei
    if(x.Rs==0) {
      XCCalLst.EiN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "EiN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.EiN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.E1N; a scalar goes straight through.
  /// </summary>
  public static void E1N(MultiZ x, int zI) {
    // Exponential Integral E1
    if(x.Rs==0) {
      XCCalLst.E1N(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "E1N-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.E1N(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// PolylogN of order 2. A scalar is paired with MultiZD.mTwo, while a matrix gets a same-shaped
  /// matrix of 2s so that PolylogN can pair orders and arguments element by element.
  /// </summary>
  public static void DilogN(MultiZ x, int zI) {
    // Spence (di-logarithm) Function
    if(x.Rs==0) {
      PolylogN(MultiZD.mTwo, x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "DilogN-tI", out indexZTempN);
    MatrixN(x.Rs, x.Cs, indexZTempN);
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        Calc.SetToNM(MultiCD.cTwo, Common.nList[indexZTempN].E[i,j]);
      }
    }
    PolylogN(Common.nList[indexZTempN], x, zI);
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// x holds the orders and y the arguments, paired element by element; two scalars go to
  /// XCCalLst.PolylogN.
  /// </summary>
  public static void PolylogN(MultiZ x, MultiZ y, int zI) {
    // Polylogarithm Li
    if(x.Rs==0 && y.Rs==0) {
      XCCalLst.PolylogN(x, y, zI);
      return;
    }
    if(x.Rs!=y.Rs || x.Cs!=y.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "PolylogN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.PolylogN(x.E[i,j], y.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Lerch with first argument 1 and T false. For equal-shaped matrices a matrix of ones is built
  /// to pair with s and a. Scalar pairs and mismatched shapes go to Lerch with a scalar 1, whose
  /// own shape check reports any mismatch.
  /// </summary>
  public static void ZetaHN(MultiZ s, MultiZ a, int zI) {
    // Riemann zeta function
    if((s.Rs==0 && a.Rs==0) || s.Rs!=a.Rs || s.Cs!=a.Cs) {
      Lerch(MultiZD.mOne, s, a, false, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ZetaHN-tI", out indexZTempN);
    MatrixN(s.Rs, s.Cs, indexZTempN);
    for(int i=0; i<s.Rs ; i++) {
      for(int j=0; j<s.Cs ; j++) {
        Calc.SetToNM(MultiCD.cOne, Common.nList[indexZTempN].E[i,j]);
      }
    }
    Lerch(Common.nList[indexZTempN], s, a, false, zI);
    Common.LDelete(indexZTempN);
  }

  /// <summary>
  /// Element-wise XCCalLst.CosHN; a scalar goes straight through.
  /// </summary>
  public static void CosHN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.CosHN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "CosHN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.CosHN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RCosHN(int zI) {
    // CosH N
    CosHN(Common.nList[zI], zI);
  }


  /// <summary>
  /// Element-wise XCCalLst.TanHN; a scalar goes straight through.
  /// </summary>
  public static void TanHN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.TanHN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "TanHN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.TanHN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }

  public static void RTanHN(int zI) {
    // TanH N
    TanHN(Common.nList[zI], zI);
  }

  /// <summary>
  /// Element-wise XCCalLst.ASinHN; a scalar goes straight through.
  /// </summary>
  public static void ASinHN(MultiZ x, int zI) {
    // Arcsinh N
    if(x.Rs==0) {
      XCCalLst.ASinHN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ASinHN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.ASinHN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RASinHN(int zI) {
    // Arc SinH N
    ASinHN(Common.nList[zI], zI);
  }


  /// <summary>
  /// Element-wise XCCalLst.ACosHN; a scalar goes straight through.
  /// </summary>
  public static void ACosHN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.ACosHN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ACosHN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.ACosHN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RACosHN(int zI) {
    // Arc CosH N
    ACosHN(Common.nList[zI], zI);
  }

  /// <summary>
  /// In-place element-wise form for routines that work on a slot. Each element is loaded into a
  /// temporary slot, transformed by XCCalLst.RACotN and copied back over itself; a scalar slot is
  /// handled directly.
  /// </summary>
  public static void RACotN(int zI) {
    // Arc Cot N
    int rs = Common.nList[zI].Rs;
    if(rs==0) {
      XCCalLst.RACotN(zI);
      return;
    }
    int cs = Common.nList[zI].Cs;
    int zTempI;
    Common.InitNAdd(1, "RACotN-tI", out zTempI);
    for(int i=0; i<rs; i++) {
      for(int j=0; j<cs; j++) {
        Calc.SetToNM(Common.nList[zI].E[i,j], Common.nList[zTempI]);
        XCCalLst.RACotN(zTempI);
        if(MultiID.muErr) {
          Common.LDelete(zTempI);
          return;
        }
        Calc.SetToNM(Common.nList[zTempI], Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(zTempI);
  }
  
  /// <summary>
  /// Same in-place temporary-slot pattern, using XCCalLst.RACotHN.
  /// </summary>
  public static void RACotHN(int zI) {
    // Arc CotH N
    int rs = Common.nList[zI].Rs;
    if(rs==0) {
      XCCalLst.RACotHN(zI);
      return;
    }
    int cs = Common.nList[zI].Cs;
    int zTempI;
    Common.InitNAdd(1, "RACotHN-tI", out zTempI);
    for(int i=0; i<rs; i++) {
      for(int j=0; j<cs; j++) {
        Calc.SetToNM(Common.nList[zI].E[i,j], Common.nList[zTempI]);
        XCCalLst.RACotHN(zTempI);
        if(MultiID.muErr) {
          Common.LDelete(zTempI);
          return;
        }
        Calc.SetToNM(Common.nList[zTempI], Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(zTempI);
  }
  
  /// <summary>
  /// Same in-place temporary-slot pattern, using XCCalLst.RACscN.
  /// </summary>
  public static void RACscN(int zI) {
    // Arc Csc N
    int rs = Common.nList[zI].Rs;
    if(rs==0) {
      XCCalLst.RACscN(zI);
      return;
    }
    int cs = Common.nList[zI].Cs;
    int zTempI;
    Common.InitNAdd(1, "RACscN-tI", out zTempI);
    for(int i=0; i<rs; i++) {
      for(int j=0; j<cs; j++) {
        Calc.SetToNM(Common.nList[zI].E[i,j], Common.nList[zTempI]);
        XCCalLst.RACscN(zTempI);
        if(MultiID.muErr) {
          Common.LDelete(zTempI);
          return;
        }
        Calc.SetToNM(Common.nList[zTempI], Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(zTempI);
  }

  /// <summary>
  /// Same in-place temporary-slot pattern, using XCCalLst.RACscHN.
  /// </summary>
  public static void RACscHN(int zI) {
    // Arc CscH N
    int rs = Common.nList[zI].Rs;
    if(rs==0) {
      XCCalLst.RACscHN(zI);
      return;
    }
    int cs = Common.nList[zI].Cs;
    int zTempI;
    Common.InitNAdd(1, "RACscHN-tI", out zTempI);
    for(int i=0; i<rs; i++) {
      for(int j=0; j<cs; j++) {
        Calc.SetToNM(Common.nList[zI].E[i,j], Common.nList[zTempI]);
        XCCalLst.RACscHN(zTempI);
        if(MultiID.muErr) {
          Common.LDelete(zTempI);
          return;
        }
        Calc.SetToNM(Common.nList[zTempI], Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(zTempI);
  }

  
  /// <summary>
  /// Same in-place temporary-slot pattern, using XCCalLst.RASecN.
  /// </summary>
  public static void RASecN(int zI) {
    // Arc Sec N
    int rs = Common.nList[zI].Rs;
    if(rs==0) {
      XCCalLst.RASecN(zI);
      return;
    }
    int cs = Common.nList[zI].Cs;
    int zTempI;
    Common.InitNAdd(1, "RASecN-tI", out zTempI);
    for(int i=0; i<rs; i++) {
      for(int j=0; j<cs; j++) {
        Calc.SetToNM(Common.nList[zI].E[i,j], Common.nList[zTempI]);
        XCCalLst.RASecN(zTempI);
        if(MultiID.muErr) {
          Common.LDelete(zTempI);
          return;
        }
        Calc.SetToNM(Common.nList[zTempI], Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(zTempI);
  }

  /// <summary>
  /// Same in-place temporary-slot pattern, using XCCalLst.RASecHN.
  /// </summary>
  public static void RASecHN(int zI) {
    // Arc SecH N
    int rs = Common.nList[zI].Rs;
    if(rs==0) {
      XCCalLst.RASecHN(zI);
      return;
    }
    int cs = Common.nList[zI].Cs;
    int zTempI;
    Common.InitNAdd(1, "RASecHN-tI", out zTempI);
    for(int i=0; i<rs; i++) {
      for(int j=0; j<cs; j++) {
        Calc.SetToNM(Common.nList[zI].E[i,j], Common.nList[zTempI]);
        XCCalLst.RASecHN(zTempI);
        if(MultiID.muErr) {
          Common.LDelete(zTempI);
          return;
        }
        Calc.SetToNM(Common.nList[zTempI], Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(zTempI);
  }

  /// <summary>
  /// Same in-place temporary-slot pattern, using XCCalLst.RCotN.
  /// </summary>
  public static void RCotN(int zI) {
    // Cot N
    int rs = Common.nList[zI].Rs;
    if(rs==0) {
      XCCalLst.RCotN(zI);
      return;
    }
    int cs = Common.nList[zI].Cs;
    int zTempI;
    Common.InitNAdd(1, "RCotN-tI", out zTempI);
    for(int i=0; i<rs; i++) {
      for(int j=0; j<cs; j++) {
        Calc.SetToNM(Common.nList[zI].E[i,j], Common.nList[zTempI]);
        XCCalLst.RCotN(zTempI);
        if(MultiID.muErr) {
          Common.LDelete(zTempI);
          return;
        }
        Calc.SetToNM(Common.nList[zTempI], Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(zTempI);
  }
  
  /// <summary>
  /// Same in-place temporary-slot pattern, using XCCalLst.RCotHN.
  /// </summary>
  public static void RCotHN(int zI) {
    // CotH N
    int rs = Common.nList[zI].Rs;
    if(rs==0) {
      XCCalLst.RCotHN(zI);
      return;
    }
    int cs = Common.nList[zI].Cs;
    int zTempI;
    Common.InitNAdd(1, "RCotHN-tI", out zTempI);
    for(int i=0; i<rs; i++) {
      for(int j=0; j<cs; j++) {
        Calc.SetToNM(Common.nList[zI].E[i,j], Common.nList[zTempI]);
        XCCalLst.RCotHN(zTempI);
        if(MultiID.muErr) {
          Common.LDelete(zTempI);
          return;
        }
        Calc.SetToNM(Common.nList[zTempI], Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(zTempI);
  }
  
  /// <summary>
  /// Same in-place temporary-slot pattern, using XCCalLst.RCscN.
  /// </summary>
  public static void RCscN(int zI) {
    // Csc N
    int rs = Common.nList[zI].Rs;
    if(rs==0) {
      XCCalLst.RCscN(zI);
      return;
    }
    int cs = Common.nList[zI].Cs;
    int zTempI;
    Common.InitNAdd(1, "RCscN-tI", out zTempI);
    for(int i=0; i<rs; i++) {
      for(int j=0; j<cs; j++) {
        Calc.SetToNM(Common.nList[zI].E[i,j], Common.nList[zTempI]);
        XCCalLst.RCscN(zTempI);
        if(MultiID.muErr) {
          Common.LDelete(zTempI);
          return;
        }
        Calc.SetToNM(Common.nList[zTempI], Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(zTempI);
  }
  
  /// <summary>
  /// Same in-place temporary-slot pattern, using XCCalLst.RCscHN.
  /// </summary>
  public static void RCscHN(int zI) {
    // CscH N
    int rs = Common.nList[zI].Rs;
    if(rs==0) {
      XCCalLst.RCscHN(zI);
      return;
    }
    int cs = Common.nList[zI].Cs;
    int zTempI;
    Common.InitNAdd(1, "RCscHN-tI", out zTempI);
    for(int i=0; i<rs; i++) {
      for(int j=0; j<cs; j++) {
        Calc.SetToNM(Common.nList[zI].E[i,j], Common.nList[zTempI]);
        XCCalLst.RCscHN(zTempI);
        if(MultiID.muErr) {
          Common.LDelete(zTempI);
          return;
        }
        Calc.SetToNM(Common.nList[zTempI], Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(zTempI);
  }
  
  
  /// <summary>
  /// Same in-place temporary-slot pattern, using XCCalLst.RSecN.
  /// </summary>
  public static void RSecN(int zI) {
    // Sec N
    int rs = Common.nList[zI].Rs;
    if(rs==0) {
      XCCalLst.RSecN(zI);
      return;
    }
    int cs = Common.nList[zI].Cs;
    int zTempI;
    Common.InitNAdd(1, "RSecN-tI", out zTempI);
    for(int i=0; i<rs; i++) {
      for(int j=0; j<cs; j++) {
        Calc.SetToNM(Common.nList[zI].E[i,j], Common.nList[zTempI]);
        XCCalLst.RSecN(zTempI);
        if(MultiID.muErr) {
          Common.LDelete(zTempI);
          return;
        }
        Calc.SetToNM(Common.nList[zTempI], Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(zTempI);
  }
  
  /// <summary>
  /// Same in-place temporary-slot pattern, using XCCalLst.RSecHN.
  /// </summary>
  public static void RSecHN(int zI) {
    // SecH N
    int rs = Common.nList[zI].Rs;
    if(rs==0) {
      XCCalLst.RSecHN(zI);
      return;
    }
    int cs = Common.nList[zI].Cs;
    int zTempI;
    Common.InitNAdd(1, "RSecHN-tI", out zTempI);
    for(int i=0; i<rs; i++) {
      for(int j=0; j<cs; j++) {
        Calc.SetToNM(Common.nList[zI].E[i,j], Common.nList[zTempI]);
        XCCalLst.RSecHN(zTempI);
        if(MultiID.muErr) {
          Common.LDelete(zTempI);
          return;
        }
        Calc.SetToNM(Common.nList[zTempI], Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(zTempI);
  }
  
  /// <summary>
  /// Element-wise XCCalLst.ATanHN; a scalar goes straight through.
  /// </summary>
  public static void ATanHN(MultiZ x, int zI) {
    // Arctanh N
    if(x.Rs==0) {
      XCCalLst.ATanHN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ATanHN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.ATanHN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RATanHN(int zI) {
    // Arctanh N
    ATanHN(Common.nList[zI], zI);
  }

  /// <summary>
  /// Element-wise XCCalLst.CeilingN; a scalar goes straight through.
  /// </summary>
  public static void CeilingN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.CeilingN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "CeilingN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.CeilingN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RCeilingN(int zI) {
    // Ceiling N
    CeilingN(Common.nList[zI], zI);
  }  

  /// <summary>
  /// Element-wise XCCalLst.FloorN; a scalar goes straight through.
  /// </summary>
  public static void FloorN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.FloorN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "FloorN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.FloorN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RFloorN(int zI) {
    // Floor N
    FloorN(Common.nList[zI], zI);
  } 
  
  /// <summary>
  /// Element-wise XCCalLst.RoundN; Cyclo uses the in-place form RRoundN to round its product.
  /// </summary>
  public static void RoundN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.RoundN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "RoundN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.RoundN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RRoundN(int zI) {
    // Round N
    RoundN(Common.nList[zI], zI);
  }

  /// <summary>
  /// Element-wise XCCalLst.IntN; a scalar goes straight through.
  /// </summary>
  public static void IntN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.IntN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "IntN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.IntN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RIntN(int zI) {
    // Int N
    IntN(Common.nList[zI], zI);
  } 

  /// <summary>
  /// Element-wise XCCalLst.FracN; a scalar goes straight through.
  /// </summary>
  public static void FracN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.FracN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "FracN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.FracN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RFracN(int zI) {
    // Frac N
    FracN(Common.nList[zI], zI);
  } 
  
  /// <summary>
  /// Applies MultiZD.RLopZ to the value in slot zI in place, then normalizes the slot.
  /// </summary>
  public static void RLopN(int zI) {
    // Lop N
    MultiZD.RLopZ(Common.nList[zI]);
    Calc.NormN(zI);
  }

  /// <summary>
  /// Element-wise XCCalLst.ToDegN; a scalar goes straight through.
  /// </summary>
  public static void ToDegN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.ToDegN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ToDegN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.ToDegN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
public static void RToDegN(int zI) {
    // convert rad to deg N
    ToDegN(Common.nList[zI], zI);
  }


  /// <summary>
  /// Element-wise XCCalLst.ToRadN; a scalar goes straight through.
  /// </summary>
  public static void ToRadN(MultiZ x, int zI) {
    if(x.Rs==0) {
      XCCalLst.ToRadN(x, zI);
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "ToRadN-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.ToRadN(x.E[i,j], indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  public static void RToRadN(int zI) {
    // convert degree to rad N
    ToRadN(Common.nList[zI], zI);
  }


  /// <summary>
  /// Accepts only a scalar slot and leaves the work to XCCalLst.CalSFTn.
  /// </summary>
  public static void CalSFTn(int zI) {
    // pre-calculate terms for Stieltjes approximation, using maximum
    // precision that memory allows.
    if(Common.nList[zI].Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    XCCalLst.CalSFTn(zI);
  }
  

  /// <summary>
  /// Three-argument element-wise XCCalLst.NormC over x, m and s, which must share one shape unless
  /// all three are scalars.
  /// </summary>
  public static void NormC(MultiZ x, MultiZ m, MultiZ s, int zI) {
    if(x.Rs==0 && m.Rs==0 && s.Rs==0) {
      XCCalLst.NormC(x, m, s, zI);
      return;
    }
    if(x.Rs!=m.Rs || x.Rs!=s.Rs || x.Cs!=m.Cs || x.Cs!=s.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "NormC-tI", out indexZTempN);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.NormC(x.E[i,j], m.E[i,j], s.E[i,j],
          indexZTempN);
        if(MultiID.muErr) {
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(indexZTempN);
  }
  
  
  
  /// <summary>
  /// NormC with m = 0 and s = 1. A scalar uses the shared zero and one; a matrix gets same-shaped
  /// matrices filled with 0 and with 1.
  /// </summary>
  public static void NormS(int zI) {
    // Normal-Skew transformation
    if(Common.nList[zI].Rs==0) {
      NormC(Common.nList[zI], MultiZD.mZero, MultiZD.mOne, zI);
      return;
    }
    int mTempI;
    Common.InitNAdd(1, "NormS-t0I", out mTempI);
    int sTempI;
    Common.InitNAdd(1, "NormS-t1I", out sTempI);
    MatrixN(Common.nList[zI].Rs, Common.nList[zI].Cs, mTempI);
    MatrixN(Common.nList[zI].Rs, Common.nList[zI].Cs, sTempI);
    for(int i=0; i<Common.nList[zI].Rs; i++) {
      for(int j=0; j<Common.nList[zI].Cs; j++) {
        Calc.SetToNM(MultiCD.cZero, Common.nList[mTempI].E[i,j]);
        Calc.SetToNM(MultiCD.cOne, Common.nList[sTempI].E[i,j]);
      }
    }
    NormC(Common.nList[zI], Common.nList[mTempI],
      Common.nList[sTempI], zI);
    Common.LDelete(sTempI);
    Common.LDelete(mTempI);
  }


  /// <summary>
  /// Converts x with MultiZD.QToZ into a 3x3 buffer under Expand, then stores it, restores the
  /// settings and normalizes.
  /// </summary>
  public static void QToMN(MultiZ x, int zI) {
    // Z Quaternion to 4-d Vector
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ zTempZ = new MultiZ(Calc.fMC, 3, 3);
    MultiZD.QToZ(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }
  
  /// <summary>
  /// Converts x with MultiZD.MToQ into a 4x1 buffer under Expand, then stores, restores and
  /// normalizes.
  /// </summary>
  public static void MToQN(MultiZ x, int zI) {
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ zTempZ = new MultiZ(Calc.fMC, 4, 1);
    MultiZD.MToQ(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }

  /// <summary>
  /// Converts x with MultiZD.MToR into a 4x1 buffer under Expand, then stores, restores and
  /// normalizes.
  /// </summary>
  public static void MToRN(MultiZ x, int zI) {
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ zTempZ = new MultiZ(Calc.fMC, 4, 1);
    MultiZD.MToR(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }
  
  
  /// <summary>
  /// Converts x with MultiZD.RToZ into a 3x3 buffer under Expand, then stores, restores and
  /// normalizes.
  /// </summary>
  public static void RToMN(MultiZ x, int zI) {
    // 4-d vector to zI as 4-d matrix representation of quaternion
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ zTempZ = new MultiZ(Calc.fMC, 3, 3);
    MultiZD.RToZ(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }
  

  /// <summary>
  /// Converts x with MultiZD.QToR into a 4x1 buffer under Expand.
  /// </summary>
  public static void QToRN(MultiZ x, int zI) {
    // Q to R
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ zTempZ = new MultiZ(Calc.fMC, 4, 1);
    MultiZD.QToR(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }
  
  /// <summary>
  /// Converts x with MultiZD.RToQ into a 4x1 buffer under Expand.
  /// </summary>
  public static void RToQN(MultiZ x, int zI) {
    // R to Q
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ zTempZ = new MultiZ(Calc.fMC, 4, 1);
    MultiZD.RToQ(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }
  
  
  /// <summary>
  /// Fills a 4x1 buffer with MultiZD.PrinQ at the current settings, with no Expand, then stores and
  /// normalizes.
  /// </summary>
  public static void PrinQN(MultiZ x, int zI) { 
    // principal root
    MultiZ zTempZ = new MultiZ(Calc.fMC, 4, 1);
    MultiZD.PrinQ(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
    Calc.NormN(zI);
  }
                                               

  /// <summary>
  /// MultiZD.RotateQ writes a 3x1 result under Expand, and zI is normalized after the restore.
  /// </summary>
  public static void RotateQN(MultiZ x, MultiZ y, int zI) {
    // rotate y by x, set zI
    // x, y, and zI are quaternions
    // x is quaternion (axis,angle) of rotation
    // y is 3-vector to be rotated
    // zI gets resulting 3-vector (as quaternion)
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ zTempZ = new MultiZ(Calc.fMC, 3, 1);
    MultiZD.RotateQ(x, y, zTempZ);
    Calc.SetToN(zTempZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }


  /// <summary>
  /// MultiZD.RotateZ writes a 3x1 result under Expand, and zI is normalized after the restore.
  /// </summary>
  public static void RotateMN(MultiZ x, MultiZ y, int zI) {
    // rotate y by x, set zI
    // x is 3X3 rotation matrix
    // y is 3-vector to be rotated
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ zTempZ = new MultiZ(Calc.fMC, 3, 1);
    MultiZD.RotateZ(x, y, zTempZ);
    Calc.SetToN(zTempZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }


  /// <summary>
  /// Fills a 4x1 buffer with MultiZD.EqQ at the current settings, with no Expand.
  /// </summary>
  public static void EqQN(MultiZ x, int zI) {
    // convert N from YPR to quaternion (axis, angle) form
    // x.R = roll (radians)
    // x.I = pitch
    // x.C = yaw
    // resultant column vector is roll axis, y-axis, z-axis and
    // angle, x-axis, y-axis, z-axis
    MultiZ zTempZ = new MultiZ(Calc.fMC, 4, 1);
    MultiZD.EqQ(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
    Calc.NormN(zI);
  }
  
  
  /// <summary>
  /// Fills a 4x1 buffer with MultiZD.InvQ at the current settings, with no Expand.
  /// </summary>
  public static void InvQN(MultiZ x, int zI) {
    // replace zI with inverse of quaternion,
    // if x not a quaternion, result meaningless
    MultiZ zTempZ = new MultiZ(Calc.fMC, 4, 1);
    MultiZD.InvQ(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
    Calc.NormN(zI);
  }
  

  /// <summary>
  /// MultiZD.NormQ writes a 4x1 result under Expand, followed by restore and normalization.
  /// </summary>
  public static void NormQN(MultiZ x, int zI) {
    // normalize zI
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ zTempZ = new MultiZ(Calc.fMC, 4, 1);
    MultiZD.NormQ(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }

  /// <summary>
  /// MultiZD.NormR writes a 4x1 result under Expand, followed by restore and normalization.
  /// </summary>
  public static void NormRN(MultiZ x, int zI) {
    // normalize zI
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ zTempZ = new MultiZ(Calc.fMC, 4, 1);
    MultiZD.NormR(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }
  
  /// <summary>
  /// MultiZD.NormV writes into a buffer built with only Calc.fMC, under Expand, followed by restore
  /// and normalization.
  /// </summary>
  public static void NormVN(MultiZ x, int zI) {
    // normal variate
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ zTempZ = new MultiZ(Calc.fMC);
    MultiZD.NormV(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }
  

  /// <summary>
  /// Vandermonde matrix with element (i,j) = x_i^j, so column 0 is all ones. For [2, 3] the result
  /// is [[1, 2], [1, 3]].
  /// </summary>
  public static void VanderN(MultiZ x, int zI) {
    // Vandermonde matrix generated from vector given
    if(x.Rs!=1 && x.Cs!=1) {
      MultiZD.ErrNotVector();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    int n = Math.Max(x.Rs, x.Cs);
    MultiZ zTempZ = new MultiZ(Calc.fMC, n, n);
    // exponent is reused and loaded with j on each pass.
    MultiC exponent = new MultiC(1, 1);
    if(x.Rs==1) {
      for(int i=0; i<n ; i++) {
        for(int j=0; j<n ; j++) {
          exponent &= j;
          XCCalLst.PowNC( x.E[0, i], exponent, zTempZ.E[i, j] );
        }
      }
    }
    else {
      for(int i=0; i<n ; i++) {
        for(int j=0; j<n ; j++) {
          exponent &= j;
          XCCalLst.PowNC( x.E[i, 0], exponent, zTempZ.E[i, j] );
        }
      }
    }
    Calc.SetToN(zTempZ, zI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormN(zI);
  }
  

  /// <summary>
  /// Element-wise quadratic roots. Each element's result goes into zI, and the roots each scalar
  /// call leaves in the named slots X1 and X2 are collected into two temporary matrices.
  /// </summary>
  public static void QuadRoot(MultiZ a, MultiZ b, MultiZ c, int zI) {
    // solve polynomial ax^2 + bx + c =0 to get x1 and x2, 
    // with x1 >= x2, placed in zI (vectors if x was vector)
    if(a.Rs==0 && b.Rs==0 && c.Rs==0) {
      XCCalLst.QuadRoot(a, b, c, zI);
      return;
    }
    if(a.Rs!=b.Rs || a.Cs!=b.Cs || a.Rs!=c.Rs || a.Cs!=c.Cs) {
      MultiZD.ErrIncompatible();
      return;
    }
    int indexZTempN;
    Common.InitNAdd(1, "QuadRoot-tI", out indexZTempN);
    int indexX1N;
    Common.InitNAdd(1, "QuadRoot-x1MI", out indexX1N);
    int indexX2N;
    Common.InitNAdd(1, "QuadRoot-x2MI", out indexX2N);
    MatrixN(a.Rs, a.Cs, indexX1N);
    MatrixN(a.Rs, a.Cs, indexX2N);
    if(
        Common.nList[zI].Rs!= a.Rs ||
        Common.nList[zI].Cs!= a.Cs) {
      MatrixN(a.Rs, a.Cs, zI);
    }
    int zX1I;
    // XCCalLst.QuadRoot leaves each element's roots in the named X1 and X2 (and X1 in its slot).
    // They are gathered into the two temp matrices, which replace X1 and X2 after the loop.
    Common.LFindAdd("X1", out zX1I);
    int zX2I;
    Common.LFindAdd("X2", out zX2I);
    for(int i=0; i<a.Rs ; i++) {
      for(int j=0; j<a.Cs ; j++) {
        XCCalLst.QuadRoot(a.E[i,j], b.E[i,j], c.E[i,j], indexZTempN);
        // On error the three temporaries are released, and X1 and X2 keep the values from the last
        // scalar call.
        if(MultiID.muErr) {
          Common.LDelete(indexX2N);
          Common.LDelete(indexX1N);
          Common.LDelete(indexZTempN);
          return;
        }
        Calc.SetToNM(Common.nList[indexZTempN], Common.nList[zI].E[i,j]);
        Calc.SetToNM(Common.nList[zX1I],
          Common.nList[indexX1N].E[i,j]);
        Calc.SetToNM(Common.nList[zX2I],
          Common.nList[indexX2N].E[i,j]);
      }
    }
    // After the loop, X1 and X2 are replaced by the collected matrices.
    Calc.SetToII(indexX1N, zX1I);
    Calc.SetToII(indexX2N, zX2I);
    Common.LDelete(indexX2N);
    Common.LDelete(indexX1N);
    Common.LDelete(indexZTempN);
  }


  /// <summary>
  /// Changes the sign of the value in slot zI in place through MultiZD.ChSZ.
  /// </summary>
  public static void ChSZN(int zI) {
    // change sign of matrix element(s) - does not round.
    MultiZD.ChSZ(Common.nList[zI]);
  }


  /// <summary>
  /// Returns MultiZD.ZTestZ for the value in slot zI.
  /// </summary>
  public static bool ZTestN(int zI) {
    return(MultiZD.ZTestZ(Common.nList[zI]));
  }



  /// <summary>
  /// Creates a rows by cols matrix with MultiZD.Matrix and copies it into the caller's z.
  /// </summary>
  public static void Matrix(int rs, int cs, MultiZ z) {
    MultiZ zTempZ;
    MultiZD.Matrix(0, rs, cs, out zTempZ);
    Calc.SetToNM(zTempZ, z);
  }

  /// <summary>
  /// Reads the two sizes from scalars; matrix arguments are rejected.
  /// </summary>
  public static void MatrixN(MultiZ rsF, MultiZ csF, int zI) {
    if(rsF.Rs!=0 || csF.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    int rs;
    MultiFD.Get1F(out rs, rsF);
    int cs;
    MultiFD.Get1F(out cs, csF);
    MatrixN(rs,cs,zI);
  }

  /// <summary>
  /// Replaces slot zI with a new rows by cols matrix from MultiZD.Matrix. The former value is
  /// discarded, which is why the element-wise routines reshape only when the shape differs.
  /// </summary>
  public static void MatrixN(int rs, int cs, int zI) {
    MultiZ zTempZ;
    MultiZD.Matrix(0, rs, cs, out zTempZ);
    Calc.SetToN(zTempZ, zI);
  }
  

  /// <summary>
  /// Requires a square x, then stores CharPoly's result in slot zI.
  /// </summary>
  public static void CharPolyN(MultiZ x, int zI) {
    // Characteristic polynomial of x
    if(x.Cs != x.Rs) {
      MultiZD.ErrNotSquare();
      return;
    }
    MultiZ z = new MultiZ();
    CharPoly(x, z);
    Calc.SetToN(z, zI);
  }


  /// <summary>
  /// Requires a square x, then stores MinPoly's result in slot zI.
  /// </summary>
  public static void MinPolyN(MultiZ x, int zI) {
    // Minimum polynomial of x
    if(x.Cs != x.Rs) {
      MultiZD.ErrNotSquare();
      return;
    }
    MultiZ z = new MultiZ();
    MinPoly(x, z);
    Calc.SetToN(z, zI);
  }
 

  /// <summary>
  /// Companion matrix of a monic copy of p: ones on the subdiagonal and the negated coefficients in
  /// the last column. For x^2 - 3x + 2, i.e. [1; -3; 2], the result is [[0, -2], [1, 3]], whose
  /// characteristic polynomial is p again.
  /// </summary>
  public static void CompM(MultiZ p, MultiZ z) {
    // Companion matrix of column vector p
    if(p.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    // Make monic (a copy: p is the caller's)
    MultiZ q = new MultiZ(); Calc.SetToNM(p, q); p = q;
    PolMonic(p);
    int i;
    // n is the degree, so the result is n by n.
    int n = p.Rs-1;
    MultiZ y = new MultiZ(1, n, n);
    i = 0;
    for(; i<n; i++) {
      // Row i of the last column gets the negated coefficient of x^i.
      Calc.SetToNM(-p.E[n-i, 0], y.E[i, n-1]);
    }
    i=1;
    for(; i<n; i++) {
      XPCalLst.SetToNM(MultiFD.fOne, (MultiF)y.E[i, i-1]);
    }
    Calc.SetToNM(y, z);
  }
  
  public static void CompMN(MultiZ p, int zI) {
    // Companion matrix of column vector p
    if(p.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    CompM(p, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }
  
  /// <summary>
  /// Strips leading zeros with PolNorm, then divides each coefficient by the leading one, so [2; 4;
  /// 6] becomes [1; 2; 3]. The zero polynomial and an already monic polynomial are left as they
  /// are.
  /// </summary>
  public static void PolMonic(MultiZ z) {
    // Make monic
    if(z.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    PolNorm(z);
    if(z.E[0, 0] == MultiCD.cZero || z.E[0, 0] == MultiCD.cOne) {
      return;
    }
    // Starts at row 1 so the divisor E[0,0] stays unchanged until the loop ends; it is set to 1
    // afterwards.
    for(int i=1; i<z.Rs; i++) {
      Calc.SetToNM(z.E[i, 0] / z.E[0, 0], z.E[i, 0]);
    }
    Calc.SetToNM(MultiCD.cOne, z.E[0, 0]);
  }
  
  /// <summary>
  /// Copies x into zI and makes that copy monic.
  /// </summary>
  public static void PolMonicN(MultiZ x, int zI) {
    // Monic polynomial
    if(x.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    Calc.SetToN(x, zI);
    PolMonic(Common.nList[zI]);
  }
  
  /// <summary>
  /// Removes leading zero coefficients but keeps at least one row: [0; 0; 3; 1] becomes [3; 1], and
  /// [0; 0] becomes [0].
  /// </summary>
  public static void PolNorm(MultiZ z) {
    // Normalize polynomial
    if(z.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    // Return if normalized already
    if(z.E[0, 0] != MultiCD.cZero) {
      return;
    }
    int i=0;
    int k=0;
    // The scan stops one short of the last row, so even an all-zero vector keeps its constant
    // term.
    for(; k<z.Rs-1; k++) {
      if(z.E[k, 0] != MultiCD.cZero) {
        break;
      }
      i++;
    }
    MultiZ zTempZ = new MultiZ(1, z.Rs -i, 1);
    k=i;
    for(; k < z.Rs; k++) {
      Calc.SetToNM(z.E[k, 0], zTempZ.E[k-i, 0]);
    }
    Calc.SetToNM(zTempZ, z);
  }
  
  public static void PolNormN(MultiZ x, int zI) {
    // Normalize polynomial
    if(x.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    Calc.SetToN(x, zI);
    PolNorm(Common.nList[zI]);
  }
  
  /// <summary>
  /// Adds two coefficient columns aligned at the constant term: [1; 2; 3] + [4; 5] = [1; 6; 8]. The
  /// sum is normalized, so cancelled leading terms shrink it.
  /// </summary>
  public static void PolAdd(MultiZ u, MultiZ v, MultiZ z) {
    // Add polynomials
    if(u.Cs!=1 || v.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    int n1 = u.Rs;
    int n2 = v.Rs;
    int n = Math.Max(n1, n2);
    MultiZ zz = new MultiZ(Calc.fMC, n, 1);
    int i=n1-1;
    int j=n2-1;
    int k=n-1;
    // Walks up from the bottom rows, adding the overlapping terms.
    while(i>=0 && j>=0) {
      Calc.SetToNM(u.E[i, 0] + v.E[j, 0],
        zz.E[k, 0]);
      i--;
      j--;
      k--;
    }
    i = 0;
    // The extra high-order terms of the longer operand are copied unchanged.
    if(n1>=n2) {
      for(; i<n1-n2; i++) {
        Calc.SetToNM(u.E[i, 0], zz.E[i, 0]);
      }
    }
    else {
      for(; i<n2-n1; i++) {
        Calc.SetToNM(v.E[i, 0], zz.E[i, 0]);
      }
    }
    PolNorm(zz);
    Calc.SetToNM(zz, z);
  }
  
  /// <summary>
  /// Checks both operands are columns, then stores PolAdd's result in slot zI.
  /// </summary>
  public static void PolAddN(MultiZ u, MultiZ v, int zI) {
    if(u.Cs!=1 || v.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    PolAdd(u, v, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }

  /// <summary>
  /// Remainder of u divided by v, through PolDiv with div set to false.
  /// </summary>
  public static void PolMod(MultiZ u, MultiZ v, MultiZ z) {
    // Remainder when u is divided by v
    PolDiv(u, v, false, z);
  }
  


  /// <summary>
  /// Discriminant from the determinant of the (2n-1)-square Sylvester matrix of p and p'. It is
  /// negated when n/2 (integer division) is odd, which matches n(n-1)/2 being odd, and then divided
  /// by the leading coefficient. A constant gives 0 and a linear polynomial 1. For x^2 - 1 the
  /// matrix is [[1, 0, -1], [2, 0, 0], [0, 2, 0]], and its determinant -4 becomes 4.
  /// </summary>
  public static void PolDisc(MultiZ p, MultiZ z) {
    // Discriminant of p
    // normalize a copy of p
    MultiZ q = new MultiZ(); Calc.SetToNM(p, q); p = q;
    PolNorm(p);
    if(p.Cs != 1) {
      MultiZD.ErrNotColumn();
      return;
    }
    if(p.Rs == 1) {
      Calc.SetToNM(MultiCD.cZero, z);
      return;
    }
    if(p.Rs == 2) {
      Calc.SetToNM(MultiCD.cOne, z);
      return;
    }
    int i;
    int j;
    int n = p.Rs - 1;
    int n2 = n + n - 1;
    MultiZ m2Z = new MultiZ(1, n2, n2);
    // The first n-1 rows hold shifted copies of p's coefficients.
    for(i=0; i<n-1; i++) {
      for(j=i; j<=i+n; j++) {
        Calc.SetToNM(p.E[j-i, 0], m2Z.E[i, j]);
      }
    }
    // The remaining n rows hold shifted copies of p'. The multiplier i-j+1 equals n-k for p's
    // coefficient row k = j-i+n-1, which is the derivative coefficient.
    for(i=n-1; i<n2; i++) {
      for(j=i-n+1; j<=i; j++) {
        Calc.SetToNM((i-j+1) * p.E[j-i+n-1, 0],
          m2Z.E[i, j]);
      }
    }
    Determinant(m2Z, z);
    if((n/2)%2 == 1) {
      MultiCD.ChSC(z);
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    // The division runs under Expand, and the result is normalized under the restored settings.
    Calc.SetToNM(z / p.E[0, 0], z);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormNM(z);
  }

  /// <summary>
  /// Checks p is a column, then stores PolDisc's result in slot zI.
  /// </summary>
  public static void PolDiscN(MultiZ p, int zI) {
    // Discriminant of p
    if(p.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    PolDisc(p, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }
  
  
  /// <summary>
  /// div selects the quotient or the remainder of u/v from PolDiv.
  /// </summary>
  public static void PolDivN(MultiZ u, MultiZ v, bool div, int zI) {
    // Quot or rem of polynomial division u/v
    if(u.Cs!=1 || v.Cs != 1) {
      MultiZD.ErrNotColumn();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    PolDiv(u, v, div, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }
  
  
  /// <summary>
  /// Horner evaluation, leading coefficient first; for [1; -3; 2] at 5 the running value goes 1, 2,
  /// 12.
  /// </summary>
  public static void PolEval(MultiZ p, MultiC x, MultiC z) {
    // Complex Evaluate polynomial function p at x
    if(p.Cs != 1) {
      MultiZD.ErrNotColumn();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    int n = p.Rs;
    MultiZ zTempZ = new MultiZ(Calc.fMC);
    zTempZ &= p.E[0, 0];
    for(int i=1; i<n ; i++) {
      zTempZ &= (MultiC)zTempZ * x + p.E[i, 0];
    }
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.SetToNM((MultiC)zTempZ, z);
  }
  
  /// <summary>
  /// Requires a column p and a scalar x, then stores PolEval's value in slot zI.
  /// </summary>
  public static void PolEvalN(MultiZ p, MultiZ x, int zI) {
    // Complex Evaluate polynomial function p at x
    if(p.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    if(x.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    MultiC zTempZ = new MultiC();
    PolEval(p, x, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }
  

  /// <summary>
  /// Multiplies u and v with PolMul and stores the product in slot zI.
  /// </summary>
  public static void PolMulN(MultiZ u, MultiZ v, int zI) {
    // Multiply polynomials
    MultiZ zTempZ = new MultiZ();
    PolMul(u, v, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }


  /// <summary>
  /// Reverses the order of the coefficients and negates each imaginary part, so real [1; 2; 3]
  /// becomes [3; 2; 1].
  /// </summary>
  public static void PolRecip(MultiZ p, MultiZ z) {
    // reciprocal polynomial
    if(p.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    int n = p.Rs - 1;
    MultiZ zTempZ = new MultiZ(1, (p.Rs), 1);
    for(int i=0; i<=n; i++) {
      Calc.SetToNM(p.E[i, 0], zTempZ.E[n - i, 0]);
      MultiFD.ChSF(zTempZ.E[n - i, 0].I);
    }
    Calc.SetToNM(zTempZ, z);
  }
  
  
  /// <summary>
  /// Checks p is a column, then stores PolRecip's result in slot zI.
  /// </summary>
  public static void PolRecipN(MultiZ p, int zI) {
    // creciprocal polynomial
    if(p.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    PolRecip(p, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }
  
  
  /// <summary>
  /// Laguerre iteration on the coefficients a (leading first), refining x in place; its receives
  /// the iteration count. Each pass evaluates p, p' and p''/2 at x1 by Horner. It stops on an exact
  /// zero or once |p| has stayed within the accumulated error bound long enough; otherwise it steps
  /// by (m-1)/(g ± sqrt(...)), using whichever denominator has the larger magnitude.
  /// </summary>
  public static void Laguer(MultiZ a, out int its, MultiC x,
      bool polish) {
    // find root of  a[0] x^m + a[1] x^(m-1) + ... + a[m - 1] x + a[m] = 0
    its = 0;
    if(a.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    // With polish, the working size is widened by the current Calc.fMC before anything is
    // allocated.
    if(polish) {
      XPCalLst.ExpandMore(Calc.fMC);
    }
    // m counts coefficients, so the degree is m-1, held in mM1.
    int m = a.Rs;
    int mM1 = m-1;
    int maxIt = 8;
    int FRAC = 10;
    int index = 0;
    int k;
    MultiF d = new MultiF(Calc.fMC);
    MultiF abx = new MultiF(Calc.fMC);
    MultiF abp = new MultiF(Calc.fMC);
    MultiF abm = new MultiF(Calc.fMC);
    MultiC[] fractions = new MultiC[maxIt];
    for(k=0; k<maxIt ; k++) {
      fractions[k] = new MultiC();
    }
    MultiC df = new MultiC(Calc.fMC);
    MultiC g = new MultiC(Calc.fMC);
    MultiC dx = new MultiC(Calc.fMC);
    MultiC x1 = new MultiC(Calc.fMC);
    MultiC x2 = new MultiC(Calc.fMC);
    MultiC b = new MultiC(Calc.fMC);
    MultiC sq = new MultiC(Calc.fMC);
    MultiC gp = new MultiC(Calc.fMC);
    MultiC gm = new MultiC(Calc.fMC);
    MultiC g2 = new MultiC(Calc.fMC);
    // Eight fixed step fractions; on every tenth iteration one of them scales the step instead of
    // taking it in full.
    MultiFD.ValueF10("0.50", out k, fractions[0]);
    MultiFD.ValueF10("0.25", out k, fractions[1]);
    MultiFD.ValueF10("0.75", out k, fractions[2]);
    MultiFD.ValueF10("0.13", out k, fractions[3]);
    MultiFD.ValueF10("0.38", out k, fractions[4]);
    MultiFD.ValueF10("0.62", out k, fractions[5]);
    MultiFD.ValueF10("0.88", out k, fractions[6]);
    MultiFD.ValueF10("1.00", out k, fractions[7]);
    x1 &= x;
    int zMaxI;
    Common.InitNAdd(1, "Laguer-tI", out zMaxI);
    // The loop limit is int.MaxValue; exits come from convergence, an exact zero, or the error and
    // abort flags.
    for(int iter=1; iter<=int.MaxValue; iter++) {
      if(MultiID.muErr || MultiID.muAbort) {
        break;
      }
      its = iter;
      b &= a.E[0, 0];
      abx &= (MultiF)Abs(b);
      dx &= MultiCD.cZero;
      df &= MultiCD.cZero;
      d &= (MultiF)Abs(x1);
      // Horner pass: b ends as p(x1), dx as p'(x1) and df as p''(x1)/2, while abx accumulates the
      // rounding bound |b| + |x1| * abx.
      for(k=1 ; k < m; k++) {
        df &= x1 * df + dx;
        dx &= x1 * dx + b;
        b &= x1 * b + a.E[k, 0];
        abx &= (MultiF)Abs(b) + d * abx;
      }
      // abx is lowered by Calc.fMC - MultiFD.fGuard through its C field before it is compared with
      // |p(x1)|.
      abx.C = abx.C - (Calc.fMC - MultiFD.fGuard);
      abp &= (MultiF)Abs(b);
      // The first time |p| falls within the bound, index is set to twice the current iteration, so
      // iterating goes on until then; meeting the bound at iteration 5 allows running to iteration
      // 10.
      if(abp <= abx && index == 0) {
        index = 2 * iter;
      }
      if((b == MultiCD.cZero) || ((abp <= abx) && (iter >= index))) {
        break;
      }
      // g = p'/p, and g2 = g^2 - 2(p''/2)/p is the second quantity in Laguerre's formula.
      g &= dx / b;
      gm &= g * g;
      g2 &= gm - MultiCD.cTwo * df / b;
      // sq = sqrt((m-2)((m-1) g2 - g^2)), where m-1 is the degree.
      MultiCD.SqRootC((mM1 - 1)*(mM1 * g2 - gm), sq);
      gp &= g + sq;
      gm &= g - sq;
      abm &= (MultiF)Abs(gp);
      abp &= (MultiF)Abs(gm);
      // The denominator with the larger magnitude is kept in gp.
      if(abm < abp) {
        gp &= gm;
      }
      XPCalLst.MaxN(abm, abp, zMaxI);
      // When both magnitudes are zero, the step becomes exp(ln(1 + |x1|) + i*iter) instead of a
      // division by zero.
      if((MultiC)Common.nList[zMaxI] > MultiCD.cZero) {
        g &= mM1 / gp;
      }
      else {
        XPCalLst.LnN(MultiFD.fOne + d, zMaxI);
        g &= (MultiC)Common.nList[zMaxI] + MultiCD.ci * iter;
        XCCalLst.ExpN(g, zMaxI);
        g &= (MultiC)Common.nList[zMaxI];
      }
      x2 &= x1 - g;
      // k = iter mod 10. On every tenth iteration the step is scaled by fractions[(iter/10 - 1)
      // mod 8], so iteration 10 uses 0.50 and iteration 20 uses 0.25.
      Math.DivRem(iter, FRAC, out k);
      if(k != 0) {
        x1 &= x2;
      }
      else {
        Math.DivRem(iter / FRAC - 1, maxIt, out k);
        x1 &= x1 - g * fractions[k];
      }
    }
    Common.LDelete(zMaxI);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    // x receives the last estimate after the settings are restored.
    Calc.SetToNM(x1, x);
  }


  /// <summary>
  /// Finds all roots of a. Each root is found by Laguer starting from 0, has its small parts
  /// cleared, and is divided out by synthetic division. With polish, each root is then refined
  /// against the undeflated a. The roots are stored in roots and insertion-sorted ascending.
  /// </summary>
  public static void PolRoots(MultiZ a, bool polish, MultiZ roots) {
    if(a.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    // When expanded mode was already on, MultiFD.fGuard more is added on top of Expand.
    if(exSav) {
      XPCalLst.ExpandMore(MultiFD.fGuard);
    }
    MultiZ zTempZ = new MultiZ(Calc.fMC);
    Calc.SetToNM(a, zTempZ);
    PolNorm(zTempZ);  // 0.0 part of polynomial can bungle Laguer
    int m = zTempZ.Rs;
    int m1 = m-1;
    int j, k, n2;
    MultiZ ad = new MultiZ(Calc.fMC, m, 1);
    MultiZ rr = new MultiZ(Calc.fMC, m1, 1);
    MultiC x = new MultiC(Calc.fMC);
    MultiC temp1 = new MultiC(Calc.fMC);
    MultiC temp2 = new MultiC(Calc.fMC);
    
    Calc.SetToNM(zTempZ, ad);
    for(j=0; j<m1 ; j++) {
      Calc.SetToNM(MultiCD.cZero, x);
      // Each search starts at 0 on the current deflated polynomial.
      Laguer(ad, out n2, x, false);
      MultiCD.ClearSmall(x);
      Calc.SetToNM(x, rr.E[j, 0]);
      Calc.SetToNM(ad.E[0, 0], temp1);
      // Synthetic division by (x - root), leading first: for [1; -3; 2] and root 1, ad becomes [1;
      // -2] and the remainder 0 is left in temp1.
      for(k=1; k<=m1-j; k++) {
        Calc.SetToNM(ad.E[k, 0], temp2);
        Calc.SetToNM(temp1, ad.E[k-1, 0]);
        Calc.SetToNM(x*temp1 + temp2, temp1);
      }
      // Dropping the last row removes the remainder and lowers the degree by one.
      ad.Rs = ad.Rs - 1;
    }
    if(polish) {
      for(j=0; j<m1; j++) {
        // Polishing uses the original a, so deflation errors do not carry into the final roots.
        Laguer(a, out n2, rr.E[j, 0], polish);
        MultiCD.ClearSmall(rr.E[j, 0]);
      }
      int fndI;
      // When LFind returns a non-zero index for Pi or Ln10, the matching GetPiPtr or GetLn10Ptr is
      // called.
      Common.LFind("Pi", out fndI);
      if(fndI!=0) {
        fndI = XPCalLst.GetPiPtr();
      }
      Common.LFind("Ln10", out fndI);
      if(fndI!=0) {
        fndI = XPCalLst.GetLn10Ptr();
      }
    }
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.SetToNM(rr,roots);
    // Insertion sort, ascending under the <= comparison of MultiC values.
    for(j=1; j<m1 ; j++) {
      Calc.SetToNM(roots.E[j, 0], x);
      for(k=j-1; k>=0; k--) {
        if(roots.E[k, 0] <= x) {
          break;
        }
        Calc.SetToNM(roots.E[k, 0], roots.E[k+1, 0]);
      }
      Calc.SetToNM(x, roots.E[k+1, 0]);
    }
  }


  /// <summary>
  /// Checks p is a column, then stores the roots from PolRoots in slot zI.
  /// </summary>
  public static void PolRootsN(MultiZ p, bool polish, int zI) {
    // get roots of polynomial in Z form
    if(p.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    PolRoots(p, polish, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }
  
  
  /// <summary>
  /// Counts the real roots of p with PolSturmI on [-B, B], where B = 1 + the sum of |p_i| for i
  /// &gt;= 1 of a monic copy; for [1; -3; 2], B = 6.
  /// </summary>
  public static void PolSturm(MultiZ p, MultiZ z) {
    // number of real roots for p[0]x^m+...+p[m]
    if(p.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    // PolMonic works on a copy, so the caller's p stays as it is.
    MultiZ q = new MultiZ(); Calc.SetToNM(p, q); p = q;
    PolMonic(p);
    MultiZ zTempZ = new MultiZ(Calc.fMC);
    zTempZ &= MultiZD.mOne;
    for(int i=1; i<p.Rs; i++) {
      zTempZ &= (MultiC)zTempZ + Abs(p.E[i, 0]);
    }
    Calc.NormNM(zTempZ);
    // -zTempZ and zTempZ give the symmetric interval.
    PolSturmI(p, -zTempZ, zTempZ, z);
  }

  public static void PolSturmN(MultiZ p, int zI) {
    // number of real roots for p[0]x^m+...+p[m]
    if(p.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    PolSturm(p, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }
  
  
  /// <summary>
  /// Counts real roots in [a, b] with a Sturm chain: p, p', then the negated remainder of the
  /// previous two. Sign changes along the chain are counted at a, those at b are subtracted, and
  /// the absolute difference is returned. For x^2 - 1 on [-6, 6] the chain x^2 - 1, 2x, 1 changes
  /// sign twice at -6 and not at 6, giving 2.
  /// </summary>
  public static void PolSturmI(MultiZ p, MultiZ a, MultiZ b,
      MultiZ z) {
    // return number of real roots for p[0]x^n+...+p[n] between a and b
    if(p.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    if(a.Rs!=0 || b.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    // Coefficients and interval ends must have zero imaginary parts.
    for(int j=0; j<p.Rs; j++) {
      if(p.E[j, 0].I!=MultiFD.fZero) {
        MultiID.MuWriteErr("PolSturm: Polynomial not real");
        return;
      }
    }
    if(a.I!=MultiFD.fZero || b.I!=MultiFD.fZero) {
      MultiID.MuWriteErr("PolSturm: Interval not real");
      return;
    }
    // PolMonic works on a copy, so the caller's p stays as it is.
    MultiZ q = new MultiZ(); Calc.SetToNM(p, q); p = q;
    PolMonic(p);
    // A constant has no roots, so the count is 0.
    if(p.Rs == 1) {
      z &= MultiZD.mZero;
    }
    else {
      int ii = 0;
      MultiZ pc = new MultiZ(1, p.Rs, 1);
      MultiZ pz = new MultiZ(1, p.Rs - 1, 1);
      MultiZ pr = new MultiZ(1, p.Rs - 2, 1);
      MultiZ xa = new MultiZ(2);
      MultiZ xb = new MultiZ(2);
      Calc.SetToNM(p, pc);
      for(int j=0; j<p.Rs-1; j++) {
        // pz is p' of the monic copy: coefficient j multiplied by its power p.Rs - 1 - j.
        Calc.SetToNM((p.Rs - 1 - j) * pc.E[j, 0], pz.E[j, 0]);
      }
      PolEval(pc, a, xa);
      // A root exactly at a is reported by a message, but counting continues.
      if((MultiF)xa == MultiFD.fZero) {
        MultiID.WriteLn("PolSturmI: PolEval(p, a) = 0.0");
      }
      PolEval(pz, a, xb);
      // Sign changes are read from the sign flags S of the evaluated values.
      if(xa.S != xb.S) {
        ii++;
      }
      while(pz.Rs>1) {
        // PolMod of -pc by pz gives the negated remainder, the next member of the chain.
        PolMod(-pc, pz, pr);
        Calc.SetToNM(pz, pc);
        Calc.SetToNM(xb, xa);
        Calc.SetToNM(pr, pz);
        PolEval(pz, a, xb);
        if(xa.S != xb.S) {
          ii++;
        }
      }
      // If the last chain member is zero, p and p' share a factor and counting stops with an
      // error.
      if(pz.E[0, 0] == MultiCD.cZero) {
        MultiID.MuWriteErr(
          "PolSturm failed: Polynomial is not square free");
        return;
      }
      // The chain is rebuilt from p for the second end point.
      Calc.SetToNM(p, pc);
      pz = new MultiZ(1, p.Rs - 1, 1);
      for(int j=0; j<p.Rs-1; j++) {
        Calc.SetToNM((p.Rs - 1 - j) * pc.E[j, 0], pz.E[j, 0]);
      }
      
      PolEval(pc, b, xa);
      if((MultiF)xa == MultiFD.fZero) {
        MultiID.WriteLn("PolSturmI: PolEval(p, b) = 0.0");
      }
      PolEval(pz, b, xb);
      // subtract if change of sign between last 2 polynomials is
      // different from that between a and b
      if(xa.S != xb.S) {
        ii--;
      }
      while(pz.Rs>1) {
        PolMod(-pc, pz, pr);
        Calc.SetToNM(pz, pc);
        Calc.SetToNM(xb, xa);
        Calc.SetToNM(pr, pz);
        PolEval(pz, b, xb);
        if(xa.S != xb.S) {
          ii--;
        }
      }
      // Math.Abs makes the count non-negative whichever end has more sign changes.
      z &= Math.Abs(ii);
    } // else p.Rs!=1
    Calc.NormNM(z);
  }
  
  /// <summary>
  /// Requires a column p and scalar bounds, then stores PolSturmI's count in slot zI.
  /// </summary>
  public static void PolSturmIN(MultiZ p, MultiZ a, MultiZ b, int zI) {
    // return number of roots of p between a and b
    if(p.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    if(a.Rs!=0 || b.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    PolSturmI(p, a, b, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }
  
  
  /// <summary>
  /// Writes the scalar x into every element of m itself and then copies m into slot zI, so the
  /// caller's m changes too.
  /// </summary>
  public static void SetAll(MultiZ m, MultiZ x, int zI) {
    // set all elements to scalar
    if(x.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    if(m.Rs==0) {
      MultiZD.ErrElementOfScalar();
      return;
    }
    for(int i=0; i<m.Rs ; i++) {
      for(int j=0; j<m.Cs ; j++) {
        Calc.SetToNM((MultiC)x, m.E[i,j]);
      }
    }
    Calc.SetToN(m, zI);
  }


  /// <summary>
  /// Copies m into zI and sets the element at the 1-based row rF and column cF of that copy to x.
  /// An out-of-range position raises ErrOutside after zI has already received the copy of m.
  /// </summary>
  public static void SetElement(MultiZ m, MultiZ rF, MultiZ cF,
      MultiZ x, int zI) {
    // Set element in location of x to [z]
    if(rF.Rs!=0 || cF.Rs!=0 || x.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    if(m.Rs==0) {
      MultiZD.ErrElementOfScalar();
      return;
    }
    int r;
    MultiFD.Get1F(out r, rF);
    int c;
    MultiFD.Get1F(out c, cF);
    r -= uFirst;
    c -= uFirst;
    Calc.SetToN(m, zI);
    if(r>=0 && c>=0 && r<Common.nList[zI].Rs && c<Common.nList[zI].Cs) {
      Calc.SetToNM((MultiC)x, Common.nList[zI].E[r,c]);
    }
    else {
      MultiZD.ErrOutside();
      return;
    }
  }


  /// <summary>
  /// Reads the 1-based indices from two scalars and calls the int overload.
  /// </summary>
  public static void GetElement(MultiZ x, MultiZ rF, MultiZ cF,
      int zI) {
    if(rF.Rs!=0 || cF.Rs!=0) {
      MultiZD.ErrNotScalar();
      return;
    }
    int r;
    MultiFD.Get1F(out r, rF);
    int c;
    MultiFD.Get1F(out c, cF);
    GetElement(x, r, c, zI);
  }


  /// <summary>
  /// Copies element (ri, ci), given 1-based, of x into zI as a scalar; positions outside the matrix
  /// raise ErrOutside.
  /// </summary>
  public static void GetElement(MultiZ x, int ri, int ci, int zI) {
    if(x.Rs==0) {
      MultiZD.ErrNotMatrix();
      return;
    }
    int r = ri - uFirst;
    int c = ci - uFirst;
    if(r>=0 && c>=0 && r<x.Rs && c<x.Cs) {
      MultiZ temp = new MultiZ();
      Calc.SetToNM(x.E[r, c], temp);
      Calc.SetToN(temp, zI);
    }
    else {
      MultiZD.ErrOutside();
    }
  }

  
  /// <summary>
  /// Returns a new Cs by Rs matrix with y[j,i] = x[i,j]; a scalar raises ErrNotMatrix and returns
  /// MultiZD.mZero.
  /// </summary>
  public static MultiZ Transpose(MultiZ x) {
    if(x.Rs==0) {
      MultiZD.ErrNotMatrix();
      return(MultiZD.mZero);
    }
    MultiZ y = new MultiZ(0, x.Cs, x.Rs);
    for(int i=0; i<x.Rs; i++) {
      for(int j=0; j<x.Cs; j++) {
        Calc.SetToNM(x.E[i, j],  y.E[j, i]);
      }
    }
    return(y);
  }


  /// <summary>
  /// In-place transpose of slot zI.
  /// </summary>
  public static void TransposeN(int zI) {
    Calc.SetToN(Transpose(Common.nList[zI]), zI);
  }


  /// <summary>
  /// Like Transpose, but also negates the imaginary part of each copied element.
  /// </summary>
  public static MultiZ ConjTran(MultiZ x) {
    // Conjugate and Transpose
    if(x.Rs==0) {
      MultiZD.ErrNotMatrix();
      return(MultiZD.mZero);
    }
    MultiZ y = new MultiZ(0, x.Cs, x.Rs);
    for(int i=0; i<x.Rs; i++) {
      for(int j=0; j<x.Cs; j++) {
        Calc.SetToNM(x.E[i, j],  y.E[j, i]);
        MultiFD.ChSF(y.E[j, i].I);
      }
    }
    return(y);
  }
  
  /// <summary>
  /// In-place conjugate transpose of slot zI.
  /// </summary>
  public static void ConjTranN(int zI) {
    // Conjugate and Transpose
    Calc.SetToN(ConjTran(Common.nList[zI]), zI);
  }


  /// <summary>
  /// Adjugate by cofactors: element (j, i) is (-1)^(i+j) times the determinant of x with row i and
  /// column j removed. For [[a, b], [c, d]] this gives [[d, -b], [-c, a]], and a 1x1 matrix gives
  /// [1].
  /// </summary>
  public static MultiZ Adjoint(MultiZ x) {
    // Adjoint (Adjugate) Matrix of x
    if(x.Rs==0 || x.Rs != x.Cs) {
      MultiZD.ErrNotSquare();
      return(MultiZD.mZero);
    }
    MultiZ zOut;
    if(x.Rs==1) {
      zOut = new MultiZ(1, 1, 1);
      zOut.E[0,0] = zOut.E[0,0] & MultiCD.cOne;
      return(zOut);
    }
    int n = x.Rs;
    int m = n-1;
    int mI;
    Common.InitNAdd(1, "Adjoint-mI", out mI);
    zOut = new MultiZ(0, n, n);
    for(int i=0; i<n; i++) {
      for(int j=0; j<n; j++) {
        // The minor slot is reshaped on each pass because DeterminantN replaced it with a scalar
        // on the previous one.
        MatrixN(m, m, mI);
        for(int ii=0; ii<m; ii++) {
          for(int jj=0; jj<m; jj++) {
            int row=ii;
            int col=jj;
            // Indices at or past the removed row or column are shifted by one to skip it.
            if(row>=i) {
              row++;
            }
            if(col>=j) {
              col++;
            }
            Calc.SetToNM(x.E[row, col], Common.nList[mI].E[ii, jj]);
          }
        }
        DeterminantN(Common.nList[mI], mI);
        // The cofactor is stored transposed, at (j, i).
        Calc.SetToNM((MultiC)Common.nList[mI], zOut.E[j, i]);
        int rem;
        // An odd i+j flips the sign.
        Math.DivRem(i + j, 2, out rem);
        if(rem == 1) {
          MultiCD.ChSC(zOut.E[j, i]);
        }
      }
    }
    Common.LDelete(mI);
    return(zOut);
  }
  public static void AdjointN(int zI) {
    // Adjoint Matrix of x
    Calc.SetToN(Adjoint(Common.nList[zI]), zI);
  }


  /// <summary>
  /// Replaces slot zI with Balance of its value.
  /// </summary>
  public static void BalanceN(int zI) {
    // Balance matrix
    Calc.SetToN(Balance(Common.nList[zI]), zI);
  }


  /// <summary>
  /// Swaps the two references passed by ref; the contents of the values are not copied.
  /// </summary>
  public static void SwapC(ref MultiC x, ref MultiC y) {
    // swap contents of x and y
    MultiC temp = x;
    x = y;
    y = temp;
  }
  
  /// <summary>
  /// Replaces slot zI with Hess of its value.
  /// </summary>
  public static void HessN(int zI) {
    // Hessenberg Form of matrix
    Calc.SetToN(Hess(Common.nList[zI]), zI);
  }
  
  /// <summary>
  /// Multiplies each coefficient by its power and drops the constant: [3; 2; 1], i.e. 3x^2 + 2x +
  /// 1, becomes [6; 2].
  /// </summary>
  public static void Deriv(MultiZ p, MultiZ z) {
    // Derivative of polynomial (column vector)
    if(p.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    int n=p.Rs;
    MultiZ zTempZ = new MultiZ(1, p.Rs - 1, 1);
    for(int i=0; i<n-1; i++) {
      Calc.SetToNM((p.Rs - 1 - i) * p.E[i, 0], zTempZ.E[i, 0]);
    }
    Calc.SetToNM(zTempZ, z);
  }
  
  /// <summary>
  /// Checks p is a column, then stores Deriv's result in slot zI.
  /// </summary>
  public static void DerivN(MultiZ p, int zI) {
    // Derivative of polynomial (column vector)
    if(p.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    Deriv(p, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }

  /// <summary>
  /// Divides each coefficient by its power plus one and appends a constant row left at its initial
  /// value: [6; 2] becomes [3; 2; 0].
  /// </summary>
  public static void Integ(MultiZ p, MultiZ z) {
    // Integrate polynomial with 0 constant (column vector)
    if(p.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    int n=p.Rs;
    MultiZ zTempZ = new MultiZ(1, p.Rs + 1, 1);
    for(int i=0; i<n; i++) {
      Calc.SetToNM(p.E[i, 0] / (n - i), zTempZ.E[i, 0]);
    }
    Calc.SetToNM(zTempZ, z);
  }
  
  /// <summary>
  /// Checks p is a column, then stores Integ's result in slot zI.
  /// </summary>
  public static void IntegN(MultiZ p, int zI) {
    // Integrate polynomial with 0 constant (column vector)
    if(p.Cs!=1) {
      MultiZD.ErrNotColumn();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    Integ(p, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }
  
  
  /// <summary>
  /// A 1x1 matrix returns its element, a 2x2 uses ad - bc, and larger matrices take the value
  /// LUdecomp puts in result and multiply it by every diagonal element of the factored copy. A
  /// singular matrix gives 0.
  /// </summary>
  public static void Determinant(MultiZ x, MultiZ z) {
    // Determinant of Complex Matrix
    int rs=x.Rs;
    int cs=x.Cs;
    if(rs==0 || rs!=cs) {
      MultiZD.ErrNotSquare();
      return;
    }
    if(rs==1) {
      Calc.SetToNM(x.E[0, 0], z);
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiC result = new MultiC(Calc.fMC);
    if(rs==2) {
      result &= x.E[0, 0] * x.E[1, 1] - x.E[0, 1] * x.E[1, 0];
    }
    else {
      int n=rs;
      MultiZ ll = new MultiZ(Calc.fMC, n, n);
      int[] indx = new int[n];
      ll &= x;
      bool singular;
      // result is passed to LUdecomp, which sets it before the diagonal product is formed.
      MultiZD.LUdecomp(ll, indx, result, out singular);
      if(singular) {
        result &= MultiCD.cZero;
      }
      else {
        for(int i=0; i<n; i++) {
          result *= ll.E[i, i];
        }
      }
    }
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.SetToNM(result, z);
  }
  
  /// <summary>
  /// Requires a square matrix, then stores Determinant's value in slot zI.
  /// </summary>
  public static void DeterminantN(MultiZ x, int zI) {
    int rs=x.Rs;
    int cs=x.Cs;
    if(rs==0 || rs!=cs) {
      MultiZD.ErrNotSquare();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    Determinant(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }

  
  /// <summary>
  /// Eigenvalues as the polished roots of CharPoly(x), found under Expand and copied to z. When
  /// expanded mode was off on entry, they are insertion-sorted ascending once more.
  /// </summary>
  public static void EigenVa(MultiZ x, MultiZ z) {
    int rs=x.Rs;
    if(rs==0 || rs!=x.Cs) {
      MultiZD.ErrNotSquare();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ zp = new MultiZ(1, 1, 1);
    MultiZ zz = new MultiZ(1, 1, 1);
    CharPoly(x, zp);
    PolRoots(zp, true, zz);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.SetToNM(zz, z);
    if(exSav == false) {
      int n;
      x = new MultiZ(); // the sort's scratch value, not the caller's matrix
      for(int j=1; j<z.Rs; j++) {
        Calc.SetToNM(z.E[j ,0], x);
        for(n=j-1; n>=0; n--) {
          if(z.E[n, 0] <= (MultiC)x) {
            break;
          }
          Calc.SetToNM(z.E[n, 0], z.E[n+1, 0]);
        }
        Calc.SetToNM((MultiC)x, z.E[n+1, 0]);
      }
    }
  }
  
  /// <summary>
  /// Requires a square matrix, then stores EigenVa's result in slot zI.
  /// </summary>
  public static void EigenVaN(MultiZ x, int zI) {
    int rs=x.Rs;
    int cs=x.Cs;
    if(rs==0 || rs!=cs) {
      MultiZD.ErrNotSquare();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    EigenVa(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }
  
  
  /// <summary>
  /// Eigenvectors from a Krylov basis built from a random start vector y, where column k of krylovZ
  /// is x^k y. Row kk of evalZ holds, at each eigenvalue, the polynomial formed by the first rs-kk
  /// coefficients of the characteristic polynomial. Their product gives one candidate column per
  /// eigenvalue; these are scaled, cleared of adjacent duplicates and zero columns, and stored in
  /// z.
  /// </summary>
  public static void EigenVe(MultiZ x, MultiZ z) {
    int rs=x.Rs;
    if(rs==0 || rs!=x.Cs) {
      MultiZD.ErrNotSquare();
      return;
    }
    int k, kk;
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ zp = new MultiZ(1, 1, 1);
    MultiZ zz = new MultiZ(1, 1, 1);
    MultiZ y = new MultiZ(1, rs, 1);
    MultiZ vecZ = new MultiZ(1, rs, rs);
    MultiZ evalZ = new MultiZ(1, rs, rs);
    MultiZ krylovZ = new MultiZ(1, rs, rs);
    MultiC wGain = new MultiC();
    
    CharPoly(x, zp);
    PolRoots(zp, true, zz);

    int hI;
    Common.InitNAdd(1, "EigenVe-hI", out hI);
    MatrixN(rs, 1, hI);
    // The start vector is filled with random values by Calc.RRanMN through a temporary slot.
    Calc.RRanMN(hI);
    Calc.SetToNM(Common.nList[hI], y);
    Common.LDelete(hI);
    
    for(k=0; k<rs; k++) {
      if(k!=0) {
        // Each column after the first is x times the previous one.
        Calc.SetToNM(x*y, y);
      }
      for(kk=0; kk<rs; kk++) {
        Calc.SetToNM(y.E[kk, 0], krylovZ.E[kk, k]);
      }
    }
    for(kk=0; kk<rs; kk++) {
      // Shortening zp by one row on each pass drops its lowest coefficient, so row kk uses the
      // first rs-kk coefficients.
      zp.Rs--;
      for(k=0; k<rs; k++) {
        PolEval(zp, zz.E[k, 0], evalZ.E[kk, k]);
      }
    }
    
    // Column k of vecZ is the Krylov combination belonging to eigenvalue k.
    Calc.SetToNM(krylovZ * evalZ, vecZ);
    for(k=0; k<rs; k++) {
      Calc.SetToNM(MultiCD.cOne, wGain);
      // Each column is divided by its last non-zero entry, so that entry becomes 1; an all-zero
      // column keeps wGain at 1.
      for(kk=rs-1; kk>=0; kk--) {
        if(vecZ.E[kk, k] != MultiCD.cZero) {
          Calc.SetToNM(vecZ.E[kk, k], wGain);
          break;
        }
      }
      for(kk=0; kk<rs; kk++) {
        Calc.SetToNM(vecZ.E[kk, k] / wGain, vecZ.E[kk, k]);
      }
    }
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormNM(vecZ);

    // Adjacent identical columns are reduced to one, scanning from the right.
    for(k= rs - 2; k>=0; k--) {
      int flag = 0;
      for(kk=0; kk<rs ; kk++) {
        if(vecZ.E[kk, k] != vecZ.E[kk, k + 1]) {
          break;
        }
        flag++;
      }
      if(flag == rs) { // identical columns, so delete one
        Del(vecZ, k, vecZ);
      }
    }
    
    bool found = false;
    // delete any columns of zero
    for(k=vecZ.Cs-1; k>=0; k--) {
      int flag = 0;
      for(kk=0; kk<rs ; kk++) {
        if(vecZ.E[kk, k] != MultiCD.cZero) {
          break;
        }
        flag++;
      }
      if(flag == rs) { // column of zeros, so delete it
        Del(vecZ, k, vecZ);
        found = true;
      }
    }

    // The cleaned matrix goes to z, and the message is printed only when zero columns were
    // removed.
    Calc.SetToNM(vecZ, z);
    
    if(found) {MultiID.WriteLn("Not all eigenvectors found");}
  }

  public static void EigenVeN(MultiZ x, int zI) {
    // matrix of eigenVectors, right
    int rs=x.Rs;
    int cs=x.Cs;
    if(rs==0 || rs!=cs) {
      MultiZD.ErrNotSquare();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    EigenVe(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }

  
  /// <summary>
  /// Eigenvectors through SVD: for each distinct root r of the characteristic polynomial, SVD of x
  /// - rI is taken, and the columns of V whose singular value is zero after normalization are kept.
  /// Kept columns are gathered into result until it has cs of them, then scaled and cleared of zero
  /// and adjacent duplicate columns.
  /// </summary>
  public static void EigenVe2(MultiZ x, MultiZ z) {
    // returns the eigenvectors via singular value decomposition
    int rs=x.Rs;
    int cs=x.Cs;
    if(rs==0 || rs!=cs) {
      MultiZD.ErrNotSquare();
      return;
    }
    bool exSav = MultiFD.expanded;
    int fMCsav = Calc.fMC;
    int mMaxSav = MultiID.mMax;
    XPCalLst.Expand();
    MultiZ p = new MultiZ(1, 1, 1);
    MultiZ r = new MultiZ(1, 1, 1);
    MultiZ result = new MultiZ(1, cs, cs);
   
    CharPoly(x, p);
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    // Roots are found, polished, after the settings are restored.
    PolRoots(p, true, r);
    
    int i, j, jj, n;
    int nv=0;
    // Adjacent equal roots are reduced to one, scanning from the bottom so DelR does not shift
    // rows not yet compared.
    for(i = cs - 2; i >= 0; i--) {
      if(r.E[i,0] == r.E[i+1,0]) {
        DelR(r, i, r);
      }
    }
    XPCalLst.Expand();
    n = r.Rs;
    for(i=0; i<n ; i ++) {
      MultiZ ujk = new MultiZ(Calc.fMC, cs, cs);
      MultiZ wZ = new MultiZ(Calc.fMC, 1, cs);
      MultiZ vZ = new MultiZ(Calc.fMC, cs, cs);
      Calc.SetToNM(x, ujk);
      for(j=0; j<cs; j++) {
        // The root is subtracted from the diagonal of the copy.
        Calc.SetToNM(ujk.E[j, j] - r.E[i, 0], ujk.E[j, j]);
      }
      SVD(ujk, wZ, vZ);
      MultiFD.expanded = exSav;
      Calc.fMC = fMCsav;
      MultiID.mMax = mMaxSav;
      // wZ is normalized under the restored settings before the zero test, and Expand is applied
      // again afterwards.
      Calc.NormNM(wZ);
      XPCalLst.Expand();
      // delete non-zero eigenvalues
      for(j=cs - 1; j>=0; j--) {
        if((MultiF)wZ.E[0, j] != MultiFD.fZero) {
          Del(vZ, j, vZ);
        }
      }

      // copy each eigenvector to result if double root exists
      // this will add extra vectors
      for(jj=0; jj<vZ.Cs; jj++) {
        // Collection stops once result's cs columns are full.
        if(nv >= result.Cs) {
          break;
        }
        for(j=0; j<cs; j++) {
          Calc.SetToNM(vZ.E[j, jj], result.E[j, nv]);
        }
        nv++;
      }
    } // for i = 1 to n
    // normalize result so that last element of each column is 1.00
    Calc.fMC -= MultiFD.fGuard;
    Calc.NormNMCol(result);
    Calc.fMC += MultiFD.fGuard;
    
    // get rid of any vectors of length zero
    MultiC scale = new MultiC();
    for(jj=result.Cs-1; jj>=0; jj--) {
      Calc.SetToNM(MultiCD.cZero, scale);
      for(j=cs-1; j>=0; j--) {
        if(result.E[j, jj] != MultiCD.cZero) {
          Calc.SetToNM(result.E[j, jj], scale);
          break;
        }
      }
      if(scale == MultiCD.cZero) {
        // A column with no non-zero entry is deleted; the other columns are divided by their last
        // non-zero entry.
        Del(result, jj, result);
      }
      else {
        for(j=0; j<cs; j++) {
          Calc.SetToNM(result.E[j, jj] / scale, result.E[j, jj]);
        }
      }
    }
    MultiFD.expanded = exSav;
    Calc.fMC = fMCsav;
    MultiID.mMax = mMaxSav;
    Calc.NormNM(result);

    bool found = false;
    for(jj=result.Cs - 1; jj>0; jj--) {
      // only check to adjacent columns
      int flag = 0;
      for(j=0; j<cs ; j++) {
        if(result.E[j, jj] != result.E[j, jj - 1]) {
          break;
        }
        flag++;
      }
      if(flag == cs) { // identical columns, so delete one
        Del(result, jj, result);
        found = true;
      }
    }

    
    Calc.SetToNM(result, z);
    
    if(found) {MultiID.WriteLn("Not all eigenvectors found");}
  } // EigenVe2
  
  
  public static void EigenVe2N(MultiZ x, int zI) {
    // matrix of eigenVectors, right
    int rs=x.Rs;
    int cs=x.Cs;
    if(rs==0 || rs!=cs) {
      MultiZD.ErrNotSquare();
      return;
    }
    MultiZ zTempZ = new MultiZ();
    EigenVe2(x, zTempZ);
    Calc.SetToN(zTempZ, zI);
  }
  
  /// <summary>
  /// Element-wise XCCalLst.NotN; a scalar goes straight through.
  /// </summary>
  public static void NotN(MultiZ x, int zI) {
    // see C.A. Appelt and R.L. Adams, American Journal of Physics
    // vol. 55, 145 (1987)
    if(x.Rs==0) {
      XCCalLst.NotN(x,  zI);
      return;
    }
    int zTempI;
    Common.InitNAdd(1, "NotN-tI", out zTempI);
    if(
        Common.nList[zI].Rs!= x.Rs ||
        Common.nList[zI].Cs!= x.Cs) {
      MatrixN(x.Rs, x.Cs, zI);
    }
    for(int i=0; i<x.Rs ; i++) {
      for(int j=0; j<x.Cs ; j++) {
        XCCalLst.NotN(x.E[i,j], zTempI);
        if(MultiID.muErr) {
          Common.LDelete(zTempI);
          return;
        }
        Calc.SetToNM(Common.nList[zTempI],
          Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(zTempI);
  }
  /// <summary>
  /// In-place logical not of slot zI.
  /// </summary>
  public static void RNotN(int zI) {
    // Logically Not N
    NotN(Common.nList[zI], zI);
  }
  
  /// <summary>
  /// Primorial of a scalar or of each element. The value is passed through XPCalLst.RIntSIN and
  /// then XICommon.Primorial, and the result is normalized; in the scalar branch the imaginary part
  /// is cleared first.
  /// </summary>
  public static void Primorial(int zI) {
    if(Common.nList[zI].Rs==0) {
      MultiFD.ClearF(Common.nList[zI].I);
      XPCalLst.RIntSIN(zI);
      XICommon.Primorial(zI);
      Calc.NormN(zI);
      return;
    }
    int tI;
    Common.InitNAdd(1, "Primorial-tI", out tI);
    for(int i=0; i<Common.nList[zI].Rs; i++) {
      for(int j=0; j<Common.nList[zI].Cs; j++) {
        Calc.SetToN(Common.nList[zI].E[i,j], tI);
        XPCalLst.RIntSIN(tI);
        XICommon.Primorial(tI);
        Calc.SetToNM((MultiC)Common.nList[tI],
          Common.nList[zI].E[i,j]);
        // Each element is normalized in place after being copied back.
        XPCalLst.NormNM(Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(tI);
  }

  
  /// <summary>
  /// Applies XICommon.BinoS to the values in slots zI and xI. For two scalars both slots are
  /// converted in place by XPCalLst.RIntSIN, so slot xI changes too. Equal-shaped matrices are
  /// handled element by element through two temporaries, and the results replace zI's elements.
  /// </summary>
  public static void BinoS(int xI, int zI) {
    int xrs = Common.nList[xI].Rs;
    int zrs = Common.nList[zI].Rs;
    int xms = Common.nList[xI].Cs;
    int zms = Common.nList[zI].Cs;
    if(xrs==0 && zrs==0) {
      XPCalLst.RIntSIN(zI);
      XPCalLst.RIntSIN(xI);
      XICommon.BinoS(Common.nList[zI], Common.nList[xI],
        Common.nList[zI]);
      Calc.NormN(zI);
      return;
    }
    if((xrs!=zrs) || (xms!=zms)) {
      MultiZD.ErrIncompatible();
      return;
    }
    int t1I;
    Common.InitNAdd(1, "BinoS-tI", out t1I);
    int t2I;
    Common.InitNAdd(1, "BinoS-t2I", out t2I);
    
    for(int i=0; i<zrs; i++) {
      for(int j=0; j<zms; j++) {
        Calc.SetToN(Common.nList[zI].E[i,j], t1I);
        Calc.SetToN(Common.nList[xI].E[i,j], t2I);
        XPCalLst.RIntSIN(t1I);
        XPCalLst.RIntSIN(t2I);
        // The target element's C field is set to 0 before XICommon.BinoS writes into it.
        Common.nList[zI].E[i,j].C = 0;
        XICommon.BinoS(Common.nList[t1I], Common.nList[t2I],
          Common.nList[zI].E[i,j]);
        XPCalLst.NormNM(Common.nList[zI].E[i,j]);
      }
    }
    Common.LDelete(t2I);
    Common.LDelete(t1I);
  }

}
}
