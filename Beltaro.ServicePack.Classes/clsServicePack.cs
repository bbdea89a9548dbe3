/*
 * Reads service-pack version details from an XML file; each Versao element anywhere in it yields
 * one object whose eight properties are taken as text from child elements of the same names.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Beltaro.ServicePack.Classes
{
    public class clsServicePack
    {
        public string BuildSP { get; set; }
        public string ParametroSP { get; set; }
        public string SP { get; set; }
        public string SPCompleto { get; set; }
        public string VersaoSP { get; set; }
        public string VersaoSPAno { get; set; }
        public string VersaoSPCompleto { get; set; }
        public string VersaoSPMes { get; set; }

        public static IEnumerable<clsServicePack> GetServicePack(string strArquivoServicePack)
        {
            // The query is deferred, so the file is loaded again on each enumeration, and values
            // are kept as strings without parsing. If any of the eight children is missing,
            // enumeration throws NullReferenceException at that element.
            return from sp in XDocument.Load(strArquivoServicePack).Descendants("Versao")
                   select new clsServicePack
                   {
                       SPCompleto = sp.Element("SPCompleto").Value,
                       VersaoSPCompleto = sp.Element("VersaoSPCompleto").Value,
                       SP = sp.Element("SP").Value,
                       VersaoSP = sp.Element("VersaoSP").Value,
                       VersaoSPMes = sp.Element("VersaoSPMes").Value,
                       VersaoSPAno = sp.Element("VersaoSPAno").Value,
                       BuildSP = sp.Element("BuildSP").Value,
                       ParametroSP = sp.Element("ParametroSP").Value,                  
                   };
        }
    }
}
