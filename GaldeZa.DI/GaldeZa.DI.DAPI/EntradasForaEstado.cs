/*
 * Builds fixed-layout lines from the entry movements held by the injected IDapiStore. There is one
 * line for each pair of operation category and value column that has matching movements, followed
 * by one totalizer line per column. For each of the nine categories, Append filters the movements
 * by the CFOP set that ConstantesDapi.ForaDoEstadoEntradas returns for that category. For each of
 * the eleven columns, it sums the property that column reads, sometimes only over movements whose
 * CST ends with a code from a ConstantesDapi set. The six field objects are registered once in the
 * constructor and are shared across lines. Before each AppendLine, Append overwrites all six with
 * the current entity IE, the period dates, the category, the column and the sum.
 */
using System.Linq;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

using GaldeZa.Tipos;


namespace GaldeZa.DI.DAPI
{
	/// <summary>
	/// Works through both interfaces and the RegistroDapi base. Output is produced only through
	/// Append, which needs the store to already hold movements, the entity and the period dates
	/// when it is called.
	/// </summary>
	public class EntradasForaEstado : RegistroDapi, IRegistroMovimentoGia, IRegistroGia
	{
		/// <summary>
		/// Source of every value written: entry movements, the entity whose IE fills the first
		/// field, and the start and end dates. It is read only inside Append, so its contents may
		/// change between calls.
		/// </summary>
		private readonly IDapiStore _dapiStore;

		/// <summary>
		/// Operation categories, each assigned to the line field of a written line. Append uses
		/// nine of them as categories, plus TotalizadorFora for the total lines; TotalGeral is not
		/// referenced in Append.
		/// </summary>
		public enum TipoOreracaoEntradaForaEstado
		{
			ComprasFora = 26,
			TransferenciasFora = 27,
			DevolucaoFora = 28,
			EnergiaEletricaFora = 29,
			ComunicacaoFora = 30,
			TransporteFora = 31,
			AtivoPermanenteFora = 32,
			UsoConsumoFora = 33,
			OutrasFora = 34,
			TotalizadorFora = 35,
			TotalGeral = 43
		}

		/// <summary>
		/// Value columns, each assigned to the column field. Every category in Append lists all
		/// eleven, in declaration order, so a category with movements produces eleven lines in this
		/// order.
		/// </summary>
		public enum ValorFiscalEntradaForaEstado
		{
			ValorContabil = 1,
			BaseCalculo = 2,
			ImpostoCreditado = 3,
			ImpostoSemAproveitamentoCredito = 4,
			Isentas = 5,
			NaoTributadas = 6,
			Reduzida = 7,
			Diferidas = 8,
			Suspensas = 9,
			Substituicao = 10,
			Outras = 11
		}

		/// <summary>
		/// Passes the record code to the base, stores the store and registers the fields. There is
		/// no null check on dapiStore, so a null store only fails when Append dereferences it.
		/// </summary>
		public EntradasForaEstado(IDapiStore dapiStore)
			: base("10")
		{
			_dapiStore = dapiStore;

			// Runs after the field initializers below, which C# executes before the constructor
			// body, so all six field objects already exist when they are registered.
			AddFields();
		}

		/// <summary>
		/// The six fields are reused for every line Append writes. Each loop iteration overwrites
		/// all of them, so no value carries over from the previous line.
		/// </summary>
		private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);
		private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia", true, 8);
		private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia");
		private readonly NumericoCodigoIdentificacaoDmaBa _linha = new NumericoCodigoIdentificacaoDmaBa("Linha", 3);
		private readonly NumericoCodigoIdentificacaoDmaBa _coluna = new NumericoCodigoIdentificacaoDmaBa("Coluna", 2);
		/// <summary>
		/// Holds the decimal sum computed by the switch in Append. The constructor arguments fix
		/// its width and decimal places for the written value.
		/// </summary>
		private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 15, true, true, 2);

		/// <summary>
		/// Registers the six shared fields with the base record, in the order listed; Append only
		/// changes their values afterwards.
		/// </summary>
		private void AddFields()
		{
			AddField(_inscricaoEstadual);
			AddField(_anoMesDia);
			AddField(_diaInical);
			AddField(_linha);
			AddField(_coluna);
			AddField(_valor);
		}

		/// <summary>
		/// Makes two passes. The first writes up to 99 category lines (9 categories × 11 columns)
		/// from CFOP-filtered movements. The second writes up to 11 totalizer lines from interstate
		/// movements. Sums use LINQ Sum, so an empty filter yields 0 rather than skipping the line.
		/// </summary>
		public override void Append(IStringBuilder stringBuilder)
		{
			// Materialised once with ToList, so the store is queried a single time and the list
			// can be filtered repeatedly by every category, column and total below.
			var movimentos = _dapiStore.ObterMovimentosEntrada().ToList();

			// Table of nine categories. Within a category, every column carries the same CFOP set,
			// so changing a category's CFOPs means changing all eleven entries. The first entry
			// also supplies the column order for the totals pass.
			var tupleList = new[]
			{
				new
				{
					TipoOperacao = TipoOreracaoEntradaForaEstado.ComprasFora,
					Detalhamentos = new[]
					{
						new { TipoValor = ValorFiscalEntradaForaEstado.ValorContabil, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.BaseCalculo, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoCreditado, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoSemAproveitamentoCredito, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Isentas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.NaoTributadas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Reduzida, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Diferidas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Suspensas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Substituicao, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Outras, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras) }
					}
				},
				new
				{
					TipoOperacao = TipoOreracaoEntradaForaEstado.TransferenciasFora,
					Detalhamentos = new[]
					{
						new { TipoValor = ValorFiscalEntradaForaEstado.ValorContabil, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias) },
						new { TipoValor = ValorFiscalEntradaForaEstado.BaseCalculo, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoCreditado, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoSemAproveitamentoCredito, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Isentas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias) },
						new { TipoValor = ValorFiscalEntradaForaEstado.NaoTributadas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Reduzida, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Diferidas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Suspensas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Substituicao, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Outras, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias) }
					}
				},
				new
				{
					TipoOperacao = TipoOreracaoEntradaForaEstado.DevolucaoFora,
					Detalhamentos = new[]
					{
						new { TipoValor = ValorFiscalEntradaForaEstado.ValorContabil, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.BaseCalculo, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoCreditado, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoSemAproveitamentoCredito, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Isentas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.NaoTributadas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Reduzida, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Diferidas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Suspensas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Substituicao, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Outras, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes) }
					}
				},
				new
				{
					TipoOperacao = TipoOreracaoEntradaForaEstado.EnergiaEletricaFora,
					Detalhamentos = new[]
					{
						new { TipoValor = ValorFiscalEntradaForaEstado.ValorContabil, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica) },
						new { TipoValor = ValorFiscalEntradaForaEstado.BaseCalculo, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoCreditado, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoSemAproveitamentoCredito, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Isentas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica) },
						new { TipoValor = ValorFiscalEntradaForaEstado.NaoTributadas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Reduzida, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Diferidas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Suspensas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Substituicao, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Outras, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica) }
					}
				},
				new
				{
					TipoOperacao = TipoOreracaoEntradaForaEstado.ComunicacaoFora,
					Detalhamentos = new[]
					{
						new { TipoValor = ValorFiscalEntradaForaEstado.ValorContabil, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.BaseCalculo, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoCreditado, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoSemAproveitamentoCredito, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Isentas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.NaoTributadas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Reduzida, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Diferidas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Suspensas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Substituicao, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Outras, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes) }
					}
				},
				new
				{
					TipoOperacao = TipoOreracaoEntradaForaEstado.TransporteFora,
					Detalhamentos = new[]
					{
						new { TipoValor = ValorFiscalEntradaForaEstado.ValorContabil, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.BaseCalculo, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoCreditado, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoSemAproveitamentoCredito, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Isentas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.NaoTributadas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Reduzida, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Diferidas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Suspensas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Substituicao, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Outras, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes) }
					}
				},
				new
				{
					TipoOperacao = TipoOreracaoEntradaForaEstado.AtivoPermanenteFora,
					Detalhamentos = new[]
					{
						new { TipoValor = ValorFiscalEntradaForaEstado.ValorContabil, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob) },
						new { TipoValor = ValorFiscalEntradaForaEstado.BaseCalculo, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoCreditado, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoSemAproveitamentoCredito, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Isentas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob) },
						new { TipoValor = ValorFiscalEntradaForaEstado.NaoTributadas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Reduzida, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Diferidas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Suspensas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Substituicao, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Outras, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob) }
					}
				},
				new
				{
					TipoOperacao = TipoOreracaoEntradaForaEstado.UsoConsumoFora,
					Detalhamentos = new[]
					{
						new { TipoValor = ValorFiscalEntradaForaEstado.ValorContabil, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo) },
						new { TipoValor = ValorFiscalEntradaForaEstado.BaseCalculo, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoCreditado, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoSemAproveitamentoCredito, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Isentas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo) },
						new { TipoValor = ValorFiscalEntradaForaEstado.NaoTributadas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Reduzida, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Diferidas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Suspensas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Substituicao, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Outras, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo) }
					}
				},
				new
				{
					TipoOperacao = TipoOreracaoEntradaForaEstado.OutrasFora,
					Detalhamentos = new[]
					{
						new { TipoValor = ValorFiscalEntradaForaEstado.ValorContabil, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.BaseCalculo, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoCreditado, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.ImpostoSemAproveitamentoCredito, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Isentas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.NaoTributadas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Reduzida, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Diferidas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Suspensas, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Substituicao, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras) },
						new { TipoValor = ValorFiscalEntradaForaEstado.Outras, Cfops = ConstantesDapi.ForaDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras) }
					}
				}
			};
			// Read once and reused. Its IE is stripped with NoSimbols on every line, so each line
			// carries the same inscription.
			var entidade = _dapiStore.Entidade;

			// Category order, then column order, is the order lines are written. For example,
			// ComprasFora's eleven lines all come before any TransferenciasFora line.
			foreach (var tuple in tupleList)
			{
				foreach (var detalhamento in tuple.Detalhamentos)
				{
					// Keeps only the movements whose CFOP is in this column's set. Because all
					// columns of a category share one set, this list is the same for every column
					// of that category.
					var movimentosEntrada1 = movimentos.SomenteComCfops(detalhamento.Cfops).ToList();

					// A category with no matching movements writes no lines at all. A category
					// with at least one movement writes all eleven columns, even those that sum to
					// 0.
					if (movimentosEntrada1.IsEmpty())
						continue;

					_inscricaoEstadual.Value = entidade.IE.NoSimbols();
					// The end date goes into the AnoMesDia field and the start date into the day
					// field, so both dates of the period appear on every line.
					_anoMesDia.Value = _dapiStore.DataFinal;
					_diaInical.Value = _dapiStore.DataInicio;
					// The line field receives the category member and the column field the value
					// member. Which number ends up written is decided by those field classes.
					_linha.Value = tuple.TipoOperacao;
					_coluna.Value = detalhamento.TipoValor;

					// Sum of ValorIcmsOutras over movements whose CST ends with a code in
					// CstDifereridas. It is computed for every column but read only by the
					// Diferidas case. Matching is by suffix, so a CST "140" matches a listed code
					// "40".
					var valor = movimentosEntrada1.Where(c => ConstantesDapi.CstDifereridas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);

					// Picks which movement property to sum and which CST filter to apply for this
					// column. Isentas, NaoTributadas and Reduzida all sum ValorIcsmIsentas, and
					// Diferidas, Suspensas, Substituicao and Outras all sum ValorIcmsOutras, so
					// these columns differ only by their CST filters.
					switch (detalhamento.TipoValor)
					{
						// Unfiltered by CST. For example, two movements with ValorContabil 100.00
						// and 250.50 give 350.50 in this column.
						case ValorFiscalEntradaForaEstado.ValorContabil:
							_valor.Value = movimentosEntrada1.Sum(c => c.ValorContabil);
							break;
						case ValorFiscalEntradaForaEstado.BaseCalculo:
							_valor.Value = movimentosEntrada1.Sum(c => c.BaseIcms);
							break;
						case ValorFiscalEntradaForaEstado.ImpostoCreditado:
							_valor.Value = movimentosEntrada1.Sum(c => c.ValorIcms);
							break;
						// Always written as zero, whatever the movements hold.
						case ValorFiscalEntradaForaEstado.ImpostoSemAproveitamentoCredito:
							_valor.Value = 0m;
							break;
						// Includes only movements whose CST ends with a code in CstIsentas.
						case ValorFiscalEntradaForaEstado.Isentas:
							_valor.Value = movimentosEntrada1.Where(c => ConstantesDapi.CstIsentas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcsmIsentas);
							break;
						// Uses the opposite test from the cases around it. It sums
						// ValorIcsmIsentas over movements whose CST ends with none of the codes in
						// CstIsencaoReducao.
						case ValorFiscalEntradaForaEstado.NaoTributadas:
							_valor.Value = movimentosEntrada1.Where(c => !ConstantesDapi.CstIsencaoReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcsmIsentas);
							break;
						// Includes only CST suffixes in CstReducao, but sums the same
						// ValorIcsmIsentas property as the two previous columns.
						case ValorFiscalEntradaForaEstado.Reduzida:
							_valor.Value = movimentosEntrada1.Where(c => ConstantesDapi.CstReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcsmIsentas);
							break;
						// Reuses the deferred sum computed before the switch.
						case ValorFiscalEntradaForaEstado.Diferidas:
							_valor.Value = valor;
							break;
						// Sums ValorIcmsOutras over movements whose CST ends with a code in
						// CstSuspensas.
						case ValorFiscalEntradaForaEstado.Suspensas:
							_valor.Value = movimentosEntrada1.Where(c => ConstantesDapi.CstSuspensas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);
							break;
						// Sums ValorIcmsOutras over movements whose CST ends with a code in
						// CstSubstituicao.
						case ValorFiscalEntradaForaEstado.Substituicao:
							_valor.Value = movimentosEntrada1.Where(c => ConstantesDapi.CstSubstituicao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);
							break;
						// Excludes movements whose CST ends with any code in
						// CstSuspensaoDiferimentoSubstituicaoTributaria and sums ValorIcmsOutras
						// over the rest. For example, movements of 30 and 70 where only the 70 has
						// a listed suffix give 30.
						case ValorFiscalEntradaForaEstado.Outras:
							_valor.Value = movimentosEntrada1.Where(c => !ConstantesDapi.CstSuspensaoDiferimentoSubstituicaoTributaria.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);
							break;
					}

					// Every path through the switch assigns the value field, so AppendLine is
					// called only after all six fields have been set for this line.
					AppendLine(stringBuilder);
				}
			}

			// Only the first category's column list is used here, for its column order; its CFOP
			// set plays no part in the totals. The array literal above has nine entries, so the
			// result is never null here.
			var tupleList2 = tupleList.FirstOrDefault();

			if (tupleList2 != null)
				foreach (var detalhamento in tupleList2.Detalhamentos)
				{
					// The totals depend on the whole movement list, not on any CFOP set. If the
					// store returned no movements, no total lines are written; otherwise all
					// eleven are written, even when no movement is interstate and every sum is 0.
					if (movimentos.IsEmpty())
						continue;

					_inscricaoEstadual.Value = entidade.IE.NoSimbols();
					_anoMesDia.Value = _dapiStore.DataFinal;
					_diaInical.Value = _dapiStore.DataInicio;
					// The same line value is used for every total line; only the column changes
					// across the eleven iterations.
					_linha.Value = TipoOreracaoEntradaForaEstado.TotalizadorFora;
					_coluna.Value = detalhamento.TipoValor;

					// The same deferred sum as in the category pass, except that it applies the
					// CstDifereridas filter first and then keeps only movements accepted by
					// SomenteEntradasInterestaduais.
					var valor = movimentos.Where(c => ConstantesDapi.CstDifereridas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasInterestaduais().Sum(c => c.ValorIcmsOutras);

					switch (detalhamento.TipoValor)
					{
						// Each total applies SomenteEntradasInterestaduais to the full movement
						// list instead of a CFOP filter. A total therefore equals the sum of the
						// category lines only when both filters select the same movements.
						case ValorFiscalEntradaForaEstado.ValorContabil:
							_valor.Value = movimentos.SomenteEntradasInterestaduais().Sum(c => c.ValorContabil);
							break;
						case ValorFiscalEntradaForaEstado.BaseCalculo:
							_valor.Value = movimentos.SomenteEntradasInterestaduais().Sum(c => c.BaseIcms);
							break;
						case ValorFiscalEntradaForaEstado.ImpostoCreditado:
							_valor.Value = movimentos.SomenteEntradasInterestaduais().Sum(c => c.ValorIcms);
							break;
						case ValorFiscalEntradaForaEstado.ImpostoSemAproveitamentoCredito:
							_valor.Value = 0m;
							break;
						// The CST filters mirror the category pass: the CST test runs first, then
						// the interstate filter, then the sum of the same property.
						case ValorFiscalEntradaForaEstado.Isentas:
							_valor.Value = movimentos.Where(c => ConstantesDapi.CstIsentas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasInterestaduais().Sum(c => c.ValorIcsmIsentas);
							break;
						// As in the category pass, this keeps movements whose CST ends with none
						// of the CstIsencaoReducao codes.
						case ValorFiscalEntradaForaEstado.NaoTributadas:
							_valor.Value = movimentos.Where(c => !ConstantesDapi.CstIsencaoReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasInterestaduais().Sum(c => c.ValorIcsmIsentas);
							break;
						case ValorFiscalEntradaForaEstado.Reduzida:
							_valor.Value = movimentos.Where(c => ConstantesDapi.CstReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasInterestaduais().Sum(c => c.ValorIcsmIsentas);
							break;
						// Reuses the interstate deferred sum computed before this switch.
						case ValorFiscalEntradaForaEstado.Diferidas:
							_valor.Value = valor;
							break;
						case ValorFiscalEntradaForaEstado.Suspensas:
							_valor.Value = movimentos.Where(c => ConstantesDapi.CstSuspensas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasInterestaduais().Sum(c => c.ValorIcmsOutras);
							break;
						case ValorFiscalEntradaForaEstado.Substituicao:
							_valor.Value = movimentos.Where(c => ConstantesDapi.CstSubstituicao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasInterestaduais().Sum(c => c.ValorIcmsOutras);
							break;
						// Excludes the suspension, deferral and substitution codes, then restricts
						// to interstate movements before summing ValorIcmsOutras.
						case ValorFiscalEntradaForaEstado.Outras:
							_valor.Value = movimentos.Where(c => !ConstantesDapi.CstSuspensaoDiferimentoSubstituicaoTributaria.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasInterestaduais().Sum(c => c.ValorIcmsOutras);
							break;
					}

					// One total line per column, written in the first category's column order
					// after all category lines.
					AppendLine(stringBuilder);
				}
		}
	}
}
