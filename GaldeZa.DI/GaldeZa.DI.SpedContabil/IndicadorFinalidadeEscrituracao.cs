using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.SpedContabil
{
    /// <summary>
    /// Indicadores da finalidade da escrituração da ECD
    /// </summary>
    public enum IndicadorFinalidadeEscrituracaoEnum
    {
        /// <summary>
        /// Original
        /// </summary>
        Original = 0,
        /// <summary>
        /// Substituta com NIRE
        /// </summary>
        SubstitutaComNIRE = 1,
        /// <summary>
        /// Substituta sem NIRE
        /// </summary>
        SubstitutaSemNIRE = 2,
        /// <summary>
        /// Substituta com troca de NIRE
        /// </summary>
        SubstitutaComTrocaNIRE = 3
    }
    /// <summary>
    /// Tabela para a definição do indicador da finalidade da escrituração da ECD
    /// </summary>
    public class IndicadorFinalidadeEscrituracao : TableAdapterDomain<IndicadorFinalidadeEscrituracaoEnum>
    {
        /// <summary>
        /// Definição da tabela na persistencia
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Nome da tabela persistencia
            /// </summary>
            public static readonly string TableName = "IndicadorFinalidadeEscrituracaoEnum";
        }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public IndicadorFinalidadeEscrituracao() : base(Definition.TableName)
        {
            // Initial rows are not built here; they are built only when the base class is about to
            // load its values.
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }

        /// <summary>
        /// Replaces InicialValues with a new list on each call, so the seeded set is exactly these
        /// four rows.
        /// </summary>
        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            InicialValues = new List<TableAdapter>
            {
                new IndicadorFinalidadeEscrituracao
                {
                    // IDs 0 to 3 are the enum values themselves. Renumbering the enum changes
                    // which description a stored value resolves to.
                    ID = IndicadorFinalidadeEscrituracaoEnum.Original,
                    Description = "Original"
                },
                new IndicadorFinalidadeEscrituracao
                {
                    ID = IndicadorFinalidadeEscrituracaoEnum.SubstitutaComNIRE,
                    Description = "Substituta com NIRE"
                },
                new IndicadorFinalidadeEscrituracao
                {
                    ID = IndicadorFinalidadeEscrituracaoEnum.SubstitutaSemNIRE,
                    Description = "Substituta sem NIRE"
                },
                new IndicadorFinalidadeEscrituracao
                {
                    ID = IndicadorFinalidadeEscrituracaoEnum.SubstitutaComTrocaNIRE,
                    Description = "Substituta com troca de NIRE"
                },
            };
        }
    }
}
