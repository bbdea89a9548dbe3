/*
 * Reads destination folders from an XML file; each PastaDestino element anywhere in it becomes one
 * entry named by its Pasta child.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Beltaro.ServicePack.Classes
{
    public class clsPastaDestino
    {        

        public string Pasta { get; set; }

        public static IEnumerable<clsPastaDestino> GetPastaDestino(string strArquivoServicePack)
        {

            // The query is deferred: the file is loaded on each enumeration, and an element
            // without Pasta throws NullReferenceException when it is reached.
            return from sp in XDocument.Load(strArquivoServicePack).Descendants("PastaDestino")
                   select new clsPastaDestino
                   {
                       Pasta = sp.Element("Pasta").Value
                   };
        }
    }
}
