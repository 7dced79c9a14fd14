/*
 * Supplies the fixed rows of the MotivoDeNaoRetencao lookup table, keyed by
 * MotivoDeNaoRetencaoEnum, with the same flow as the other lookup classes in this namespace. The
 * constructor passes Definition.TableName to TableAdapterDomain and subscribes to
 * OnBeforeLoadValues. When that event fires, Remove is called on every stored row of this type
 * that DBGaldeZa.GetAll returns. InicialValues is then set to seventeen enum-to-description pairs.
 * The list is rebuilt each time the event fires, so editing a description here changes the text
 * the base receives.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES_BH.Enuns;

namespace GaldeZa.DI.DES_BH.Enuns
{
    public class MotivoDeNaoRetencao : TableAdapterDomain<MotivoDeNaoRetencaoEnum>
    {
        public MotivoDeNaoRetencao()
            : base(Definition.TableName)
        {
            // Subscription happens per instance, so each of the seventeen objects created in the
            // handler also attaches a handler, but only the instance whose event is raised does
            // the clearing.
            OnBeforeLoadValues += MotivoDeNaoRetencao_OnBeforeLoadValues;
        }

        void MotivoDeNaoRetencao_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Inside this method the simple name MotivoDeNaoRetencao refers to the local list when
            // it appears in expressions, while the fully qualified spelling always names the
            // class.
            List<GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao> MotivoDeNaoRetencao = DBGaldeZa.GetAll<GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao>();

            if (MotivoDeNaoRetencao.Any())
            {
                // Remove is called on each stored row before the new list is assigned; if GetAll
                // returns nothing, the seed list is still assigned.
                MotivoDeNaoRetencao.ForEach(c => c.Remove());
            }

            // Seventeen pairs, one for each listed enum member; despite the table's name, the list
            // also includes ISSQNRetido. A member added to MotivoDeNaoRetencaoEnum gets no row
            // unless an entry is added here. The last member, Exportação, has a non-ASCII letter
            // in its identifier, which C# accepts, so any code that refers to it must use the same
            // spelling.
            InicialValues = new List<TableAdapter>()
            {
                new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.NaoRetido                                     , Description = "Não retido"                                               }      
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.ImunidadeTributaria                            , Description = "Imunidade Tributária"                                     } 
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.RegimeDeEstimativaEmBH                         , Description = "Regime de Estimativa em BH"                               }
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.IsentaDoISSQNEmBH                              , Description = "Isenta do ISSQN em BH"                                   }  
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.TributacaoForaDeBH                             , Description = "Tributação fora de BH"                                    }  
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.SPLSociedadeDeProfissionaisLiberais            , Description = "SPL - Sociedade de Profissionais Liberais"                }
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.IncentivadorCulturalEmBH                       , Description = "Incentivador Cultural em BH"                              } 
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.ExigibilidadeDoISSQNSuspensaPorDecisaoJudicial, Description = "Exigibilidade do ISSQN Suspensa por Decisão Judicial"        } 
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.ProfissionalAutonomoInscritoNaPBH             , Description = "Profissional Autônomo inscrito na PBH"                    }
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.NaoIncidenciaReembolsoRepasse                 , Description = "Não Incidência/Reembolso/Repasse"                         }
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.NaoDisponivelNaDES30                           , Description = "Não disponível na DES 3.0"                                } 
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.Cartorios                                     , Description = "Cartórios"                                                } 
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.PROEMP                                        , Description = "PROEMP"                                                   } 
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.MEIMicroempreendedorIndividual               , Description = "MEI – Microempreendedor Individual"                      } 
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.DesobrigadoLegalmente                        , Description = "Desobrigado legalmente"                                   } 
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.ISSQNRetido                                  , Description = "ISSQN Retido"                                             } 
              , new GaldeZa.DI.DES_BH.Enuns.MotivoDeNaoRetencao() { ID = MotivoDeNaoRetencaoEnum.Exportação                                  , Description = "Exportação"        
              }           
                      
            };
        }

        public struct Definition
        {
            /// <summary>
            /// Table name read by the constructor's base call; because it is static readonly, it is
            /// fixed once the type is initialized.
            /// </summary>
            public static readonly string TableName = "MotivoDeNaoRetencao";
        }
    }
}
