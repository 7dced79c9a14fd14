/*
 * Maps a tax record to the Imposto table through TableAdapter field objects and keeps four child
 * lists in step with it: accounts, linked adjustment movements, payment lines and provisioning
 * settings. The constructor attaches handlers to the base class's add, update, remove and select
 * events. Before add it checks the effective date and type, before update it checks the payment
 * lines, and before remove it looks for linked apuração periods. After add or update it stamps
 * this record's ID onto every child and saves each list, and after select it reloads the lists
 * from the database. Typed properties read and write the field objects, and two pairs of them
 * expose the same stored integer.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Documentos.NotasFiscais;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Impostos
{
    /// <summary>
    /// Tax definition row: the m_ fields below hold the column values, and the public properties
    /// further down are thin wrappers over them.
    /// </summary>
    public class Imposto : TableAdapter
    {
        /// <summary>
        /// Each TableAdapterField pairs a column name from FieldsName with its label from
        /// FieldsDescription and a DbType; Descricao is given a length of 200 instead of a DbType.
        /// </summary>
        readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        readonly TableAdapterField m_Tipo = new TableAdapterField(FieldsName.Tipo, FieldsDescription.Tipo, DbType.Int32);
        readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 200);
        readonly TableAdapterField m_DataVigencia = new TableAdapterField(FieldsName.DataVigencia, FieldsDescription.DataVigencia, DbType.DateTime);
        readonly TableAdapterField m_Periodicidade = new TableAdapterField(FieldsName.Periodicidade, FieldsDescription.Periodicidade, DbType.Int32);
        readonly TableAdapterField m_IncidenciaTributariaId = new TableAdapterField(FieldsName.IncidenciaTributariaId, FieldsDescription.IncidenciaTributariaId, DbType.Int32);
        TableAdapterField m_CenarioAdicionado = new TableAdapterField(FieldsName.CenarioAdicionado, FieldsDescription.CenarioAdicionado, DbType.Boolean);

        /// <summary>
        /// Passes the table name "Imposto" to the base. The child lists start empty so the
        /// after-save handler can iterate them even for a record that was never selected.
        /// </summary>
        public Imposto() : base("Imposto", false)
        {
            ImpostoAccounts = new List<ImpostoAccount>();
            MovimentosAjusteVinculados = new List<MovimentoAjusteVinculado>();
            MovimentosAjusteVinculados.ForEach(c => c.DataVigencia = DateTime.Now);
            ImpostoRecolhimentos = new List<ImpostoRecolhimento>();
            ConfiguracoesProvisionamentosImpostos = new List<ConfiguracaoProvisionamentoImposto>();
            // Imposto_OnAfterSave is attached to both OnAfterUpdate and OnAfterAdd, so the
            // children are saved the same way whichever path stored the parent.
            OnBeforeAdd += Imposto_OnBeforeAdd;
            OnBeforeUpdate += Imposto_OnBeforeUpdate;
            OnAfterUpdate += Imposto_OnAfterSave;
            OnAfterAdd += Imposto_OnAfterSave;
            OnBeforeRemove += Imposto_OnBeforeRemove;
            // New instances default to monthly periodicity; PeriodicidadeEnum writes
            // m_Periodicidade, so Periodicidade reads back the same number.
            this.PeriodicidadeEnum = GaldeZa.DI.Impostos.PeriodicidadeEnum.Monthly;
            OnAfterSelect += Imposto_OnAfterSelect;
        }

        /// <summary>
        /// Runs on update only. It takes the ImpostoRecolhimentos rows whose EntidadeId is zero or
        /// negative and throws when their distinct EntidadeId values number more than one.
        /// </summary>
        private void Imposto_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            // With no payment lines there is nothing to check, so the update goes ahead.
            if (!ImpostoRecolhimentos.Any())
            {
                return;
            }

            var recolhimentosSemEntidades = ImpostoRecolhimentos
                .Where(v => v.EntidadeId <= 0)
                .Select(v => v.EntidadeId).Distinct().ToList();

            if (recolhimentosSemEntidades.Count() > 1)
            {
                throw new Exception("Não é pertimido cadastrar mais de uma linha sem informar a entidade");
            }
        }

        /// <summary>
        /// Removal is blocked by the exception thrown from ValidarConstraintsBeforeRemove; no child
        /// rows are touched here.
        /// </summary>
        private void Imposto_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            ValidarConstraintsBeforeRemove();
        }

        private void ValidarConstraintsBeforeRemove()
        {
            // Queries ApuracaoPeriodo by its Imposto column equal to this ID; a single match, such
            // as one period already calculated for this tax, makes the removal throw.
            var apuracoesPeriodo = DBGaldeZa.GetAll<ApuracaoPeriodo>(new KeyValuePair<string, object>(ApuracaoPeriodo.FieldsName.Imposto, ID));
            if (apuracoesPeriodo.Count > 0)
                throw new Exception("Imposto não pode ser removido ! Já existem períodos de apuração vinculado");
        }

        /// <summary>
        /// Runs after the parent row is stored. The ID is copied to every child before any
        /// SaveLines call, so each list is written with ImpostoId pointing at this record. The
        /// lists are saved in a fixed order: accounts, adjustment movements, payment lines,
        /// provisioning settings.
        /// </summary>
        private void Imposto_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            ImpostoAccounts.ForEach(c => c.ImpostoId = ID);
            MovimentosAjusteVinculados.ForEach(c => c.ImpostoId = ID);
            ImpostoRecolhimentos.ForEach(c => c.ImpostoId = ID);
            ConfiguracoesProvisionamentosImpostos.ForEach(c => c.ImpostoId = ID);

            SaveLines(ImpostoAccounts);
            SaveLines(MovimentosAjusteVinculados);
            SaveLines(ImpostoRecolhimentos);
            SaveLines(ConfiguracoesProvisionamentosImpostos);
        }

        /// <summary>
        /// Replaces each child list with the rows whose ImpostoId matches this ID. It then sets
        /// StateRecord to Unchanged on every loaded child, so freshly read rows start out marked as
        /// not modified.
        /// </summary>
        private void Imposto_OnAfterSelect(object Sender, TableAdapterEventArgs e)
        {
            ImpostoAccounts = DBGaldeZa.GetAll<ImpostoAccount>(new KeyValuePair<string, object>(ImpostoAccount.FieldsName.ImpostoId, ID));
            MovimentosAjusteVinculados = DBGaldeZa.GetAll<MovimentoAjusteVinculado>(new KeyValuePair<string, object>(MovimentoAjusteVinculado.FieldsName.ImpostoId, ID));
            ImpostoRecolhimentos = DBGaldeZa.GetAll<ImpostoRecolhimento>(new KeyValuePair<string, object>(ImpostoRecolhimento.FieldsName.ImpostoId, ID));

            ConfiguracoesProvisionamentosImpostos = DBGaldeZa.GetAll<ConfiguracaoProvisionamentoImposto>(new KeyValuePair<string, object>(ConfiguracaoProvisionamentoImposto.FieldsName.ImpostoId, ID));

            ImpostoAccounts.ForEach(c => c.StateRecord = eState.Unchanged);
            MovimentosAjusteVinculados.ForEach(c => c.StateRecord = eState.Unchanged);
            ImpostoRecolhimentos.ForEach(c => c.StateRecord = eState.Unchanged);
            ConfiguracoesProvisionamentosImpostos.ForEach(c => c.StateRecord = eState.Unchanged);
        }

        /// <summary>
        /// These checks are attached to OnBeforeAdd only; Imposto_OnBeforeUpdate does not run them.
        /// </summary>
        private void Imposto_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            // LogCollection is replaced with a fresh empty list before each add.
            LogCollection = new List<Log>();
            // Only the day of the month is tested, so the first day of any month passes whatever
            // its time of day, and the 15th throws.
            if (this.DataVigencia.Day != 1)
                throw new Exception("A data de vigência deve ser sempre o início do mês.");
            // A Tipo of 0 counts as no type chosen.
            if (Tipo == 0)
                throw new Exception("O tipo do imposto não pode ser vazio.");
        }

        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public int Tipo { get { return m_Tipo.GetInt32(); } set { m_Tipo.Value = value; } }
        public string Descricao { get { return m_Descricao.GetString(); } set { m_Descricao.Value = value; } }
        public DateTime DataVigencia { get { return m_DataVigencia.GetDateTime(); } set { m_DataVigencia.Value = value; } }
        public int Periodicidade { get { return m_Periodicidade.GetInt32(); } set { m_Periodicidade.Value = value; } }
        /// <summary>
        /// Periodicidade and PeriodicidadeEnum share m_Periodicidade. The enum getter casts the
        /// stored integer without checking that it is a defined member.
        /// </summary>
        public PeriodicidadeEnum PeriodicidadeEnum { get { return (PeriodicidadeEnum)m_Periodicidade.GetInt32(); } set { m_Periodicidade.Value = (int)value; } }
        public int IncidenciaTributariaId { get { return m_IncidenciaTributariaId.GetInt32(); } set { m_IncidenciaTributariaId.Value = value; } }
        /// <summary>
        /// Enum view of IncidenciaTributariaId: the getter casts the stored integer and the setter
        /// converts back through To&lt;int&gt;, so both properties read the same stored value.
        /// </summary>
        public IncidenciaTributariaEnum IncidenciaTributariaPisCofinsEnum
        {
            get
            {
                return  ((IncidenciaTributariaEnum)IncidenciaTributariaId);
            }
            set
            {
                IncidenciaTributariaId = value.To<int>();
            }
        }

        public bool CenarioAdicionado { get { return m_CenarioAdicionado.GetBool(); } set { m_CenarioAdicionado.Value = value; } }

        /// <summary>
        /// The child collections are plain auto-properties, not TableAdapterFields. They are filled
        /// by Imposto_OnAfterSelect and written by Imposto_OnAfterSave.
        /// </summary>
        public List<ImpostoAccount> ImpostoAccounts { get; set; }
        public List<MovimentoAjusteVinculado> MovimentosAjusteVinculados { get; set; }
        public List<ImpostoRecolhimento> ImpostoRecolhimentos { get; set; }
        public List<ConfiguracaoProvisionamentoImposto> ConfiguracoesProvisionamentosImpostos { get; set; }

        /// <summary>Os valores de Tipo (ImpostoTipoEnum) pelos nomes dos ajustes de SP: o ICMS das saídas e os ajustes do débito (ICMS-ST).</summary>
        public struct TipoEnum
        {
            /// <summary>
            /// Saida and AjustesDoDebito are compile-time constants cast from ImpostoTipoEnum, so
            /// they can be compared directly with the integer Tipo.
            /// </summary>
            public const int Saida = (int)ImpostoTipoEnum.CodigoImpostoIcms;
            public const int AjustesDoDebito = (int)ImpostoTipoEnum.CodigoImpostoIcmsSt;
        }

        /// <summary>
        /// Column names; the same strings key the TableAdapterField declarations at the top of the
        /// class.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Tipo = "Tipo";
            public static readonly string Descricao = "Descricao";
            public static readonly string DataVigencia = "DataVigencia";
            public static readonly string Periodicidade = "Periodicidade";
            public static readonly string IncidenciaTributariaId = "IncidenciaTributariaId";
            public static readonly string CenarioAdicionado = "CenarioAdicionado";


        }
        /// <summary>
        /// Labels paired with each column. Most equal the column name, while Descricao,
        /// DataVigencia and IncidenciaTributariaId carry accented display text.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string Tipo = "Tipo";
            public static readonly string Descricao = "Descrição";
            public static readonly string DataVigencia = "Data Vigência";
            public static readonly string Periodicidade = "Periodicidade";
            public static readonly string IncidenciaTributariaId = "Incidência Tributária";
            public static readonly string CenarioAdicionado = "CenarioAdicionado";
        }
    }
}
