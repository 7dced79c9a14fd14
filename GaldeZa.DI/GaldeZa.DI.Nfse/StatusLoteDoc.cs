/*
 * Defines the batch document status domain table over TableAdapterDomain keyed by
 * StatusLoteDocEnum, bound to the table named in Definition, and seeds six status rows with
 * display descriptions through its OnBeforeLoadValues handler.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Nfse
{
    public class StatusLoteDoc : TableAdapterDomain<StatusLoteDocEnum>
    {
        /// <summary>
        /// Attaches the seeding handler on construction; each seed row below, being a
        /// StatusLoteDoc, gets one too.
        /// </summary>
        public StatusLoteDoc() : base(Definition.TableName)
        {
            OnBeforeLoadValues += StatusLote_OnBeforeLoadValues;
        }
        
        /// <summary>
        /// Assigns a new list each time the event is raised, so repeated loads replace rather than
        /// append the seed rows.
        /// </summary>
        private void StatusLote_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {

            base.InicialValues = new List<TableAdapter>() {
                            new StatusLoteDoc
                                {
                                    // IDs come from StatusLoteDocEnum, so their numeric values are
                                    // fixed by that enum, not by the order listed here.
                                    ID = StatusLoteDocEnum.Nenhum,
                                    Description = "Nenhum"
                                },
                                new StatusLoteDoc
                                {
                                    ID = StatusLoteDocEnum.EmProcessamento,
                                    Description = "Em Processamento"
                            },
                                new StatusLoteDoc
                                {
                                    ID = StatusLoteDocEnum.ErroInterno,
                                    Description = "Erro Interno"
                            },
                                new StatusLoteDoc
                                {
                                    ID = StatusLoteDocEnum.Rejeitado,
                                    Description = "Rejeitado"
                            },
                                new StatusLoteDoc
                                {
                                    ID = StatusLoteDocEnum.AguardandoRetorno,
                                    Description = "Aguardando Retorno"
                            },
                                new StatusLoteDoc
                                {
                                    ID = StatusLoteDocEnum.Processado,
                                    Description = "Processado"
                            }
                        };
        }

        /// <summary>
        /// Holds the table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "StatusLoteDoc";
        }
    }
}
