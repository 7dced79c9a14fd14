/*
 * Defines two table mappings. Ressarcimento holds a document line's item data, a second set of
 * fields suffixed ED, ICMS and ICMS-ST bases, rates and averaged unit values, and amounts such as
 * ValorRessarcir. Several of these values have Customizado counterparts stored beside them.
 * HistoricoPadrao is a keyed list of history codes with descriptions. Every property carries a
 * Field attribute naming its column, either as a literal or through nameof.
 */
using Obberel.DI.B1.Model;
using Obberel.DI.Infra.Attributes;
using Obberel.Framework.DB;
using System;

namespace GaldeZa.DI.Sped.Models
{
	/// <summary>
	/// The double-quoted name keeps TAP_RESSARCIMENTO's case. No FieldsName struct accompanies this
	/// class, so code that names columns must use the strings in these attributes.
	/// </summary>
	[Table(".\"TAP_RESSARCIMENTO\"")]
	public class Ressarcimento
	{
		/// <summary>
		/// Fields through CstIcms use literal column names equal to their property names, while
		/// from CFOP onward the names come from nameof. Either way each column matches its
		/// property, but only the nameof ones follow a rename.
		/// </summary>
		[Field("DocEntry")]
		public int DocEntry { get; set; }

		[Field("ObjectType")]
		public int ObjectType { get; set; }

		[Field("SequencialItem")]
		public int SequencialItem { get; set; }

		[Field("DataMov")]
		public DateTime DataMov { get; set; }
		[Field("Serie")]
		public string Serie { get; set; }

		[Field("Serial")]
		public int Serial { get; set; }

		[Field("ChaveAcesso")]
		public string ChaveAcesso { get; set; }

		/// <summary>
		/// Quantidade and ValorUnitario are decimals, kept apart from their ED counterparts
		/// QuantidadeED and ValorUnitarioED.
		/// </summary>
		[Field("Quantidade")]
		public decimal Quantidade { get; set; }

		[Field("ValorUnitario")]
		public decimal ValorUnitario { get; set; }

		[Field("Unidade")]
		public string Unidade { get; set; }

		[Field("CstIcms")]
		public string CstIcms { get; set; }

		[Field(nameof(CFOP))]
		public string CFOP { get; set; }

		[Field(nameof(ModeloED))]
		public string ModeloED { get; set; }

		[Field(nameof(SerialED))]
		public int SerialED { get; set; }

		[Field(nameof(SerieED))]
		public string SerieED { get; set; }

		[Field(nameof(DataMovED))]
		public DateTime DataMovED { get; set; }

		[Field(nameof(ParticipanteED))]
		public string ParticipanteED { get; set; }

		[Field(nameof(BPNameED))]
		public string BPNameED { get; set; }

		[Field(nameof(PaisED))]
		public string PaisED { get; set; }

		[Field(nameof(CNPJED))]
		public string CNPJED { get; set; }

		[Field(nameof(CPFED))]
		public string CPFED { get; set; }

		[Field(nameof(IEED))]
		public string IEED { get; set; }

		[Field(nameof(MunicipioED))]
		public string MunicipioED { get; set; }

		[Field(nameof(SUFRAMAED))]
		public string SUFRAMAED { get; set; }

		[Field(nameof(EnderecoED))]
		public string EnderecoED { get; set; }

		[Field(nameof(NumeroED))]
		public string NumeroED { get; set; }

		[Field(nameof(ComplementoED))]
		public string ComplementoED { get; set; }

		[Field(nameof(BairroED))]
		public string BairroED { get; set; }

		[Field(nameof(UFED))]
		public string UFED { get; set; }

		[Field(nameof(BPCodeED))]
		public string BPCodeED { get; set; }

		[Field(nameof(CodIBGEED))]
		public string CodIBGEED { get; set; }

		[Field(nameof(CepED))]
		public string CepED { get; set; }

		[Field(nameof(ItemCode))]
		public string ItemCode { get; set; }

		[Field(nameof(QuantidadeED))]
		public decimal QuantidadeED { get; set; }

		[Field(nameof(ValorUnitarioED))]
		public decimal ValorUnitarioED { get; set; }

		/// <summary>
		/// The unit-level ED values sit beside the totals BaseIcmsStED, AliqIcmsStED and
		/// ValorIcmsStED further down. Nothing in this class derives one from another.
		/// </summary>
		[Field(nameof(BaseIcmsStUnitarioED))]
		public decimal BaseIcmsStUnitarioED { get; set; }

		[Field(nameof(ChaveAcessoED))]
		public string ChaveAcessoED { get; set; }

		[Field(nameof(SequencialItemED))]
		public int SequencialItemED { get; set; }

		[Field(nameof(BaseIcmsUnitarioED))]
		public decimal BaseIcmsUnitarioED { get; set; }


		[Field(nameof(AliqIcmsED))]
		public decimal AliqIcmsED { get; set; }

		[Field(nameof(BaseUnitariaLimiteED))]
		public decimal BaseUnitariaLimiteED { get; set; }

		[Field(nameof(ValorIcmsUnitarioED))]
		public decimal ValorIcmsUnitarioED { get; set; }

		[Field(nameof(ValorUnitarioRessarcimento))]
		public decimal ValorUnitarioRessarcimento { get; set; }

		[Field(nameof(ValorRessarcimentoICMST))]
		public decimal ValorRessarcimentoICMST { get; set; }

		[Field(nameof(ValorRessarcimentoICMS))]
		public decimal ValorRessarcimentoICMS { get; set; }

		[Field(nameof(BaseIcmsStED))]
		public decimal BaseIcmsStED { get; set; }

		[Field(nameof(AliqIcmsStED))]
		public decimal AliqIcmsStED { get; set; }

		[Field(nameof(ValorIcmsStED))]
		public decimal ValorIcmsStED { get; set; }

		[Field(nameof(BaseIcmsStRetido))]
		public decimal BaseIcmsStRetido { get; set; }

		[Field(nameof(AliqIcmsStRetido))]
		public decimal AliqIcmsStRetido { get; set; }

		[Field(nameof(ValorIcmsStRetido))]
		public decimal ValorIcmsStRetido { get; set; }

		/// <summary>
		/// The Medio fields hold averaged unit values as stored; this class computes no average.
		/// </summary>
		[Field(nameof(ValorIcmsUnitarioMedio))]
		public decimal ValorIcmsUnitarioMedio { get; set; }

		[Field(nameof(ValorBaseIcmsStUnitarioMedio))]
		public decimal ValorBaseIcmsStUnitarioMedio { get; set; }

		[Field(nameof(ValorIcmsStUnitarioMedio))]
		public decimal ValorIcmsStUnitarioMedio { get; set; }

		[Field(nameof(ValorFcpIcmsST))]
		public decimal ValorFcpIcmsST { get; set; }
		[Field(nameof(QuantidadeAtribuida))]
		public decimal QuantidadeAtribuida { get; set; }
		[Field(nameof(ValorRessarcir))]
		public decimal ValorRessarcir { get; set; }
		[Field(nameof(ValorRessarcirICMS))]
		public decimal ValorRessarcirICMS { get; set; }
		[Field(nameof(BaseICMSEfetivo))]
		public decimal BaseICMSEfetivo { get; set; }
		[Field(nameof(AliqICMSEfetivo))]
		public decimal AliqICMSEfetivo { get; set; }
		[Field(nameof(ValorICMSEfetivo))]
		public decimal ValorICMSEfetivo { get; set; }
		/// <summary>
		/// The Customizado columns are stored next to ValorRessarcimentoICMST,
		/// ValorRessarcimentoICMS, ValorIcmsUnitarioED and ValorUnitarioRessarcimento, so both
		/// forms of each value stay available to readers.
		/// </summary>
		[Field(nameof(ValorRessarciamentoIcmsStCustomizado))]
		public decimal ValorRessarciamentoIcmsStCustomizado { get; set; }
		[Field(nameof(ValorRessarciamentoIcmsCustomizado))]
		public decimal ValorRessarciamentoIcmsCustomizado { get; set; }
		[Field(nameof(ValorIcmsUnitarioEDCustomizado))]
		public decimal ValorIcmsUnitarioEDCustomizado { get; set; }
		[Field(nameof(ValorUnitarioRessarcimentoCustomizado))]
		public decimal ValorUnitarioRessarcimentoCustomizado { get; set; }

	}

	/// <summary>
	/// This mapping sets DenyInsert, and CodigoHistorico is its only PrimaryKey field.
	/// </summary>
	[Table(".\"OHST\"", DenyInsert = true)]
	public class HistoricoPadrao
	{
		/// <summary>
		/// Computador, Usuario and Entidade use literal column names. Their types match
		/// MovimentoContabil's Computador (string), Usuario (int) and Entidade (int).
		/// </summary>
		[Field("Computador")]
		public string Computador { get; set; }
		[Field("Usuario")]
		public int Usuario { get; set; }
		[Field("Entidade")]
		public int Entidade { get; set; }


		/// <summary>
		/// The key is a string, so codes keep any leading zeros and compare as text.
		/// </summary>
		[Field("CodigoHistorico", PrimaryKey = true)]
		public string CodigoHistorico { get; set; }
		[Field("DescricaoHistorico")]
		public string DescricaoHistorico { get; set; }
	}
}
