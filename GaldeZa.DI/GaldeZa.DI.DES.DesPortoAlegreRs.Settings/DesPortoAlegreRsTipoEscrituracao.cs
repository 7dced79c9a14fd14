/*
 * Lookup domain for the Porto Alegre bookkeeping type, keyed by DesTipoEscrituracaoEnum. The
 * constructor passes Definition.TableName to the base class and hooks the before-load event. When
 * the base class raises that event, the handler fills InicialValues with one row per listed enum
 * member. Each row pairs an enum id with the description shown to users.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.DES.DesPortoAlegreRs.Settings
{
	public class DesPortoAlegreRsTipoEscrituracao : TableAdapterDomain<DesTipoEscrituracaoEnum>
	{
		public DesPortoAlegreRsTipoEscrituracao() : base(Definition.TableName)
		{
			// The handler is hooked in the constructor, so every instance supplies its rows
			// whenever the base class raises the event.
			OnBeforeLoadValues += DesDesTipoEscrituracao_OnBeforeLoadValues;
		}
		void DesDesTipoEscrituracao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
		{
			// Each event builds a new 17-row list and assigns it rather than adding to the old
			// one, so raising the event again does not duplicate rows. Each row is itself a
			// DesPortoAlegreRsTipoEscrituracao, so building it also hooks the handler on that row;
			// only the outer instance's list is assigned here. Rows are kept in the order written.
			InicialValues = new List<TableAdapter>
			{
				new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.ReceitaBruta, Description = "Receita Bruta" },
				new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.AgenciaPublicidadePropaganda, Description = "Agencia de Publicidade e Propaganda" },
				new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.AgenciaViagemOperadoraDeTurismo, Description = "Agencia de Viagem e Operadora de Turismo" },
                new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.SubstTribNaoPrestadordeServicos, Description = "Subst.Trib.Não Prestador de Serviços -Seg./ Cia.Aérea e Outros" },
                new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.OrgaoDaAdmPublica, Description = "Órgão da Adm.Pública(não prestador de serviços)" },
				new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.SociedadeDeProfissionais, Description = "Sociedade de Profissionais" },
				new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.TaxiTransporteEscolar, Description = "Táxi e Transporte Escolar"},
				new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.RegimeEspecialEmissaoBancoFinanceiraCorretora, Description = "Regime especial de Emissão -Banco / Financeira / Corretora e outros"},
				new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.EquipamentoEmissorCupomFiscal, Description = "Equipamento Emissor de Cupom Fiscal"},
				new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.ConstrucaoCivilIncorporacaoImobiliaria, Description = "Construção Civil / Incorporação Imobiliária"},
				new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.EntidadeImuneIsenta, Description = "Entidade Imune / Isenta"},
				new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.RegimeEstimativa, Description = "Regime de Estimativa" },
				new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.ReceitaBrutaReducaoBaseCalculo, Description = "Receita Bruta com Redução de Base de Cálculo" },
				new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.SimplesNacional, Description = "Simples Nacional" },
				new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.PlanosSaude, Description = "Planos de saúde" },
				new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.SaloesBelezaBarbeariasCongeneres, Description = "Salões de beleza, barbearias e congêneres" },
				new DesPortoAlegreRsTipoEscrituracao { ID = DesTipoEscrituracaoEnum.EscritorioContabilidadeSimplesNacional, Description = "Escritório de Contabilidade – Simples Nacional" }
            };
		}

		public struct Definition
		{
			/// <summary>
			/// The table name is the enum's name rather than this class's name, the same pattern
			/// the Nova Lima lookups use.
			/// </summary>
			public static readonly string TableName = "DesTipoEscrituracaoEnum";
		}
	}
}
