using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.SpedContabil
{
    /// <summary>
    /// Tipos de escrituração da ECD
    /// </summary>
    public enum TipoECDEnum
    {
        /// <summary>
        /// Escrituração do SCP ou UPI
        /// </summary>
        ECDSCP = 0,
        /// <summary>
        /// Escrituração de empresa participante de SCP como sócio ostensivo
        /// </summary>
        ECDComSCP = 1,
        /// <summary>
        /// Escrituração de empresa não participante de SCP como sócio ostensivo
        /// </summary>
        ECDSemSCP = 2
    }
    /// <summary>
    /// Tabela para a definição do tipo de escrituração da ECD
    /// </summary>
    public class TipoECD : TableAdapterDomain<TipoECDEnum>
    {
        /// <summary>
        /// Definição da tabela na persistencia
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Nome da tabela persistencia
            /// </summary>
            public static readonly string TableName = "TipoECD";
        }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public TipoECD() : base(Definition.TableName)
        {
            // Initial rows are not built here; they are built only when the base class is about to
            // load its values.
            OnBeforeLoadValues += OnOnBeforeLoadValues;
        }

        /// <summary>
        /// Replaces InicialValues with a new list on each call, so the seeded set is exactly these
        /// three rows.
        /// </summary>
        private void OnOnBeforeLoadValues(object sender, TableAdapterEventArgs tableAdapterEventArgs)
        {
            InicialValues = new List<TableAdapter>
            {
                new TipoECD
                {
                    // Listed from ECDSemSCP (2) down to ECDSCP (0). Each row names its enum value
                    // explicitly, so reordering the list does not renumber anything.
                    ID = TipoECDEnum.ECDSemSCP,
                    Description = "ECD de empresa não participante de SCP sócio ostensivo"
                },
                new TipoECD
                {
                    ID = TipoECDEnum.ECDComSCP,
                    Description = "ECD de empresa participante de SCP como sócio ostensivo"
                },
                new TipoECD
                {
                    ID = TipoECDEnum.ECDSCP,
                    Description = "ECD da SCP"
                }
            };
        }
    }
}
