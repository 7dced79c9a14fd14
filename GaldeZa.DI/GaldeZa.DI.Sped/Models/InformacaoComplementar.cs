namespace GaldeZa.DI.Sped
{
    /// <summary>Informação complementar do documento fiscal: registros 0450 e 0455.</summary>
    public class InformacaoComplementar
    {
        public int EstabelecimentoId { get; set; }
        public string Codigo { get; set; }
        public string Texto { get; set; }
        public string Norma { get; set; }
        public string NumeroDI { get; set; }
    }
}
