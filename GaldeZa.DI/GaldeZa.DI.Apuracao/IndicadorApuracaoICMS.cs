/*
 * Maps the sub-apuração indicator table onto a TableAdapter with three columns: an integer Id, a
 * text description and a decimal percentage. Each column is read and written through its own
 * TableAdapterField.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Apuracao
{
    /// <summary>
    /// Indicador de sub-apuração do ICMS (registro 1900 do SPED Fiscal): a descrição da sub-apuração e o percentual
    /// do crédito estímulo que o encerramento da apuração aplica a cada uma.
    /// </summary>
    public class IndicadorApuracaoICMS : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "IndicadorApuracaoICMS";
        }

        public struct FieldsName
        {
            public static readonly string Id = nameof(Id);
            public static readonly string DescricaoApuracao = nameof(DescricaoApuracao);
            public static readonly string PercCreditoEstimulo = nameof(PercCreditoEstimulo);
        }

        /// <summary>
        /// The last flag here is false, whereas the Id of ApuracaoPeriodoInfAdicionalAutomatico
        /// passes true.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, "Indicador", DbType.Int32, 11, 0, true, false);
        private readonly TableAdapterField m_DescricaoApuracao = new TableAdapterField(FieldsName.DescricaoApuracao, "Descrição da Apuração", 100);
        /// <summary>
        /// Declared as DbType.Decimal with 19 and 2, and read back through GetDecimal. A value such
        /// as 75 is kept as given, and nothing here turns it into a fraction.
        /// </summary>
        private readonly TableAdapterField m_PercCreditoEstimulo = new TableAdapterField(FieldsName.PercCreditoEstimulo, "% Crédito Estímulo", DbType.Decimal, 19, 2);

        public IndicadorApuracaoICMS() : base(Definition.TableName)
        {
        }

        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }
        public string DescricaoApuracao { get { return m_DescricaoApuracao.GetString(); } set { m_DescricaoApuracao.Value = value; } }
        public decimal PercCreditoEstimulo { get { return m_PercCreditoEstimulo.GetDecimal(); } set { m_PercCreditoEstimulo.Value = value; } }
    }
}
