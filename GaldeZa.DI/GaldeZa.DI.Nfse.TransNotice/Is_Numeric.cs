/*
 * Registers the Is_Numeric database script, passing one constant as both its procedure name and
 * its only file name.
 */
using Obberel.DI;

namespace GaldeZa.DI.Nfse.TransNotice
{
    public class Is_Numeric : TaxOneStoredProcedure
    {
        public Is_Numeric() : base(Defintion.Name, new[] { Defintion.Name }) { }
        
        public struct Defintion {
            public const string Name = "Is_Numeric";
        }
    }
}
