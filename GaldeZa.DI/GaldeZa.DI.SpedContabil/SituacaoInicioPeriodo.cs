using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.SpedContabil
{
    /// <summary>
    /// Situações no início do período da ECD
    /// </summary>
    public enum SituacaoInicioPeriodoEnum
    {
        /// <summary>
        /// normal
        /// </summary>
        normal = 0,
        /// <summary>
        /// abertura
        /// </summary>
        abertura = 1,
        /// <summary>
        /// cisao
        /// </summary>
        cisao = 2,
        /// <summary>
        /// inicio
        /// </summary>
        inicio = 3,
        /// <summary>
        /// transferencia
        /// </summary>
        transferencia = 4,
    }
    /// <summary>
    /// Tabela para a definição da situação no início do período da ECD
    /// </summary>
    public class SituacaoInicioPeriodo : TableAdapterDomain<SituacaoInicioPeriodoEnum>
    {
        /// <summary>
        /// Definição da tabela na persistencia
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Nome da tabela persistencia
            /// </summary>
            public static readonly string TableName = "SituacaoInicioPeriodoEnum";
        }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public SituacaoInicioPeriodo() : base(Definition.TableName)
        {
            // Initial rows are not built here; they are built only when the base class is about to
            // load its values.
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }

        /// <summary>
        /// Replaces InicialValues with a new list on each call, so the seeded set is exactly these
        /// five rows.
        /// </summary>
        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            InicialValues = new List<TableAdapter>
            {
                new SituacaoInicioPeriodo
                {
                    // IDs 0 to 4 are the enum values themselves. "normal" (0) is the period that
                    // starts on the first day of the year, per its description.
                    ID = SituacaoInicioPeriodoEnum.normal,
                    Description = "Normal(Inicio no primeiro dia do ano)"
                },
                new SituacaoInicioPeriodo
                {
                    ID = SituacaoInicioPeriodoEnum.abertura,
                    Description = "Abertura"
                },
                new SituacaoInicioPeriodo
                {
                    ID = SituacaoInicioPeriodoEnum.cisao,
                    Description = "Resultante de Cisão/Fusão"
                },
                new SituacaoInicioPeriodo
                {
                    ID = SituacaoInicioPeriodoEnum.inicio,
                    Description = "Inicio de obrigatoriedade de entrega da ECD"
                },
                new SituacaoInicioPeriodo
                {
                    ID = SituacaoInicioPeriodoEnum.transferencia,
                    Description = "Resultate da transferencia de sede"
                },
            };
        }
    }
}
