/*
 * Supplies the fixed list of import sources as a TableAdapterDomain keyed by
 * EcfOrigemImportacaoEnum and backed by the EcfOrigemImportacao table. The constructor hooks
 * OnBeforeLoadValues, so the six enum-to-description pairs are set into InicialValues when the
 * base fires that event.
 */
namespace GaldeZa.DI.ImpressoraFiscal
{
    using System.Collections.Generic;
    using Obberel.DI;

    public class EcfOrigemImportacao : TableAdapterDomain<EcfOrigemImportacaoEnum>
    {
        public EcfOrigemImportacao()
            : base(Definition.TableName)
        {
            OnBeforeLoadValues += EcfOrigemImportacao_OnBeforeLoadValues;
        }

        void EcfOrigemImportacao_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Replaces InicialValues with a new list each time the event fires. The None entry
            // carries the description "Não Definido". Each entry is built by this same
            // constructor, so each one also subscribes the handler.
            InicialValues = new List<TableAdapter>
            {
                new EcfOrigemImportacao { ID = EcfOrigemImportacaoEnum.None,    Description = "Não Definido"},
                new EcfOrigemImportacao { ID = EcfOrigemImportacaoEnum.CashOne, Description = "Cash-One"},
                new EcfOrigemImportacao { ID = EcfOrigemImportacaoEnum.Cat52,   Description = "Cat-52"},
                new EcfOrigemImportacao { ID = EcfOrigemImportacaoEnum.Nfce,    Description = "NFC-e"},
                new EcfOrigemImportacao { ID = EcfOrigemImportacaoEnum.CFeSat,  Description = "CF-e SAT"},
                new EcfOrigemImportacao { ID = EcfOrigemImportacaoEnum.CFeEcf,  Description = "CF-e ECF"}
            };
        }

        /// <summary>
        /// TableName is handed to the base constructor and names the backing table.
        /// </summary>
        public struct Definition
        {
            public readonly static string TableName = "EcfOrigemImportacao";
        }
    }
}
