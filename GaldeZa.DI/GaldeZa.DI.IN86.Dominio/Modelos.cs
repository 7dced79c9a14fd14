/*
 * Document model codes held as string constants, so leading zeros such as "03" survive. Because
 * they are const, their values are copied into calling assemblies at compile time.
 */
namespace GaldeZa.DI.IN86.Dominio
{
    public static class Modelos
    {
        public const string AutorizacaoCarregamentoTransporteModelo = "24";
        public const string DespachoTransporte = "17";
        public const string ManifestoDeCarga = "25";
        public const string NotaFiscalEntrada = "03";
        public const string OrdemColetaCarga = "20";
        public const string CupomFiscalEletronicoCFeECF = "60";
        public const string BilhetePassagemEletronico = "63";
    }
}
