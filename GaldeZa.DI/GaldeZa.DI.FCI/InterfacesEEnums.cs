/*
 * Enumerations for FCI item loading and for calculation and cost origins, plus a store interface
 * carrying the entity and the FCI file.
 */
using System.ComponentModel;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.FCI
{
	/// <summary>
	/// ItemFilho is an alias with value 0, equal to Filial, and has no Description of its own.
	/// </summary>
	public enum DepositoItemEstruturaEnum
	{
		[Description("Filial")]
		Filial,
		[Description("Estrutura")]
		Estrutura,
		ItemFilho = Filial
	}
	public interface IStoreFci
	{
		Entidade Entidade { get; set; }

		ArquivoFci ArquivoFci { get; set; }
	}
	public enum ItemCarregadoOpcaoEnum
	{
		[Description("Nenhum")]
		Nenhum,
		[Description("Itens Com FCI")]
		ItensComFCI,
		[Description("Itens Sem FCI")]
		ItensSemFCI,
		[Description("Itens Com ou Sem FCI")]
		ItensComOuSemFCI
	}
	/// <summary>
	/// The last three members are aliases: Interestadual is 1, Estadual 2 and ListaPreco 3,
	/// matching the three described origins.
	/// </summary>
	public enum OrigemCalculoEnum
	{
		[Description("Nenhuma")]
		OrigemNenhuma,
		[Description("Saídas Interestaduais")]
		OrigemVendaInterestaduais,
		[Description("Saídas Internas")]
		OrigemVendaInternas,
		[Description("Preço de venda")]
		OrigemPrecoVenda,
		Interestadual = OrigemVendaInterestaduais,
		Estadual = OrigemVendaInternas,
		ListaPreco = OrigemPrecoVenda
	}
	/// <summary>
	/// Each alias repeats a value from 1 to 6; for example, ValorCustomizado equals NotaEntradaII,
	/// 6. Only Nenhum, 0, has no second name.
	/// </summary>
	public enum OrigemCustoEnum
	{
		[Description("Nenhum")]
		Nenhum,
		[Description("Nota Entrada")]
		NotaEntrada,
		[Description("Item")]
		Item,
		[Description("Depósito Padrão Item")]
		DepositoItem,
		[Description("Depósito Padrão Filial")]
		DepositoPadrao,
		[Description("Depósito da Estrutura")]
		DepositoEstrutura,
		[Description("Nota Entrada II")]
		NotaEntradaII,
		CustoBrutoNota = NotaEntrada,
		CustoMercadoria = Item,
		CustoDepositoItem = DepositoItem,
		CustoDepositoFilial = DepositoPadrao,
		CustoDepositoEstrutura = DepositoEstrutura,
		ValorCustomizado = NotaEntradaII
	}
}
