/*
 * Parameterless procedure wrapper whose base receives the same name as both procedure name and
 * sole array entry.
 */
namespace GaldeZa.DI.Script
{
    using Obberel.DI;

    public class Sp_MovBacenCredenciadores : TaxOneStoredProcedure
    {
        public Sp_MovBacenCredenciadores()
            : base("Sp_MovBacenCredenciadores", new string[] { "Sp_MovBacenCredenciadores" })
        {
        }
    }
}
