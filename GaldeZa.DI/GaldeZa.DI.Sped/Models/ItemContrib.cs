namespace GaldeZa.DI.Sped
{
    /// <summary>Item da EFD Contribuições como vem da tabela de itens: registros 0200, C180, C190 e afins.</summary>
    public class ItemContrib
    {
        public string Computador { get; set; }
        public string Item { get; set; }
        public string Descricao { get; set; }
        public string CodBarras { get; set; }
        public string Unidade { get; set; }
        public string TipoItem { get; set; }
        public string Ncm { get; set; }
        public string ExIPI { get; set; }
        public string CodGenero { get; set; }
        public string CodigoServicoFornecimento { get; set; }
        public string CodigoAtividadeEconomica { get; set; }
        public decimal AliqICMS { get; set; }
        public string CodCombustivel { get; set; }
        public string CodigoTabelaBebidas { get; set; }
        public string CodigoGrupoBebidas { get; set; }
        public string MarcaComercialBebidas { get; set; }
    }
}
