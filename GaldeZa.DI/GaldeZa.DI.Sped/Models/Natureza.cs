namespace GaldeZa.DI.Sped
{
    /// <summary>Natureza da operação de um estabelecimento: registro 0400.</summary>
    public class Natureza
    {
        public int EstabecimentoId { get; set; }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string ClasseOperacao { get; set; }
    }
}
