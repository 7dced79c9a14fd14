/*
 * Supplies the fixed rows of the ExigibilidadeIssQn lookup table, keyed by ExigibilidadeIssQnEnum.
 * The constructor hands the table name to TableAdapterDomain and attaches a handler to its
 * OnBeforeLoadValues event. When the base raises that event, the handler calls Remove on every row
 * that DBGaldeZa.GetAll returns for this type. It then replaces InicialValues with eight
 * enum-to-description pairs.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES_BH.Enuns;

namespace GaldeZa.DI.DES_BH.Enuns
{
    public class ExigibilidadeIssQn : TableAdapterDomain<ExigibilidadeIssQnEnum>
    {
        public ExigibilidadeIssQn()
            : base(Definition.TableName)
        {
            // Each instance wires its own handler, so the eight seed objects built inside the
            // handler also carry one on their own events.
            OnBeforeLoadValues += ExigibilidadeIssQn_OnBeforeLoadValues;
        }

        void ExigibilidadeIssQn_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            List<ExigibilidadeIssQn> ExigibilidadeIssQn = DBGaldeZa.GetAll<ExigibilidadeIssQn>();

            // When GetAll returns nothing, the removal is skipped and the seed list below is still
            // assigned.
            if (ExigibilidadeIssQn.Any())
            {
                ExigibilidadeIssQn.ForEach(c => c.Remove());
            }

            // Enum members and texts are paired by hand here, so a member added to
            // ExigibilidadeIssQnEnum gets no row unless it is also listed here.
            InicialValues = new List<TableAdapter>()
            {
                new ExigibilidadeIssQn() { ID = ExigibilidadeIssQnEnum.Cancelada                                     , Description = "Cancelada"                                     }      
              , new ExigibilidadeIssQn() { ID = ExigibilidadeIssQnEnum.Exigivel                                       , Description = "Exigível"                                      } 
              , new ExigibilidadeIssQn() { ID = ExigibilidadeIssQnEnum.Exportacao                                     , Description = "Exportação"                                    }
              , new ExigibilidadeIssQn() { ID = ExigibilidadeIssQnEnum.ImunidadeTributaria                            , Description = "Imunidade Tributária"                          }  
              , new ExigibilidadeIssQn() { ID = ExigibilidadeIssQnEnum.IsentadoISSEmBH                                , Description = "Isenta do ISS em BH"                           }  
              , new ExigibilidadeIssQn() { ID = ExigibilidadeIssQnEnum.ExigibilidadeSuspensaPorDecisaoJudicial        , Description = "Exigibilidade Suspensa por Decisão Judicial"   }
              , new ExigibilidadeIssQn() { ID = ExigibilidadeIssQnEnum.NaoIncidencia                                  , Description = "Não Incidência"                                } 
              , new ExigibilidadeIssQn() { ID = ExigibilidadeIssQnEnum.VendasTransporteIntermunicipal                 , Description = "Vendas/Transporte Intermunicipal"              
              }               
            };
        }

        public struct Definition
        {
            public static readonly string TableName = "ExigibilidadeIssQn";
        }
    }
}
