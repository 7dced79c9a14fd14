/*
 * Describes journal-entry lines together with column-name constants, captions and one extension
 * that classifies a loaded line. MovimentoContabilFieldsName holds column names.
 * MovimentoContabilFieldsDescription holds Portuguese captions keyed by the same identifiers.
 * MovimentoContabil maps each column through Field attributes to the source named in its Table
 * attribute. MovimentoEncerramento inspects TransCode and TransType on a line to separate closing
 * or manual entries from the rest.
 */
using Obberel.DI.B1.Model;
using Obberel.DI.Infra.Attributes;
using Obberel.Framework.DB;
using System;

namespace GaldeZa.DI.Sped.Models
{
	#region Movimento contabil field names
	/// <summary>
	/// Each value is produced by nameof and so equals its identifier. For example, Account is
	/// "Account". These match the column names in MovimentoContabil's attributes, which also use
	/// nameof.
	/// </summary>
	public struct MovimentoContabilFieldsName
	{
		public static readonly string TransType = nameof(TransType);
		public static readonly string ShortName = nameof(ShortName);
		public static readonly string ContraAct = nameof(ContraAct);
		public static readonly string BalDueDeb = nameof(BalDueDeb);
		public static readonly string BalDueCred = nameof(BalDueCred);
		public static readonly string BalFcDeb = nameof(BalFcDeb);
		public static readonly string BalFcCred = nameof(BalFcCred);
		public static readonly string ExtrMatch = nameof(ExtrMatch);
		public static readonly string TransId = nameof(TransId);
		public static readonly string LineId = nameof(LineId);
		public static readonly string Account = nameof(Account);
		public static readonly string Debit = nameof(Debit);
		public static readonly string Credit = nameof(Credit);
		public static readonly string LineMemo = nameof(LineMemo);
		public static readonly string RefDate = nameof(RefDate);
		public static readonly string TaxDate = nameof(TaxDate);
		public static readonly string DueDate = nameof(DueDate);
		public static readonly string Project = nameof(Project);
		public static readonly string NaturezaReceita = nameof(NaturezaReceita);
		public static readonly string ECDPosTyp = nameof(ECDPosTyp);
		public static readonly string ProfitCode = nameof(ProfitCode);
		public static readonly string OcrdCode2 = nameof(OcrdCode2);
		public static readonly string OcrdCode3 = nameof(OcrdCode3);
		public static readonly string OcrdCode4 = nameof(OcrdCode4);
		public static readonly string OcrdCode5 = nameof(OcrdCode5);
		public static readonly string TipoLancamentoECD = nameof(TipoLancamentoECD);
		public static readonly string RefDateExtemporaneo = nameof(RefDateExtemporaneo);
	}

	/// <summary>
	/// Human-readable captions keyed by the same identifiers as MovimentoContabilFieldsName, so a
	/// column name and its caption are found under one key. TipoLancamentoECD's caption is just its
	/// own name.
	/// </summary>
	public struct MovimentoContabilFieldsDescription
	{
		public static readonly string TransId = "Nº transação";
		public static readonly string LineId = "Nº linha";
		public static readonly string Account = "Cta.contáb";
		public static readonly string Debit = "Débito";
		public static readonly string Credit = "Crédito";
		public static readonly string LineMemo = "Observações";
		public static readonly string RefDate = "Data de lançamento";
		public static readonly string TaxDate = "Data do documento";
		public static readonly string DueDate = "Data de vencimento";
		public static readonly string Project = "Projeto";
		public static readonly string NaturezaReceita = "Natureza da Receita";
		public static readonly string ProfitCode = "Centro Custo";
		public static readonly string OcrdCode2 = "Centro Custo 2";
		public static readonly string OcrdCode3 = "Centro Custo 3";
		public static readonly string OcrdCode4 = "Centro Custo 4";
		public static readonly string OcrdCode5 = "Centro Custo 5";
		public static readonly string TipoLancamentoECD = "TipoLancamentoECD";

	}
	#endregion

    /// <summary>
    /// Extension methods over MovimentoContabil.
    /// </summary>
    public static class MovimentoContabilExtentions
    {
        /// <summary>
        /// Returns true when TransCode is "ESP" or TransType is "-3", and false otherwise. Example:
        /// TransCode "ESP" with TransType "30" gives true from the first test alone, and || skips
        /// the second test. TransType is dereferenced directly, so it must be non-null whenever
        /// TransCode is not "ESP", or a NullReferenceException results.
        /// </summary>
        static public bool MovimentoEncerramento(this MovimentoContabil movimentoContabil)
		{
			// The static string.Equals is ordinal and case-sensitive and accepts null, so a null
			// TransCode just fails this test, and "esp" would not match.
			return string.Equals(movimentoContabil.TransCode, "ESP") //Encerramento de exercício
				|| (movimentoContabil.TransType).Equals("-3");				//Lançamento manual
		}
	}

	/// <summary>
	/// The Schema value is a double-quoted identifier containing a slash; the quotes let it be read
	/// as a single name.
	/// </summary>
	[Table("Movimento", Schema = "\"_SYS_BIC\".\"TaxOne/VW_LANCAMENTO_DIARIO_ECD\"")]
	public class MovimentoContabil
	{
		/// <summary>
		/// Column Entidade is named by a literal rather than nameof, so renaming this property does
		/// not change the column.
		/// </summary>
		[Field("Entidade")]
		public int Entidade { get; set; }

		/// <summary>
		/// TransType is a string and is compared as text, such as "-3", in MovimentoEncerramento.
		/// It is one of three fields flagged Mutable, along with TransCode and Indicator.
		/// </summary>
		[Field(nameof(TransType), Mutable = true)]
		public string TransType { get; set; }

		/// <summary>
		/// TransId is the only field flagged PrimaryKey; LineId is mapped as an ordinary column.
		/// </summary>
		[Field(nameof(TransId), PrimaryKey = true)]
		public int TransId { get; set; }

		[Field(nameof(LineId))]
		public int LineId { get; set; }

		[Field(nameof(Account))]
		public string Account { get; set; }

		[Field(nameof(Debit))]
		public decimal Debit { get; set; }

		[Field(nameof(Credit))]
		public decimal Credit { get; set; }

		[Field(nameof(ShortName))]
		public string ShortName { get; set; }

		[Field(nameof(LineMemo))]
		public string LineMemo { get; set; }

		/// <summary>
		/// TransCode is compared against "ESP" in MovimentoEncerramento.
		/// </summary>
		[Field("TransCode", Mutable = true)]
		public string TransCode { get; set; }

		[Field(nameof(TaxDate))]
		public DateTime TaxDate { get; set; }

		[Field(nameof(RefDate))]
		public DateTime RefDate { get; set; }

		[Field(nameof(DueDate))]
		public DateTime DueDate { get; set; }

		[Field(nameof(ContraAct))]
		public string ContraAct { get; set; }

		[Field(nameof(DebCred))]
		public string DebCred { get; set; }

		[Field(nameof(Project))]
		public string Project { get; set; }

		[Field(nameof(BalDueDeb))]
		public decimal BalDueDeb { get; set; }

		[Field(nameof(BalDueCred))]
		public decimal BalDueCred { get; set; }

		[Field(nameof(BalFcDeb))]
		public decimal BalFcDeb { get; set; }

		[Field(nameof(BalFcCred))]
		public decimal BalFcCred { get; set; }

		[Field(nameof(ExtrMatch))]
		public int ExtrMatch { get; set; }

		[Field(nameof(ProfitCode))]
		public string ProfitCode { get; set; }

		[Field(nameof(OcrdCode2))]
		public string OcrdCode2 { get; set; }

		[Field(nameof(OcrdCode3))]
		public string OcrdCode3 { get; set; }

		[Field(nameof(OcrdCode4))]
		public string OcrdCode4 { get; set; }

		[Field(nameof(OcrdCode5))]
		public string OcrdCode5 { get; set; }

		[Field(nameof(NaturezaReceita))]
		public string NaturezaReceita { get; set; }

		[Field(nameof(Indicator), Mutable = true)]
		public string Indicator { get; set; }

		[Field(nameof(TipoLancamentoECD))]
		public string TipoLancamentoECD { get; set; }

		/// <summary>
		/// RefDateExtemporaneo is a non-nullable DateTime, so a line with no value holds
		/// DateTime.MinValue rather than null.
		/// </summary>
		[Field(nameof(RefDateExtemporaneo))]
		public DateTime RefDateExtemporaneo { get; set; }
		[Field(nameof(Usuario))]
		public int Usuario { get; set; }
		[Field(nameof(Computador))]
		public string Computador { get; set; }
		[Field(nameof(ECDPosTyp))]
		public string ECDPosTyp { get; set; }
	}
}
