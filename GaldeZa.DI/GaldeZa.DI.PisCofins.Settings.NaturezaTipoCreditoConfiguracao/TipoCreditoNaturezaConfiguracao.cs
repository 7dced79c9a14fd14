/*
 * A child row that links one NaturezaTipoCreditoConfig, through NaturezaTipoCreditoConfigId, to a
 * credit-type id and a calculation-base id, all stored through TableAdapterField columns. The
 * parent loads, saves and removes these rows, while this class holds the fields and a zero-padded
 * view of the base id.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao
{
    public class TipoCreditoNaturezaConfiguracao : TableAdapter
    {
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _NaturezaTipoCreditoConfigId = new TableAdapterField(FieldsName.NaturezaTipoCreditoConfigId, FieldsDescription.NaturezaTipoCreditoConfigId, DbType.Int32);
        private TableAdapterField _TipoCreditoId = new TableAdapterField(FieldsName.TipoCreditoId, FieldsDescription.TipoCreditoId, DbType.Int32);
        private TableAdapterField _BaseCalculoCreditoId = new TableAdapterField(FieldsName.BaseCalculoCreditoId, FieldsDescription.BaseCalculoCreditoId, DbType.Int32);
        
        public TipoCreditoNaturezaConfiguracao() : base(Definition.TableName, false)
        {
         // Passes each new instance to ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao, so the call
         // runs once for every object constructed, copies included.
         GaldeZa.DI.LogTables.ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);   
        }

        /// <summary>
        /// Chains to the default constructor so the log-relation call and the field setup happen
        /// before CopyBy copies the values.
        /// </summary>
        public TipoCreditoNaturezaConfiguracao(TipoCreditoNaturezaConfiguracao tipoCreditoNaturezaConfiguracao) : this()
        {
            CopyBy(tipoCreditoNaturezaConfiguracao);
        }
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        /// <summary>
        /// Foreign key to the parent's Id; the parent's after-save hook overwrites it, so a value
        /// set by hand is replaced when the parent is saved.
        /// </summary>
        public int NaturezaTipoCreditoConfigId
        {
            get { return _NaturezaTipoCreditoConfigId.GetInt32(); }
            set { _NaturezaTipoCreditoConfigId.Value = value; }
        }

        public int TipoCreditoId
        {
            get { return _TipoCreditoId.GetInt32(); }
            set { _TipoCreditoId.Value = value; }
        }

        public int BaseCalculoCreditoId
        {
            get { return _BaseCalculoCreditoId.GetInt32(); }
            set { _BaseCalculoCreditoId.Value = value; }
        }

        /// <summary>
        /// Pads one-character ids to two digits: 7 gives "07", 0 gives "00", and 15 stays "15". It
        /// matches the parent's ObterPrimeiroBaseCalculoCredito except in that method's empty-list
        /// case.
        /// </summary>
        public string BaseCalculoCredito =>
            BaseCalculoCreditoId.ToString().Length == 1 ? "0" + BaseCalculoCreditoId.ToString() : BaseCalculoCreditoId.ToString();
        

        public struct Definition
        {
            public static readonly string TableName = "TipoCreditoNaturezaConfiguracao";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string NaturezaTipoCreditoConfigId = "NaturezaTipoCreditoConfigId";
            public static readonly string TipoCreditoId = "TipoCreditoId";
            public static readonly string BaseCalculoCreditoId = "BaseCalculoCreditoId";
        }
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string NaturezaTipoCreditoConfigId = "Nº Configuracção";
            public static readonly string TipoCreditoId = "Tipo Crédito";
            public static readonly string BaseCalculoCreditoId = "Base Cálculo Crédito";
        }

    }
}
