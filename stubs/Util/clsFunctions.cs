// Stand-in for the maker's Util library (clsFunctions), which can't be had here: only UnZipFiles, which
// hands the work to SharpZipLib.
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;

namespace Util.Classes
{
    public class clsFunctions
    {
        /// <summary>
        /// Extracts a password-protected zip into strOutputFolder, keeping each entry's folders. With a
        /// file name only the entries of that name are extracted; with an empty one, all of them.
        /// </summary>
        public void UnZipFiles(string strZipPathAndFile, string strOutputFolder, string strFileName, string strPassword)
        {
            string filter = string.IsNullOrEmpty(strFileName) ? null : "(^|/)" + Regex.Escape(strFileName) + "$";
            new FastZip { Password = strPassword }.ExtractZip(strZipPathAndFile, strOutputFolder, filter);
        }
    }
}
