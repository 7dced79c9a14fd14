/*
 * A plain data carrier for a production movement, with no database attributes. It combines the
 * entity, a production order and its dates, the consumed and produced items with quantities, and a
 * participant's registration and address details. Regions group the properties by topic, but the
 * BPName region also holds quantities and enum classifiers such as BlocoK and
 * TipoMovimentoProduto.
 */
using GaldeZa.DI.SpedFiscal.BlocoKImport;
using System;

namespace GaldeZa.DI.Sped.Models
{
	public class MovimentoProducao
	{
		#region Chave
		public int EntidadeId { get; set; }
		#endregion

		#region TAP_EMPRESA
		public string InscricaoEstadual { get; set; }
		public string Cnpj { get; set; }
		public string Computador { get; set; }
		public string Usuario { get; set; }
		#endregion

		#region NumeroOP
		public string NumeroOP { get; set; }
		public DateTime DataInicioOP { get; set; }
		public DateTime DataFimOP { get; set; }
		public DateTime DataSaidaInsumo { get; set; }
		#endregion

		#region ItemCode
        public string ItemCodeInsumo { get; set; }
		public string ItemNameInsumo { get; set; }
		public string ItemCodeProduzido { get; set; }
		public string ItemNameProduzido { get; set; }
		public string CodItemSub { get; set; }
		#endregion

		#region BPName
		public decimal SaldoItem { get; set; }
		public int BaseRef { get; set; }
		public int TransType { get; set; }
		/// <summary>
		/// QtdProduzida and QtdConsumida are decimals, so fractional quantities are kept exactly.
		/// </summary>
		public decimal QtdProduzida { get; set; }
		public decimal QtdConsumida { get; set; }
		public int TipoItem { get; set; }
		public IndicadorEstoqueEnum IndicadorEstoque { get; set; }
		public string CodigoParticipante { get; set; }
		public string NomeParticipante { get; set; }
		public string BPCNPJ { get; set; }
		public string BPCPF { get; set; }
		public string SUFRAMA { get; set; }
		public string BPIE { get; set; }
		public string UF { get; set; }
		public string PkAddres { get; set; }
		public string Municipio { get; set; }
		public string Endereco { get; set; }
		public string Numero { get; set; }
		public string Complemento { get; set; }
		public string Bairro { get; set; }
		public string Cep { get; set; }
		public string Pais { get; set; }
		public string CodIBGE { get; set; }
		public string BPCode { get; set; }
		public string ItemCodeSaldo { get; set; }
		public int BaseLine { get; set; }
		public TipoOrdemProducaoEnum TipoOp { get; set; }
		/// <summary>
		/// BlocoK and TipoMovimentoProduto are nullable, so null means not set. IndicadorEstoque
		/// and TipoOp always hold a value and default to 0.
		/// </summary>
		public BlocoKEnum? BlocoK { get; set; }
		public string Tipo { get;  set; }
		public bool MovimentoFechato { get; set; }
        public TipoMovimentoProdutoEnum? TipoMovimentoProduto { get; set; }
		#endregion

	}
}
