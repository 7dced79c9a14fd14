namespace GaldeZa.DI.Sped
{
    /// <summary>Unidade de medida de um estabelecimento: registro 0190.</summary>
    public class Unidade
    {
        public int EstabelecimentoId { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
