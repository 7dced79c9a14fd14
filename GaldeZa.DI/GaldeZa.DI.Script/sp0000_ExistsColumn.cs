/*
 * Parameterless wrapper whose procedure name, sp_ExistsColumn, differs from the class name given
 * as its sole array entry.
 */
namespace GaldeZa.DI.Script
{
    using Obberel.DI;

    public class sp0000_ExistsColumn : TaxOneStoredProcedure
    {
        public sp0000_ExistsColumn()
            : base("sp_ExistsColumn", new string[] { "sp0000_ExistsColumn" })
        {
        }
    }
}
