/*
 * Table that links a usage (UsageId/UsageName) to a process status for an entity, with two fiscal
 * text fields. Each property reads or writes its TableAdapterField. The constructor hooks one
 * validation handler to both OnBeforeAdd and OnBeforeUpdate and sets up the relation log table
 * through ServicoLogDeRelacao. The validation rejects a missing usage or status and, for new
 * records, a second row with the same UsageId and EntidadeId.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Linq;
using GaldeZa.DI.LogTables;
using TaxOne.Tipos;

namespace GaldeZa.DI.Entidades
{
    public class UtilizacaoProcesso : TableAdapter
    {
        /// <summary>
        /// Auto-increment primary key, so new records get their ID from the database.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, size: 11, primaryKey: true, autoIncrement: true);
        /// <summary>
        /// Together with EntidadeId, this forms the uniqueness rule enforced in
        /// UtilizacaoProcesso_OnBeforeSave rather than by a database key.
        /// </summary>
        private TableAdapterField m_UsageId = new TableAdapterField(FieldsName.UsageId, FieldsDescription.UsageId, DbType.Int32, size: 11);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_UsageName = new TableAdapterField(FieldsName.UsageName, FieldsDescription.UsageName, 100);
        private TableAdapterField m_UtilizacaoProcessoStatusId = new TableAdapterField(FieldsName.UtilizacaoProcessoStatusId, FieldsDescription.UtilizacaoProcessoStatusId, DbType.Int32);
        private TableAdapterField m_CampoFisco = new TableAdapterField(FieldsName.CampoFisco, FieldsDescription.CampoFisco, 100);
        private TableAdapterField m_TextoFisco = new TableAdapterField(FieldsName.TextoFisco, FieldsDescription.TextoFisco, 100);


        public UtilizacaoProcesso() : base(Definition.TableName)
        {
            // Both events share one handler, so updates are validated like inserts except for the
            // duplicate check.
            OnBeforeAdd += new TableAdapterEventHandler(UtilizacaoProcesso_OnBeforeSave);
            OnBeforeUpdate += new TableAdapterEventHandler(UtilizacaoProcesso_OnBeforeSave);

            #region Criação de campo log de mudanças da relação

            // Runs on every construction, including through the copy constructor.
            ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);

            #endregion

        }

        /// <summary>
        /// Throws to stop the save. Checks run in order: usage first (UsageId must be positive and
        /// UsageName non-empty, so 0 or -1 fails), then status (0 fails), then duplicates.
        /// </summary>
        private void UtilizacaoProcesso_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            if (UsageId <= 0 || string.IsNullOrEmpty(UsageName))
            {
                throw new Exception($"Utilização [{UsageId} - {UsageName}] Inválida!");
            }

            if (UtilizacaoProcessoStatusId == 0)
            {
                throw new Exception($"Processo para a utilização [{UsageId} - {UsageName}] não definido. Favor verificar.");
            }

            // Finds any row with this UsageId and EntidadeId; the result matters only for new
            // records.
            var existeUtilizacao = DBTaxOne.GetAll<UtilizacaoProcesso>(
                new System.Collections.Generic.KeyValuePair<string, object>(FieldsName.UsageId, UsageId),
                new System.Collections.Generic.KeyValuePair<string, object>(FieldsName.EntidadeId, EntidadeId)
                ).Any();

            // Only new records are rejected, because a row being updated would normally match
            // itself. The single & evaluates both operands, but existeUtilizacao is already
            // computed, so nothing extra runs.
            if (this.StateRecord == eState.New & existeUtilizacao)
            {
                throw new Exception("Utilização já definida para esta entidade. Favor verificar.");
            }
        }

        /// <summary>
        /// Runs the default constructor first, so handlers and log setup are in place before CopyBy
        /// copies the values.
        /// </summary>
        public UtilizacaoProcesso(UtilizacaoProcesso pUtilizacaoProcesso):this()
        {
            CopyBy(pUtilizacaoProcesso);
        }

        /// <summary>
        /// ID da tabela UtilizacaoProcesso (Identificador interno)
        /// </summary>
        public int ID
        {
            get
            {
                return m_ID.GetInt32();
            }
            set
            {
                m_ID.Value = value;
            }
        }

        /// <summary>
        /// ID da Utilização (Identificador interno)
        /// </summary>
        public int UsageId
        {
            get
            {
                return m_UsageId.GetInt32();
            }
            set
            {
                m_UsageId.Value = value;
            }
        }

        /// <summary>
        /// Descrição da Utilização
        /// </summary>
        public string UsageName
        {
            get
            {
                return m_UsageName.GetString();
            }
            set
            {
                m_UsageName.Value = value;
            }
        }

        /// <summary>
        /// Id da Entidade (Identificador interno)
        /// </summary>
        public int EntidadeId
        {
            get
            {
                return m_EntidadeId.GetInt32();
            }
            set
            {
                m_EntidadeId.Value = value;
            }
        }

        /// <summary>
        /// Status do Processo (Identificador interno)
        /// </summary>
        public int UtilizacaoProcessoStatusId
        {
            get
            {
                return m_UtilizacaoProcessoStatusId.GetInt32();
            }
            set
            {
                m_UtilizacaoProcessoStatusId.Value = value;
            }
        }

        /// <summary>
        /// Enumerador do Status do Processo (Identificador interno)
        /// </summary>
        public UtilizacaoProcessoStatusEnum UtilizacaoProcessoStatusEnum
        {
            get
            {
                // Plain cast, so a stored id with no matching enum member comes back as that bare
                // number.
                return (UtilizacaoProcessoStatusEnum)UtilizacaoProcessoStatusId;
            }
            set
            {
                // To<int>() turns the enum into its underlying number before storing.
                UtilizacaoProcessoStatusId = value.To<int>();
            }
        }

        /// <summary>
        /// Valor do Campo Fisco (Inicializar ou Finalizar)
        /// </summary>
        public string CampoFisco
        {
            get
            {
                return m_CampoFisco.GetString();
            }
            set
            {
                m_CampoFisco.Value = value;
            }
        }

        /// <summary>
        /// Texto do Campo Fisco (Inicializar ou Finalizar)
        /// </summary>
        public string TextoFisco
        {
            get
            {
                return m_TextoFisco.GetString();
            }
            set
            {
                m_TextoFisco.Value = value;
            }
        }

        public struct Definition
        {
            /// <summary>
            /// nameof gives "UtilizacaoProcesso", the class name.
            /// </summary>
            public static readonly string TableName = nameof(UtilizacaoProcesso);
        }

        public struct FieldsName
        {
            /// <summary>
            /// These names are used both to declare the fields and as the filter keys passed to
            /// DBTaxOne.GetAll in the duplicate check.
            /// </summary>
            public static readonly string ID = nameof(ID);
            public static readonly string UsageId = nameof(UsageId);
            public static readonly string UsageName = nameof(UsageName);
            public static readonly string EntidadeId = nameof(EntidadeId);
            public static readonly string UtilizacaoProcessoStatusId = nameof(UtilizacaoProcessoStatusId);
            public static readonly string CampoFisco = nameof(CampoFisco);
            public static readonly string TextoFisco = nameof(TextoFisco);
        }

        public struct FieldsDescription
        {

            /// <summary>
            /// Display labels passed to each TableAdapterField alongside its name.
            /// </summary>
            public static readonly string ID = "ID";
            public static readonly string UsageId = "Utilização";
            public static readonly string UsageName = "Descrição";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string UtilizacaoProcessoStatusId = "Processo referente a utilização";
            public static readonly string CampoFisco = "Campo Fisco";
            public static readonly string TextoFisco = "Texto Fisco";

        }
    }
}
