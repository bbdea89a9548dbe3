/*
 * Reads the released versions from an XML file, one entry for each VersaoLiberada element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Beltaro.ServicePack.Classes
{
    public class clsVersaoLiberada
    {        
        public int Versao { get; set; }

        public static IEnumerable<clsVersaoLiberada> GetVersaoLiberada(string strArquivoServicePack)
        {

            return from sp in XDocument.Load(strArquivoServicePack).Descendants("VersaoLiberada")
                   select new clsVersaoLiberada
                   {
                       // Convert.ToInt32 runs during enumeration, so a non-numeric Versao throws
                       // FormatException there; a missing Versao child throws
                       // NullReferenceException.
                       Versao = Convert.ToInt32(sp.Element("Versao").Value)
                   };
        }
}
}
