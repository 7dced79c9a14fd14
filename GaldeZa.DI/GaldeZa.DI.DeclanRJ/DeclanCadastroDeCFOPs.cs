/*
 * Picks, from a list of fiscal movements, the ones that belong to a single category, using pattern
 * lists that can be edited and are stored as text. Most categories have three comma-separated
 * lists: CFOP patterns to include, CFOP patterns to exclude and document model codes to accept.
 * Each list is kept in a TableAdapterField named from FieldsName and read through a string
 * property. The constructor fills in defaults through LoadInitialValues. Callers then pass
 * GetMovimentos a Movimento list and a MovimentoDeclan value, and it runs ContemCFOP and
 * ContemModelo over that category's lists. CFOPsouModelosList parses the lists again on every
 * check, so a property change applies to the next call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Obberel.DI;
using Obberel.Framework;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DeclanRJ {
	/// <summary>
	/// Holds one set of category lists, plus ID and EntidadeID, on top of TableAdapter. Every
	/// stored value lives in a private TableAdapterField, and every public property is a thin
	/// getter and setter over one of them, so those fields are the only state. GetMovimentos and
	/// its helpers read that state through the properties and never write it. A new category needs
	/// four matching pieces: a FieldsName entry, a field, a property and a case in the
	/// GetMovimentos switch.
	/// </summary>
	public class DeclanCadastroDeCFOPs : TableAdapter {

		#region FieldsName
		/// <summary>
		/// Column names for the fields below, one static string per field, each equal to its own
		/// identifier. The field initializers take their names from here, so a renamed string
		/// changes the name handed to TableAdapterField while the property that exposes the field
		/// keeps its name. The struct has only static members and is used purely to group these
		/// names.
		/// </summary>
		public struct FieldsName {
			/// <summary>
			/// Names for the two integer fields. Every name after these belongs to a field exposed
			/// as a string property holding a comma-separated list.
			/// </summary>
			public static readonly string ID                                                = "ID";
			public static readonly string EntidadeID                                        = "EntidadeID";

			/// <summary>
			/// Include lists for the six goods summary categories, crossing entrada and saida with
			/// Estado, OutrosEstados and Exterior. LoadInitialValues gives each one a wildcard that
			/// fixes only the first digit: 1***, 2***, 3*** for entries and 5***, 6***, 7*** for
			/// exits.
			/// </summary>
			public static readonly string CFOPsInclusosResumoMercadoriaEntradaEstado        = "CFOPsInclusosResumoMercadoriaEntradaEstado";
			public static readonly string CFOPsInclusosResumoMercadoriaSaidaEstado          = "CFOPsInclusosResumoMercadoriaSaidaEstado";
			public static readonly string CFOPsInclusosResumoMercadoriaEntradaOutrosEstados = "CFOPsInclusosResumoMercadoriaEntradaOutrosEstados";
			public static readonly string CFOPsInclusosResumoMercadoriaSaidaOutrosEstados   = "CFOPsInclusosResumoMercadoriaSaidaOutrosEstados";
			public static readonly string CFOPsInclusosResumoMercadoriaEntradaExterior      = "CFOPsInclusosResumoMercadoriaEntradaExterior";
			public static readonly string CFOPsInclusosResumoMercadoriaSaidaExterior        = "CFOPsInclusosResumoMercadoriaSaidaExterior";

			/// <summary>
			/// Include lists for the six service summary categories. Their defaults are explicit
			/// code lists that share the first digit of the goods counterpart in the block above,
			/// for example 1250 to 1933 for EntradaEstado.
			/// </summary>
			public static readonly string CFOPsInclusosResumoServicoEntradaEstado           = "CFOPsInclusosResumoServicoEntradaEstado";
			public static readonly string CFOPsInclusosResumoServicoSaidaEstado             = "CFOPsInclusosResumoServicoSaidaEstado";
			public static readonly string CFOPsInclusosResumoServicoEntradaOutrosEstados    = "CFOPsInclusosResumoServicoEntradaOutrosEstados";
			public static readonly string CFOPsInclusosResumoServicoSaidaOutrosEstados      = "CFOPsInclusosResumoServicoSaidaOutrosEstados";
			public static readonly string CFOPsInclusosResumoServicoEntradaExterior         = "CFOPsInclusosResumoServicoEntradaExterior";
			public static readonly string CFOPsInclusosResumoServicoSaidaExterior           = "CFOPsInclusosResumoServicoSaidaExterior";

			/// <summary>
			/// Include lists for the operation categories on the entry side, the exit side and
			/// imports. Each name has a matching Exclusos name and Modelos name further down, and
			/// GetMovimentos has one case per category.
			/// </summary>
			public static readonly string CFOPsInclusosEntradaOpRelativasAtivoImobilizado   = "CFOPsInclusosEntradaOpRelativasAtivoImobilizado";
			public static readonly string CFOPsInclusosEntradaOpRelativasUsoConsumo         = "CFOPsInclusosEntradaOpRelativasUsoConsumo";
			public static readonly string CFOPsInclusosEntradaIPIEntradaMateriaPrima        = "CFOPsInclusosEntradaIPIEntradaMateriaPrima";
			public static readonly string CFOPsInclusosEntradaOpqueNaoSaoFGdoICMS           = "CFOPsInclusosEntradaOpqueNaoSaoFGdoICMS";
			public static readonly string CFOPsInclusosEntradaICMSRetidoSubstTributaria     = "CFOPsInclusosEntradaICMSRetidoSubstTributaria";
			public static readonly string CFOPsInclusosSaidaOpRelativasAtivoImobilizado     = "CFOPsInclusosSaidaOpRelativasAtivoImobilizado";
			public static readonly string CFOPsInclusosSaidaOpRelativasUsoConsumo           = "CFOPsInclusosSaidaOpRelativasUsoConsumo";
			public static readonly string CFOPsInclusosSaidaIPINaoIntegraBaseICMS           = "CFOPsInclusosSaidaIPINaoIntegraBaseICMS";
			public static readonly string CFOPsInclusosSaidaIPIIntegraBaseICMS              = "CFOPsInclusosSaidaIPIIntegraBaseICMS";
			public static readonly string CFOPsInclusosSaidaOpqueNaoSaoFGdoICMS             = "CFOPsInclusosSaidaOpqueNaoSaoFGdoICMS";
			public static readonly string CFOPsInclusosSaidaICMSRetidoSubstTributaria       = "CFOPsInclusosSaidaICMSRetidoSubstTributaria";
			public static readonly string CFOPsInclusosImportacaoDestinadaIndustOuComerc    = "CFOPsInclusosImportacaoDestinadaIndustOuComerc";

			/// <summary>
			/// Exclude lists for the goods summary categories. By default each holds the same codes
			/// as the matching service include list, which cuts the service codes out of the goods
			/// wildcard.
			/// </summary>
			public static readonly string CFOPsExclusosResumoMercadoriaEntradaEstado        = "CFOPsExclusosResumoMercadoriaEntradaEstado";
			public static readonly string CFOPsExclusosResumoMercadoriaSaidaEstado          = "CFOPsExclusosResumoMercadoriaSaidaEstado";
			public static readonly string CFOPsExclusosResumoMercadoriaEntradaOutrosEstados = "CFOPsExclusosResumoMercadoriaEntradaOutrosEstados";
			public static readonly string CFOPsExclusosResumoMercadoriaSaidaOutrosEstados   = "CFOPsExclusosResumoMercadoriaSaidaOutrosEstados";
			public static readonly string CFOPsExclusosResumoMercadoriaEntradaExterior      = "CFOPsExclusosResumoMercadoriaEntradaExterior";
			public static readonly string CFOPsExclusosResumoMercadoriaSaidaExterior        = "CFOPsExclusosResumoMercadoriaSaidaExterior";

			/// <summary>
			/// Exclude lists for the service summary categories. LoadInitialValues assigns none of
			/// them.
			/// </summary>
			public static readonly string CFOPsExclusosResumoServicoEntradaEstado           = "CFOPsExclusosResumoServicoEntradaEstado";
			public static readonly string CFOPsExclusosResumoServicoSaidaEstado             = "CFOPsExclusosResumoServicoSaidaEstado";
			public static readonly string CFOPsExclusosResumoServicoEntradaOutrosEstados    = "CFOPsExclusosResumoServicoEntradaOutrosEstados";
			public static readonly string CFOPsExclusosResumoServicoSaidaOutrosEstados      = "CFOPsExclusosResumoServicoSaidaOutrosEstados";
			public static readonly string CFOPsExclusosResumoServicoEntradaExterior         = "CFOPsExclusosResumoServicoEntradaExterior";
			public static readonly string CFOPsExclusosResumoServicoSaidaExterior           = "CFOPsExclusosResumoServicoSaidaExterior";

			/// <summary>
			/// Exclude lists for the operation categories. None of them gets a default in
			/// LoadInitialValues.
			/// </summary>
			public static readonly string CFOPsExclusosEntradaOpRelativasAtivoImobilizado   = "CFOPsExclusosEntradaOpRelativasAtivoImobilizado";
			public static readonly string CFOPsExclusosEntradaOpRelativasUsoConsumo         = "CFOPsExclusosEntradaOpRelativasUsoConsumo";
			public static readonly string CFOPsExclusosEntradaIPIEntradaMateriaPrima        = "CFOPsExclusosEntradaIPIEntradaMateriaPrima";
			public static readonly string CFOPsExclusosEntradaOpqueNaoSaoFGdoICMS           = "CFOPsExclusosEntradaOpqueNaoSaoFGdoICMS";
			public static readonly string CFOPsExclusosEntradaICMSRetidoSubstTributaria     = "CFOPsExclusosEntradaICMSRetidoSubstTributaria";
			public static readonly string CFOPsExclusosSaidaOpRelativasAtivoImobilizado     = "CFOPsExclusosSaidaOpRelativasAtivoImobilizado";
			public static readonly string CFOPsExclusosSaidaOpRelativasUsoConsumo           = "CFOPsExclusosSaidaOpRelativasUsoConsumo";
			public static readonly string CFOPsExclusosSaidaIPINaoIntegraBaseICMS           = "CFOPsExclusosSaidaIPINaoIntegraBaseICMS";
			public static readonly string CFOPsExclusosSaidaIPIIntegraBaseICMS              = "CFOPsExclusosSaidaIPIIntegraBaseICMS";
			public static readonly string CFOPsExclusosSaidaOpqueNaoSaoFGdoICMS             = "CFOPsExclusosSaidaOpqueNaoSaoFGdoICMS";
			public static readonly string CFOPsExclusosSaidaICMSRetidoSubstTributaria       = "CFOPsExclusosSaidaICMSRetidoSubstTributaria";
			public static readonly string CFOPsExclusosImportacaoDestinadaIndustOuComerc    = "CFOPsExclusosImportacaoDestinadaIndustOuComerc";

			/// <summary>
			/// Model lists for the goods summary categories. ContemModelo treats a list that parses
			/// to no entries as "accept every model", so leaving one empty removes the model
			/// condition instead of rejecting everything.
			/// </summary>
			public static readonly string ModelosInclusosResumoMercadoriaEntradaEstado        = "ModelosInclusosResumoMercadoriaEntradaEstado";
			public static readonly string ModelosInclusosResumoMercadoriaSaidaEstado          = "ModelosInclusosResumoMercadoriaSaidaEstado";
			public static readonly string ModelosInclusosResumoMercadoriaEntradaOutrosEstados = "ModelosInclusosResumoMercadoriaEntradaOutrosEstados";
			public static readonly string ModelosInclusosResumoMercadoriaSaidaOutrosEstados   = "ModelosInclusosResumoMercadoriaSaidaOutrosEstados";
			public static readonly string ModelosInclusosResumoMercadoriaEntradaExterior      = "ModelosInclusosResumoMercadoriaEntradaExterior";
			public static readonly string ModelosInclusosResumoMercadoriaSaidaExterior        = "ModelosInclusosResumoMercadoriaSaidaExterior";

			/// <summary>
			/// Model lists for the service summary categories. As with the goods ones, an empty
			/// list means no model restriction.
			/// </summary>
			public static readonly string ModelosInclusosResumoServicoEntradaEstado           = "ModelosInclusosResumoServicoEntradaEstado";
			public static readonly string ModelosInclusosResumoServicoSaidaEstado             = "ModelosInclusosResumoServicoSaidaEstado";
			public static readonly string ModelosInclusosResumoServicoEntradaOutrosEstados    = "ModelosInclusosResumoServicoEntradaOutrosEstados";
			public static readonly string ModelosInclusosResumoServicoSaidaOutrosEstados      = "ModelosInclusosResumoServicoSaidaOutrosEstados";
			public static readonly string ModelosInclusosResumoServicoEntradaExterior         = "ModelosInclusosResumoServicoEntradaExterior";
			public static readonly string ModelosInclusosResumoServicoSaidaExterior           = "ModelosInclusosResumoServicoSaidaExterior";

			/// <summary>
			/// Model lists for the operation categories, checked by GetMovimentos as the last of
			/// the three filters in each case.
			/// </summary>
			public static readonly string ModelosInclusosEntradaOpRelativasAtivoImobilizado   = "ModelosInclusosEntradaOpRelativasAtivoImobilizado";
			public static readonly string ModelosInclusosEntradaOpRelativasUsoConsumo         = "ModelosInclusosEntradaOpRelativasUsoConsumo";
			public static readonly string ModelosInclusosEntradaIPIEntradaMateriaPrima        = "ModelosInclusosEntradaIPIEntradaMateriaPrima";
			public static readonly string ModelosInclusosEntradaOpqueNaoSaoFGdoICMS           = "ModelosInclusosEntradaOpqueNaoSaoFGdoICMS";
			public static readonly string ModelosInclusosEntradaICMSRetidoSubstTributaria     = "ModelosInclusosEntradaICMSRetidoSubstTributaria";
			public static readonly string ModelosInclusosSaidaOpRelativasAtivoImobilizado     = "ModelosInclusosSaidaOpRelativasAtivoImobilizado";
			public static readonly string ModelosInclusosSaidaOpRelativasUsoConsumo           = "ModelosInclusosSaidaOpRelativasUsoConsumo";
			public static readonly string ModelosInclusosSaidaIPINaoIntegraBaseICMS           = "ModelosInclusosSaidaIPINaoIntegraBaseICMS";
			public static readonly string ModelosInclusosSaidaIPIIntegraBaseICMS              = "ModelosInclusosSaidaIPIIntegraBaseICMS";
			public static readonly string ModelosInclusosSaidaOpqueNaoSaoFGdoICMS             = "ModelosInclusosSaidaOpqueNaoSaoFGdoICMS";
			public static readonly string ModelosInclusosSaidaICMSRetidoSubstTributaria       = "ModelosInclusosSaidaICMSRetidoSubstTributaria";
			public static readonly string ModelosInclusosImportacaoDestinadaIndustOuComerc    = "ModelosInclusosImportacaoDestinadaIndustOuComerc";

			/// <summary>
			/// A pair with no model list. GetMovimentos gives each name its own MovimentoDeclan
			/// case and uses each as a standalone include filter, so the Exclusos list is never
			/// subtracted from the Inclusos list.
			/// </summary>
			public static readonly string CFOPsInclusosContribuicaoPrevidenciaria        = "CFOPsInclusosContribuicaoPrevidenciaria";
			public static readonly string CFOPsExclusosContribuicaoPrevidenciaria        = "CFOPsExclusosContribuicaoPrevidenciaria";

			/// <summary>
			/// Include lists for thirteen further categories. Each has an Exclusos list and a
			/// Modelos list below with the same suffix.
			/// </summary>
			public static readonly string CFOPsInclusosAguaNaturalCanalizada             = "CFOPsInclusosAguaNaturalCanalizada";
			public static readonly string CFOPsInclusosAquisicaoAgropecuariaSemNota      = "CFOPsInclusosAquisicaoAgropecuariaSemNota";
			public static readonly string CFOPsInclusosComunicacaoCasosEspeciais         = "CFOPsInclusosComunicacaoCasosEspeciais";
			public static readonly string CFOPsInclusosComunicacaoPrestacaoDeServico     = "CFOPsInclusosComunicacaoPrestacaoDeServico";
			public static readonly string CFOPsInclusosOperacoesNaoEscrituradas           = "CFOPsInclusosOperacoesNaoEscrituradas";
			public static readonly string CFOPsInclusosEnergiaEletricaDistribuicao       = "CFOPsInclusosEnergiaEletricaDistribuicao";
			public static readonly string CFOPsInclusosEnergiaEletricaGeracao             = "CFOPsInclusosEnergiaEletricaGeracao";
			public static readonly string CFOPsInclusosGasCanalizado                     = "CFOPsInclusosGasCanalizado";
			public static readonly string CFOPsInclusosReceitaFGICMSRevendedorAutonomo   = "CFOPsInclusosReceitaFGICMSRevendedorAutonomo";
			public static readonly string CFOPsInclusosReceitaFGICMSRegistroCentralizado = "CFOPsInclusosReceitaFGICMSRegistroCentralizado";
			public static readonly string CFOPsInclusosTransporteInterMunicipalEstadual  = "CFOPsInclusosTransporteInterMunicipalEstadual";
			public static readonly string CFOPsInclusosVAddRevendedorAutonomo            = "CFOPsInclusosVAddRevendedorAutonomo";
			public static readonly string CFOPsInclusosVaddRegistroCentralizado          = "CFOPsInclusosVaddRegistroCentralizado";

			/// <summary>
			/// Exclude lists for those thirteen categories. Only
			/// CFOPsExclusosEnergiaEletricaGeracao gets a default, which is how generation and
			/// distribution movements are split apart.
			/// </summary>
			public static readonly string CFOPsExclusosAguaNaturalCanalizada             = "CFOPsExclusosAguaNaturalCanalizada";
			public static readonly string CFOPsExclusosAquisicaoAgropecuariaSemNota      = "CFOPsExclusosAquisicaoAgropecuariaSemNota";
			public static readonly string CFOPsExclusosComunicacaoCasosEspeciais         = "CFOPsExclusosComunicacaoCasosEspeciais";
			public static readonly string CFOPsExclusosComunicacaoPrestacaoDeServico     = "CFOPsExclusosComunicacaoPrestacaoDeServico";
			public static readonly string CFOPsExclusosOperacoesNaoEscrituradas           = "CFOPsExclusosOperacoesNaoEscrituradas";
			public static readonly string CFOPsExclusosEnergiaEletricaDistribuicao       = "CFOPsExclusosEnergiaEletricaDistribuicao";
			public static readonly string CFOPsExclusosEnergiaEletricaGeracao             = "CFOPsExclusosEnergiaEletricaGeracao";
			public static readonly string CFOPsExclusosGasCanalizado                     = "CFOPsExclusosGasCanalizado";
			public static readonly string CFOPsExclusosReceitaFGICMSRevendedorAutonomo   = "CFOPsExclusosReceitaFGICMSRevendedorAutonomo";
			public static readonly string CFOPsExclusosReceitaFGICMSRegistroCentralizado = "CFOPsExclusosReceitaFGICMSRegistroCentralizado";
			public static readonly string CFOPsExclusosTransporteInterMunicipalEstadual  = "CFOPsExclusosTransporteInterMunicipalEstadual";
			public static readonly string CFOPsExclusosVAddRevendedorAutonomo            = "CFOPsExclusosVAddRevendedorAutonomo";
			public static readonly string CFOPsExclusosVaddRegistroCentralizado          = "CFOPsExclusosVaddRegistroCentralizado";

			/// <summary>
			/// Model lists for the same thirteen categories. Several get defaults, and those
			/// categories default to a "****" include list, so the model code is what actually
			/// picks their movements.
			/// </summary>
			public static readonly string ModelosInclusosAguaNaturalCanalizada             = "ModelosInclusosAguaNaturalCanalizada";
			public static readonly string ModelosInclusosAquisicaoAgropecuariaSemNota      = "ModelosInclusosAquisicaoAgropecuariaSemNota";
			public static readonly string ModelosInclusosComunicacaoCasosEspeciais         = "ModelosInclusosComunicacaoCasosEspeciais";
			public static readonly string ModelosInclusosComunicacaoPrestacaoDeServico     = "ModelosInclusosComunicacaoPrestacaoDeServico";
			public static readonly string ModelosInclusosOperacoesNaoEscrituradas           = "ModelosInclusosOperacoesNaoEscrituradas";
			public static readonly string ModelosInclusosEnergiaEletricaDistribuicao       = "ModelosInclusosEnergiaEletricaDistribuicao";
			public static readonly string ModelosInclusosEnergiaEletricaGeracao             = "ModelosInclusosEnergiaEletricaGeracao";
			public static readonly string ModelosInclusosGasCanalizado                     = "ModelosInclusosGasCanalizado";
			public static readonly string ModelosInclusosReceitaFGICMSRevendedorAutonomo   = "ModelosInclusosReceitaFGICMSRevendedorAutonomo";
			public static readonly string ModelosInclusosReceitaFGICMSRegistroCentralizado = "ModelosInclusosReceitaFGICMSRegistroCentralizado";
			public static readonly string ModelosInclusosTransporteInterMunicipalEstadual  = "ModelosInclusosTransporteInterMunicipalEstadual";
			public static readonly string ModelosInclusosVAddRevendedorAutonomo            = "ModelosInclusosVAddRevendedorAutonomo";
			public static readonly string ModelosInclusosVaddRegistroCentralizado          = "ModelosInclusosVaddRegistroCentralizado";

		}
		#endregion

		#region Fields
		/// <summary>
		/// Primary key column, exposed as int through GetInt32. It is the only field built with
		/// DbType.Int32 together with the longer argument list (11, 0, true, true). No filtering
		/// code in this class reads it.
		/// </summary>
		private TableAdapterField m_ID                                                = new TableAdapterField(FieldsName.ID, null, DbType.Int32, 11, 0, true, true);
		/// <summary>
		/// Int32 column with no further arguments. It is exposed as an int property and is not read
		/// by GetMovimentos or its helpers.
		/// </summary>
		private TableAdapterField m_EntidadeID                                        = new TableAdapterField(FieldsName.EntidadeID, null, DbType.Int32);

		/// <summary>
		/// Every list field from here on is built the same way: its FieldsName string, null and
		/// 1000. A whole list lives in one string value, with commas and optional spaces, and is
		/// only split up when a filter runs.
		/// </summary>
		private TableAdapterField m_CFOPsInclusosResumoMercadoriaEntradaEstado        = new TableAdapterField(FieldsName.CFOPsInclusosResumoMercadoriaEntradaEstado, null, 1000);
		private TableAdapterField m_CFOPsInclusosResumoMercadoriaSaidaEstado          = new TableAdapterField(FieldsName.CFOPsInclusosResumoMercadoriaSaidaEstado, null, 1000);
		private TableAdapterField m_CFOPsInclusosResumoMercadoriaEntradaOutrosEstados = new TableAdapterField(FieldsName.CFOPsInclusosResumoMercadoriaEntradaOutrosEstados, null, 1000);
		private TableAdapterField m_CFOPsInclusosResumoMercadoriaSaidaOutrosEstados   = new TableAdapterField(FieldsName.CFOPsInclusosResumoMercadoriaSaidaOutrosEstados, null, 1000);
		private TableAdapterField m_CFOPsInclusosResumoMercadoriaEntradaExterior      = new TableAdapterField(FieldsName.CFOPsInclusosResumoMercadoriaEntradaExterior, null, 1000);
		private TableAdapterField m_CFOPsInclusosResumoMercadoriaSaidaExterior        = new TableAdapterField(FieldsName.CFOPsInclusosResumoMercadoriaSaidaExterior, null, 1000);

		private TableAdapterField m_CFOPsInclusosResumoServicoEntradaEstado           = new TableAdapterField(FieldsName.CFOPsInclusosResumoServicoEntradaEstado, null, 1000);
		private TableAdapterField m_CFOPsInclusosResumoServicoSaidaEstado             = new TableAdapterField(FieldsName.CFOPsInclusosResumoServicoSaidaEstado, null, 1000);
		private TableAdapterField m_CFOPsInclusosResumoServicoEntradaOutrosEstados    = new TableAdapterField(FieldsName.CFOPsInclusosResumoServicoEntradaOutrosEstados, null, 1000);
		private TableAdapterField m_CFOPsInclusosResumoServicoSaidaOutrosEstados      = new TableAdapterField(FieldsName.CFOPsInclusosResumoServicoSaidaOutrosEstados, null, 1000);
		private TableAdapterField m_CFOPsInclusosResumoServicoEntradaExterior         = new TableAdapterField(FieldsName.CFOPsInclusosResumoServicoEntradaExterior, null, 1000);
		private TableAdapterField m_CFOPsInclusosResumoServicoSaidaExterior           = new TableAdapterField(FieldsName.CFOPsInclusosResumoServicoSaidaExterior, null, 1000);

		/// <summary>
		/// Fields for the operation-category include lists, in the same order as their FieldsName
		/// entries.
		/// </summary>
		private TableAdapterField m_CFOPsInclusosEntradaOpRelativasAtivoImobilizado   = new TableAdapterField(FieldsName.CFOPsInclusosEntradaOpRelativasAtivoImobilizado, null, 1000);
		private TableAdapterField m_CFOPsInclusosEntradaOpRelativasUsoConsumo         = new TableAdapterField(FieldsName.CFOPsInclusosEntradaOpRelativasUsoConsumo, null, 1000);
		private TableAdapterField m_CFOPsInclusosEntradaIPIEntradaMateriaPrima        = new TableAdapterField(FieldsName.CFOPsInclusosEntradaIPIEntradaMateriaPrima, null, 1000);
		private TableAdapterField m_CFOPsInclusosEntradaOpqueNaoSaoFGdoICMS           = new TableAdapterField(FieldsName.CFOPsInclusosEntradaOpqueNaoSaoFGdoICMS, null, 1000);
		private TableAdapterField m_CFOPsInclusosEntradaICMSRetidoSubstTributaria     = new TableAdapterField(FieldsName.CFOPsInclusosEntradaICMSRetidoSubstTributaria, null, 1000);
		private TableAdapterField m_CFOPsInclusosSaidaOpRelativasAtivoImobilizado     = new TableAdapterField(FieldsName.CFOPsInclusosSaidaOpRelativasAtivoImobilizado, null, 1000);
		private TableAdapterField m_CFOPsInclusosSaidaOpRelativasUsoConsumo           = new TableAdapterField(FieldsName.CFOPsInclusosSaidaOpRelativasUsoConsumo, null, 1000);
		private TableAdapterField m_CFOPsInclusosSaidaIPINaoIntegraBaseICMS           = new TableAdapterField(FieldsName.CFOPsInclusosSaidaIPINaoIntegraBaseICMS, null, 1000);
		private TableAdapterField m_CFOPsInclusosSaidaIPIIntegraBaseICMS              = new TableAdapterField(FieldsName.CFOPsInclusosSaidaIPIIntegraBaseICMS, null, 1000);
		private TableAdapterField m_CFOPsInclusosSaidaOpqueNaoSaoFGdoICMS             = new TableAdapterField(FieldsName.CFOPsInclusosSaidaOpqueNaoSaoFGdoICMS, null, 1000);
		private TableAdapterField m_CFOPsInclusosSaidaICMSRetidoSubstTributaria       = new TableAdapterField(FieldsName.CFOPsInclusosSaidaICMSRetidoSubstTributaria, null, 1000);
		private TableAdapterField m_CFOPsInclusosImportacaoDestinadaIndustOuComerc    = new TableAdapterField(FieldsName.CFOPsInclusosImportacaoDestinadaIndustOuComerc, null, 1000);

		/// <summary>
		/// Fields for the summary exclude lists. The six goods ones get defaults; the six service
		/// ones do not.
		/// </summary>
		private TableAdapterField m_CFOPsExclusosResumoMercadoriaEntradaEstado        = new TableAdapterField(FieldsName.CFOPsExclusosResumoMercadoriaEntradaEstado, null, 1000);
		private TableAdapterField m_CFOPsExclusosResumoMercadoriaSaidaEstado          = new TableAdapterField(FieldsName.CFOPsExclusosResumoMercadoriaSaidaEstado, null, 1000);
		private TableAdapterField m_CFOPsExclusosResumoMercadoriaEntradaOutrosEstados = new TableAdapterField(FieldsName.CFOPsExclusosResumoMercadoriaEntradaOutrosEstados, null, 1000);
		private TableAdapterField m_CFOPsExclusosResumoMercadoriaSaidaOutrosEstados   = new TableAdapterField(FieldsName.CFOPsExclusosResumoMercadoriaSaidaOutrosEstados, null, 1000);
		private TableAdapterField m_CFOPsExclusosResumoMercadoriaEntradaExterior      = new TableAdapterField(FieldsName.CFOPsExclusosResumoMercadoriaEntradaExterior, null, 1000);
		private TableAdapterField m_CFOPsExclusosResumoMercadoriaSaidaExterior        = new TableAdapterField(FieldsName.CFOPsExclusosResumoMercadoriaSaidaExterior, null, 1000);

		private TableAdapterField m_CFOPsExclusosResumoServicoEntradaEstado           = new TableAdapterField(FieldsName.CFOPsExclusosResumoServicoEntradaEstado, null, 1000);
		private TableAdapterField m_CFOPsExclusosResumoServicoSaidaEstado             = new TableAdapterField(FieldsName.CFOPsExclusosResumoServicoSaidaEstado, null, 1000);
		private TableAdapterField m_CFOPsExclusosResumoServicoEntradaOutrosEstados    = new TableAdapterField(FieldsName.CFOPsExclusosResumoServicoEntradaOutrosEstados, null, 1000);
		private TableAdapterField m_CFOPsExclusosResumoServicoSaidaOutrosEstados      = new TableAdapterField(FieldsName.CFOPsExclusosResumoServicoSaidaOutrosEstados, null, 1000);
		private TableAdapterField m_CFOPsExclusosResumoServicoEntradaExterior         = new TableAdapterField(FieldsName.CFOPsExclusosResumoServicoEntradaExterior, null, 1000);
		private TableAdapterField m_CFOPsExclusosResumoServicoSaidaExterior           = new TableAdapterField(FieldsName.CFOPsExclusosResumoServicoSaidaExterior, null, 1000);

		/// <summary>
		/// Fields for the operation-category exclude lists. None of these is assigned in
		/// LoadInitialValues.
		/// </summary>
		private TableAdapterField m_CFOPsExclusosEntradaOpRelativasAtivoImobilizado   = new TableAdapterField(FieldsName.CFOPsExclusosEntradaOpRelativasAtivoImobilizado, null, 1000);
		private TableAdapterField m_CFOPsExclusosEntradaOpRelativasUsoConsumo         = new TableAdapterField(FieldsName.CFOPsExclusosEntradaOpRelativasUsoConsumo, null, 1000);
		private TableAdapterField m_CFOPsExclusosEntradaIPIEntradaMateriaPrima        = new TableAdapterField(FieldsName.CFOPsExclusosEntradaIPIEntradaMateriaPrima, null, 1000);
		private TableAdapterField m_CFOPsExclusosEntradaOpqueNaoSaoFGdoICMS           = new TableAdapterField(FieldsName.CFOPsExclusosEntradaOpqueNaoSaoFGdoICMS, null, 1000);
		private TableAdapterField m_CFOPsExclusosEntradaICMSRetidoSubstTributaria     = new TableAdapterField(FieldsName.CFOPsExclusosEntradaICMSRetidoSubstTributaria, null, 1000);
		private TableAdapterField m_CFOPsExclusosSaidaOpRelativasAtivoImobilizado     = new TableAdapterField(FieldsName.CFOPsExclusosSaidaOpRelativasAtivoImobilizado, null, 1000);
		private TableAdapterField m_CFOPsExclusosSaidaOpRelativasUsoConsumo           = new TableAdapterField(FieldsName.CFOPsExclusosSaidaOpRelativasUsoConsumo, null, 1000);
		private TableAdapterField m_CFOPsExclusosSaidaIPINaoIntegraBaseICMS           = new TableAdapterField(FieldsName.CFOPsExclusosSaidaIPINaoIntegraBaseICMS, null, 1000);
		private TableAdapterField m_CFOPsExclusosSaidaIPIIntegraBaseICMS              = new TableAdapterField(FieldsName.CFOPsExclusosSaidaIPIIntegraBaseICMS, null, 1000);
		private TableAdapterField m_CFOPsExclusosSaidaOpqueNaoSaoFGdoICMS             = new TableAdapterField(FieldsName.CFOPsExclusosSaidaOpqueNaoSaoFGdoICMS, null, 1000);
		private TableAdapterField m_CFOPsExclusosSaidaICMSRetidoSubstTributaria       = new TableAdapterField(FieldsName.CFOPsExclusosSaidaICMSRetidoSubstTributaria, null, 1000);
		private TableAdapterField m_CFOPsExclusosImportacaoDestinadaIndustOuComerc    = new TableAdapterField(FieldsName.CFOPsExclusosImportacaoDestinadaIndustOuComerc, null, 1000);

		/// <summary>
		/// Fields for the model lists of the summary and operation categories. None is assigned in
		/// LoadInitialValues.
		/// </summary>
		private TableAdapterField m_ModelosInclusosResumoMercadoriaEntradaEstado        = new TableAdapterField(FieldsName.ModelosInclusosResumoMercadoriaEntradaEstado, null, 1000);
		private TableAdapterField m_ModelosInclusosResumoMercadoriaSaidaEstado          = new TableAdapterField(FieldsName.ModelosInclusosResumoMercadoriaSaidaEstado, null, 1000);
		private TableAdapterField m_ModelosInclusosResumoMercadoriaEntradaOutrosEstados = new TableAdapterField(FieldsName.ModelosInclusosResumoMercadoriaEntradaOutrosEstados, null, 1000);
		private TableAdapterField m_ModelosInclusosResumoMercadoriaSaidaOutrosEstados   = new TableAdapterField(FieldsName.ModelosInclusosResumoMercadoriaSaidaOutrosEstados, null, 1000);
		private TableAdapterField m_ModelosInclusosResumoMercadoriaEntradaExterior      = new TableAdapterField(FieldsName.ModelosInclusosResumoMercadoriaEntradaExterior, null, 1000);
		private TableAdapterField m_ModelosInclusosResumoMercadoriaSaidaExterior        = new TableAdapterField(FieldsName.ModelosInclusosResumoMercadoriaSaidaExterior, null, 1000);

		private TableAdapterField m_ModelosInclusosResumoServicoEntradaEstado           = new TableAdapterField(FieldsName.ModelosInclusosResumoServicoEntradaEstado, null, 1000);
		private TableAdapterField m_ModelosInclusosResumoServicoSaidaEstado             = new TableAdapterField(FieldsName.ModelosInclusosResumoServicoSaidaEstado, null, 1000);
		private TableAdapterField m_ModelosInclusosResumoServicoEntradaOutrosEstados    = new TableAdapterField(FieldsName.ModelosInclusosResumoServicoEntradaOutrosEstados, null, 1000);
		private TableAdapterField m_ModelosInclusosResumoServicoSaidaOutrosEstados      = new TableAdapterField(FieldsName.ModelosInclusosResumoServicoSaidaOutrosEstados, null, 1000);
		private TableAdapterField m_ModelosInclusosResumoServicoEntradaExterior         = new TableAdapterField(FieldsName.ModelosInclusosResumoServicoEntradaExterior, null, 1000);
		private TableAdapterField m_ModelosInclusosResumoServicoSaidaExterior           = new TableAdapterField(FieldsName.ModelosInclusosResumoServicoSaidaExterior, null, 1000);

		private TableAdapterField m_ModelosInclusosEntradaOpRelativasAtivoImobilizado   = new TableAdapterField(FieldsName.ModelosInclusosEntradaOpRelativasAtivoImobilizado, null, 1000);
		private TableAdapterField m_ModelosInclusosEntradaOpRelativasUsoConsumo         = new TableAdapterField(FieldsName.ModelosInclusosEntradaOpRelativasUsoConsumo, null, 1000);
		private TableAdapterField m_ModelosInclusosEntradaIPIEntradaMateriaPrima        = new TableAdapterField(FieldsName.ModelosInclusosEntradaIPIEntradaMateriaPrima, null, 1000);
		private TableAdapterField m_ModelosInclusosEntradaOpqueNaoSaoFGdoICMS           = new TableAdapterField(FieldsName.ModelosInclusosEntradaOpqueNaoSaoFGdoICMS, null, 1000);
		private TableAdapterField m_ModelosInclusosEntradaICMSRetidoSubstTributaria     = new TableAdapterField(FieldsName.ModelosInclusosEntradaICMSRetidoSubstTributaria, null, 1000);
		private TableAdapterField m_ModelosInclusosSaidaOpRelativasAtivoImobilizado     = new TableAdapterField(FieldsName.ModelosInclusosSaidaOpRelativasAtivoImobilizado, null, 1000);
		private TableAdapterField m_ModelosInclusosSaidaOpRelativasUsoConsumo           = new TableAdapterField(FieldsName.ModelosInclusosSaidaOpRelativasUsoConsumo, null, 1000);
		private TableAdapterField m_ModelosInclusosSaidaIPINaoIntegraBaseICMS           = new TableAdapterField(FieldsName.ModelosInclusosSaidaIPINaoIntegraBaseICMS, null, 1000);
		private TableAdapterField m_ModelosInclusosSaidaIPIIntegraBaseICMS              = new TableAdapterField(FieldsName.ModelosInclusosSaidaIPIIntegraBaseICMS, null, 1000);
		private TableAdapterField m_ModelosInclusosSaidaOpqueNaoSaoFGdoICMS             = new TableAdapterField(FieldsName.ModelosInclusosSaidaOpqueNaoSaoFGdoICMS, null, 1000);
		private TableAdapterField m_ModelosInclusosSaidaICMSRetidoSubstTributaria       = new TableAdapterField(FieldsName.ModelosInclusosSaidaICMSRetidoSubstTributaria, null, 1000);
		private TableAdapterField m_ModelosInclusosImportacaoDestinadaIndustOuComerc    = new TableAdapterField(FieldsName.ModelosInclusosImportacaoDestinadaIndustOuComerc, null, 1000);

		/// <summary>
		/// The two lists used on their own by the ContribuicaoPrevidenciaria cases in
		/// GetMovimentos.
		/// </summary>
		private TableAdapterField m_CFOPsInclusosContribuicaoPrevidenciaria   = new TableAdapterField(FieldsName.CFOPsInclusosContribuicaoPrevidenciaria, null, 1000);
		private TableAdapterField m_CFOPsExclusosContribuicaoPrevidenciaria   = new TableAdapterField(FieldsName.CFOPsExclusosContribuicaoPrevidenciaria, null, 1000);

		/// <summary>
		/// Fields for the include lists of the thirteen further categories.
		/// </summary>
		private TableAdapterField m_CFOPsInclusosAguaNaturalCanalizada             = new TableAdapterField(FieldsName.CFOPsInclusosAguaNaturalCanalizada, null, 1000);
		private TableAdapterField m_CFOPsInclusosAquisicaoAgropecuariaSemNota      = new TableAdapterField(FieldsName.CFOPsInclusosAquisicaoAgropecuariaSemNota, null, 1000);
		private TableAdapterField m_CFOPsInclusosComunicacaoCasosEspeciais         = new TableAdapterField(FieldsName.CFOPsInclusosComunicacaoCasosEspeciais, null, 1000);
		private TableAdapterField m_CFOPsInclusosComunicacaoPrestacaoDeServico     = new TableAdapterField(FieldsName.CFOPsInclusosComunicacaoPrestacaoDeServico, null, 1000);
		private TableAdapterField m_CFOPsInclusosOperacoesNaoEscrituradas          = new TableAdapterField(FieldsName.CFOPsInclusosOperacoesNaoEscrituradas, null, 1000);
		private TableAdapterField m_CFOPsInclusosEnergiaEletricaDistribuicao       = new TableAdapterField(FieldsName.CFOPsInclusosEnergiaEletricaDistribuicao, null, 1000);
		private TableAdapterField m_CFOPsInclusosEnergiaEletricaGeracao            = new TableAdapterField(FieldsName.CFOPsInclusosEnergiaEletricaGeracao, null, 1000);
		private TableAdapterField m_CFOPsInclusosGasCanalizado                     = new TableAdapterField(FieldsName.CFOPsInclusosGasCanalizado, null, 1000);
		private TableAdapterField m_CFOPsInclusosReceitaFGICMSRevendedorAutonomo   = new TableAdapterField(FieldsName.CFOPsInclusosReceitaFGICMSRevendedorAutonomo, null, 1000);
		private TableAdapterField m_CFOPsInclusosReceitaFGICMSRegistroCentralizado = new TableAdapterField(FieldsName.CFOPsInclusosReceitaFGICMSRegistroCentralizado, null, 1000);
		private TableAdapterField m_CFOPsInclusosTransporteInterMunicipalEstadual  = new TableAdapterField(FieldsName.CFOPsInclusosTransporteInterMunicipalEstadual, null, 1000);
		private TableAdapterField m_CFOPsInclusosVAddRevendedorAutonomo            = new TableAdapterField(FieldsName.CFOPsInclusosVAddRevendedorAutonomo, null, 1000);
		private TableAdapterField m_CFOPsInclusosVaddRegistroCentralizado          = new TableAdapterField(FieldsName.CFOPsInclusosVaddRegistroCentralizado, null, 1000);

		/// <summary>
		/// Fields for the exclude lists of the thirteen further categories.
		/// </summary>
		private TableAdapterField m_CFOPsExclusosAguaNaturalCanalizada             = new TableAdapterField(FieldsName.CFOPsExclusosAguaNaturalCanalizada, null, 1000);
		private TableAdapterField m_CFOPsExclusosAquisicaoAgropecuariaSemNota      = new TableAdapterField(FieldsName.CFOPsExclusosAquisicaoAgropecuariaSemNota, null, 1000);
		private TableAdapterField m_CFOPsExclusosComunicacaoCasosEspeciais         = new TableAdapterField(FieldsName.CFOPsExclusosComunicacaoCasosEspeciais, null, 1000);
		private TableAdapterField m_CFOPsExclusosComunicacaoPrestacaoDeServico     = new TableAdapterField(FieldsName.CFOPsExclusosComunicacaoPrestacaoDeServico, null, 1000);
		private TableAdapterField m_CFOPsExclusosOperacoesNaoEscrituradas          = new TableAdapterField(FieldsName.CFOPsExclusosOperacoesNaoEscrituradas, null, 1000);
		private TableAdapterField m_CFOPsExclusosEnergiaEletricaDistribuicao       = new TableAdapterField(FieldsName.CFOPsExclusosEnergiaEletricaDistribuicao, null, 1000);
		private TableAdapterField m_CFOPsExclusosEnergiaEletricaGeracao            = new TableAdapterField(FieldsName.CFOPsExclusosEnergiaEletricaGeracao, null, 1000);
		private TableAdapterField m_CFOPsExclusosGasCanalizado                     = new TableAdapterField(FieldsName.CFOPsExclusosGasCanalizado, null, 1000);
		private TableAdapterField m_CFOPsExclusosReceitaFGICMSRevendedorAutonomo   = new TableAdapterField(FieldsName.CFOPsExclusosReceitaFGICMSRevendedorAutonomo, null, 1000);
		private TableAdapterField m_CFOPsExclusosReceitaFGICMSRegistroCentralizado = new TableAdapterField(FieldsName.CFOPsExclusosReceitaFGICMSRegistroCentralizado, null, 1000);
		private TableAdapterField m_CFOPsExclusosTransporteInterMunicipalEstadual  = new TableAdapterField(FieldsName.CFOPsExclusosTransporteInterMunicipalEstadual, null, 1000);
		private TableAdapterField m_CFOPsExclusosVAddRevendedorAutonomo            = new TableAdapterField(FieldsName.CFOPsExclusosVAddRevendedorAutonomo, null, 1000);
		private TableAdapterField m_CFOPsExclusosVaddRegistroCentralizado          = new TableAdapterField(FieldsName.CFOPsExclusosVaddRegistroCentralizado, null, 1000);

		/// <summary>
		/// Fields for the model lists of the thirteen further categories.
		/// </summary>
		private TableAdapterField m_ModelosInclusosAguaNaturalCanalizada             = new TableAdapterField(FieldsName.ModelosInclusosAguaNaturalCanalizada, null, 1000);
		private TableAdapterField m_ModelosInclusosAquisicaoAgropecuariaSemNota      = new TableAdapterField(FieldsName.ModelosInclusosAquisicaoAgropecuariaSemNota, null, 1000);
		private TableAdapterField m_ModelosInclusosComunicacaoCasosEspeciais         = new TableAdapterField(FieldsName.ModelosInclusosComunicacaoCasosEspeciais, null, 1000);
		private TableAdapterField m_ModelosInclusosComunicacaoPrestacaoDeServico     = new TableAdapterField(FieldsName.ModelosInclusosComunicacaoPrestacaoDeServico, null, 1000);
		private TableAdapterField m_ModelosInclusosOperacoesNaoEscrituradas          = new TableAdapterField(FieldsName.ModelosInclusosOperacoesNaoEscrituradas, null, 1000);
		private TableAdapterField m_ModelosInclusosEnergiaEletricaDistribuicao       = new TableAdapterField(FieldsName.ModelosInclusosEnergiaEletricaDistribuicao, null, 1000);
		private TableAdapterField m_ModelosInclusosEnergiaEletricaGeracao            = new TableAdapterField(FieldsName.ModelosInclusosEnergiaEletricaGeracao, null, 1000);
		private TableAdapterField m_ModelosInclusosGasCanalizado                     = new TableAdapterField(FieldsName.ModelosInclusosGasCanalizado, null, 1000);
		private TableAdapterField m_ModelosInclusosReceitaFGICMSRevendedorAutonomo   = new TableAdapterField(FieldsName.ModelosInclusosReceitaFGICMSRevendedorAutonomo, null, 1000);
		private TableAdapterField m_ModelosInclusosReceitaFGICMSRegistroCentralizado = new TableAdapterField(FieldsName.ModelosInclusosReceitaFGICMSRegistroCentralizado, null, 1000);
		private TableAdapterField m_ModelosInclusosTransporteInterMunicipalEstadual  = new TableAdapterField(FieldsName.ModelosInclusosTransporteInterMunicipalEstadual, null, 1000);
		private TableAdapterField m_ModelosInclusosVAddRevendedorAutonomo            = new TableAdapterField(FieldsName.ModelosInclusosVAddRevendedorAutonomo, null, 1000);
		private TableAdapterField m_ModelosInclusosVaddRegistroCentralizado          = new TableAdapterField(FieldsName.ModelosInclusosVaddRegistroCentralizado, null, 1000);
		#endregion

		/// <summary>
		/// Builds an instance with the default lists. The string "DeclanCadastroDeCFOPs" and false
		/// go to the TableAdapter constructor. C# runs field initializers and the base constructor
		/// before this body, so LoadInitialValues runs last and its assignments replace any value
		/// set earlier for the same fields.
		/// </summary>
		public DeclanCadastroDeCFOPs()
			: base("DeclanCadastroDeCFOPs", false) {
			LoadInitialValues();
		}

		/// <summary>
		/// Assigns the default lists through the public setters, so each value reaches its
		/// TableAdapterField exactly as a caller's assignment would. Lists not named here keep
		/// their initial field value. In patterns, '*' is a one-character wildcard read by
		/// ContemCFOP. Entries are separated by commas, and spaces are optional because
		/// CFOPsouModelosList strips them. A caller can change any of these after construction
		/// through the properties.
		/// </summary>
		private void LoadInitialValues() {
			// Each wrapped piece ends with a comma before the next literal begins, because the
			// pieces are simply concatenated. If one were dropped, 1257 and 1300 would fuse into
			// 12571300, an eight-character entry that ContemCFOP can never match against a
			// four-character CFOP.
			this.CFOPsInclusosResumoServicoEntradaEstado        = "1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257," +
			                                                      "1300, 1301, 1302, 1303, 1304, 1305, 1306, 1307, 1308, 1309, 1310," +
			                                                      "1350, 1351, 1352, 1353, 1354, 1355, 1356, 1357, 1358, 1359, 1360," +
			                                                      "1600, 1601, 1602, 1603, 1604, 1605," +
			                                                      "1933";

			// The same codes as the EntradaEstado list with the first digit changed from 1 to 2.
			// The next four lists repeat this with 3, 5, 6 and 7, so a code added to one list
			// usually needs adding to its five siblings.
			this.CFOPsInclusosResumoServicoEntradaOutrosEstados = "2250, 2251, 2252, 2253, 2254, 2255, 2256, 2257," +
			                                                      "2300, 2301, 2302, 2303, 2304, 2305, 2306, 2307, 2308, 2309, 2310," +
			                                                      "2350, 2351, 2352, 2353, 2354, 2355, 2356, 2357, 2358, 2359, 2360," +
			                                                      "2600, 2601, 2602, 2603, 2604, 2605," +
			                                                      "2933";

			this.CFOPsInclusosResumoServicoEntradaExterior      = "3250, 3251, 3252, 3253, 3254, 3255, 3256, 3257," +
			                                                      "3300, 3301, 3302, 3303, 3304, 3305, 3306, 3307, 3308, 3309, 3310," +
			                                                      "3350, 3351, 3352, 3353, 3354, 3355, 3356, 3357, 3358, 3359, 3360," +
			                                                      "3600, 3601, 3602, 3603, 3604, 3605," +
			                                                      "3933";

			// Exit-side counterpart of the entry-side service lists above. The codes keep the last
			// three digits and start with 5.
			this.CFOPsInclusosResumoServicoSaidaEstado          = "5250, 5251, 5252, 5253, 5254, 5255, 5256, 5257," +
			                                                      "5300, 5301, 5302, 5303, 5304, 5305, 5306, 5307, 5308, 5309, 5310," +
			                                                      "5350, 5351, 5352, 5353, 5354, 5355, 5356, 5357, 5358, 5359, 5360," +
			                                                      "5600, 5601, 5602, 5603, 5604, 5605," +
			                                                      "5933";

			this.CFOPsInclusosResumoServicoSaidaOutrosEstados   = "6250, 6251, 6252, 6253, 6254, 6255, 6256, 6257," +
			                                                      "6300, 6301, 6302, 6303, 6304, 6305, 6306, 6307, 6308, 6309, 6310," +
			                                                      "6350, 6351, 6352, 6353, 6354, 6355, 6356, 6357, 6358, 6359, 6360," +
			                                                      "6600, 6601, 6602, 6603, 6604, 6605," +
			                                                      "6933";

			this.CFOPsInclusosResumoServicoSaidaExterior        = "7250, 7251, 7252, 7253, 7254, 7255, 7256, 7257," +
			                                                      "7300, 7301, 7302, 7303, 7304, 7305, 7306, 7307, 7308, 7309, 7310," +
			                                                      "7350, 7351, 7352, 7353, 7354, 7355, 7356, 7357, 7358, 7359, 7360," +
			                                                      "7600, 7601, 7602, 7603, 7604, 7605," +
			                                                      "7933";

			// 1*** matches any four-character CFOP that starts with 1. Tracing 1102: position 0
			// holds '1' in both strings, and positions 1 to 3 meet '*'. A code like 11020 fails
			// because ContemCFOP first requires equal length.
			this.CFOPsInclusosResumoMercadoriaEntradaEstado        = "1***";
			// This exclusion repeats CFOPsInclusosResumoServicoEntradaEstado exactly, so goods and
			// services together cover every four-character code starting with 1, with no overlap.
			// For example, 1933 passes 1*** but is excluded here and is kept by the service list
			// instead, while 1102 stays in goods. Editing one list without the other breaks that
			// split.
			this.CFOPsExclusosResumoMercadoriaEntradaEstado        = "1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257," +
			                                                         "1300, 1301, 1302, 1303, 1304, 1305, 1306, 1307, 1308, 1309, 1310," +
			                                                         "1350, 1351, 1352, 1353, 1354, 1355, 1356, 1357, 1358, 1359, 1360," +
			                                                         "1600, 1601, 1602, 1603, 1604, 1605," +
			                                                         "1933";

			// Same split as above for codes starting with 2: wildcard include, with the 2xxx
			// service codes as the exclusion.
			this.CFOPsInclusosResumoMercadoriaEntradaOutrosEstados = "2***";
			this.CFOPsExclusosResumoMercadoriaEntradaOutrosEstados = "2250, 2251, 2252, 2253, 2254, 2255, 2256, 2257," +
			                                                         "2300, 2301, 2302, 2303, 2304, 2305, 2306, 2307, 2308, 2309, 2310," +
			                                                         "2350, 2351, 2352, 2353, 2354, 2355, 2356, 2357, 2358, 2359, 2360," +
			                                                         "2600, 2601, 2602, 2603, 2604, 2605," +
			                                                         "2933";

			// Same split for codes starting with 3.
			this.CFOPsInclusosResumoMercadoriaEntradaExterior      = "3***";
			this.CFOPsExclusosResumoMercadoriaEntradaExterior      = "3250, 3251, 3252, 3253, 3254, 3255, 3256, 3257," +
			                                                         "3300, 3301, 3302, 3303, 3304, 3305, 3306, 3307, 3308, 3309, 3310," +
			                                                         "3350, 3351, 3352, 3353, 3354, 3355, 3356, 3357, 3358, 3359, 3360," +
			                                                         "3600, 3601, 3602, 3603, 3604, 3605," +
			                                                         "3933";

			// Exit-side split for codes starting with 5. The exclusion equals
			// CFOPsInclusosResumoServicoSaidaEstado.
			this.CFOPsInclusosResumoMercadoriaSaidaEstado          = "5***";
			this.CFOPsExclusosResumoMercadoriaSaidaEstado          = "5250, 5251, 5252, 5253, 5254, 5255, 5256, 5257," +
			                                                         "5300, 5301, 5302, 5303, 5304, 5305, 5306, 5307, 5308, 5309, 5310," +
			                                                         "5350, 5351, 5352, 5353, 5354, 5355, 5356, 5357, 5358, 5359, 5360," +
			                                                         "5600, 5601, 5602, 5603, 5604, 5605," +
			                                                         "5933";

			// Same split for codes starting with 6.
			this.CFOPsInclusosResumoMercadoriaSaidaOutrosEstados   = "6***";
			this.CFOPsExclusosResumoMercadoriaSaidaOutrosEstados   = "6250, 6251, 6252, 6253, 6254, 6255, 6256, 6257," +
			                                                         "6300, 6301, 6302, 6303, 6304, 6305, 6306, 6307, 6308, 6309, 6310," +
			                                                         "6350, 6351, 6352, 6353, 6354, 6355, 6356, 6357, 6358, 6359, 6360," +
			                                                         "6600, 6601, 6602, 6603, 6604, 6605," +
			                                                         "6933";

			// Same split for codes starting with 7.
			this.CFOPsInclusosResumoMercadoriaSaidaExterior        = "7***";
			this.CFOPsExclusosResumoMercadoriaSaidaExterior        = "7250, 7251, 7252, 7253, 7254, 7255, 7256, 7257," +
			                                                         "7300, 7301, 7302, 7303, 7304, 7305, 7306, 7307, 7308, 7309, 7310," +
			                                                         "7350, 7351, 7352, 7353, 7354, 7355, 7356, 7357, 7358, 7359, 7360," +
			                                                         "7600, 7601, 7602, 7603, 7604, 7605," +
			                                                         "7933";
			// Mixes first digits 1, 2 and 3 in one list. Order has no effect, because ContemCFOP
			// only asks whether any entry matches.
			this.CFOPsInclusosEntradaOpRelativasAtivoImobilizado = "1406, 2406, 1551, 2551, 3551, 1552, 2552, 1553, 2553, 3553, 1554, 2554, 1555, 2555";
			this.CFOPsInclusosEntradaOpRelativasUsoConsumo = "1407, 2407, 1556, 2556, 3556, 1557, 2557";
			// A pattern of four wildcards matches every four-character CFOP. With no default
			// exclusion or model list for this category, the category keeps every movement whose
			// CFOP is four characters long.
			this.CFOPsInclusosEntradaIPIEntradaMateriaPrima = "****";
			// Some of these codes are also in other categories' defaults: 1933 and 2933 are in the
			// service include lists, and 1601, 1602, 1604 and 1605 are in
			// CFOPsInclusosResumoServicoEntradaEstado. Categories are filtered independently, so
			// one movement can be returned for several of them.
			this.CFOPsInclusosEntradaOpqueNaoSaoFGdoICMS = "1949, 2949, 3949, 1128, 2128, 3128, 1154, 2154, 1414, 2414, 1415, 2415, 1904," +
																"2904, 1505, 1506, 2505, 2506, 1601, 1602, 1604, 1605, 1663, 1664, 2663, 2664," +
																"1901, 1902, 1903, 2901, 2902, 2903, 1905, 1906, 1907, 1908, 1909, 2905, 2906," +
																"2907, 2908, 2909, 1912, 1913, 1914, 1915, 1916, 1917, 1918, 1919, 1920, 1921," +
																"1922, 1923, 1924, 1925, 2912, 2913, 2914, 2915, 2916, 2917, 2918, 2919, 2920," +
																"2921, 2922, 2923, 2924, 2925, 1926, 1933, 2933, 3930";
			// Exact codes only. 1603 is also in the service EntradaEstado include list, so a
			// movement with that CFOP is returned for both categories.
			this.CFOPsInclusosEntradaICMSRetidoSubstTributaria = "1603, 2603";
			// Exit-side counterpart of the fixed-asset entry list, with first digits 5, 6 and 7.
			this.CFOPsInclusosSaidaOpRelativasAtivoImobilizado = "5412, 6412, 5551, 6551, 7551, 5552, 6552, 5553, 6553, 7553, 5554, 5555, 6554, 6555";
			this.CFOPsInclusosSaidaOpRelativasUsoConsumo = "5413, 6413, 5556, 6556, 7556, 5557, 6557";
			// Catch-all pattern. CFOPsInclusosSaidaIPIIntegraBaseICMS gets no default, so its
			// behaviour depends on the value its field starts with, not on this wildcard.
			this.CFOPsInclusosSaidaIPINaoIntegraBaseICMS = "****";
			// Exit-side counterpart of CFOPsInclusosEntradaOpqueNaoSaoFGdoICMS. Again, 5933 and
			// 6933 are also in the service exit include lists.
			this.CFOPsInclusosSaidaOpqueNaoSaoFGdoICMS = "5949, 6949, 7949, 5210, 6210, 7210, 5414, 6414, 5415, 6415, 5657, 6657, 5904," +
															"6904, 5504, 5505, 6504, 6505, 5601, 5602, 5605, 5606, 5663, 5664, 5665, 5666," +
															"6663, 6664, 6665, 6666, 5901, 5902, 5903, 6901, 6902, 6903, 5905, 5906, 5907," +
															"5908, 5909, 6905, 6906, 6907, 6908, 6909, 5912, 5913, 5914, 5915, 5916, 5917," +
															"5918, 5919, 5920, 5921, 5922, 5923, 5924, 5925, 6912, 6913, 6914, 6915, 6916," +
															"6917, 6918, 6919, 6920, 6921, 6922, 6923, 6924, 6925, 5926, 5929, 6929, 5933," +
															"6933, 7930";

			// Both codes also match 3*** in the goods EntradaExterior summary and are not in its
			// exclusion list, so such movements appear in both categories.
			this.CFOPsInclusosImportacaoDestinadaIndustOuComerc = "3101, 3102";

			// Used alone by its GetMovimentos case, with no exclusion or model step. A movement
			// with 5101 or 6102 passes whatever its model.
			this.CFOPsInclusosContribuicaoPrevidenciaria = "5101, 6102";

			// These six codes are repeated as the generation exclusion below, and both categories
			// accept model 06. A model-06 movement with CFOP 5251 therefore falls under
			// distribution, while one with 5102 matches "****", is not excluded and falls under
			// generation.
			this.CFOPsInclusosEnergiaEletricaDistribuicao              = "5251, 5305, 5355, 6251, 6305, 6355";
			this.CFOPsInclusosEnergiaEletricaGeracao                   = "****";
			// Identical to the distribution include list. Changing one without the other makes the
			// two energy categories overlap or leave codes uncovered.
			this.CFOPsExclusosEnergiaEletricaGeracao                   = "5251, 5305, 5355, 6251, 6305, 6355";
			// The include list accepts every four-character CFOP, so the model code set on the
			// next line alone decides membership.
			this.CFOPsInclusosAguaNaturalCanalizada                    = "****";
			this.ModelosInclusosAguaNaturalCanalizada                  = "29";
			// Same shape: any CFOP, with the category chosen by the model code below.
			this.CFOPsInclusosAquisicaoAgropecuariaSemNota             = "****";
			this.ModelosInclusosAquisicaoAgropecuariaSemNota           = "04";
			// Same shape: any CFOP, with the category chosen by model 21.
			this.CFOPsInclusosComunicacaoPrestacaoDeServico            = "****";
			this.ModelosInclusosComunicacaoPrestacaoDeServico          = "21";
			// Distribution uses the same model code as generation, so the CFOP lists above are
			// what separate the two.
			this.ModelosInclusosEnergiaEletricaDistribuicao            = "06";
			this.CFOPsInclusosEnergiaEletricaGeracao                   = "****";
			this.ModelosInclusosEnergiaEletricaGeracao = "06";
			// Any CFOP; model 28 decides.
			this.CFOPsInclusosGasCanalizado = "****";
			this.ModelosInclusosGasCanalizado = "28";
			// Any CFOP. The model list on the next line accepts two codes.
			this.CFOPsInclusosTransporteInterMunicipalEstadual = "****";
			// Parses to the entries 57 and 08. Matching is exact text, so a movement whose model
			// reads 8 without the leading zero does not pass.
			this.ModelosInclusosTransporteInterMunicipalEstadual = "57, 08";

		}
		#region Propriedades
		/// <summary>
		/// Read as int through GetInt32 and written as a raw value through Value, like every
		/// property below.
		/// </summary>
		public int ID {
			get { return m_ID.GetInt32(); }
			set { m_ID.Value = value; }
		}

		/// <summary>
		/// Integer column with the same access pattern as ID.
		/// </summary>
		public int EntidadeID {
			get { return m_EntidadeID.GetInt32(); }
			set { m_EntidadeID.Value = value; }
		}

		/// <summary>
		/// List properties start here. A setter stores the string exactly as given, with no parsing
		/// or checking; format problems only show when GetMovimentos runs and CFOPsouModelosList
		/// splits the value.
		/// </summary>
		public string CFOPsInclusosResumoMercadoriaEntradaEstado {
			get { return m_CFOPsInclusosResumoMercadoriaEntradaEstado.GetString(); }
			set { m_CFOPsInclusosResumoMercadoriaEntradaEstado.Value = value; }
		}

		public string CFOPsInclusosResumoMercadoriaSaidaEstado {
			get { return m_CFOPsInclusosResumoMercadoriaSaidaEstado.GetString(); }
			set { m_CFOPsInclusosResumoMercadoriaSaidaEstado.Value = value; }
		}

		public string CFOPsInclusosResumoMercadoriaEntradaOutrosEstados {
			get { return m_CFOPsInclusosResumoMercadoriaEntradaOutrosEstados.GetString(); }
			set { m_CFOPsInclusosResumoMercadoriaEntradaOutrosEstados.Value = value; }
		}

		public string CFOPsInclusosResumoMercadoriaSaidaOutrosEstados {
			get { return m_CFOPsInclusosResumoMercadoriaSaidaOutrosEstados.GetString(); }
			set { m_CFOPsInclusosResumoMercadoriaSaidaOutrosEstados.Value = value; }
		}

		public string CFOPsInclusosResumoMercadoriaEntradaExterior {
			get { return m_CFOPsInclusosResumoMercadoriaEntradaExterior.GetString(); }
			set { m_CFOPsInclusosResumoMercadoriaEntradaExterior.Value = value; }
		}

		public string CFOPsInclusosResumoMercadoriaSaidaExterior {
			get { return m_CFOPsInclusosResumoMercadoriaSaidaExterior.GetString(); }
			set { m_CFOPsInclusosResumoMercadoriaSaidaExterior.Value = value; }
		}

		/// <summary>
		/// Service summary include lists, read by the ResumoServico cases of GetMovimentos.
		/// </summary>
		public string CFOPsInclusosResumoServicoEntradaEstado {
			get { return m_CFOPsInclusosResumoServicoEntradaEstado.GetString(); }
			set { m_CFOPsInclusosResumoServicoEntradaEstado.Value = value; }
		}

		public string CFOPsInclusosResumoServicoSaidaEstado {
			get { return m_CFOPsInclusosResumoServicoSaidaEstado.GetString(); }
			set { m_CFOPsInclusosResumoServicoSaidaEstado.Value = value; }
		}

		public string CFOPsInclusosResumoServicoEntradaOutrosEstados {
			get { return m_CFOPsInclusosResumoServicoEntradaOutrosEstados.GetString(); }
			set { m_CFOPsInclusosResumoServicoEntradaOutrosEstados.Value = value; }
		}

		public string CFOPsInclusosResumoServicoSaidaOutrosEstados {
			get { return m_CFOPsInclusosResumoServicoSaidaOutrosEstados.GetString(); }
			set { m_CFOPsInclusosResumoServicoSaidaOutrosEstados.Value = value; }
		}

		public string CFOPsInclusosResumoServicoEntradaExterior {
			get { return m_CFOPsInclusosResumoServicoEntradaExterior.GetString(); }
			set { m_CFOPsInclusosResumoServicoEntradaExterior.Value = value; }
		}

		public string CFOPsInclusosResumoServicoSaidaExterior {
			get { return m_CFOPsInclusosResumoServicoSaidaExterior.GetString(); }
			set { m_CFOPsInclusosResumoServicoSaidaExterior.Value = value; }
		}


		/// <summary>
		/// Include lists for the operation categories.
		/// </summary>
		public string CFOPsInclusosEntradaOpRelativasAtivoImobilizado {
			get { return m_CFOPsInclusosEntradaOpRelativasAtivoImobilizado.GetString(); }
			set { m_CFOPsInclusosEntradaOpRelativasAtivoImobilizado.Value = value; }
		}

		public string CFOPsInclusosEntradaOpRelativasUsoConsumo {
			get { return m_CFOPsInclusosEntradaOpRelativasUsoConsumo.GetString(); }
			set { m_CFOPsInclusosEntradaOpRelativasUsoConsumo.Value = value; }
		}

		public string CFOPsInclusosEntradaIPIEntradaMateriaPrima {
			get { return m_CFOPsInclusosEntradaIPIEntradaMateriaPrima.GetString(); }
			set { m_CFOPsInclusosEntradaIPIEntradaMateriaPrima.Value = value; }
		}

		public string CFOPsInclusosEntradaOpqueNaoSaoFGdoICMS {
			get { return m_CFOPsInclusosEntradaOpqueNaoSaoFGdoICMS.GetString(); }
			set { m_CFOPsInclusosEntradaOpqueNaoSaoFGdoICMS.Value = value; }
		}

		public string CFOPsInclusosEntradaICMSRetidoSubstTributaria {
			get { return m_CFOPsInclusosEntradaICMSRetidoSubstTributaria.GetString(); }
			set { m_CFOPsInclusosEntradaICMSRetidoSubstTributaria.Value = value; }
		}

		public string CFOPsInclusosSaidaOpRelativasAtivoImobilizado {
			get { return m_CFOPsInclusosSaidaOpRelativasAtivoImobilizado.GetString(); }
			set { m_CFOPsInclusosSaidaOpRelativasAtivoImobilizado.Value = value; }
		}

		public string CFOPsInclusosSaidaOpRelativasUsoConsumo {
			get { return m_CFOPsInclusosSaidaOpRelativasUsoConsumo.GetString(); }
			set { m_CFOPsInclusosSaidaOpRelativasUsoConsumo.Value = value; }
		}

		public string CFOPsInclusosSaidaIPINaoIntegraBaseICMS {
			get { return m_CFOPsInclusosSaidaIPINaoIntegraBaseICMS.GetString(); }
			set { m_CFOPsInclusosSaidaIPINaoIntegraBaseICMS.Value = value; }
		}

		public string CFOPsInclusosSaidaIPIIntegraBaseICMS {
			get { return m_CFOPsInclusosSaidaIPIIntegraBaseICMS.GetString(); }
			set { m_CFOPsInclusosSaidaIPIIntegraBaseICMS.Value = value; }
		}

		public string CFOPsInclusosSaidaOpqueNaoSaoFGdoICMS {
			get { return m_CFOPsInclusosSaidaOpqueNaoSaoFGdoICMS.GetString(); }
			set { m_CFOPsInclusosSaidaOpqueNaoSaoFGdoICMS.Value = value; }
		}

		public string CFOPsInclusosSaidaICMSRetidoSubstTributaria {
			get { return m_CFOPsInclusosSaidaICMSRetidoSubstTributaria.GetString(); }
			set { m_CFOPsInclusosSaidaICMSRetidoSubstTributaria.Value = value; }
		}

		public string CFOPsInclusosImportacaoDestinadaIndustOuComerc {
			get { return m_CFOPsInclusosImportacaoDestinadaIndustOuComerc.GetString(); }
			set { m_CFOPsInclusosImportacaoDestinadaIndustOuComerc.Value = value; }
		}

		/// <summary>
		/// Exclude lists. GetMovimentos negates their match, so a CFOP found here is dropped even
		/// if the include list matched it.
		/// </summary>
		public string CFOPsExclusosResumoMercadoriaEntradaEstado {
			get { return m_CFOPsExclusosResumoMercadoriaEntradaEstado.GetString(); }
			set { m_CFOPsExclusosResumoMercadoriaEntradaEstado.Value = value; }
		}

		public string CFOPsExclusosResumoMercadoriaSaidaEstado {
			get { return m_CFOPsExclusosResumoMercadoriaSaidaEstado.GetString(); }
			set { m_CFOPsExclusosResumoMercadoriaSaidaEstado.Value = value; }
		}

		public string CFOPsExclusosResumoMercadoriaEntradaOutrosEstados {
			get { return m_CFOPsExclusosResumoMercadoriaEntradaOutrosEstados.GetString(); }
			set { m_CFOPsExclusosResumoMercadoriaEntradaOutrosEstados.Value = value; }
		}

		public string CFOPsExclusosResumoMercadoriaSaidaOutrosEstados {
			get { return m_CFOPsExclusosResumoMercadoriaSaidaOutrosEstados.GetString(); }
			set { m_CFOPsExclusosResumoMercadoriaSaidaOutrosEstados.Value = value; }
		}

		public string CFOPsExclusosResumoMercadoriaEntradaExterior {
			get { return m_CFOPsExclusosResumoMercadoriaEntradaExterior.GetString(); }
			set { m_CFOPsExclusosResumoMercadoriaEntradaExterior.Value = value; }
		}

		public string CFOPsExclusosResumoMercadoriaSaidaExterior {
			get { return m_CFOPsExclusosResumoMercadoriaSaidaExterior.GetString(); }
			set { m_CFOPsExclusosResumoMercadoriaSaidaExterior.Value = value; }
		}

		public string CFOPsExclusosResumoServicoEntradaEstado {
			get { return m_CFOPsExclusosResumoServicoEntradaEstado.GetString(); }
			set { m_CFOPsExclusosResumoServicoEntradaEstado.Value = value; }
		}

		public string CFOPsExclusosResumoServicoSaidaEstado {
			get { return m_CFOPsExclusosResumoServicoSaidaEstado.GetString(); }
			set { m_CFOPsExclusosResumoServicoSaidaEstado.Value = value; }
		}

		public string CFOPsExclusosResumoServicoEntradaOutrosEstados {
			get { return m_CFOPsExclusosResumoServicoEntradaOutrosEstados.GetString(); }
			set { m_CFOPsExclusosResumoServicoEntradaOutrosEstados.Value = value; }
		}

		public string CFOPsExclusosResumoServicoSaidaOutrosEstados {
			get { return m_CFOPsExclusosResumoServicoSaidaOutrosEstados.GetString(); }
			set { m_CFOPsExclusosResumoServicoSaidaOutrosEstados.Value = value; }
		}

		public string CFOPsExclusosResumoServicoEntradaExterior {
			get { return m_CFOPsExclusosResumoServicoEntradaExterior.GetString(); }
			set { m_CFOPsExclusosResumoServicoEntradaExterior.Value = value; }
		}

		public string CFOPsExclusosResumoServicoSaidaExterior {
			get { return m_CFOPsExclusosResumoServicoSaidaExterior.GetString(); }
			set { m_CFOPsExclusosResumoServicoSaidaExterior.Value = value; }
		}

		public string CFOPsExclusosEntradaOpRelativasAtivoImobilizado {
			get { return m_CFOPsExclusosEntradaOpRelativasAtivoImobilizado.GetString(); }
			set { m_CFOPsExclusosEntradaOpRelativasAtivoImobilizado.Value = value; }
		}

		public string CFOPsExclusosEntradaOpRelativasUsoConsumo {
			get { return m_CFOPsExclusosEntradaOpRelativasUsoConsumo.GetString(); }
			set { m_CFOPsExclusosEntradaOpRelativasUsoConsumo.Value = value; }
		}

		public string CFOPsExclusosEntradaIPIEntradaMateriaPrima {
			get { return m_CFOPsExclusosEntradaIPIEntradaMateriaPrima.GetString(); }
			set { m_CFOPsExclusosEntradaIPIEntradaMateriaPrima.Value = value; }
		}

		public string CFOPsExclusosEntradaOpqueNaoSaoFGdoICMS {
			get { return m_CFOPsExclusosEntradaOpqueNaoSaoFGdoICMS.GetString(); }
			set { m_CFOPsExclusosEntradaOpqueNaoSaoFGdoICMS.Value = value; }
		}

		public string CFOPsExclusosEntradaICMSRetidoSubstTributaria {
			get { return m_CFOPsExclusosEntradaICMSRetidoSubstTributaria.GetString(); }
			set { m_CFOPsExclusosEntradaICMSRetidoSubstTributaria.Value = value; }
		}

		public string CFOPsExclusosSaidaOpRelativasAtivoImobilizado {
			get { return m_CFOPsExclusosSaidaOpRelativasAtivoImobilizado.GetString(); }
			set { m_CFOPsExclusosSaidaOpRelativasAtivoImobilizado.Value = value; }
		}

		public string CFOPsExclusosSaidaOpRelativasUsoConsumo {
			get { return m_CFOPsExclusosSaidaOpRelativasUsoConsumo.GetString(); }
			set { m_CFOPsExclusosSaidaOpRelativasUsoConsumo.Value = value; }
		}

		public string CFOPsExclusosSaidaIPINaoIntegraBaseICMS {
			get { return m_CFOPsExclusosSaidaIPINaoIntegraBaseICMS.GetString(); }
			set { m_CFOPsExclusosSaidaIPINaoIntegraBaseICMS.Value = value; }
		}

		public string CFOPsExclusosSaidaIPIIntegraBaseICMS {
			get { return m_CFOPsExclusosSaidaIPIIntegraBaseICMS.GetString(); }
			set { m_CFOPsExclusosSaidaIPIIntegraBaseICMS.Value = value; }
		}

		public string CFOPsExclusosSaidaOpqueNaoSaoFGdoICMS {
			get { return m_CFOPsExclusosSaidaOpqueNaoSaoFGdoICMS.GetString(); }
			set { m_CFOPsExclusosSaidaOpqueNaoSaoFGdoICMS.Value = value; }
		}

		public string CFOPsExclusosSaidaICMSRetidoSubstTributaria {
			get { return m_CFOPsExclusosSaidaICMSRetidoSubstTributaria.GetString(); }
			set { m_CFOPsExclusosSaidaICMSRetidoSubstTributaria.Value = value; }
		}

		public string CFOPsExclusosImportacaoDestinadaIndustOuComerc {
			get { return m_CFOPsExclusosImportacaoDestinadaIndustOuComerc.GetString(); }
			set { m_CFOPsExclusosImportacaoDestinadaIndustOuComerc.Value = value; }
		}

		/// <summary>
		/// Model lists, compared by exact string equality in ContemModelo.
		/// </summary>
		public string ModelosInclusosResumoMercadoriaEntradaEstado {
			get { return m_ModelosInclusosResumoMercadoriaEntradaEstado.GetString(); }
			set { m_ModelosInclusosResumoMercadoriaEntradaEstado.Value = value; }
		}

		public string ModelosInclusosResumoMercadoriaSaidaEstado {
			get { return m_ModelosInclusosResumoMercadoriaSaidaEstado.GetString(); }
			set { m_ModelosInclusosResumoMercadoriaSaidaEstado.Value = value; }
		}

		public string ModelosInclusosResumoMercadoriaEntradaOutrosEstados {
			get { return m_ModelosInclusosResumoMercadoriaEntradaOutrosEstados.GetString(); }
			set { m_ModelosInclusosResumoMercadoriaEntradaOutrosEstados.Value = value; }
		}

		public string ModelosInclusosResumoMercadoriaSaidaOutrosEstados {
			get { return m_ModelosInclusosResumoMercadoriaSaidaOutrosEstados.GetString(); }
			set { m_ModelosInclusosResumoMercadoriaSaidaOutrosEstados.Value = value; }
		}

		public string ModelosInclusosResumoMercadoriaEntradaExterior {
			get { return m_ModelosInclusosResumoMercadoriaEntradaExterior.GetString(); }
			set { m_ModelosInclusosResumoMercadoriaEntradaExterior.Value = value; }
		}

		public string ModelosInclusosResumoMercadoriaSaidaExterior {
			get { return m_ModelosInclusosResumoMercadoriaSaidaExterior.GetString(); }
			set { m_ModelosInclusosResumoMercadoriaSaidaExterior.Value = value; }
		}

		public string ModelosInclusosResumoServicoEntradaEstado {
			get { return m_ModelosInclusosResumoServicoEntradaEstado.GetString(); }
			set { m_ModelosInclusosResumoServicoEntradaEstado.Value = value; }
		}

		public string ModelosInclusosResumoServicoSaidaEstado {
			get { return m_ModelosInclusosResumoServicoSaidaEstado.GetString(); }
			set { m_ModelosInclusosResumoServicoSaidaEstado.Value = value; }
		}

		public string ModelosInclusosResumoServicoEntradaOutrosEstados {
			get { return m_ModelosInclusosResumoServicoEntradaOutrosEstados.GetString(); }
			set { m_ModelosInclusosResumoServicoEntradaOutrosEstados.Value = value; }
		}

		public string ModelosInclusosResumoServicoSaidaOutrosEstados {
			get { return m_ModelosInclusosResumoServicoSaidaOutrosEstados.GetString(); }
			set { m_ModelosInclusosResumoServicoSaidaOutrosEstados.Value = value; }
		}

		public string ModelosInclusosResumoServicoEntradaExterior {
			get { return m_ModelosInclusosResumoServicoEntradaExterior.GetString(); }
			set { m_ModelosInclusosResumoServicoEntradaExterior.Value = value; }
		}

		public string ModelosInclusosResumoServicoSaidaExterior {
			get { return m_ModelosInclusosResumoServicoSaidaExterior.GetString(); }
			set { m_ModelosInclusosResumoServicoSaidaExterior.Value = value; }
		}

		public string ModelosInclusosEntradaOpRelativasAtivoImobilizado {
			get { return m_ModelosInclusosEntradaOpRelativasAtivoImobilizado.GetString(); }
			set { m_ModelosInclusosEntradaOpRelativasAtivoImobilizado.Value = value; }
		}

		public string ModelosInclusosEntradaOpRelativasUsoConsumo {
			get { return m_ModelosInclusosEntradaOpRelativasUsoConsumo.GetString(); }
			set { m_ModelosInclusosEntradaOpRelativasUsoConsumo.Value = value; }
		}

		public string ModelosInclusosEntradaIPIEntradaMateriaPrima {
			get { return m_ModelosInclusosEntradaIPIEntradaMateriaPrima.GetString(); }
			set { m_ModelosInclusosEntradaIPIEntradaMateriaPrima.Value = value; }
		}

		public string ModelosInclusosEntradaOpqueNaoSaoFGdoICMS {
			get { return m_ModelosInclusosEntradaOpqueNaoSaoFGdoICMS.GetString(); }
			set { m_ModelosInclusosEntradaOpqueNaoSaoFGdoICMS.Value = value; }
		}

		public string ModelosInclusosEntradaICMSRetidoSubstTributaria {
			get { return m_ModelosInclusosEntradaICMSRetidoSubstTributaria.GetString(); }
			set { m_ModelosInclusosEntradaICMSRetidoSubstTributaria.Value = value; }
		}

		public string ModelosInclusosSaidaOpRelativasAtivoImobilizado {
			get { return m_ModelosInclusosSaidaOpRelativasAtivoImobilizado.GetString(); }
			set { m_ModelosInclusosSaidaOpRelativasAtivoImobilizado.Value = value; }
		}

		public string ModelosInclusosSaidaOpRelativasUsoConsumo {
			get { return m_ModelosInclusosSaidaOpRelativasUsoConsumo.GetString(); }
			set { m_ModelosInclusosSaidaOpRelativasUsoConsumo.Value = value; }
		}

		public string ModelosInclusosSaidaIPINaoIntegraBaseICMS {
			get { return m_ModelosInclusosSaidaIPINaoIntegraBaseICMS.GetString(); }
			set { m_ModelosInclusosSaidaIPINaoIntegraBaseICMS.Value = value; }
		}

		public string ModelosInclusosSaidaIPIIntegraBaseICMS {
			get { return m_ModelosInclusosSaidaIPIIntegraBaseICMS.GetString(); }
			set { m_ModelosInclusosSaidaIPIIntegraBaseICMS.Value = value; }
		}

		public string ModelosInclusosSaidaOpqueNaoSaoFGdoICMS {
			get { return m_ModelosInclusosSaidaOpqueNaoSaoFGdoICMS.GetString(); }
			set { m_ModelosInclusosSaidaOpqueNaoSaoFGdoICMS.Value = value; }
		}

		public string ModelosInclusosSaidaICMSRetidoSubstTributaria {
			get { return m_ModelosInclusosSaidaICMSRetidoSubstTributaria.GetString(); }
			set { m_ModelosInclusosSaidaICMSRetidoSubstTributaria.Value = value; }
		}

		public string ModelosInclusosImportacaoDestinadaIndustOuComerc {
			get { return m_ModelosInclusosImportacaoDestinadaIndustOuComerc.GetString(); }
			set { m_ModelosInclusosImportacaoDestinadaIndustOuComerc.Value = value; }
		}

		/// <summary>
		/// The standalone ContribuicaoPrevidenciaria pair.
		/// </summary>
		public string CFOPsInclusosContribuicaoPrevidenciaria {
			get { return m_CFOPsInclusosContribuicaoPrevidenciaria.GetString(); }
			set { m_CFOPsInclusosContribuicaoPrevidenciaria.Value = value; }
		}

		public string CFOPsExclusosContribuicaoPrevidenciaria {
			get { return m_CFOPsExclusosContribuicaoPrevidenciaria.GetString(); }
			set { m_CFOPsExclusosContribuicaoPrevidenciaria.Value = value; }
		}

		/// <summary>
		/// Include lists of the thirteen further categories.
		/// </summary>
		public string CFOPsInclusosAguaNaturalCanalizada {
			get { return m_CFOPsInclusosAguaNaturalCanalizada.GetString(); }
			set { m_CFOPsInclusosAguaNaturalCanalizada.Value = value; }
		}

		public string CFOPsInclusosAquisicaoAgropecuariaSemNota {
			get { return m_CFOPsInclusosAquisicaoAgropecuariaSemNota.GetString(); }
			set { m_CFOPsInclusosAquisicaoAgropecuariaSemNota.Value = value; }
		}

		public string CFOPsInclusosComunicacaoCasosEspeciais {
			get { return m_CFOPsInclusosComunicacaoCasosEspeciais.GetString(); }
			set { m_CFOPsInclusosComunicacaoCasosEspeciais.Value = value; }
		}

		public string CFOPsInclusosComunicacaoPrestacaoDeServico {
			get { return m_CFOPsInclusosComunicacaoPrestacaoDeServico.GetString(); }
			set { m_CFOPsInclusosComunicacaoPrestacaoDeServico.Value = value; }
		}

		public string CFOPsInclusosOperacoesNaoEscrituradas {
			get { return m_CFOPsInclusosOperacoesNaoEscrituradas.GetString(); }
			set { m_CFOPsInclusosOperacoesNaoEscrituradas.Value = value; }
		}

		public string CFOPsInclusosEnergiaEletricaDistribuicao {
			get { return m_CFOPsInclusosEnergiaEletricaDistribuicao.GetString(); }
			set { m_CFOPsInclusosEnergiaEletricaDistribuicao.Value = value; }
		}

		public string CFOPsInclusosEnergiaEletricaGeracao {
			get { return m_CFOPsInclusosEnergiaEletricaGeracao.GetString(); }
			set { m_CFOPsInclusosEnergiaEletricaGeracao.Value = value; }
		}

		public string CFOPsInclusosGasCanalizado {
			get { return m_CFOPsInclusosGasCanalizado.GetString(); }
			set { m_CFOPsInclusosGasCanalizado.Value = value; }
		}

		public string CFOPsInclusosReceitaFGICMSRevendedorAutonomo {
			get { return m_CFOPsInclusosReceitaFGICMSRevendedorAutonomo.GetString(); }
			set { m_CFOPsInclusosReceitaFGICMSRevendedorAutonomo.Value = value; }
		}

		public string CFOPsInclusosReceitaFGICMSRegistroCentralizado {
			get { return m_CFOPsInclusosReceitaFGICMSRegistroCentralizado.GetString(); }
			set { m_CFOPsInclusosReceitaFGICMSRegistroCentralizado.Value = value; }
		}

		public string CFOPsInclusosTransporteInterMunicipalEstadual {
			get { return m_CFOPsInclusosTransporteInterMunicipalEstadual.GetString(); }
			set { m_CFOPsInclusosTransporteInterMunicipalEstadual.Value = value; }
		}

		public string CFOPsInclusosVAddRevendedorAutonomo {
			get { return m_CFOPsInclusosVAddRevendedorAutonomo.GetString(); }
			set { m_CFOPsInclusosVAddRevendedorAutonomo.Value = value; }
		}

		public string CFOPsInclusosVaddRegistroCentralizado {
			get { return m_CFOPsInclusosVaddRegistroCentralizado.GetString(); }
			set { m_CFOPsInclusosVaddRegistroCentralizado.Value = value; }
		}

		/// <summary>
		/// Exclude lists of the thirteen further categories.
		/// </summary>
		public string CFOPsExclusosAguaNaturalCanalizada {
			get { return m_CFOPsExclusosAguaNaturalCanalizada.GetString(); }
			set { m_CFOPsExclusosAguaNaturalCanalizada.Value = value; }
		}

		public string CFOPsExclusosAquisicaoAgropecuariaSemNota {
			get { return m_CFOPsExclusosAquisicaoAgropecuariaSemNota.GetString(); }
			set { m_CFOPsExclusosAquisicaoAgropecuariaSemNota.Value = value; }
		}

		public string CFOPsExclusosComunicacaoCasosEspeciais {
			get { return m_CFOPsExclusosComunicacaoCasosEspeciais.GetString(); }
			set { m_CFOPsExclusosComunicacaoCasosEspeciais.Value = value; }
		}

		public string CFOPsExclusosComunicacaoPrestacaoDeServico {
			get { return m_CFOPsExclusosComunicacaoPrestacaoDeServico.GetString(); }
			set { m_CFOPsExclusosComunicacaoPrestacaoDeServico.Value = value; }
		}

		public string CFOPsExclusosOperacoesNaoEscrituradas {
			get { return m_CFOPsExclusosOperacoesNaoEscrituradas.GetString(); }
			set { m_CFOPsExclusosOperacoesNaoEscrituradas.Value = value; }
		}

		public string CFOPsExclusosEnergiaEletricaDistribuicao {
			get { return m_CFOPsExclusosEnergiaEletricaDistribuicao.GetString(); }
			set { m_CFOPsExclusosEnergiaEletricaDistribuicao.Value = value; }
		}

		public string CFOPsExclusosEnergiaEletricaGeracao {
			get { return m_CFOPsExclusosEnergiaEletricaGeracao.GetString(); }
			set { m_CFOPsExclusosEnergiaEletricaGeracao.Value = value; }
		}

		public string CFOPsExclusosGasCanalizado {
			get { return m_CFOPsExclusosGasCanalizado.GetString(); }
			set { m_CFOPsExclusosGasCanalizado.Value = value; }
		}

		public string CFOPsExclusosReceitaFGICMSRevendedorAutonomo {
			get { return m_CFOPsExclusosReceitaFGICMSRevendedorAutonomo.GetString(); }
			set { m_CFOPsExclusosReceitaFGICMSRevendedorAutonomo.Value = value; }
		}

		public string CFOPsExclusosReceitaFGICMSRegistroCentralizado {
			get { return m_CFOPsExclusosReceitaFGICMSRegistroCentralizado.GetString(); }
			set { m_CFOPsExclusosReceitaFGICMSRegistroCentralizado.Value = value; }
		}

		public string CFOPsExclusosTransporteInterMunicipalEstadual {
			get { return m_CFOPsExclusosTransporteInterMunicipalEstadual.GetString(); }
			set { m_CFOPsExclusosTransporteInterMunicipalEstadual.Value = value; }
		}

		public string CFOPsExclusosVAddRevendedorAutonomo {
			get { return m_CFOPsExclusosVAddRevendedorAutonomo.GetString(); }
			set { m_CFOPsExclusosVAddRevendedorAutonomo.Value = value; }
		}

		public string CFOPsExclusosVaddRegistroCentralizado {
			get { return m_CFOPsExclusosVaddRegistroCentralizado.GetString(); }
			set { m_CFOPsExclusosVaddRegistroCentralizado.Value = value; }
		}

		/// <summary>
		/// Model lists of the thirteen further categories.
		/// </summary>
		public string ModelosInclusosAguaNaturalCanalizada {
			get { return m_ModelosInclusosAguaNaturalCanalizada.GetString(); }
			set { m_ModelosInclusosAguaNaturalCanalizada.Value = value; }
		}

		public string ModelosInclusosAquisicaoAgropecuariaSemNota {
			get { return m_ModelosInclusosAquisicaoAgropecuariaSemNota.GetString(); }
			set { m_ModelosInclusosAquisicaoAgropecuariaSemNota.Value = value; }
		}

		public string ModelosInclusosComunicacaoCasosEspeciais {
			get { return m_ModelosInclusosComunicacaoCasosEspeciais.GetString(); }
			set { m_ModelosInclusosComunicacaoCasosEspeciais.Value = value; }
		}

		public string ModelosInclusosComunicacaoPrestacaoDeServico {
			get { return m_ModelosInclusosComunicacaoPrestacaoDeServico.GetString(); }
			set { m_ModelosInclusosComunicacaoPrestacaoDeServico.Value = value; }
		}

		public string ModelosInclusosOperacoesNaoEscrituradas {
			get { return m_ModelosInclusosOperacoesNaoEscrituradas.GetString(); }
			set { m_ModelosInclusosOperacoesNaoEscrituradas.Value = value; }
		}

		public string ModelosInclusosEnergiaEletricaDistribuicao {
			get { return m_ModelosInclusosEnergiaEletricaDistribuicao.GetString(); }
			set { m_ModelosInclusosEnergiaEletricaDistribuicao.Value = value; }
		}

		public string ModelosInclusosEnergiaEletricaGeracao {
			get { return m_ModelosInclusosEnergiaEletricaGeracao.GetString(); }
			set { m_ModelosInclusosEnergiaEletricaGeracao.Value = value; }
		}

		public string ModelosInclusosGasCanalizado {
			get { return m_ModelosInclusosGasCanalizado.GetString(); }
			set { m_ModelosInclusosGasCanalizado.Value = value; }
		}

		public string ModelosInclusosReceitaFGICMSRevendedorAutonomo {
			get { return m_ModelosInclusosReceitaFGICMSRevendedorAutonomo.GetString(); }
			set { m_ModelosInclusosReceitaFGICMSRevendedorAutonomo.Value = value; }
		}

		public string ModelosInclusosReceitaFGICMSRegistroCentralizado {
			get { return m_ModelosInclusosReceitaFGICMSRegistroCentralizado.GetString(); }
			set { m_ModelosInclusosReceitaFGICMSRegistroCentralizado.Value = value; }
		}

		public string ModelosInclusosTransporteInterMunicipalEstadual {
			get { return m_ModelosInclusosTransporteInterMunicipalEstadual.GetString(); }
			set { m_ModelosInclusosTransporteInterMunicipalEstadual.Value = value; }
		}

		public string ModelosInclusosVAddRevendedorAutonomo {
			get { return m_ModelosInclusosVAddRevendedorAutonomo.GetString(); }
			set { m_ModelosInclusosVAddRevendedorAutonomo.Value = value; }
		}

		public string ModelosInclusosVaddRegistroCentralizado {
			get { return m_ModelosInclusosVaddRegistroCentralizado.GetString(); }
			set { m_ModelosInclusosVaddRegistroCentralizado.Value = value; }
		}

		#endregion

		/// <summary>
		/// Returns the movements from the given list that belong to tipoMovimento. For most
		/// categories it keeps a movement only when its Cfop matches the include list, does not
		/// match the exclude list and its Model is accepted by the model list. The three passes are
		/// a logical AND, so their order only changes how many items the later passes look at. Each
		/// pass builds a new list with ToList and rebinds the parameter, so the caller's list
		/// object is left unchanged.
		/// </summary>
		public List<Movimento> GetMovimentos(List<Movimento> movimentos, MovimentoDeclan tipoMovimento) {
			// A value with no case here falls through the switch, and the method returns the very
			// list it was given, unfiltered.
			switch (tipoMovimento) {
				case MovimentoDeclan.ResumoMercadoriaEntradaEstado:
					// First pass. If the include list parses to no entries, ContemCFOP is false
					// for every movement, so the result is empty. A movement with a null or empty
					// Cfop is always dropped here.
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosResumoMercadoriaEntradaEstado, c.Cfop)).ToList();
					// Second pass, negated. An empty exclude list matches nothing and so removes
					// nothing. Tracing 1933 under the defaults: it passed 1*** above and is
					// removed here.
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosResumoMercadoriaEntradaEstado, c.Cfop)).ToList();
					// Last pass. An empty model list lets everything through; otherwise Model must
					// equal one entry exactly.
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosResumoMercadoriaEntradaEstado, c.Model)).ToList();
					break;
				case MovimentoDeclan.ResumoMercadoriaSaidaEstado:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosResumoMercadoriaSaidaEstado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosResumoMercadoriaSaidaEstado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosResumoMercadoriaSaidaEstado, c.Model)).ToList();
					break;
				case MovimentoDeclan.ResumoMercadoriaEntradaOutrosEstados:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosResumoMercadoriaEntradaOutrosEstados, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosResumoMercadoriaEntradaOutrosEstados, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosResumoMercadoriaEntradaOutrosEstados, c.Model)).ToList();
					break;
				case MovimentoDeclan.ResumoMercadoriaSaidaOutrosEstados:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosResumoMercadoriaSaidaOutrosEstados, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosResumoMercadoriaSaidaOutrosEstados, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosResumoMercadoriaSaidaOutrosEstados, c.Model)).ToList();
					break;
				case MovimentoDeclan.ResumoMercadoriaEntradaExterior:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosResumoMercadoriaEntradaExterior, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosResumoMercadoriaEntradaExterior, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosResumoMercadoriaEntradaExterior, c.Model)).ToList();
					break;
				case MovimentoDeclan.ResumoMercadoriaSaidaExterior:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosResumoMercadoriaSaidaExterior, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosResumoMercadoriaSaidaExterior, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosResumoMercadoriaSaidaExterior, c.Model)).ToList();
					break;
				case MovimentoDeclan.ResumoServicoEntradaEstado:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosResumoServicoEntradaEstado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosResumoServicoEntradaEstado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosResumoServicoEntradaEstado, c.Model)).ToList();
					break;
				case MovimentoDeclan.ResumoServicoSaidaEstado:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosResumoServicoSaidaEstado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosResumoServicoSaidaEstado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosResumoServicoSaidaEstado, c.Model)).ToList();
					break;
				case MovimentoDeclan.ResumoServicoEntradaOutrosEstados:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosResumoServicoEntradaOutrosEstados, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosResumoServicoEntradaOutrosEstados, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosResumoServicoEntradaOutrosEstados, c.Model)).ToList();
					break;
				case MovimentoDeclan.ResumoServicoSaidaOutrosEstados:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosResumoServicoSaidaOutrosEstados, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosResumoServicoSaidaOutrosEstados, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosResumoServicoSaidaOutrosEstados, c.Model)).ToList();
					break;
				case MovimentoDeclan.ResumoServicoEntradaExterior:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosResumoServicoEntradaExterior, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosResumoServicoEntradaExterior, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosResumoServicoEntradaExterior, c.Model)).ToList();
					break;
				case MovimentoDeclan.ResumoServicoSaidaExterior:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosResumoServicoSaidaExterior, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosResumoServicoSaidaExterior, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosResumoServicoSaidaExterior, c.Model)).ToList();
					break;
				// The operation categories use the same three passes over their own lists.
				case MovimentoDeclan.EntradaOpRelativasAtivoImobilizado:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosEntradaOpRelativasAtivoImobilizado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosEntradaOpRelativasAtivoImobilizado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosEntradaOpRelativasAtivoImobilizado, c.Model)).ToList();
					break;
				case MovimentoDeclan.EntradaOpRelativasUsoConsumo:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosEntradaOpRelativasUsoConsumo, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosEntradaOpRelativasUsoConsumo, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosEntradaOpRelativasUsoConsumo, c.Model)).ToList();
					break;
				case MovimentoDeclan.EntradaIPIEntradaMateriaPrima:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosEntradaIPIEntradaMateriaPrima, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosEntradaIPIEntradaMateriaPrima, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosEntradaIPIEntradaMateriaPrima, c.Model)).ToList();
					break;
				case MovimentoDeclan.EntradaOpqueNaoSaoFGdoICMS:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosEntradaOpqueNaoSaoFGdoICMS, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosEntradaOpqueNaoSaoFGdoICMS, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosEntradaOpqueNaoSaoFGdoICMS, c.Model)).ToList();
					break;
				case MovimentoDeclan.EntradaICMSRetidoSubstTributaria:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosEntradaICMSRetidoSubstTributaria, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosEntradaICMSRetidoSubstTributaria, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosEntradaICMSRetidoSubstTributaria, c.Model)).ToList();
					break;
				case MovimentoDeclan.SaidaOpRelativasAtivoImobilizado:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosSaidaOpRelativasAtivoImobilizado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosSaidaOpRelativasAtivoImobilizado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosSaidaOpRelativasAtivoImobilizado, c.Model)).ToList();
					break;
				case MovimentoDeclan.SaidaOpRelativasUsoConsumo:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosSaidaOpRelativasUsoConsumo, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosSaidaOpRelativasUsoConsumo, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosSaidaOpRelativasUsoConsumo, c.Model)).ToList();
					break;
				case MovimentoDeclan.SaidaIPINaoIntegraBaseICMS:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosSaidaIPINaoIntegraBaseICMS, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosSaidaIPINaoIntegraBaseICMS, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosSaidaIPINaoIntegraBaseICMS, c.Model)).ToList();
					break;
				case MovimentoDeclan.SaidaIPIIntegraBaseICMS:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosSaidaIPIIntegraBaseICMS, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosSaidaIPIIntegraBaseICMS, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosSaidaIPIIntegraBaseICMS, c.Model)).ToList();
					break;
				case MovimentoDeclan.SaidaOpqueNaoSaoFGdoICMS:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosSaidaOpqueNaoSaoFGdoICMS, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosSaidaOpqueNaoSaoFGdoICMS, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosSaidaOpqueNaoSaoFGdoICMS, c.Model)).ToList();
					break;
				case MovimentoDeclan.SaidaICMSRetidoSubstTributaria:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosSaidaICMSRetidoSubstTributaria, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosSaidaICMSRetidoSubstTributaria, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosSaidaICMSRetidoSubstTributaria, c.Model)).ToList();
					break;
				case MovimentoDeclan.ImportacaoDestinadaIndustOuComerc:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosImportacaoDestinadaIndustOuComerc, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosImportacaoDestinadaIndustOuComerc, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosImportacaoDestinadaIndustOuComerc, c.Model)).ToList();
					break;
				// Single pass with no exclusion or model step. Under the defaults it keeps only
				// CFOPs 5101 and 6102.
				case MovimentoDeclan.CFOPsInclusosContribuicaoPrevidenciaria:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosContribuicaoPrevidenciaria, c.Cfop)).ToList();
					break;
				// Also a single positive pass: movements that match this list are kept, not
				// removed. The list is not combined with the include list of the case above.
				case MovimentoDeclan.CFOPsExclusosContribuicaoPrevidenciaria:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsExclusosContribuicaoPrevidenciaria, c.Cfop)).ToList();
					break;
				// The thirteen further categories return to the three-pass pattern. With the
				// default "****" include and model 29, this keeps every model-29 movement with a
				// four-character CFOP.
				case MovimentoDeclan.AguaNaturalCanalizada:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosAguaNaturalCanalizada, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosAguaNaturalCanalizada, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosAguaNaturalCanalizada, c.Model)).ToList();
					break;
				case MovimentoDeclan.AquisicaoAgropecuariaSemNota:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosAquisicaoAgropecuariaSemNota, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosAquisicaoAgropecuariaSemNota, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosAquisicaoAgropecuariaSemNota, c.Model)).ToList();
					break;
				case MovimentoDeclan.ComunicacaoCasosEspeciais:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosComunicacaoCasosEspeciais, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosComunicacaoCasosEspeciais, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosComunicacaoCasosEspeciais, c.Model)).ToList();
					break;
				case MovimentoDeclan.ComunicacaoPrestacaoDeServico:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosComunicacaoPrestacaoDeServico, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosComunicacaoPrestacaoDeServico, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosComunicacaoPrestacaoDeServico, c.Model)).ToList();
					break;
				case MovimentoDeclan.OperacoesNaoEscrituradas:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosOperacoesNaoEscrituradas, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosOperacoesNaoEscrituradas, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosOperacoesNaoEscrituradas, c.Model)).ToList();
					break;
				// With the defaults, this keeps model-06 movements whose CFOP is one of the six
				// listed codes.
				case MovimentoDeclan.EnergiaEletricaDistribuicao:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosEnergiaEletricaDistribuicao, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosEnergiaEletricaDistribuicao, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosEnergiaEletricaDistribuicao, c.Model)).ToList();
					break;
				// With the defaults, "****" admits every four-character CFOP, the second pass
				// removes the six distribution codes, and the third keeps only model 06.
				case MovimentoDeclan.EnergiaEletricaGeracao:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosEnergiaEletricaGeracao, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosEnergiaEletricaGeracao, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosEnergiaEletricaGeracao, c.Model)).ToList();
					break;
				case MovimentoDeclan.GasCanalizado:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosGasCanalizado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosGasCanalizado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosGasCanalizado, c.Model)).ToList();
					break;
				case MovimentoDeclan.ReceitaFGICMSRevendedorAutonomo:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosReceitaFGICMSRevendedorAutonomo, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosReceitaFGICMSRevendedorAutonomo, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosReceitaFGICMSRevendedorAutonomo, c.Model)).ToList();
					break;
				case MovimentoDeclan.ReceitaFGICMSRegistroCentralizado:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosReceitaFGICMSRegistroCentralizado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosReceitaFGICMSRegistroCentralizado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosReceitaFGICMSRegistroCentralizado, c.Model)).ToList();
					break;
				case MovimentoDeclan.TransporteInterMunicipalEstadual:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosTransporteInterMunicipalEstadual, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosTransporteInterMunicipalEstadual, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosTransporteInterMunicipalEstadual, c.Model)).ToList();
					break;
				case MovimentoDeclan.VAddRevendedorAutonomo:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosVAddRevendedorAutonomo, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosVAddRevendedorAutonomo, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosVAddRevendedorAutonomo, c.Model)).ToList();
					break;
				case MovimentoDeclan.VaddRegistroCentralizado:
					movimentos = movimentos.Where(c => ContemCFOP(this.CFOPsInclusosVaddRegistroCentralizado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => !ContemCFOP(this.CFOPsExclusosVaddRegistroCentralizado, c.Cfop)).ToList();
					movimentos = movimentos.Where(c => ContemModelo(this.ModelosInclusosVaddRegistroCentralizado, c.Model)).ToList();
					break;
			}
			// Either the filtered copy, or the original list when the switch matched no case.
			return movimentos;
		}

		/// <summary>
		/// Tests whether cfop matches any entry in a comma-separated pattern list, where '*' in an
		/// entry matches any one character. It narrows the parsed entries one character position at
		/// a time. Tracing 5933 against "5***, 6933": at position 0, "6933" fails and "5***" stays;
		/// positions 1 to 3 meet '*', so one entry remains and the result is true.
		/// </summary>
		private bool ContemCFOP(string cfopsString, string cfop) {
			// Without this guard an empty cfop would skip the loop, and any non-empty list would
			// then report a match. Null is turned away here before cfop.Length is read.
			if (string.IsNullOrEmpty(cfop)) {
				return false;
			}

			// The list is parsed again on every call, so every movement in GetMovimentos pays for
			// a fresh split of the same string.
			List<string> cfops = CFOPsouModelosList(cfopsString).ToList();
			// One filtering round per character of the movement's CFOP. Because cfop is not empty
			// at this point, at least one round runs and the length check below always applies.
			for (int i = 0; i < cfop.Length; i++) {
				// The length test comes first, and && short-circuits, so d[i] is only read when
				// the entry is as long as cfop; a shorter entry cannot throw. Characters must be
				// identical, so a CFOP written with a dot or padding never matches.
				cfops = cfops.Where(d => d.Length == cfop.Length && (d[i] == '*' || d[i] == cfop[i])).ToList();
			}
			// True when at least one entry survived every position. An empty pattern list always
			// gives false.
			return cfops.Count() > 0;

		}

		/// <summary>
		/// Accepts a model code when the list is empty or when it contains the code exactly. This
		/// is the reverse of ContemCFOP's empty-list rule: no entries here means no restriction.
		/// </summary>
		private bool ContemModelo(string modelosString, string modelo) {
			List<string> modelos = CFOPsouModelosList(modelosString);
			// An empty or blank list, or one made only of commas and spaces, parses to no entries
			// and accepts every model, including null.
			if (modelos.Count() == 0) {
				return true;
			}
			// Exact, case-sensitive comparison with no wildcard support, so '*' in a model list is
			// only a literal character.
			return modelos.Any(c => c == modelo);
		}

		/// <summary>
		/// Splits a list string into its entries. Public, and used by both matchers.
		/// </summary>
		public List<string> CFOPsouModelosList(string cfopsString) {
			// Removes every space and every Environment.NewLine sequence, trims commas from both
			// ends, splits on commas and drops empty pieces. Tracing ",1101, ,5102,": it becomes
			// ",1101,,5102,", then "1101,,5102", then the pieces 1101, empty and 5102, and finally
			// the entries 1101 and 5102. Tabs and lone line-feed characters are not removed and
			// stay inside entries.
			return cfopsString.Replace(" ", "").Replace(Environment.NewLine, "").Trim(',').Split(',').ToList().Where(c => !string.IsNullOrEmpty(c)).ToList();
		}
	}
}
