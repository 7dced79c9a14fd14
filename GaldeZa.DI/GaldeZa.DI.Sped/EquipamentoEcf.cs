/*
 * Holds one fiscal printer record as public fields with no logic and no validation.
 */
namespace GaldeZa.DI.Sped
{
    public class EquipamentoEcf
    {
        public int Codigo;
        public int NumeroCaixa;
        public int EstabelecimentoId;
        public string CodigoModelo;
        public string ModeloEquipamento;
        public string ModeloDocumento;
        public string NumeroSerie;
    }
}
