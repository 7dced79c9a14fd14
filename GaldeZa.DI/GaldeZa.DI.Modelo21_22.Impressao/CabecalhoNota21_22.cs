using System;

namespace GaldeZa.DI.Modelo21_22.Impressao
{
    /// <summary>O cabeçalho da nota modelo 21/22 impressa (fonte "CabecalhoNota21_22" do layout): o prestador (a entidade), a nota de saída
    /// e o tomador.</summary>
    public class CabecalhoNota21_22
    {
        public string NomeEntidade { get; set; }
        public string EnderecoEntidade { get; set; }
        public string CidadeEntidade { get; set; }
        public string CNPJEntidade { get; set; }
        public string IEEntidade { get; set; }
        public string IMEntidade { get; set; }
        public string CEPEntidade { get; set; }
        public string FoneEntidade { get; set; }
        public int NumeroNota { get; set; }
        public DateTime DataEmissao { get; set; }
        public string DataVencimento { get; set; }
        public string Serie { get; set; }
        public string CFOP { get; set; }
        public string CFOPDescrip { get; set; }
        public string ChaveHash { get; set; }
        public string Observacoes { get; set; }
        public string ObservacoesFiscais { get; set; }
        public string Titulo { get; set; }
        public string Modelo { get; set; }
        public string Situacao { get; set; }
        public string Logotipo { get; set; }
        public string FormaPagamento { get; set; }
        public string NomeTomador { get; set; }
        public string EnderecoTomador { get; set; }
        public string CidadeTomador { get; set; }
        public string CEPTomador { get; set; }
        public string IETomador { get; set; }
        public string CFFCNPJTomador { get; set; }
        public string FoneTomador { get; set; }
    }

    /// <summary>Uma linha da nota modelo 21/22 impressa (fonte "LinhasNota21_22"): o item, o total e o ICMS da linha.</summary>
    public class LinhaNota21_22
    {
        public string CodigoItem { get; set; }
        public string DescricaoItem { get; set; }
        public decimal TotalLinha { get; set; }
        public decimal BaseICMS { get; set; }
        public decimal AliquotaICMS { get; set; }
    }
}
