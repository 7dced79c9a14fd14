/*
 * Holds a withholding record for one document, with an overall base and total plus separate PIS,
 * COFINS, CSLL and IR withheld amounts. Each column is mapped through a nameof-based Field
 * attribute. FieldsName lists the same column names as strings, and FieldsDescription gives a
 * Portuguese caption under each identifier. The class carries no Table attribute.
 */
using Obberel.DI.Infra.Attributes;
using Obberel.Framework.DB;
using System;

namespace GaldeZa.DI.Sped.Models
{
	/// <summary>
	/// Shares many columns with MovimentoDirf but adds RazaoSocial and the four per-tax amounts.
	/// </summary>
	public class MovimentoPisCofinsRet
    {
		[Field(nameof(RazaoSocial))]
		public string RazaoSocial { get; set; }
		
		[Field(nameof(Entidade))]
		public int Entidade { get; set; }

		[Field(nameof(ObjType))]
		public int ObjType { get; set; }

		[Field(nameof(DocEntry))]
		public int DocEntry { get; set; }

		/// <summary>
		/// Serial is a string here, unlike the int Serial in MovimentoDirf and
		/// MovimentoReceitaCaixa, so comparing them across classes needs a conversion.
		/// </summary>
		[Field(nameof(Serial))]
		public string Serial { get; set; }
		
		[Field(nameof(Cardcode))]
		public string Cardcode { get; set; }

		[Field(nameof(CardName))]
		public string CardName { get; set; }

		[Field(nameof(IndicadorNatureza))]
		public string IndicadorNatureza { get; set; }

		[Field(nameof(DtRetencao))]
		public DateTime DtRetencao { get; set; }

		/// <summary>
		/// BaseRet and TotalRet are their own columns. This class stores them as read and computes
		/// neither from the per-tax amounts below.
		/// </summary>
		[Field(nameof(BaseRet))]
		public decimal BaseRet { get; set; }

		[Field(nameof(TotalRet))]
		public decimal TotalRet { get; set; }

		[Field(nameof(CodigoReceita))]
		public string CodigoReceita { get; set; }

		[Field(nameof(IndNatRec))]
		public string IndNatRec { get; set; }

		[Field(nameof(CNPJ))]
		public string CNPJ { get; set; }

		/// <summary>
		/// The four per-tax withheld amounts are each their own decimal column: VLRetPis,
		/// VLRetCofins, VLRetCsll and VLRetIr.
		/// </summary>
		[Field(nameof(VLRetPis))]
		public decimal VLRetPis { get; set; }
		
		[Field(nameof(VLRetCofins))]
		public decimal VLRetCofins { get; set; }
		
		[Field(nameof(VLRetCsll))]
		public decimal VLRetCsll { get; set; }
		
		[Field(nameof(VLRetIr))]
		public decimal VLRetIr { get; set; }

		[Field(nameof(IndDec))]
		public string IndDec { get; set; }

		[Field(nameof(PrjCode))]
		public string PrjCode { get; set; }


		/// <summary>
		/// Each value is its identifier through nameof, and so it is the column name used by the
		/// matching property. For example, VLRetIr is "VLRetIr".
		/// </summary>
		public struct FieldsName
		{
			public static readonly string RazaoSocial = nameof(RazaoSocial);
			public static readonly string Entidade = nameof(Entidade);
			public static readonly string ObjType = nameof(ObjType);
			public static readonly string DocEntry = nameof(DocEntry);
			public static readonly string Serial = nameof(Serial);
			public static readonly string Cardcode = nameof(Cardcode);
			public static readonly string CardName = nameof(CardName);
			public static readonly string IndicadorNatureza = nameof(IndicadorNatureza);
			public static readonly string DtRetencao = nameof(DtRetencao);
			public static readonly string BaseRet = nameof(BaseRet);
			public static readonly string TotalRet = nameof(TotalRet);
			public static readonly string CodigoReceita = nameof(CodigoReceita);
			public static readonly string IndNatRec = nameof(IndNatRec);
			public static readonly string CNPJ = nameof(CNPJ);
			public static readonly string VLRetPis = nameof(VLRetPis);
			public static readonly string VLRetCofins = nameof(VLRetCofins);
			public static readonly string VLRetCsll = nameof(VLRetCsll);
			public static readonly string VLRetIr = nameof(VLRetIr);
			public static readonly string IndDec = nameof(IndDec);
			public static readonly string PrjCode = nameof(PrjCode);
		}

		/// <summary>
		/// Portuguese captions keyed by the same identifiers as FieldsName. For example, VLRetCsll
		/// pairs with "Valor CSLL".
		/// </summary>
		public struct FieldsDescription
		{
			public static readonly string RazaoSocial = "Razão Social";
			public static readonly string Entidade = "Entidade";
			public static readonly string ObjType = "Objeto";
			public static readonly string DocEntry = "Documento";
			public static readonly string Serial = "Serial";
			public static readonly string Cardcode = "Cod.PN";
			public static readonly string CardName = "Nome.PN";
			public static readonly string IndicadorNatureza = "Natureza da Retenção";
			public static readonly string DtRetencao = "Dt.Retencao";
			public static readonly string BaseRet = "Base Retenção";
			public static readonly string TotalRet = "Total Retenção";
			public static readonly string CodigoReceita = "Codigo Receita";
			public static readonly string IndNatRec = "Natureza da Receita";
			public static readonly string CNPJ = "CNPJ";
			public static readonly string VLRetPis = "VaLor Pis";
			public static readonly string VLRetCofins = "VaLor Cofins";
			public static readonly string VLRetCsll = "Valor CSLL";
			public static readonly string VLRetIr = "Valor IR";
			public static readonly string IndDec = "Condição da PJ Declarante";
			public static readonly string PrjCode = "Projeto";
		}
	}
}
