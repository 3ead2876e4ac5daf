/*
 * Orders Movie objects by the text of their Type using the Windows logical string comparison, in
 * which digits inside names compare by numeric value.
 */
namespace SolmeTo 
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
 


    class MovieTypeComparer : IComparer 
    {
        [DllImport("Shlwapi.dll", CharSet = CharSet.Unicode)]
            public static extern int StrCmpLogicalW(String st1, String st2);

        public int Compare(Object x, Object y) 

        {
            return StrCmpLogicalW(((Movie)x).Type.ToString(), ((Movie)y).Type.ToString());
        

        }
		}
}
