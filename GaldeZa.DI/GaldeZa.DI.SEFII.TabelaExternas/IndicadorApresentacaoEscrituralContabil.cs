/*
 * Describes a fixed lookup table keyed by IndicadorApresentacaoEscrituralContabilEnum. Each enum
 * value is paired with a Portuguese description of how the accounting books are kept. The entries
 * are supplied through InicialValues when the base class raises OnBeforeLoadValues. The
 * constructor subscribes that handler, so every instance, including those created inside the list,
 * carries the same seed logic.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.SEFII.TabelaExternas
{
    public class IndicadorApresentacaoEscrituralContabil : TableAdapterDomain<IndicadorApresentacaoEscrituralContabilEnum>
    {
        public struct Definition
        {
            public static readonly string TableName = "IndicadorApresentacaoEscrituralContabil";
        }

        /// <summary>
        /// Passes the table name to the domain base and hooks the seeding handler, which runs only
        /// when the base raises OnBeforeLoadValues.
        /// </summary>
        public IndicadorApresentacaoEscrituralContabil() : base(Definition.TableName)
        {
            OnBeforeLoadValues += IndicadorApresentacaoEscrituralContabil_OnBeforeLoadValues;
        }

        private void IndicadorApresentacaoEscrituralContabil_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Builds a new list every time the event fires, replacing any earlier InicialValues.
            // Each entry is a full instance with only ID and Description set.
            InicialValues = new List<TableAdapter>
            {
                new IndicadorApresentacaoEscrituralContabil()
                {
                    // Seven entries in all: complete, simplified and cash-book bookkeeping, each
                    // on digital or on paper media, plus not obliged to keep books.
                    ID = IndicadorApresentacaoEscrituralContabilEnum.CompletaRegistradaArquivoDigital, 
                    Description = "Completa registrada em arquivo digital"
                },
                new IndicadorApresentacaoEscrituralContabil()
                {
                    ID = IndicadorApresentacaoEscrituralContabilEnum.CompletaRegistradaPapel, 
                    Description = "Completa registrada em papel, microfilme, fichas avulsas, ou fichas/folhas contínuas"
                },
                new IndicadorApresentacaoEscrituralContabil()
                {
                    ID = IndicadorApresentacaoEscrituralContabilEnum.SimplificadaRegistradaArquivoDigital,
                    Description = "Simplificada registrada em arquivo digital"
                },
                new IndicadorApresentacaoEscrituralContabil()
                {
                    ID = IndicadorApresentacaoEscrituralContabilEnum.SimplificadaRegistradaArquivoPapel,
                    Description = "Simplificada registrada papel, microfilme, fichas avulsas, ou fichas/folhas contínuas"
                },
                new IndicadorApresentacaoEscrituralContabil()
                {
                    ID = IndicadorApresentacaoEscrituralContabilEnum.LivroCaixaRegistradoArquivoDigital, 
                    Description = "Livro Caixa registrado em arquivo digital"
                },
                new IndicadorApresentacaoEscrituralContabil()
                {
                    ID = IndicadorApresentacaoEscrituralContabilEnum.LivroCaixaRegistradoArquivoPapel, 
                    Description = "Livro Caixa registrado papel, microfilme, fichas avulsas, ou fichas/folhas contínuas"
                },
                new IndicadorApresentacaoEscrituralContabil()
                {
                    ID = IndicadorApresentacaoEscrituralContabilEnum.NaoObrigado, 
                    Description = "Não obrigado a escriturar"
                }
            };
        }
        
        /// <summary>
        /// Chains to this() so the handler is hooked before CopyBy pulls values from the given
        /// instance.
        /// </summary>
        public IndicadorApresentacaoEscrituralContabil(IndicadorApresentacaoEscrituralContabil
            pIndicadorApresentacaoEscrituralContabil) : this()
        {
            CopyBy(pIndicadorApresentacaoEscrituralContabil);
        }
    }
}
