/*
 * Supplies the fixed rows of the RegimeEspecialDeTributacao lookup table, keyed by
 * RegimeEspecialDeTributacaoEnum. The constructor gives the base the table name and subscribes a
 * handler to OnBeforeLoadValues. When the base raises that event, the handler calls Remove on
 * every row that DBGaldeZa.GetAll returns for this type. It then sets InicialValues to thirteen
 * enum-to-description pairs, replacing whatever that property held before.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES_BH.Enuns;

namespace GaldeZa.DI.DES_BH.Enuns
{
    public class RegimeEspecialDeTributacao : TableAdapterDomain<RegimeEspecialDeTributacaoEnum>
    {
        public RegimeEspecialDeTributacao()
            : base(Definition.TableName)
        {
            // Subscription is per instance, so each of the thirteen seed objects made in the
            // handler attaches its own handler too, but none of their events is raised here.
            OnBeforeLoadValues += RegimeEspecialDeTributacao_OnBeforeLoadValues;
        }

        void RegimeEspecialDeTributacao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The local list takes the class's simple name. In expressions such as the ForEach
            // call below, that name means the list, while new RegimeEspecialDeTributacao() still
            // names the type.
            List<RegimeEspecialDeTributacao> RegimeEspecialDeTributacao = DBGaldeZa.GetAll<RegimeEspecialDeTributacao>();

            if (RegimeEspecialDeTributacao.Any())
            {
                // Runs only when GetAll returned at least one row, and every removal finishes
                // before InicialValues is reassigned.
                RegimeEspecialDeTributacao.ForEach(c => c.Remove());
            }

            // Thirteen pairs. Cancelada and NaoIncidência also appear as member names in the
            // ExigibilidadeIssQn and TipoNegocio lists, but each class keys its rows by its own
            // enum type. The identifier NaoIncidência contains a non-ASCII letter, which C#
            // accepts, so references to it must match that spelling exactly.
            InicialValues = new List<TableAdapter>()
            {
                 new RegimeEspecialDeTributacao() { ID = RegimeEspecialDeTributacaoEnum.Cancelada                                 , Description = "Cancelada"                                   }  
               , new RegimeEspecialDeTributacao() { ID = RegimeEspecialDeTributacaoEnum.RegraGeral                                , Description = "Regra Geral"                                 }  
               , new RegimeEspecialDeTributacao() { ID = RegimeEspecialDeTributacaoEnum.RegimeDeEstimativa                        , Description = "Regime de Estimativa"                        }  
               , new RegimeEspecialDeTributacao() { ID = RegimeEspecialDeTributacaoEnum.SPLSociedadeDeProfissionaisLiberais       , Description = "SPL - Sociedade de Profissionais Liberais"   }
               , new RegimeEspecialDeTributacao() { ID = RegimeEspecialDeTributacaoEnum.Cooperativa                               , Description = "Cooperativa"                                 }
               , new RegimeEspecialDeTributacao() { ID = RegimeEspecialDeTributacaoEnum.NaoDisponivelNaDES30                      , Description = "Não disponível na DES 3.0"                                       }  
               , new RegimeEspecialDeTributacao() { ID = RegimeEspecialDeTributacaoEnum.ConstrucaoCivil                           , Description = "Construção Civil"                                                } 
               , new RegimeEspecialDeTributacao() { ID = RegimeEspecialDeTributacaoEnum.PropagandaEPublicidadeIntermediacao      , Description = "Propaganda e Publicidade/Intermediação"                         }
               , new RegimeEspecialDeTributacao() { ID = RegimeEspecialDeTributacaoEnum.AgenciamentoDeTurismoAdministracaoDeFundos , Description = "Agenciamento de Turismo/Administração de Fundos"                        }
               , new RegimeEspecialDeTributacao() { ID = RegimeEspecialDeTributacaoEnum.MeEPPOptantePeloSimplesNacional          , Description = "ME ou EPP optante pelo Simples Nacional"                        }
               , new RegimeEspecialDeTributacao() { ID = RegimeEspecialDeTributacaoEnum.MEIMicroempreendedorIndividual           , Description = "MEI – Microempreendedor Individual"                             }
               , new RegimeEspecialDeTributacao() { ID = RegimeEspecialDeTributacaoEnum.VendasTransporteIntermunicipal           , Description = "Vendas/Transporte Intermunicipal"                               }
               , new RegimeEspecialDeTributacao() { ID = RegimeEspecialDeTributacaoEnum.NaoIncidência                             , Description = "Não Incidência"        
               }
            };
        }



        public struct Definition
        {
            public static readonly string TableName = "RegimeEspecialDeTributacao";
        }
    }
}
