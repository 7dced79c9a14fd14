/*
 * Maps one row of the PisCofinsM225 table onto typed properties, each backed by a readonly
 * TableAdapterField that names its column, caption and type. A row points at its parent through
 * PisCofinsM220Id. InformacaoComplementar is the one property whose setter changes the value,
 * trimming long text before storing it. The static ObterColunasExcel builds a map from field names
 * to display captions, mostly reusing FieldsDescription.
 */
using System;
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
	public class PisCofinsM225: TableAdapter
	{
		/// <summary>
		/// The fields are readonly, so the column definitions are fixed once the object is built.
		/// Only their Value changes, through the properties.
		/// </summary>
		private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
		/// <summary>
		/// Integer key of the parent PisCofinsM220 row. Nothing in this class loads or checks that
		/// parent.
		/// </summary>
		private readonly TableAdapterField _PisCofinsM220Id = new TableAdapterField(FieldsName.PisCofinsM220Id, FieldsDescription.PisCofinsM220Id, System.Data.DbType.Int32);
		private readonly TableAdapterField _DetalhamentoValorContribuicao = new TableAdapterField(FieldsName.DetalhamentoValorContribuicao, FieldsDescription.DetalhamentoValorContribuicao, System.Data.DbType.Decimal);
		/// <summary>
		/// CSTPIS is a text column with the size argument 3.
		/// </summary>
		private readonly TableAdapterField _CSTPIS = new TableAdapterField(FieldsName.CSTPIS, FieldsDescription.CSTPIS, 3);
		private readonly TableAdapterField _DetalhamentoBaseCalculo = new TableAdapterField(FieldsName.DetalhamentoBaseCalculo, FieldsDescription.DetalhamentoBaseCalculo, System.Data.DbType.Decimal);
		private readonly TableAdapterField _DetalhamentoAliquota = new TableAdapterField(FieldsName.DetalhamentoAliquota, FieldsDescription.DetalhamentoAliquota, System.Data.DbType.Decimal);
		private readonly TableAdapterField _DataOperacao = new TableAdapterField(FieldsName.DataOperacao, FieldsDescription.DataOperacao, System.Data.DbType.DateTime);
		private readonly TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 200);
		private readonly TableAdapterField _ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 100);
		private readonly TableAdapterField _InformacaoComplementar = new TableAdapterField(FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar, 200);

        /// <summary>
        /// This is the only constructor. Unlike PisCofinsM215 and PisCofinsM350, there is no copy
        /// constructor here.
        /// </summary>
        public PisCofinsM225(): base(Definition.TableName, false){ }

		public struct Definition
		{
			public static readonly string TableName = "PisCofinsM225";
		}

		public struct FieldsName
		{
			public static readonly string Id = "Id";
			public static readonly string PisCofinsM220Id = "PisCofinsM220Id";
			public static readonly string DetalhamentoValorContribuicao = "DetalhamentoValorContribuicao";
			public static readonly string CSTPIS = "CSTPIS";
			public static readonly string DetalhamentoBaseCalculo = "DetalhamentoBaseCalculo";
			public static readonly string DetalhamentoAliquota = "DetalhamentoAliquota";
			public static readonly string DataOperacao = "DataOperacao";
			public static readonly string Descricao = "Descricao";
			public static readonly string ContaContabil = "ContaContabil";
			public static readonly string InformacaoComplementar = "InformacaoComplementar";
		}

		public struct FieldsDescription
		{
			public static readonly string Id = "Nº";
			public static readonly string PisCofinsM220Id = "Nº PisCofinsM220";
			public static readonly string DetalhamentoValorContribuicao = "Detalhamento Valor Contribuição";
			public static readonly string CSTPIS = "CST PIS";
			public static readonly string DetalhamentoBaseCalculo = "Detalhamento Base Cálculo";
			public static readonly string DetalhamentoAliquota = "Detalhamento Alíquota";
			public static readonly string DataOperacao = "Data Operação";
			public static readonly string Descricao = "Descrição";
			public static readonly string ContaContabil = "Conta Contabil";
			public static readonly string InformacaoComplementar = "Informação Complementar";
		}

		public int Id
		{
			get => _Id.GetInt32();
            set => _Id.Value = value;
        }

		public int PisCofinsM220Id
		{
			get => _PisCofinsM220Id.GetInt32();
            set => _PisCofinsM220Id.Value = value;
        }

		public decimal DetalhamentoValorContribuicao
		{
			get => _DetalhamentoValorContribuicao.GetDecimal();
            set => _DetalhamentoValorContribuicao.Value = value;
        }

		public string CSTPIS
		{
			get => _CSTPIS.GetString();
            set => _CSTPIS.Value = value;
        }

		public decimal DetalhamentoBaseCalculo
		{
			get => _DetalhamentoBaseCalculo.GetDecimal();
            set => _DetalhamentoBaseCalculo.Value = value;
        }

		public decimal DetalhamentoAliquota
		{
			get => _DetalhamentoAliquota.GetDecimal();
            set => _DetalhamentoAliquota.Value = value;
        }

		public DateTime DataOperacao
		{
			get => _DataOperacao.GetDateTime();
            set => _DataOperacao.Value = value;
        }

		public string Descricao
		{
			get => _Descricao.GetString();
            set => _Descricao.Value = value;
        }

		public string ContaContabil
		{
			get => _ContaContabil.GetString();
            set => _ContaContabil.Value = value;
        }

		public string InformacaoComplementar
		{
			get => _InformacaoComplementar.GetString();
			// Cuts any text longer than 254 characters down to its first 254. For example, a
			// 300-character string is stored as characters 0 to 253, and a 254-character one is
			// stored whole. A null value throws NullReferenceException at the Length check instead
			// of being stored.
			set
			{
				if (value.Length > 254)
					_InformacaoComplementar.Value = value.Substring(0, 254);
				else
					_InformacaoComplementar.Value = value;
			}
		}

		/// <summary>
		/// Returns a fresh dictionary on each call, so a caller may add or remove entries without
		/// affecting later calls. Keys are FieldsName strings for eight columns, leaving out Id and
		/// PisCofinsM220Id. The captions for CSTPIS and Descricao are written inline instead of
		/// coming from FieldsDescription. A collection initializer calls Add, so a repeated key
		/// would throw ArgumentException on every call.
		/// </summary>
		public static Dictionary<string, string> ObterColunasExcel()
        {
			return new Dictionary<string, string>
			{
				{ FieldsName.DetalhamentoValorContribuicao, FieldsDescription.DetalhamentoValorContribuicao },
				{ FieldsName.CSTPIS, "CST" },
				{ FieldsName.DetalhamentoBaseCalculo, FieldsDescription.DetalhamentoBaseCalculo },
				{ FieldsName.DetalhamentoAliquota, FieldsDescription.DetalhamentoAliquota },
				{ FieldsName.DataOperacao, FieldsDescription.DataOperacao },
				{ FieldsName.Descricao, "Descrição Operações (Chave da Nfe)" },
				{ FieldsName.ContaContabil, FieldsDescription.ContaContabil },
				{ FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar }
			};
		}
    }
}
