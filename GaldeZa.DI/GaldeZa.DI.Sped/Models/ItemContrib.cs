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
        /// <summary>Natureza da receita do item (tabelas 4.3.10 a 4.3.17), que o NaturezaReceitaRepositorioNovo lê.</summary>
        public string NatRec { get; set; }
        public int CodigoClassificacaoItem { get; set; }
        /// <summary>O estabelecimento do item, que o ContribStore marca ao ler a tabela de itens; o bloco P o filtra por ele.</summary>
        [LinqToDB.Mapping.NotColumn] public int EstabelecimentoId { get; set; }
        /// <summary>O código do item (Item) e o NCM (Ncm) com os nomes que o bloco P usa.</summary>
        [LinqToDB.Mapping.NotColumn] public string Codigo { get => Item; set => Item = value; }
        [LinqToDB.Mapping.NotColumn] public string CodigoNcm { get => Ncm; set => Ncm = value; }
    }
}
