/*
 * Maps one row of the PisCofinsM350 table onto typed properties: an Id, an entity key, a date,
 * five decimal amounts and the key of a settings row. Each is backed by a TableAdapterField and
 * read through a typed getter. The amounts are stored independently: nothing here derives the base
 * or the contribution from the other figures, so the caller sets each total. The copy constructor
 * builds the table binding first and then copies from an existing instance.
 */
using System;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
	public class PisCofinsM350: TableAdapter
	{
		/// <summary>
		/// Only Id uses the longer overload with 11, 0, true, true. The remaining fields pass just
		/// a DbType.
		/// </summary>
		private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
		private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
		private TableAdapterField _DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);
		private TableAdapterField _ValorTotalFolhaSalarios = new TableAdapterField(FieldsName.ValorTotalFolhaSalarios, FieldsDescription.ValorTotalFolhaSalarios, System.Data.DbType.Decimal);
		private TableAdapterField _ValorTotalExclusoesBaseCalculo = new TableAdapterField(FieldsName.ValorTotalExclusoesBaseCalculo, FieldsDescription.ValorTotalExclusoesBaseCalculo, System.Data.DbType.Decimal);
		/// <summary>
		/// ValorTotalBaseCalculo is a plain stored value. It is not recomputed when
		/// ValorTotalFolhaSalarios or ValorTotalExclusoesBaseCalculo change.
		/// </summary>
		private TableAdapterField _ValorTotalBaseCalculo = new TableAdapterField(FieldsName.ValorTotalBaseCalculo, FieldsDescription.ValorTotalBaseCalculo, System.Data.DbType.Decimal);
		private TableAdapterField _AliquotaPISPASEPFolhaSalarios = new TableAdapterField(FieldsName.AliquotaPISPASEPFolhaSalarios, FieldsDescription.AliquotaPISPASEPFolhaSalarios, System.Data.DbType.Decimal);
		/// <summary>
		/// The field, property and column name all contain the character ç, which C# identifiers
		/// allow. The string passed as the column name carries the same character.
		/// </summary>
		private TableAdapterField _ValorTotalContribuiçaoSocialSobreFolhaSalarios = new TableAdapterField(FieldsName.ValorTotalContribuiçaoSocialSobreFolhaSalarios, FieldsDescription.ValorTotalContribuiçaoSocialSobreFolhaSalarios, System.Data.DbType.Decimal);
		private TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, System.Data.DbType.Int32);

        /// <summary>
        /// The copy constructor chains here, so every instance is bound to Definition.TableName
        /// with false as the second base argument.
        /// </summary>
        public PisCofinsM350() : base(Definition.TableName, false){ }

		/// <summary>
		/// Runs the parameterless constructor before CopyBy, so the fields and table binding exist
		/// when copying starts. A null source goes straight to CopyBy.
		/// </summary>
		public PisCofinsM350(PisCofinsM350 pisCofinsM350): this() { CopyBy(pisCofinsM350); }

		public struct Definition
		{
			public static readonly string TableName = "PisCofinsM350";
		}

		public struct FieldsName
		{
			public static readonly string Id = "Id";
			public static readonly string EntidadeId = "EntidadeId";
			public static readonly string DocDate = "DocDate";
			public static readonly string ValorTotalFolhaSalarios = "ValorTotalFolhaSalarios";
			public static readonly string ValorTotalExclusoesBaseCalculo = "ValorTotalExclusoesBaseCalculo";
			public static readonly string ValorTotalBaseCalculo = "ValorTotalBaseCalculo";
			public static readonly string AliquotaPISPASEPFolhaSalarios = "AliquotaPISPASEPFolhaSalarios";
			public static readonly string ValorTotalContribuiçaoSocialSobreFolhaSalarios = "ValorTotalContribuiçaoSocialSobreFolhaSalarios";
			public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
		}

		/// <summary>
		/// Captions only. Changing them alters displayed text, not the columns the fields bind to.
		/// </summary>
		public struct FieldsDescription
		{
			public static readonly string Id = "Nº";
			public static readonly string EntidadeId = "Nº Entidade";
			public static readonly string DocDate = "Data de Operação";
			public static readonly string ValorTotalFolhaSalarios = "Valor Total da Folha de Salários";
			public static readonly string ValorTotalExclusoesBaseCalculo = "Valor Total das Exclusões à Base de Cálculo";
			public static readonly string ValorTotalBaseCalculo = "Valor Total da Base de Cálculo";
			public static readonly string AliquotaPISPASEPFolhaSalarios = "Alíquota do PIS/PASEP – Folha de Salários";
			public static readonly string ValorTotalContribuiçaoSocialSobreFolhaSalarios = "Valor Total da Contribuição Social sobre a Folha de Salários";
			public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
		}

		public int Id
		{
			get => _Id.GetInt32();
            set => _Id.Value = value;
        }

		public int EntidadeId
		{
			get => _EntidadeId.GetInt32();
            set => _EntidadeId.Value = value;
        }

		public DateTime DocDate
		{
			get => _DocDate.GetDateTime();
            set => _DocDate.Value = value;
        }

		public decimal ValorTotalFolhaSalarios
		{
			get => _ValorTotalFolhaSalarios.GetDecimal();
            set => _ValorTotalFolhaSalarios.Value = value;
        }

		public decimal ValorTotalExclusoesBaseCalculo
		{
			get => _ValorTotalExclusoesBaseCalculo.GetDecimal();
            set => _ValorTotalExclusoesBaseCalculo.Value = value;
        }

		public decimal ValorTotalBaseCalculo
		{
			get => _ValorTotalBaseCalculo.GetDecimal();
            set => _ValorTotalBaseCalculo.Value = value;
        }

		/// <summary>
		/// The rate is kept as a decimal exactly as set. Nothing here scales it or checks it
		/// against the amounts.
		/// </summary>
		public decimal AliquotaPISPASEPFolhaSalarios
		{
			get => _AliquotaPISPASEPFolhaSalarios.GetDecimal();
            set => _AliquotaPISPASEPFolhaSalarios.Value = value;
        }

		public decimal ValorTotalContribuiçaoSocialSobreFolhaSalarios
		{
			get => _ValorTotalContribuiçaoSocialSobreFolhaSalarios.GetDecimal();
            set => _ValorTotalContribuiçaoSocialSobreFolhaSalarios.Value = value;
        }

		/// <summary>
		/// Integer key of a settings row. This class performs no lookup on it.
		/// </summary>
		public int PisCofinsSettingId
		{
			get => _PisCofinsSettingId.GetInt32();
            set => _PisCofinsSettingId.Value = value;
        }
	}
}
