/*
 * Maps one payment line to a typed record. It combines the payment header, the invoice-side
 * document and installment it refers to, the item line, and that line's PIS and COFINS base, rate
 * and amount. Columns are named through nameof, except NaturezaReceita, which uses a literal equal
 * to its property name. FieldsName repeats those names as strings for code that addresses columns
 * by name.
 */
using Obberel.Framework.DB;
using System;

namespace GaldeZa.DI.Sped.Models
{
	/// <summary>
	/// The double-quoted table name keeps its case as written. DenyInsert is set on this mapping,
	/// as it is on HistoricoPadrao.
	/// </summary>
	[Table(".\"TAP_RECEITACAIXA\"", DenyInsert = true)]
	public class MovimentoReceitaCaixa
	{
		[Field(nameof(EntidadeId))]
		public int EntidadeId { get; set; }

		[Field(nameof(DocEntry))]
		public int DocEntry { get; set; }

		[Field(nameof(DocRef))]
		public string DocRef {get;set;}

		[Field(nameof(AcctCode))]
		public string AcctCode { get; set; }


		[Field(nameof(AcctName))]
		public string AcctName { get; set; }


		[Field(nameof(CreateDate))]
		public DateTime CreateDate { get; set; }

		[Field(nameof(CardCode))]
		public string CardCode { get; set; }


		[Field(nameof(DocDate))]
		public DateTime DocDate { get; set; }

		[Field(nameof(DocTotal))]
		public decimal DocTotal { get; set; }

		/// <summary>
		/// UndOvDiff is the header-level column and UndOvDiffLine the per-line one. Both are stored
		/// as read, not derived here.
		/// </summary>
		[Field(nameof(UndOvDiff))]
		public decimal UndOvDiff { get; set; }

		[Field(nameof(UndOvDiffLine))]
		public decimal UndOvDiffLine { get; set; }

		[Field(nameof(InvType))]
		public string InvType { get; set; }

		[Field(nameof(TypeDoc))]
		public string TypeDoc { get; set; }

		/// <summary>
		/// DocEntryInv and DocDateInv are separate columns from the record's own DocEntry and
		/// DocDate.
		/// </summary>
		[Field(nameof(DocEntryInv))]
		public int DocEntryInv { get; set; }

		[Field(nameof(DocDateInv))]
		public DateTime DocDateInv { get; set; }

		[Field(nameof(Serial))]
		public int Serial { get; set; }

		[Field(nameof(SlpCode))]
		public int SlpCode { get; set; }

		[Field(nameof(SlpName))]
		public string SlpName { get; set; }

		[Field(nameof(OwnerCode))]
		public int OwnerCode { get; set; }

		[Field(nameof(OwnerName))]
		public string OwnerName { get; set; }

		/// <summary>
		/// InstlmntID, DueDate, InsTotal and InstPrcnt are stored as read, and none is computed
		/// from DocTotal.
		/// </summary>
		[Field(nameof(InstlmntID))]
		public int InstlmntID { get; set; }

		[Field(nameof(DueDate))]
		public DateTime DueDate { get; set; }

		[Field(nameof(InsTotal))]
		public decimal InsTotal { get; set; }

		[Field(nameof(InstPrcnt))]
		public decimal InstPrcnt { get; set; }

		/// <summary>
		/// SumApplied and SumAppliedLine come as separate columns, so a line's share is read rather
		/// than computed from the total.
		/// </summary>
		[Field(nameof(SumApplied))]
		public decimal SumApplied { get; set; }

		[Field(nameof(SumAppliedLine))]
		public decimal SumAppliedLine { get; set; }

		[Field(nameof(InterestLine))]
		public decimal InterestLine { get; set; }

		[Field(nameof(AcctNamePct))]
		public string AcctNamePct { get; set; }

		[Field(nameof(DiscLine))]
		public decimal DiscLine { get; set; }
		
		[Field(nameof(LineNum))]
		public int LineNum { get; set; }

		[Field(nameof(ItemCode))]
		public string ItemCode { get; set; }

		[Field(nameof(Dscription))]
		public string Dscription { get; set; }

		[Field(nameof(CfopCode))]
		public string CfopCode { get; set; }

		[Field(nameof(CstPis))]
		public string CstPis { get; set; }

		[Field(nameof(CstCofins))]
		public string CstCofins { get; set; }

		/// <summary>
		/// PIS and COFINS each carry base, rate and value as separate decimal columns. The class
		/// stores the value as read and computes nothing from base and rate.
		/// </summary>
		[Field(nameof(BasePis))]
		public decimal BasePis { get; set; }

		[Field(nameof(AliqPis))]
		public decimal AliqPis { get; set; }

		[Field(nameof(ValorPis))]
		public decimal ValorPis { get; set; }

		[Field(nameof(BaseCofins))]
		public decimal BaseCofins { get; set; }

		[Field(nameof(AliqCofins))]
		public decimal AliqCofins { get; set; }

		[Field(nameof(ValorCofins))]
		public decimal ValorCofins { get; set; }

		[Field(nameof(ModelId))]
		public string ModelId { get; set; }

		[Field(nameof(CNPJ))]
		public string CNPJ { get; set; }

		[Field(nameof(Cpf))]
		public string Cpf { get; set; }

		/// <summary>
		/// Literal column name equal to the property name, so renaming the property keeps the
		/// mapping. FieldsName.NaturezaReceita uses the same literal.
		/// </summary>
		[Field("NaturezaReceita")]
		public string NaturezaReceita { get; set; }
		
		[Field(nameof(InformacaoComplementar))]
		public string InformacaoComplementar {get;set;}

		/// <summary>
		/// Values are identifiers produced by nameof, except NaturezaReceita's literal. For
		/// example, DocEntryInv is "DocEntryInv".
		/// </summary>
		public struct FieldsName
		{
			public static readonly string EntidadeId = nameof(EntidadeId);
			public static readonly string DocEntry = nameof(DocEntry);
			public static readonly string DocRef = nameof(DocRef);
			public static readonly string AcctCode = nameof(AcctCode);
			public static readonly string AcctName = nameof(AcctName);
			public static readonly string CreateDate = nameof(CreateDate);
			public static readonly string CardCode = nameof(CardCode);
			public static readonly string DocDate = nameof(DocDate);
			public static readonly string DocTotal = nameof(DocTotal);
			public static readonly string UndOvDiff = nameof(UndOvDiff);
			public static readonly string UndOvDiffLine = nameof(UndOvDiffLine);
			public static readonly string InvType = nameof(InvType);
			public static readonly string TypeDoc = nameof(TypeDoc);
			public static readonly string DocEntryInv = nameof(DocEntryInv);
			public static readonly string DocDateInv = nameof(DocDateInv);
			public static readonly string Serial = nameof(Serial);
			public static readonly string SlpCode = nameof(SlpCode);
			public static readonly string SlpName = nameof(SlpName);
			public static readonly string OwnerCode = nameof(OwnerCode);
			public static readonly string OwnerName = nameof(OwnerName);
			public static readonly string InstlmntID = nameof(InstlmntID);
			public static readonly string DueDate = nameof(DueDate);
			public static readonly string InsTotal = nameof(InsTotal);
			public static readonly string InstPrcnt = nameof(InstPrcnt);
			public static readonly string SumApplied = nameof(SumApplied);
			public static readonly string SumAppliedLine = nameof(SumAppliedLine);
			public static readonly string InterestLine = nameof(InterestLine);
			public static readonly string AcctNamePct = nameof(AcctNamePct);
			public static readonly string DiscLine = nameof(DiscLine);
			public static readonly string ItemCode = nameof(ItemCode);
			public static readonly string Dscription = nameof(Dscription);
			public static readonly string CfopCode = nameof(CfopCode);
			public static readonly string CstPis = nameof(CstPis);
			public static readonly string CstCofins = nameof(CstCofins);
			public static readonly string BasePis = nameof(BasePis);
			public static readonly string AliqPis = nameof(AliqPis);
			public static readonly string ValorPis = nameof(ValorPis);
			public static readonly string BaseCofins = nameof(BaseCofins);
			public static readonly string AliqCofins = nameof(AliqCofins);
			public static readonly string ValorCofins = nameof(ValorCofins);
			public static readonly string ModelId = nameof(ModelId);
			public static readonly string CNPJ = nameof(CNPJ);
			public static readonly string NaturezaReceita = "NaturezaReceita";
		}
	}
}
