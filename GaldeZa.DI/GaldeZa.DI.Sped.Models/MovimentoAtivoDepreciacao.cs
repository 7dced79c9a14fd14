/*
 * Maps one row of the depreciation source to a typed record and exposes it through
 * IApuracaoContribuicao, where it reports the register constant REGISTRO_F120. Column names come
 * from the Field attributes. Most use nameof, so the column name equals the property name; a few
 * use literals, such as RefDate for Data. The nested FieldsName struct repeats those column names
 * as strings for code that refers to columns by name. Nothing links it to the attributes, so the
 * two must be kept in step by hand.
 */
using Obberel.Framework.DB;
using System;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.DI;

namespace GaldeZa.DI.Sped.Models
{
	/// <summary>
	/// The table name is a double-quoted identifier, so VW_DEPRECIACAO keeps its upper case as
	/// written. The string starts with a dot and has no schema text before it.
	/// </summary>
	[Table(".\"VW_DEPRECIACAO\"")]
	public class MovimentoAtivoDepreciacao : IApuracaoContribuicao
	{
		/// <summary>
		/// This uses a literal column name that equals the property name, so renaming the property
		/// leaves the mapping intact, unlike the nameof-mapped fields below.
		/// </summary>
		[Field("EntidadeId")]
		public int EntidadeId { get; set; }

		/// <summary>
		/// nameof(FieldsName.TipoDepreciacao) yields the identifier text "TipoDepreciacao", not the
		/// value stored in that static field. Here both happen to be the same string.
		/// </summary>
		[Field(nameof(FieldsName.TipoDepreciacao))]
		public string TipoDepreciacao { get; set; }

		/// <summary>
		/// Because the column name comes from nameof, renaming this property also renames the
		/// column it reads. The same holds for every nameof-mapped field in this class.
		/// </summary>
		[Field(nameof(DocEntry))]
		public int DocEntry { get; set; }

		[Field(nameof(DocNum))]
		public int DocNum { get; set; }

		/// <summary>
		/// Property and column names differ here: DepreciationArea reads column DprArea, and
		/// FieldsName.DepreciationArea holds "DprArea" to match.
		/// </summary>
		[Field("DprArea")]
		public string DepreciationArea { get; set; }

		/// <summary>
		/// Data is filled from column RefDate. A query by date must use FieldsName.Data, whose
		/// value is "RefDate", not the text "Data".
		/// </summary>
		[Field("RefDate")]
		public DateTime Data { get; set; }

		[Field("PeriodCat")]
		public string Periodo { get; set; }

		[Field("AssetClass")]
		public string ClasseAtivo { get; set; }

		[Field("AssetClassName")]
		public string ClasseAtivoDesc { get; set; }

		[Field("ItemCode")]
		public string Item { get; set; }

		[Field("ItemName")]
		public string Descricao { get; set; }

		/// <summary>
		/// ValorDepreciacao reads column OrdDprAmt, and FieldsName.ValorDepreciacao holds
		/// "OrdDprAmt" to match.
		/// </summary>
		[Field("OrdDprAmt")]
		public decimal ValorDepreciacao { get; set; }

		/// <summary>
		/// Despite the Is prefix, this is typed as AquisicoesGrupoEnum rather than bool.
		/// </summary>
		[Field(nameof(IsExtrangeiro))]
		public AquisicoesGrupoEnum IsExtrangeiro { get; set; }

		[Field(nameof(Placa))]
		public string Placa { get; set; }

		[Field(nameof(Chassi))]
		public string Chassi { get; set; }

		[Field(nameof(ContaContabil))]
		public string ContaContabil { get; set; }

		[Field(nameof(CentroCusto))]
		public string CentroCusto { get; set; }

		[Field(nameof(CstPis))]
		public string CstPis { get; set; }

		[Field(nameof(BasePis))]
		public decimal BasePis { get; set; }

		[Field(nameof(AliqPis))]
		public decimal AliqPis { get; set; }

		[Field(nameof(CstCofins))]
		public string CstCofins { get; set; }

		[Field(nameof(BaseCofins))]
		public decimal BaseCofins { get; set; }

		[Field(nameof(AliqCofins))]
		public decimal AliqCofins { get; set; }

		[Field(nameof(TipoCreditoId))]
		public int TipoCreditoId { get; set; }

		[Field(nameof(BaseCalculoCreditoId))]
		public int BaseCalculoCreditoId { get; set; }

		[Field(nameof(IdentificacaoGrupoId))]
		public int IdentificacaoGrupoId { get; set; }

		[Field(nameof(UtilizacaoId))]
		public int UtilizacaoId { get; set; }

		[Field(nameof(TipoCreditoF120Id))]
		public int TipoCreditoF120Id { get; set; }

		[Field(nameof(ParcelaEncargoDeprecAmort))]
		public decimal ParcelaEncargoDeprecAmort { get; set; }

		[Field(nameof(ValorExclusaoBaseICMSDepreciacao))]
		public decimal ValorExclusaoBaseICMSDepreciacao { get; set; }

		[Field(nameof(ValorExclusaoBaseIPIDepreciacao))]
		public decimal ValorExclusaoBaseIPIDepreciacao { get; set; }

		/// <summary>
		/// Explicit interface members are reachable only through an IApuracaoContribuicao
		/// reference. Registro is fixed to REGISTRO_F120 for every depreciation row.
		/// </summary>
		string IApuracaoContribuicao.Registro { get { return ConstsPisCofins.REGISTRO_F120; } }

		/// <summary>
		/// Explicit implementation lets the interface's AliqPis coexist with the public property of
		/// the same name, and it simply returns that property.
		/// </summary>
		decimal IApuracaoContribuicao.AliqPis                       { get { return AliqPis;} }
		decimal IApuracaoContribuicao.AliqCofins                    { get { return AliqCofins; } }
		/// <summary>
		/// Cst is taken from CstCofins, so code that reads Cst through the interface sees the
		/// COFINS code, never CstPis.
		/// </summary>
		string IApuracaoContribuicao.Cst                            { get { return CstCofins; } }
		/// <summary>
		/// BensGrupoId is answered with IdentificacaoGrupoId, and EntidadeId with the public
		/// property of the same name.
		/// </summary>
		int IApuracaoContribuicao.BensGrupoId                       { get { return IdentificacaoGrupoId; } }
		int IApuracaoContribuicao.EntidadeId                        { get { return EntidadeId; } }
		string IApuracaoContribuicao.Cfop                           { get { throw new NotImplementedException(); } }
		int IApuracaoContribuicao.Utilizacao                        { get { throw new NotImplementedException(); } }



		/// <summary>
		/// Column-name strings for building queries or lookups by name. Entries made with nameof
		/// equal their own identifier, while the literal entries carry the column names that differ
		/// from the property names.
		/// </summary>
		public struct FieldsName
		{
			/// <summary>
			/// Inside this struct nameof resolves to the struct's own field, but the result is
			/// still the identifier text "EntidadeId".
			/// </summary>
			public static readonly string EntidadeId = nameof(EntidadeId);
			public static readonly string TipoDepreciacao = nameof(TipoDepreciacao);
			public static readonly string DocEntry = nameof(DocEntry);
			public static readonly string DocNum = nameof(DocNum);
			/// <summary>
			/// The literal entries from here through ValorDepreciacao mirror the literal column
			/// names in the Field attributes above and must change together with them.
			/// </summary>
			public static readonly string DepreciationArea = "DprArea";
			public static readonly string Data = "RefDate";
			public static readonly string Periodo = "PeriodCat";
			public static readonly string ClasseAtivo = "AssetClass";
			public static readonly string ClasseAtivoDesc = "AssetClassName";			
			public static readonly string Item = "ItemCode";
			public static readonly string Descricao = "ItemName";
			public static readonly string ValorDepreciacao = "OrdDprAmt";
			public static readonly string IsExtrangeiro = nameof(IsExtrangeiro);
			public static readonly string Placa = nameof(Placa);
			public static readonly string Chassi = nameof(Chassi);
			public static readonly string ContaContabil = nameof(ContaContabil);
			public static readonly string CentroCusto = nameof(CentroCusto);
			public static readonly string CstPis = nameof(CstPis);
			public static readonly string BasePis = nameof(BasePis);
			public static readonly string AliqPis = nameof(AliqPis);
			public static readonly string CstCofins = nameof(CstCofins);
			public static readonly string BaseCofins = nameof(BaseCofins);
			public static readonly string AliqCofins = nameof(AliqCofins);
			public static readonly string TipoCreditoId = nameof(TipoCreditoId);
			public static readonly string BaseCalculoCreditoId = nameof(BaseCalculoCreditoId);
			public static readonly string IdentificacaoGrupoId = nameof(IdentificacaoGrupoId);
			public static readonly string UtilizacaoId = nameof(UtilizacaoId);
			public static readonly string ParcelaEncargoDeprecAmort = nameof(ParcelaEncargoDeprecAmort);
			public static readonly string ValorExclusaoBaseICMSDepreciacao = nameof(ValorExclusaoBaseICMSDepreciacao);
			public static readonly string ValorExclusaoBaseIPIDepreciacao = nameof(ValorExclusaoBaseIPIDepreciacao);
		}


	}
}
