/*
 * Binds sp_LivroFiscalServicoPrestado to one script name; parameters and execution come entirely
 * from the base class.
 */
using Obberel.DI;

namespace GaldeZa.DI.Script
{
    public class sp0041_LivroFiscalServicoPrestado : TaxOneStoredProcedure
	{
        public sp0041_LivroFiscalServicoPrestado() : base("sp_LivroFiscalServicoPrestado", new string[] { "sp0041_LivroFiscalServicoPrestado" })
        {
		}
	}
}
