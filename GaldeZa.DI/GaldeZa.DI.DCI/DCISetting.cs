/*
 * Persisted DCI configuration for one entity and period. It holds the internador, bank, process
 * and type data used to build the file, plus the invoices and mandado/retificação lines that
 * belong to it. The constructor hooks the TableAdapter events: every add or update first runs
 * ValidValues, and once the row is written the child lists are stamped with this ID and saved.
 * Removing the setting removes every child as well. MandadosJudiciais and Retificacoes are
 * filtered views of the single MandadosERetificacoes list.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using TaxOne.Tipos;

namespace GaldeZa.DI.DCI
{
    public class DCISetting : TableAdapter, IValidableItem
    {
        /// <summary>
        /// Key column; its value is what the after-save handler copies into every child.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        private TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField m_IndicadorRetificadora = new TableAdapterField(FieldsName.IndicadorRetificadora, FieldsDescription.IndicadorRetificadora, DbType.Int32);
        private TableAdapterField m_TipoDCI = new TableAdapterField(FieldsName.TipoDCI, FieldsDescription.TipoDCI, DbType.Int32);
        /// <summary>
        /// Numeric CNPJ; the CNPJInternadorAlfa setter also writes here, keeping the two in step.
        /// </summary>
        private TableAdapterField _CNPJInternador = new TableAdapterField(FieldsName.CNPJInternador, FieldsDescription.CNPJInternador, DbType.Int64, 14, 0);
        /// <summary>
        /// Text CNPJ, declared with 14 as its size, stored in the form NormalizarCnpjParaArquivo
        /// returns.
        /// </summary>
        private TableAdapterField _CNPJInternadorAlfa = new TableAdapterField(FieldsName.CNPJInternadorAlfa, FieldsDescription.CNPJInternadorAlfa, 14);
        private TableAdapterField _IEInternador = new TableAdapterField(FieldsName.IEInternador, FieldsDescription.IEInternador, DbType.Int64, 14, 0);
        private TableAdapterField _Mandado = new TableAdapterField(FieldsName.Mandado, FieldsDescription.Mandado, DbType.Boolean);
        private TableAdapterField _Retificacao = new TableAdapterField(FieldsName.Retificacao, FieldsDescription.Retificacao, DbType.Boolean);
        /// <summary>
        /// Declared with size 3; Agencia uses 4, NumeroDCI 10, NumeroProcesso 17 and the
        /// ContaBancaria text 30.
        /// </summary>
        private TableAdapterField _Banco = new TableAdapterField(FieldsName.Banco, FieldsDescription.Banco, DbType.Int32, 3, 0);
        private TableAdapterField _Agencia = new TableAdapterField(FieldsName.Agencia, FieldsDescription.Agencia, DbType.Int32, 4, 0);
        private TableAdapterField _Restituição = new TableAdapterField(FieldsName.Restituicao, FieldsDescription.Restituicao, DbType.Boolean);
        private TableAdapterField _NumeroDCI = new TableAdapterField(FieldsName.NumeroDCI, FieldsDescription.NumeroDCI, DbType.Int64, 10, 0);
        private TableAdapterField _NumeroProcesso = new TableAdapterField(FieldsName.NumeroProcesso, FieldsDescription.NumeroProcesso, DbType.Int64, 17, 0);
        private TableAdapterField _ContaBancaria = new TableAdapterField(FieldsName.ContaBancaria, FieldsDescription.ContaBancaria, 30);
        public const string TABLE_NAME = "DCISetting";
        public DCISetting() : base(TABLE_NAME, false)
        {
            // Add and update share one before-handler and one after-handler, so both paths
            // validate and both save children.
            OnBeforeAdd += DCISetting_OnBeforeSave;
            OnBeforeUpdate += DCISetting_OnBeforeSave;
            OnAfterAdd += DCISetting_OnAfterSave;
            OnAfterUpdate += DCISetting_OnAfterSave;
            OnAfterRemove += DCISetting_OnAfterRemove;
            // The lists start empty so the handlers can iterate them even for a setting never
            // loaded through DCIStore; they must not be replaced by null.
            Invoices = new List<DCIInvoice>();
            MandadosERetificacoes = new List<DCIMandadoRetificacao>();
        }

        /// <summary>
        /// Runs after this row is added or updated. Each child first gets this setting's ID, then
        /// the mandados and retificações are saved before the invoices. Children still flagged
        /// Inserted are then set to Select, so the next save of this setting does not find them
        /// Inserted again; other states stay as SaveLines left them.
        /// </summary>
        private void DCISetting_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            this.Invoices.ForEach(c =>
            {
                c.SettingID = ID;
            });
            this.MandadosERetificacoes.ForEach(c =>
            {
                c.SettingId = ID;
            });
            this.SaveLines(MandadosERetificacoes);
            this.SaveLines(Invoices);
            MandadosERetificacoes.ForEach(c =>
            {
                if (c.StateRecord == eState.Inserted)
                {
                    c.StateRecord = eState.Select;
                }
            });
            Invoices.ForEach(c =>
            {
                if (c.StateRecord == eState.Inserted)
                {
                    c.StateRecord = eState.Select;
                }
            });
        }

        /// <summary>
        /// Removal cascades in list order: each invoice's Remove runs first, then each mandado or
        /// retificação's. An exception from one child stops the rest.
        /// </summary>
        private void DCISetting_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            Invoices.ForEach(c =>
            {
                c.Remove();
            });
            this.MandadosERetificacoes.ForEach(c =>
            {
                c.Remove();
            });
        }

        /// <summary>
        /// Any exception from ValidValues surfaces from this handler to whatever raised the add or
        /// update event.
        /// </summary>
        private void DCISetting_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            this.ValidValues();
        }

        /// <summary>
        /// Two rules apply: Entidade must be positive, and neither date may equal
        /// DateTime.MinValue, which counts as empty here. For example, Entidade 0 throws at once,
        /// and Entidade 5 with DataFinal equal to DateTime.MinValue throws the date message.
        /// </summary>
        private void ValidValues()
        {
            if (this.Entidade <= 0)
            {
                throw new Exception("Campo entidade não pode estar vazio!");
            }
            if (this.DataInicial == DateTime.MinValue || this.DataFinal == DateTime.MinValue)
            {
                throw new Exception("Os campos Data inicial e Data final não devem estar vazios!");
            }
        }
        /// <summary>
        /// Column keys passed to each TableAdapterField and used for column lookups; IEInternador's
        /// key is the literal EInternador.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string IndicadorRetificadora = "IndicadorRetificadora";
            public static readonly string TipoDCI = "TipoDCI";
            public static readonly string CNPJInternador = "CNPJInternador";
            public static readonly string CNPJInternadorAlfa = "CNPJInternadorAlfa";
            public static readonly string IEInternador = "EInternador";
            public static readonly string Mandado = "Mandado";
            public static readonly string Retificacao = "Retificacao";
            public static readonly string Banco = "Banco";
            public static readonly string Agencia = "Agencia";
            public static readonly string ContaBancaria = "ContaBancaria";
            public static readonly string NumeroDCI = "NumeroDCI";
            public static readonly string Restituicao = "Restituicao";
            public static readonly string NumeroProcesso = "NumeroProcesso";
        }
        /// <summary>
        /// Labels paired with the keys above.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string Entidade = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string IndicadorRetificadora = "Indicador Retificadora";
            public static readonly string TipoDCI = "Tipo de DCI";
            public static readonly string CNPJInternador = "CNPJInternador";
            public static readonly string CNPJInternadorAlfa = "CNPJ Internador";
            public static readonly string IEInternador = "EInternador";
            public static readonly string Mandado = "Mandado";
            public static readonly string Retificacao = "Retificacao";
            public static readonly string Banco = "Banco";
            public static readonly string Agencia = "Agencia";
            public static readonly string ContaBancaria = "ContaBancaria";
            public static readonly string NumeroDCI = "NumeroDCI";
            public static readonly string Restituicao = "Restituicao";
            public static readonly string NumeroProcesso = "NumeroProcesso";
        }
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }
        public int Entidade
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }
        public DateTime DataInicial
        {
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }
        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }
        public int IndicadorRetificadora
        {
            get { return m_IndicadorRetificadora.GetInt32(); }
            set { m_IndicadorRetificadora.Value = value; }
        }
        /// <summary>
        /// Read as an integer and cast to the TipoDCI enum; Registro00 casts it back to int for
        /// CD_TIPO_DCI.
        /// </summary>
        public TipoDCI TipoDCI
        {
            get { return (TipoDCI)m_TipoDCI.GetInt32(); }
            set { m_TipoDCI.Value = value; }
        }
        public string CNPJInternadorAlfa
        {
            get { return _CNPJInternadorAlfa.GetString(); }
            // Setting the text CNPJ writes two columns: the normalized text, and the raw value's
            // digits as Int64 in CNPJInternador. Setting CNPJInternador directly does not change
            // this text field.
            set
            {
                _CNPJInternadorAlfa.Value = Constantes.NormalizarCnpjParaArquivo(value);
                _CNPJInternador.Value = value.ParaInt64SomenteNumeros();
            }
        }
        /// <summary>
        /// Derived, not stored: Constantes.ObterCnpjParaArquivo builds the file form from both the
        /// text and the numeric CNPJ.
        /// </summary>
        public string CNPJInternadorParaArquivo
        {
            get { return Constantes.ObterCnpjParaArquivo(CNPJInternadorAlfa, CNPJInternador); }
        }
        public Int64 CNPJInternador
        {
            get { return _CNPJInternador.GetInt64(); }
            set { _CNPJInternador.Value = value; }
        }
        public long IEInternador
        {
            get { return _IEInternador.GetInt64(); }
            set { _IEInternador.Value = value; }
        }

        public bool Mandado
        {
            get { return _Mandado.GetBool(); }
            set { _Mandado.Value = value; }
        }
        public bool Retificacao
        {
            get { return _Retificacao.GetBool(); }
            set { _Retificacao.Value = value; }
        }

        public int Banco
        {
            get { return _Banco.GetInt32(); }
            set { _Banco.Value = value; }
        }
        public int Agencia
        {
            get { return _Agencia.GetInt32(); }
            set { _Agencia.Value = value; }
        }
        public string ContaBancaria
        {
            get { return _ContaBancaria.GetString(); }
            set { _ContaBancaria.Value = value; }
        }
        public bool Restituição
        {
            get { return _Restituição.GetBool(); }
            set { _Restituição.Value = value; }
        }
        public Int64 NumeroDCI
        {
            get { return _NumeroDCI.GetInt64(); }
            set { _NumeroDCI.Value = value; }
        }
        public Int64 NumeroProcesso
        {
            get { return _NumeroProcesso.GetInt64(); }
            set { _NumeroProcesso.Value = value; }
        }

        /// <summary>
        /// After loading, this list is the same instance as DCIStore.DciInvoices; after a reload it
        /// may also hold invoices flagged ToDelete.
        /// </summary>
        public List<DCIInvoice> Invoices { get; set; }

        public List<DCIMandadoRetificacao> MandadosERetificacoes { get; set; }

        /// <summary>
        /// Empty, so a setting passes every IValidableItem field check; its own rules are in
        /// ValidValues, which the save events run.
        /// </summary>
        public void ValidateFields(List<string> fieldsNames)
        {
        }

        /// <summary>
        /// Empty, so two settings are never reported as duplicates through this interface.
        /// </summary>
        public void CheckIfIsEqual(object obj)
        {
        }

        /// <summary>
        /// Returns Tipo 0 lines not flagged ToDelete, copied into a new list on each call, so
        /// changing the result leaves MandadosERetificacoes untouched. For example, lines with Tipo
        /// 0, 1, 0, where the last is ToDelete, give one item.
        /// </summary>
        public List<DCIMandadoRetificacao> MandadosJudiciais
        {
            get
            {
                return MandadosERetificacoes.Where(c=>c.Tipo == 0 && c.StateRecord != eState.ToDelete).ToList(); 
            }
        }

        public List<DCIMandadoRetificacao> Retificacoes
        {
            get
            {
                // Same filter with Tipo 1; lines with any Tipo other than 0 or 1 appear in neither
                // view.
                return MandadosERetificacoes.Where(c => c.Tipo == 1 && c.StateRecord!= eState.ToDelete).ToList();
            }
        }
    }
}
