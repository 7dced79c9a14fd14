/*
 * Registers a database script whose procedure name and single script file name are both
 * DropTableIfExists, through the TaxOneStoredProcedure base.
 */
using Obberel.DI;

namespace GaldeZa.DI.Nfse.Scripts
{
    public class DropTableIfExists : TaxOneStoredProcedure
    {
        public DropTableIfExists() : base(Defintion.Name, new[] { Defintion.Name }) { }
        
        public struct Defintion {
            public const string Name = "DropTableIfExists";
        }
    }
}
