/*
 * Supplies the nine fixed rows of the TipoNegocio lookup table, keyed by TipoNegocioEnum. The
 * constructor gives TableAdapterDomain the table name and subscribes a handler to
 * OnBeforeLoadValues. When the base raises that event, the handler calls Remove on each row that
 * DBGaldeZa.GetAll returns for this type, then sets InicialValues to the nine enum-to-description
 * pairs.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES_BH.Enuns;

namespace GaldeZa.DI.DES_BH.Enuns
{
    public class TipoNegocio : TableAdapterDomain<TipoNegocioEnum>
    {
        public TipoNegocio()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += TipoNegocio_OnBeforeLoadValues;
        }

        void TipoNegocio_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            List<TipoNegocio> TipoNegocio = DBGaldeZa.GetAll<TipoNegocio>();

            // An empty result skips the removal, and InicialValues is assigned either way.
            if (TipoNegocio.Any())
            {
                TipoNegocio.ForEach(c => c.Remove());
            }

            // Nine pairs. Two member identifiers, PrestacaodeServiçosReembolsoRepasse and
            // NãoIncidencia, contain non-ASCII letters, which C# accepts. Any reference must match
            // them exactly; they differ from the ASCII spellings used for similar members in the
            // other lookup enums of this namespace.
            InicialValues = new List<TableAdapter>()
            {
                new TipoNegocio() { ID = TipoNegocioEnum.Cancelada                                     , Description = "Cancelada"                                        }
              , new TipoNegocio() { ID = TipoNegocioEnum.ExclusivamentePrestacaodeServicos             , Description = "Exclusivamente Prestação de Serviços"             }
              , new TipoNegocio() { ID = TipoNegocioEnum.PrestacaodeServicosDeducao                    , Description = "Prestação de Serviços c/ Dedução"                 }
              , new TipoNegocio() { ID = TipoNegocioEnum.PrestacaodeServiçosReembolsoRepasse           , Description = "Prestação de Serviços c/ Reembolso/Repasse"       }
              , new TipoNegocio() { ID = TipoNegocioEnum.ExclusivamenteReembolsoRepasse                , Description = "Exclusivamente Reembolso/Repasse"                 }
              , new TipoNegocio() { ID = TipoNegocioEnum.VendasdeMercadoriasTransporteIntermunicipal   , Description = "Vendas de Mercadorias/Transporte Intermunicipal"    }
              , new TipoNegocio() { ID = TipoNegocioEnum.PrestacaoDeServicosVendadeMercadoriasTransporteIntermunicipal, Description = "Prestação de Serviços c/Venda de Mercadorias/Transporte Intermunicipal" }
              , new TipoNegocio() { ID = TipoNegocioEnum.DevolucaoSimplesRemessaEntrada                , Description = "Devolução/Simples Remessa/Entrada"                }
              , new TipoNegocio() { ID = TipoNegocioEnum.NãoIncidencia                                 , Description = "Não Incidência"        
              }

            };
        }

        public struct Definition
        {
            public static readonly string TableName = "TipoNegocio";
        }
    }
}
