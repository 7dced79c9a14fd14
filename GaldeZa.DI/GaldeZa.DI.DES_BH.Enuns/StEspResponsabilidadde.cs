/*
 * Supplies the seven fixed rows of the StEspResponsabilidadde lookup table, keyed by
 * StEspResponsabilidaddeEnum. The constructor passes Definition.TableName to TableAdapterDomain
 * and subscribes to OnBeforeLoadValues. On that event, the handler calls Remove on each stored row
 * of this type that DBGaldeZa.GetAll returns. It then assigns InicialValues the seven
 * enum-to-description pairs.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES_BH.Enuns;

namespace GaldeZa.DI.DES_BH.Enuns
{
    public class StEspResponsabilidadde : TableAdapterDomain<StEspResponsabilidaddeEnum>
    {
        public StEspResponsabilidadde()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += StEspResponsabilidadde_OnBeforeLoadValues;
        }

        void StEspResponsabilidadde_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // The list is fetched only so that Remove can be called on each existing row; no value
            // from it is read.
            List<StEspResponsabilidadde> StEspResponsabilidadde = DBGaldeZa.GetAll<StEspResponsabilidadde>();

            if (StEspResponsabilidadde.Any())
            {
                StEspResponsabilidadde.ForEach(c => c.Remove());
            }

            // Seven pairs. PropagandaPublicidadeIntermediacao and
            // PropagandaPublicidadeIntermediacaoIsento are separate members with separate texts,
            // and each needs its own entry to get a row. The description strings here are the only
            // place in this class where each member's text is defined.
            InicialValues = new List<TableAdapter>()
            {
                new StEspResponsabilidadde() { ID = StEspResponsabilidaddeEnum.ExclusivamentePrestacaoDeServicos                  , Description = "Exclusivamente Prestação de Serviços"                                     } 
              , new StEspResponsabilidadde() { ID = StEspResponsabilidaddeEnum.PrestacaoDeServicosDeducao                         , Description = "Prestação de Serviços c/Dedução"                                          }  
              , new StEspResponsabilidadde() { ID = StEspResponsabilidaddeEnum.ConstrucaoCivil                                     , Description = "Construção Civil"                                                          } 
              , new StEspResponsabilidadde() { ID = StEspResponsabilidaddeEnum.AgenciamentoDeTurismoAdministracaodeFundos          , Description = "Agenciamento de Turismo/Administração de Fundos"                           } 
              , new StEspResponsabilidadde() { ID = StEspResponsabilidaddeEnum.PropagandaPublicidadeIntermediacao                 , Description = "Propaganda e Publicidade/Intermediação"                                    } 
              , new StEspResponsabilidadde() { ID = StEspResponsabilidaddeEnum.PropagandaPublicidadeIntermediacaoIsento           , Description = "Propaganda e Publicidade/Intermediação - Isento"                           } 
              , new StEspResponsabilidadde() { ID = StEspResponsabilidaddeEnum.NaoIncidenciaReembolsoRepasse                      , Description = "Não Incidência/Reembolso/Repasse"               
              }            

            };
        }

        public struct Definition
        {
            /// <summary>
            /// This table name, spelling included, is passed unchanged to the base constructor.
            /// </summary>
            public static readonly string TableName = "StEspResponsabilidadde";
        }
    }
}
