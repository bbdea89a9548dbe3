/*
 * Holds one row of the sys.objects lookup in ExecSql: object name, schema and type code.
 */
using System;

namespace Beltaro.ServicePack.Classes
{
    public class clsObjects
    {
        public string NameObject { get; set; }
        public string NameSchema { get; set; }
        public string Type { get; set; }
    }
}
