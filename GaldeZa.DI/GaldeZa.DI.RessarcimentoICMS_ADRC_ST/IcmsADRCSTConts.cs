/*
 * Shared codes for the ressarcimento filters: CFOP leading digits compared as string prefixes and
 * Simples Nacional status values compared as ints.
 */
namespace GaldeZa.DI.RessarcimentoICMS_ADRC_ST
{
    public static class IcmsADRCSTConts
    {
		public static string CFOPConsumidorFinal = "5";
        public static string CFOPOutrosEstados = "6";
        public static string CFOPOutrosEstadoDevolucao = "2";
        public static int NaoOptanteSimplesNacional = 2;
        public static string CFOPInterno = "5";
        public static int SimplesNacionalNaoInformado = 0;
        public static int SimplesNacionalNaoOptante = 0;
    }
}
