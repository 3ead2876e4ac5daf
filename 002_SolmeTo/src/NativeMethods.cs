namespace SolmeTo
{
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// This class manages the Windows system calls.
    /// </summary>
    class NativeMethods
    {

        /**
      * This method returns the DVDID of a given volume
      * 
      * @param: string dvdDrive - Must be the drive letter of the disc follows by a   
      *  : and \, eg. "G:\".
      * @param: StringBuilder dvdid - empty to begin with. Will contain the ID upon return
      * @param: int cch - the length of the buffer (dvdid), which is 16
      * @return: bool - true if request succeeds
      **/
        [DllImport("ehuihlp.dll", CharSet = CharSet.Unicode)]
        public static extern bool GetDVDID(string dvdDrive, StringBuilder dvdid, int cch);
    }
}
