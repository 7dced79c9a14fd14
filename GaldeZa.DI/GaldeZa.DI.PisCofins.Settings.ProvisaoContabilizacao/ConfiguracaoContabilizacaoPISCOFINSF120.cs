/*
 * Maps a row of the ConfiguracaoContabilizacaoPISCOFINSF120 table through TableAdapter. It follows
 * the same pattern as ConfiguracaoContabilizacaoPISCOFINS: fields built from FieldsName and
 * FieldsDescription, pass-through properties, a parameterless constructor passing the table name
 * and true, and a copy constructor using CopyBy. It has the same EntidadeId, PIS and COFINS
 * account and note columns but no ContaReceita or TipoContabilizacao, and adds an integer
 * TipoCreditoF120Id.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    public class ConfiguracaoContabilizacaoPISCOFINSF120 : TableAdapter
    {
        /// <summary>
        /// Id is again the only field with the extra arguments 11, 0, true, true.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _ContaCreditoPIS = new TableAdapterField(FieldsName.ContaCreditoPIS, FieldsDescription.ContaCreditoPIS, 20);
        private TableAdapterField _ContaDebitoPIS = new TableAdapterField(FieldsName.ContaDebitoPIS, FieldsDescription.ContaDebitoPIS, 20);
        private TableAdapterField _ContaCreditoCOFINS = new TableAdapterField(FieldsName.ContaCreditoCOFINS, FieldsDescription.ContaCreditoCOFINS, 20);
        private TableAdapterField _ContaDebitoCOFINS = new TableAdapterField(FieldsName.ContaDebitoCOFINS, FieldsDescription.ContaDebitoCOFINS, 20);        
        private TableAdapterField _Observacao = new TableAdapterField(FieldsName.Observacao, FieldsDescription.Observacao, 200);
        /// <summary>
        /// Uses an m_ prefix instead of the underscore used by the other fields, but it is built
        /// and used the same way.
        /// </summary>
        private TableAdapterField m_TipoCreditoF120Id = new TableAdapterField(FieldsName.TipoCreditoF120Id, FieldsDescription.TipoCreditoF120Id, DbType.Int32);

        /// <summary>
        /// Passes this class's own table name from Definition, so it shares no table with the class
        /// it resembles.
        /// </summary>
        public ConfiguracaoContabilizacaoPISCOFINSF120()
          : base(ConfiguracaoContabilizacaoPISCOFINSF120.Definition.TableName, true)
        {
        }

        /// <summary>
        /// Chains implicitly to TableAdapter's parameterless constructor and takes its content from
        /// CopyBy. The parameter name omits F120, but its type is this class.
        /// </summary>
        public ConfiguracaoContabilizacaoPISCOFINSF120(ConfiguracaoContabilizacaoPISCOFINSF120 configuracaoContabilizacaoPISCOFINS)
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
        public string Observacao
        {
            get { return _Observacao.GetString(); }
            set { _Observacao.Value = value; }
        }

        /// <summary>
        /// Plain integer wrapper with no check here; its column name is TipoCreditoF120Id, without
        /// the m_ prefix.
        /// </summary>
        public int TipoCreditoF120Id
        {
            get { return m_TipoCreditoF120Id.GetInt32(); }
            set { m_TipoCreditoF120Id.Value = value; }
        }

        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoContabilizacaoPISCOFINSF120";
        }

        /// <summary>
        /// Column names match their member names; TipoCreditoF120Id comes last here, after
        /// Observacao, matching the field order.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string ContaCreditoPIS = "ContaCreditoPIS";
            public static readonly string ContaDebitoPIS = "ContaDebitoPIS";
            public static readonly string ContaCreditoCOFINS = "ContaCreditoCOFINS";
            public static readonly string ContaDebitoCOFINS = "ContaDebitoCOFINS";
            public static readonly string Observacao = "Observacao";
            public static readonly string TipoCreditoF120Id = "TipoCreditoF120Id";

        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            /// <summary>
            /// This caption repeats the column name "EntidadeId", while the other configuration
            /// class uses "Entidade".
            /// </summary>
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string ContaCreditoPIS = "Conta Crédito PIS";
            public static readonly string ContaDebitoPIS = "Conta Débito PIS";
            public static readonly string ContaCreditoCOFINS = "Conta Crédito COFINS";
            public static readonly string ContaDebitoCOFINS = "Conta Débito COFINS";
            public static readonly string Observacao = "Observação";
            /// <summary>
            /// The only caption in this class that names the F120 credit type.
            /// </summary>
            public static readonly string TipoCreditoF120Id = "Tipo de Crédito F120";
        }
    }
}
