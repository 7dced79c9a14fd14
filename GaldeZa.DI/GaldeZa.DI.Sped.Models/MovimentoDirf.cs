/*
 * Holds a withholding record for one document, identified by ObjType and DocEntry. Each column is
 * mapped through a Field attribute whose name comes from nameof. FieldsName repeats those column
 * names as strings, and FieldsDescription pairs the same identifiers with Portuguese captions, so
 * a column and its heading are found under one key. The class has field mappings but no Table
 * attribute.
 */
using Obberel.DI.Infra.Attributes;
using Obberel.Framework.DB;
using System;

namespace GaldeZa.DI.Sped.Models
{
	public class MovimentoDirf
	{
		[Field(nameof(Entidade))]
		public int Entidade { get; set; }

		[Field(nameof(ObjType))]
		public int ObjType { get; set; }

		[Field(nameof(DocEntry))]
		public int DocEntry { get; set; }

		[Field(nameof(Cardcode))]
		public string Cardcode { get; set; }

		[Field(nameof(CardName))]
		public string CardName { get; set; }

		[Field(nameof(Pagador))]
		public string Pagador { get; set; }

		[Field(nameof(IndicadorNatureza))]
		public string IndicadorNatureza { get; set; }

		/// <summary>
		/// DtRetencao is a non-nullable DateTime, so a record with no date holds DateTime.MinValue
		/// rather than null.
		/// </summary>
		[Field(nameof(DtRetencao))]
		public DateTime DtRetencao { get; set; }

		/// <summary>
		/// The base and total are decimals, so amounts keep exact cents without binary rounding.
		/// </summary>
		[Field(nameof(BaseIr))]
		public decimal BaseIr { get; set; }

		[Field(nameof(TotalIr))]
		public decimal TotalIr { get; set; }

        [Field(nameof(CodigoReceita))]
        public string CodigoReceita { get; set; }

        [Field(nameof(IndNatRec))]
        public string IndNatRec { get; set; }

        /// <summary>
        /// CNPJ, CPF and IdEstrangeiro are separate string columns. Holding the registration
        /// numbers as strings keeps any leading zeros.
        /// </summary>
        [Field(nameof(CNPJ))]
        public string CNPJ { get; set; }

        [Field(nameof(CPF))]
        public string CPF { get; set; }

        [Field(nameof(IdEstrangeiro))]
        public string IdEstrangeiro { get; set; }

        [Field(nameof(IndDec))]
        public string IndDec { get; set; }

        [Field(nameof(PrjCode))]
        public string PrjCode { get; set; }

        /// <summary>
        /// Serial is an int here, while MovimentoPisCofinsRet maps its Serial column as a string.
        /// </summary>
        [Field(nameof(Serial))]
        public int Serial { get; set; }

        [Field(nameof(TipoRendimento))]
        public string TipoRendimento { get; set; }

        [Field(nameof(Pais))]
        public string Pais { get; set; }
        [Field(nameof(CodigoNatureza))]
        public string CodigoNatureza { get; set; }


		/// <summary>
		/// Values equal their identifiers through nameof and so equal the columns named by the
		/// properties' attributes. For example, FieldsName.BaseIr is "BaseIr".
		/// </summary>
		public struct FieldsName
		{
			public static readonly string Entidade = nameof(Entidade);
			public static readonly string ObjType = nameof(ObjType);
			public static readonly string DocEntry = nameof(DocEntry);
			public static readonly string Cardcode = nameof(Cardcode);
			public static readonly string CardName = nameof(CardName);
			public static readonly string Pagador = nameof(Pagador);
			public static readonly string IndicadorNatureza = nameof(IndicadorNatureza);
			public static readonly string DtRetencao = nameof(DtRetencao);
			public static readonly string BaseIr = nameof(BaseIr);
			public static readonly string TotalIr = nameof(TotalIr);
			public static readonly string CodigoReceita = nameof(CodigoReceita);
			public static readonly string IndNatRec = nameof(IndNatRec);
			public static readonly string CNPJ = nameof(CNPJ);
			public static readonly string CPF = nameof(CPF);
			public static readonly string IdEstrangeiro = nameof(IdEstrangeiro);
			public static readonly string IndDec = nameof(IndDec);
			public static readonly string PrjCode = nameof(PrjCode);
			public static readonly string Serial = nameof(Serial);
			public static readonly string TipoRendimento = nameof(TipoRendimento);
            public static readonly string Pais = nameof(Pais);
        }

		/// <summary>
		/// Captions are keyed by the same identifiers as FieldsName, so FieldsName.X and
		/// FieldsDescription.X describe the same column. For example, BaseIr pairs "BaseIr" with
		/// "Base Imposto Renda".
		/// </summary>
		public struct FieldsDescription
		{
			public static readonly string Entidade = "Entidade";
			public static readonly string ObjType = "Objeto";
			public static readonly string DocEntry = "Documento";
			public static readonly string Cardcode = "Cod.PN";
			public static readonly string CardName = "Nome.PN";
			public static readonly string Pagador = "Fonte Pagadora";
			public static readonly string IndicadorNatureza = "Natureza da Retenção";
			public static readonly string DtRetencao = "Dt.Retencao";
			public static readonly string BaseIr = "Base Imposto Renda";
			public static readonly string TotalIr = "Total Imposto Renda";
			public static readonly string CodigoReceita = "Codigo Receita";
			/// <summary>
			/// IndNatRec's caption, "Natureza da Receita", differs from IndicadorNatureza's
			/// "Natureza da Retenção", which keeps the two columns apart in headings.
			/// </summary>
			public static readonly string IndNatRec = "Natureza da Receita";
			public static readonly string CNPJ = "CNPJ";
			public static readonly string CPF = "CPF";
			public static readonly string IdEstrangeiro = "ID Estrangeiro";
			public static readonly string IndDec = "Condição da PJ Declarante";
			public static readonly string PrjCode = "Projeto";
			public static readonly string Serial = "Serial";
			public static readonly string TipoRendimento = "Tipo de Rendimento";
			public static readonly string Pais = "País";
		}
	}
}
