/*
 * Seeds the domain table of file purposes keyed by RessarcimentoICMSCat42FinalidadeEnum. The
 * constructor subscribes a handler that, before values load, replaces InicialValues with four
 * fixed rows, each pairing one enum member with its description.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.RessarcimentoICMSCat42
{
    public class RessarcimentoICMSCat42Finalidade : TableAdapterDomain<RessarcimentoICMSCat42FinalidadeEnum> 
    {
        public struct Definition
        {
            public static readonly string TableName = "RessarcimentoICMSCat42Finalidade";
        }

        public RessarcimentoICMSCat42Finalidade() : base(Definition.TableName)
        {
             OnBeforeLoadValues += RessarcimentoICMSCat42Finalidade_OnBeforeLoadValues;
        }

        /// <summary>
        /// InicialValues is rebuilt on every call, so these four rows are the whole seed set, and a
        /// new enum member needs a row added here to get one.
        /// </summary>
        private void RessarcimentoICMSCat42Finalidade_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>
            {
                new RessarcimentoICMSCat42Finalidade() {ID = RessarcimentoICMSCat42FinalidadeEnum.ApurarSaldoInicial, Description = "Apuração Saldo Inicial"},
                new RessarcimentoICMSCat42Finalidade() {ID = RessarcimentoICMSCat42FinalidadeEnum.RemessaRegular, Description = "Remessa Regular de Arquivo"},
                new RessarcimentoICMSCat42Finalidade() {ID = RessarcimentoICMSCat42FinalidadeEnum.RemessaRequeridaFisco, Description = "Remessa de Arquivo requerido por intimação especifíca"},
                new RessarcimentoICMSCat42Finalidade() {ID = RessarcimentoICMSCat42FinalidadeEnum.RemessaSubstituicao, Description = "Remessa de Arquivo para Substituição"}
            };
        }
    }
}
