/*
 * Maps the ConfiguracaoServicoAgendaFci table, which holds an hour value and a minute value, using
 * name structs, TableAdapterField members and forwarding properties. The constructor subscribes a
 * handler to the base OnAfterCreate event. When that event fires, the handler saves a fresh record
 * with 0 hours and 30 minutes through DBTaxOne.Save. Unlike the other adapters in this namespace,
 * it does not call ServicoLogDeRelacao.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.FCI
{
    public class ConfiguracaoServicoAgendaFci : TableAdapter
    {
        #region Definições
        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoServicoAgendaFci";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";

            public static readonly string TempoParaRecarregarHora = "TempoParaRecarregarHora";

            public static readonly string TempoParaRecarregarMinuto = "TempoParaRecarregarMinuto";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";

            public static readonly string TempoParaRecarregarHora = "Tempo Para Recarregar Hora";

            public static readonly string TempoParaRecarregarMinuto = "Tempo Para Recarregar Minuto";
        }
        #endregion

        #region Privados
        /// <summary>
        /// Id takes the same extra constructor arguments as the other Id columns, and the two time
        /// columns pass only DbType.Int32.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 10, 0, true, true);

        private readonly TableAdapterField m_TempoParaRecarregarHora = new TableAdapterField(FieldsName.TempoParaRecarregarHora, FieldsDescription.TempoParaRecarregarHora, DbType.Int32);

        private readonly TableAdapterField m_TempoParaRecarregarMinuto = new TableAdapterField(FieldsName.TempoParaRecarregarMinuto, FieldsDescription.TempoParaRecarregarMinuto, DbType.Int32);
        #endregion

        public ConfiguracaoServicoAgendaFci()
            : base(Definition.TableName, false)
        {
            // Each instance subscribes its own handler, so the default row is written only when
            // this instance raises OnAfterCreate. The object built inside the handler subscribes
            // too, but it is a separate instance.
            OnAfterCreate += new TableAdapterEventHandler(ConfiguracaoServicoAgendaFci_OnAfterCreate);
        }

        /// <summary>
        /// Sets only the two time values and never assigns Id on the new object before handing it
        /// to DBTaxOne.Save.
        /// </summary>
        void ConfiguracaoServicoAgendaFci_OnAfterCreate(object Sender, TableAdapterEventArgs e)
        {
            DBTaxOne.Save(new ConfiguracaoServicoAgendaFci
            {
                TempoParaRecarregarHora = 0,
                TempoParaRecarregarMinuto = 30,
            });
        }

        #region Propriedades
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        /// <summary>
        /// Both time properties forward straight to Int32 fields with no range check, so values
        /// such as 25 hours or 90 minutes are stored as given.
        /// </summary>
        public int TempoParaRecarregarHora
        {
            get
            {
                return m_TempoParaRecarregarHora.GetInt32();
            }

            set
            {
                m_TempoParaRecarregarHora.Value = value;
            }
        }

        public int TempoParaRecarregarMinuto
        {
            get
            {
                return m_TempoParaRecarregarMinuto.GetInt32();
            }

            set
            {
                m_TempoParaRecarregarMinuto.Value = value;
            }
        }

        #endregion
    }
}
