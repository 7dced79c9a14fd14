/*
 * Maps one Convenio2012017Pariodo row: a reporting period for one entity, with dates, model,
 * series, counts and the entity's CNPJ and UF. Each period owns a list of Convenio2012017 lines,
 * held in Convenio2012017S and linked through PeriodoId. Handlers on the base's events keep the
 * two in step. Before an add or update, the stored lines are deleted and Volume, Cnpj and Uf are
 * filled in. After the write, the in-memory lines get the period's Id and are saved. Before a
 * remove, the stored lines are loaded and removed. Callers must set Convenio2012017S and call
 * ObterEntidade before saving.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.DI.Conexoes;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.Convenio.Convenio201_2017
{
    public class Convenio2012017Pariodo : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "Convenio2012017Pariodo";
        }

        /// <summary>
        /// Value that SetTipo assigns to Tipo on every new instance. It fits the two-character text
        /// column declared for Tipo.
        /// </summary>
        private const string FATURA_COMERCIAL = "FC";

        public struct FieldsName
        {
            public static readonly string Id = nameof(Id);
            public static readonly string EntidadeId = nameof(EntidadeId);
            public static readonly string Serie = nameof(Serie);
            public static readonly string Tipo = nameof(Tipo);
            public static readonly string Situacao = nameof(Situacao);
            public static readonly string Volume = nameof(Volume);
            public static readonly string DataInicioPeriodo = nameof(DataInicioPeriodo);
            public static readonly string DataFinalPeriodo = nameof(DataFinalPeriodo);
            public static readonly string Modelo = nameof(Modelo);
            public static readonly string Cnpj = nameof(Cnpj);
            public static readonly string Uf = nameof(Uf);
            public static readonly string IncluirNfseEFaturas = nameof(IncluirNfseEFaturas);
            public static readonly string IncluirPelasCaracteristicas = nameof(IncluirPelasCaracteristicas);
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string Serie = "Serie";
            public static readonly string Tipo = "Tipo";
            public static readonly string Situacao = "Situação";
            public static readonly string Volume = "Volume";
            public static readonly string DataInicioPeriodo = "Data Inicio Período";
            public static readonly string DataFinalPeriodo = "Data Final Período";
            public static readonly string Modelo = "Modelo";
            public static readonly string Cnpj = "CNPJ";
            public static readonly string Uf = "UF";
            public static readonly string IncluirNfseEFaturas = "Incluir Nfse e Faturas";
            public static readonly string IncluirPelasCaracteristicas = "Incluir Pelas Características";
        }

        /// <summary>
        /// Auto-increment primary key. Its value is what SalvarConvenio copies into each line's
        /// PeriodoId and what ObterConveniosDoPeriodoSalvos filters on.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, primaryKey: true, autoIncrement: true);
        private TableAdapterField m_DataInicioPeriodo = new TableAdapterField(FieldsName.DataInicioPeriodo, FieldsDescription.DataInicioPeriodo, DbType.DateTime);
        private TableAdapterField m_DataFinalPeriodo = new TableAdapterField(FieldsName.DataFinalPeriodo, FieldsDescription.DataFinalPeriodo, DbType.DateTime);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_Tipo = new TableAdapterField(FieldsName.Tipo, FieldsDescription.Tipo, 2);
        private TableAdapterField m_Situacao = new TableAdapterField(FieldsName.Situacao, FieldsDescription.Situacao, 1);
        private TableAdapterField m_Volume = new TableAdapterField(FieldsName.Volume, FieldsDescription.Volume, DbType.Int32);
        private TableAdapterField m_Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 2);
        private TableAdapterField m_Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 3);
        private TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, 20);
        private TableAdapterField m_Uf = new TableAdapterField(FieldsName.Uf, FieldsDescription.Uf, 2);
        private TableAdapterField m_IncluirNfseEFaturas = new TableAdapterField(FieldsName.IncluirNfseEFaturas, FieldsDescription.IncluirNfseEFaturas, DbType.Boolean);
        private TableAdapterField m_IncluirPelasCaracteristicas = new TableAdapterField(FieldsName.IncluirPelasCaracteristicas, FieldsDescription.IncluirPelasCaracteristicas, DbType.Boolean);

        /// <summary>
        /// Besides binding the table name, the constructor sets the default Tipo and subscribes the
        /// handlers that keep the period's lines in step with the period row.
        /// </summary>
        public Convenio2012017Pariodo() : base(Definition.TableName)
        {
            SetTipo();

            OnBeforeRemove += Convenio2012017Pariodo_OnBeforeRemove;
            OnBeforeAdd += Convenio2012017Pariodo_OnBeforeAdd;
            // Updates use the same handler as adds, so an update also deletes the stored lines and
            // recomputes Volume, Cnpj and Uf before the row is written.
            OnBeforeUpdate += Convenio2012017Pariodo_OnBeforeAdd;
            // The save runs in the After events, so the lines are stamped with the Id the period
            // holds after its own write.
            OnAfterAdd += SalvarConvenio;
            OnAfterUpdate += SalvarConvenio;
        }

        private void SetTipo()
        {
            Tipo = FATURA_COMERCIAL;
        }

        private void Convenio2012017Pariodo_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            // The list is reloaded from storage first. Lines that exist only in memory are not
            // removed, and the stored ones are removed even if Convenio2012017S was never set.
            ObterConveniosDoPeriodo();

            Convenio2012017S.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Replaces Convenio2012017S with the lines stored for this period's Id. Any unsaved edits
        /// in the current list are discarded.
        /// </summary>
        public void ObterConveniosDoPeriodo() => Convenio2012017S = ObterConveniosDoPeriodoSalvos();

        private List<Convenio2012017> ObterConveniosDoPeriodoSalvos()
        {
            // The filter is the single pair PeriodoId = Id. A period whose Id has not been
            // assigned matches whatever lines carry that same unset value.
            return DBGaldeZa.GetAll<Convenio2012017>(
                new KeyValuePair<string, object>(Convenio2012017.FieldsName.PeriodoId, Id)
            );
        }

        private void Convenio2012017Pariodo_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            // Stored lines are deleted, not diffed. The current Convenio2012017S then replaces
            // them entirely in SalvarConvenio, so a line missing from the list is gone after the
            // save.
            var convenio2012017Pariodo = ObterConveniosDoPeriodoSalvos();

            convenio2012017Pariodo.ForEach(c => c.Remove());

            // Volume counts the in-memory list, not the stored lines. The list must be set before
            // saving, or Count throws on a null list.
            Volume = Convenio2012017S.Count;
            // Needs Entidade to be loaded, normally through ObterEntidade. If the key was not
            // found, the empty Entidade fallback supplies its CNPJ and UF values.
            Cnpj = Entidade.CNPJ;
            Uf = Entidade.UF;
        }

        /// <summary>
        /// Builds month-then-year strings for both ends and requires them to match. Start in month
        /// 3 and end in month 4 of the same year give strings that differ, so it throws. Days are
        /// ignored, so any two days in one month pass.
        /// </summary>
        public void Validar()
        {
            string dataInicial = $"{DataInicioPeriodo.Month}{DataInicioPeriodo.Year}";
            string dataFinal = $"{DataFinalPeriodo.Month}{DataFinalPeriodo.Year}";

            if (dataInicial != dataFinal)
                throw new Exception("O período deve estar dentro do mesmo mês!");
        }

        /// <summary>
        /// Stamps every line with this period's Id, then saves them all in one SaveLines call. The
        /// order matters: saving first would store the old PeriodoId.
        /// </summary>
        private void SalvarConvenio(object sender, TableAdapterEventArgs e)
        {
            Convenio2012017S.ForEach(c => c.PeriodoId = Id);

            DBGaldeZa.SaveLines(Convenio2012017S);
        }

        /// <summary>
        /// In-memory lines of the period. It is filled by ObterConveniosDoPeriodo or by the caller,
        /// and is the source for Volume and for the save.
        /// </summary>
        public List<Convenio2012017> Convenio2012017S { get; set; }

        public string Tipo
        {
            get => m_Tipo.GetString();
            set => m_Tipo.Value = value;
        }

        public string Situacao
        {
            get => m_Situacao.GetString();
            set => m_Situacao.Value = value;
        }

        public int Volume
        {
            get => m_Volume.GetInt32();
            set => m_Volume.Value = value;
        }

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public DateTime DataInicioPeriodo
        {
            get => m_DataInicioPeriodo.GetDateTime();
            set => m_DataInicioPeriodo.Value = value;
        }

        public DateTime DataFinalPeriodo
        {
            get => m_DataFinalPeriodo.GetDateTime();
            set => m_DataFinalPeriodo.Value = value;
        }

        public int EntidadeId
        {
            get => m_EntidadeId.GetInt32();
            set => m_EntidadeId.Value = value;
        }

        public string Modelo
        {
            get => m_Modelo.GetString();
            set => m_Modelo.Value = value;
        }

        public string Serie
        {
            get => m_Serie.GetString();
            set => m_Serie.Value = value;
        }

        public string Cnpj
        {
            get => m_Cnpj.GetString();
            set => m_Cnpj.Value = value;
        }

        public string Uf
        {
            get => m_Uf.GetString();
            set => m_Uf.Value = value;
        }

        public string IncluirNfseEFaturas
        {
            get => m_IncluirNfseEFaturas.GetString();
            set => m_IncluirNfseEFaturas.Value = value;
        }

        public bool IncluirPelasCaracteristicas
        {
            get => m_IncluirPelasCaracteristicas.GetBool();
            set => m_IncluirPelasCaracteristicas.Value = value;
        }

        /// <summary>
        /// Entity the period belongs to. It is not a stored column, so it must be loaded through
        /// ObterEntidade after EntidadeId is set.
        /// </summary>
        public Entidade Entidade { get; set; }

        public void ObterEntidade()
        {
            // A missing key yields an empty Entidade rather than null, so the before-add handler
            // can still read CNPJ and UF.
            Entidade = DBGaldeZa.GetByKey<Entidade>(EntidadeId) ?? new Entidade();
        }
    }
}
