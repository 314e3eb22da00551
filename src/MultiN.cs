using System;

namespace MyNamespace
{
   /// <summary>
   /// A value of the variable list Common.nList: a MultiZ with its name.
   /// </summary>
   public class MultiN : MultiZ
   {
      public string Nm;

      public MultiN( string name ) : base(1) { Nm = name; }
   }
}
