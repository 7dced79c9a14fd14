/*
 * Supplies the status lookup for BlocoAidf rows by seeding three entries keyed by
 * StatusBlocoAidfEnum, namely Nenhum, Disponivel and Convertido, whenever OnBeforeLoadValues
 * fires.
 */
using Obberel.DI;


namespace GaldeZa.DI.Nfse.BlocoAidf
{
    public class StatusBlocoAidf : TableAdapterDomain<StatusBlocoAidfEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "StatusBlocoAidf";
        }
        public StatusBlocoAidf() : base(Definition.TableName) => OnBeforeLoadValues += StatusBlocoAidf_OnBeforeLoadValues;

        /// <summary>
        /// A new list replaces InicialValues on each event. ImportarArquivo gives new rows
        /// Disponivel, and Convertido is the third state a row can hold, with Nenhum labelled Não
        /// Informado.
        /// </summary>
        void StatusBlocoAidf_OnBeforeLoadValues(object sender, TableAdapterEventArgs e) => InicialValues = new System.Collections.Generic.List<TableAdapter>(){
                                        new StatusBlocoAidf
                                        { ID = StatusBlocoAidfEnum.Nenhum,
                                          Description = "Não Informado"
                                        },
                                        new StatusBlocoAidf
                                        { ID = StatusBlocoAidfEnum.Disponivel,
                                          Description = "Disponível"
                                        },
                                        new StatusBlocoAidf
                                        { ID = StatusBlocoAidfEnum.Convertido,
                                          Description = "Convertido"
                                        }
         };
    }
}
