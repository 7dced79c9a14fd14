/*
 * Maps a row of the ConfiguracaoContabilizacaoPISCOFINS table through TableAdapter. Each row holds
 * an EntidadeId, PIS and COFINS credit and debit accounts, a revenue account, an integer
 * TipoContabilizacao and a note. Fields pair a column name from FieldsName with a caption from
 * FieldsDescription, and the properties read and write them. Unlike the scenario line class, the
 * parameterless constructor passes true to the base and registers no log table, and a second
 * constructor builds an instance by copying another through CopyBy.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    public class ConfiguracaoContabilizacaoPISCOFINS : TableAdapter
    {
        /// <summary>
        /// Fields here are private but not readonly, unlike the scenario line class; Id again is
        /// the only one with the extra arguments 11, 0, true, true.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// The four tax account columns and ContaReceita all get 20.
        /// </summary>
        private TableAdapterField _ContaCreditoPIS = new TableAdapterField(FieldsName.ContaCreditoPIS, FieldsDescription.ContaCreditoPIS, 20);
        private TableAdapterField _ContaDebitoPIS = new TableAdapterField(FieldsName.ContaDebitoPIS, FieldsDescription.ContaDebitoPIS, 20);
        private TableAdapterField _ContaCreditoCOFINS = new TableAdapterField(FieldsName.ContaCreditoCOFINS, FieldsDescription.ContaCreditoCOFINS, 20);
        private TableAdapterField _ContaDebitoCOFINS = new TableAdapterField(FieldsName.ContaDebitoCOFINS, FieldsDescription.ContaDebitoCOFINS, 20);
        private TableAdapterField _ContaReceita = new TableAdapterField(FieldsName.ContaReceita, FieldsDescription.ContaReceita, 20);
        private TableAdapterField _TipoContabilizacao = new TableAdapterField(FieldsName.TipoContabilizacao, FieldsDescription.TipoContabilizacao, DbType.Int32);
        /// <summary>
        /// Observacao gets 200 here, against 255 for Observacoes in the scenario line table.
        /// </summary>
        private TableAdapterField _Observacao = new TableAdapterField(FieldsName.Observacao, FieldsDescription.Observacao, 200);

        /// <summary>
        /// Supplies the table name from Definition and the flag true, where the scenario line class
        /// passes false.
        /// </summary>
        public ConfiguracaoContabilizacaoPISCOFINS()
          : base(ConfiguracaoContabilizacaoPISCOFINS.Definition.TableName, true)
        {
        }

        /// <summary>
        /// Has no explicit base call, so it chains to TableAdapter's parameterless constructor and
        /// supplies no table name or flag itself. Field initializers have already run, so CopyBy
        /// finds every field in place when it copies from the source.
        /// </summary>
        public ConfiguracaoContabilizacaoPISCOFINS(ConfiguracaoContabilizacaoPISCOFINS configuracaoContabilizacaoPISCOFINS)
        {
            CopyBy(configuracaoContabilizacaoPISCOFINS);
        }

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }
        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }
        public string ContaCreditoPIS
        {
            get { return _ContaCreditoPIS.GetString(); }
            set { _ContaCreditoPIS.Value = value; }
        }
        public string ContaDebitoPIS
        {
            get { return _ContaDebitoPIS.GetString(); }
            set { _ContaDebitoPIS.Value = value; }
        }
        public string ContaCreditoCOFINS
        {
            get { return _ContaCreditoCOFINS.GetString(); }
            set { _ContaCreditoCOFINS.Value = value; }
        }
        public string ContaDebitoCOFINS
        {
            get { return _ContaDebitoCOFINS.GetString(); }
            set { _ContaDebitoCOFINS.Value = value; }
        }
        public string ContaReceita
        {
            get { return _ContaReceita.GetString(); }
            set { _ContaReceita.Value = value; }
        }
        /// <summary>
        /// Stored as a plain integer; no set of allowed values is defined in this class.
        /// </summary>
        public int TipoContabilizacao
        {
            get { return _TipoContabilizacao.GetInt32(); }
            set { _TipoContabilizacao.Value = value; }
        }
        public string Observacao
        {
            get { return _Observacao.GetString(); }
            set { _Observacao.Value = value; }
        }

        /// <summary>
        /// Holds the table name used only by the parameterless constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoContabilizacaoPISCOFINS";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string ContaCreditoPIS = "ContaCreditoPIS";
            public static readonly string ContaDebitoPIS = "ContaDebitoPIS";
            public static readonly string ContaCreditoCOFINS = "ContaCreditoCOFINS";
            public static readonly string ContaDebitoCOFINS = "ContaDebitoCOFINS";
            public static readonly string ContaReceita = "ContaReceita";
            public static readonly string TipoContabilizacao = "TipoContabilizacao";
            public static readonly string Observacao = "Observacao";
        }

        /// <summary>
        /// The EntidadeId caption here is "Entidade", while the F120 class uses "EntidadeId".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string ContaCreditoPIS = "Conta Crédito PIS";
            public static readonly string ContaDebitoPIS = "Conta Débito PIS";
            public static readonly string ContaCreditoCOFINS = "Conta Crédito COFINS";
            public static readonly string ContaDebitoCOFINS = "Conta Débito COFINS";
            public static readonly string ContaReceita = "Conta Receita";
            public static readonly string TipoContabilizacao = "Tipo Contabilização";
            public static readonly string Observacao = "Observação";
        }
    }
}
