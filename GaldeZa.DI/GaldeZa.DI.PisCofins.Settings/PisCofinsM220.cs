/*
 * Maps one row of the PisCofinsM220 table, linked to a PisCofinsM210 row through PisCofinsM210Id,
 * and owns a list of M225 rows linked back through PisCofinsM220Id. Handlers attached in the
 * constructor reload that list after a select. After an add or update they stamp it with Id and
 * save it, and after a remove they mark it removed and save it. PisCofinsM210 drives the loading
 * through LoadValores for each M220 it fetches. A static method returns a map from column names to
 * labels for a subset of the columns.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM220 : TableAdapter
    {
        /// <summary>
        /// This is the key column. Its value becomes PisCofinsM220Id on every M225 row saved with
        /// this record, and it is the filter used to load them.
        /// </summary>
        private TableAdapterField m_id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);
        private TableAdapterField m_IndTipoAjusteId = new TableAdapterField(FieldsName.IndTipoAjusteId, FieldsDescription.IndTipoAjusteId, System.Data.DbType.Int32);
        private TableAdapterField m_ValorAjuste = new TableAdapterField(FieldsName.ValorAjuste, FieldsDescription.ValorAjuste, System.Data.DbType.Decimal);
        private TableAdapterField m_CodAjuste = new TableAdapterField(FieldsName.CodAjuste, FieldsDescription.CodAjuste, System.Data.DbType.Int32);
        /// <summary>
        /// This text field is declared with length 255, which matches the cut applied in the
        /// NumProcesso setter.
        /// </summary>
        private TableAdapterField m_NumProcesso = new TableAdapterField(FieldsName.NumProcesso, FieldsDescription.NumProcesso, 255);
        /// <summary>
        /// This text field is declared with length 200.
        /// </summary>
        private TableAdapterField m_DescricaoAjuste = new TableAdapterField(FieldsName.DescricaoAjuste, FieldsDescription.DescricaoAjuste, 200);
        private TableAdapterField m_DataReferencia = new TableAdapterField(FieldsName.DataReferencia, FieldsDescription.DataReferencia, System.Data.DbType.DateTime);
        private TableAdapterField m_PisCofinsM210Id = new TableAdapterField(FieldsName.PisCofinsM210Id, FieldsDescription.PisCofinsM210Id, System.Data.DbType.Int32);
        private TableAdapterField m_CodigoContribSocial = new TableAdapterField(FieldsName.CodigoContribSocial, FieldsDescription.CodigoContribSocial, System.Data.DbType.Int32);
        private TableAdapterField m_GeradoAutomatico = new TableAdapterField(PisCofinsM220.FieldsName.GeradoAutomatico, PisCofinsM220.FieldsDescription.GeradoAutomatico, System.Data.DbType.Boolean);

        /// <summary>
        /// The inline initialiser runs before any constructor body, so the handlers can iterate the
        /// list on a record that was never selected.
        /// </summary>
        public List<PisCofinsM225> RegistrosM225 { get; set; } = new List<PisCofinsM225>();



        /// <summary>
        /// This is the table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM220";
        }

        /// <summary>
        /// These names are also the keys of the dictionary built by ObterColunasExcel.
        /// PisCofinsM210 uses the PisCofinsM210Id entry here to query these rows.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DocDate = "DocDate";
            public static readonly string IndTipoAjusteId = "IndTipoAjusteId";
            public static readonly string ValorAjuste = "ValorAjuste";
            public static readonly string CodAjuste = "CodAjuste";
            public static readonly string NumProcesso = "NumProcesso";
            public static readonly string DescricaoAjuste = "DescricaoAjuste";
            public static readonly string DataReferencia = "DataReferencia";
            public static readonly string PisCofinsM210Id = "PisCofinsM210Id";
            public static readonly string CodigoContribSocial = "CodigoContribSocial";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }

        /// <summary>
        /// These labels double as the headers returned by ObterColunasExcel, except for
        /// NumProcesso.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DocDate = "Data de Operação";
            public static readonly string IndTipoAjusteId = "Indicador do tipo de ajuste";
            public static readonly string ValorAjuste = "Valor Ajuste";
            public static readonly string CodAjuste = "Código do ajuste";
            public static readonly string NumProcesso = "Número do processo";
            public static readonly string DescricaoAjuste = "Descrição resumida do ajuste";
            public static readonly string DataReferencia = "Data de referência do ajuste";
            public static readonly string PisCofinsM210Id = "PisCofinsM210Id";
            public static readonly string CodigoContribSocial = "Código Contrib. Social";
            public static readonly string GeradoAutomatico = "Gerado Automático";
        }


        #region Construtores
        /// <summary>
        /// The same save handler is attached to both after-add and after-update, so new rows and
        /// existing rows both resave their M225 children.
        /// </summary>
        public PisCofinsM220() : base(Definition.TableName, false)
        {
            OnAfterRemove += PisCofinsM220_OnAfterRemove; ;
            OnAfterSelect += PisCofinsM220_OnAfterSelect;
            OnAfterAdd += PisCofinsM220_OnAfterSave;
            OnAfterUpdate += PisCofinsM220_OnAfterSave;
        }
        #region Membros de IValidator<PisCofins>
        /// <summary>
        /// Every M225 row currently in RegistrosM225 is marked removed and saved. Rows in the
        /// database that were never loaded into the list are not touched by this handler.
        /// </summary>
        private void PisCofinsM220_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            RegistrosM225.SetState(eState.Removed);
            SaveLines(RegistrosM225);
        }

        /// <summary>
        /// Stamps the current Id on each M225 row before saving, so rows added under a new M220
        /// take the Id it has after the add. An empty list saves nothing.
        /// </summary>
        private void PisCofinsM220_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            RegistrosM225.ForEach(m => { m.PisCofinsM220Id = Id; });
            SaveLines(RegistrosM225);
        }

        /// <summary>
        /// Runs the same query as LoadListM225 after the base selects this row. It replaces the
        /// list object, which drops any unsaved M225 edits.
        /// </summary>
        private void PisCofinsM220_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            RegistrosM225 = DBGaldeZa.GetAll<PisCofinsM225>(new KeyValuePair<string, object>(PisCofinsM225.FieldsName.PisCofinsM220Id, Id));
        }

        /// <summary>
        /// PisCofinsM210.LoadListM220 calls this public entry to fill the M225 rows of each M220 it
        /// fetched.
        /// </summary>
        public void LoadValores()
        {
            LoadListM225();
        }

        /// <summary>
        /// Filters M225 rows by their PisCofinsM220Id column against this record's Id.
        /// </summary>
        private void LoadListM225()
        {
            RegistrosM225 = DBGaldeZa.GetAll<PisCofinsM225>(new KeyValuePair<string, object>(PisCofinsM225.FieldsName.PisCofinsM220Id, Id));
        }
        #endregion
        /// <summary>
        /// Construtor da classe
        ///</summary>
        ///<param name="pisCofinsM220">Registro origem, será feito uma copia .</param>
        public PisCofinsM220(PisCofinsM220 pisCofinsM220) :
            this()
        {
            CopyBy(pisCofinsM220);
        }

        #endregion

        #region Propriedades

        public int Id
        {
            get { return m_id.GetInt32(); }
            set { m_id.Value = value; }
        }
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public DateTime DocDate
        {
            get { return m_DocDate.GetDateTime(); }
            set { m_DocDate.Value = value; }
        }

        /// <summary>
        /// This is set by PisCofinsM210's save handler to the parent's Id just before the parent
        /// saves its M220 list.
        /// </summary>
        public int PisCofinsM210Id
        {
            get { return m_PisCofinsM210Id.GetInt32(); }
            set { m_PisCofinsM210Id.Value = value; }
        }

        /// <summary>
        /// This integer and IndicadorTipoAjusteEnum share one stored field.
        /// </summary>
        public int IndTipoAjusteId
        {
            get { return m_IndTipoAjusteId.GetInt32(); }
            set { m_IndTipoAjusteId.Value = value; }
        }
        /// <summary>
        /// Setting this property writes the converted integer into IndTipoAjusteId. Reading it
        /// casts the stored integer, so a value with no matching member still comes back as an enum
        /// value without throwing.
        /// </summary>
        public IndicadorTipoAjusteEnum IndicadorTipoAjusteEnum
        {
            get { return (IndicadorTipoAjusteEnum)IndTipoAjusteId; }
            set { IndTipoAjusteId = value.To<int>(); }
        }
        public decimal ValorAjuste
        {
            get { return m_ValorAjuste.GetDecimal(); }
            set { m_ValorAjuste.Value = value; }
        }
        public int CodAjuste
        {
            get { return m_CodAjuste.GetInt32(); }
            set { m_CodAjuste.Value = value; }
        }
        /// <summary>
        /// This is an enum view over CodAjuste, with the same shared storage and unchecked cast as
        /// IndicadorTipoAjusteEnum.
        /// </summary>
        public AjustesContribuicaoCreditosEnum AjustesContribuicaoCreditosEnum
        {
            get { return (AjustesContribuicaoCreditosEnum)CodAjuste; }
            set { CodAjuste = value.To<int>(); }
        }
        /// <summary>
        /// Values longer than 255 characters are cut to their first 255, so a 300-character string
        /// is stored as characters 0 through 254. Null and shorter strings are stored unchanged.
        /// </summary>
        public string NumProcesso
        {
            get { return m_NumProcesso.GetString(); }
            set
            {
                if (value != null && value.Length > 255)
                    m_NumProcesso.Value = value.Substring(0, 255);
                else
                    m_NumProcesso.Value = value;
            }
        }

        public string DescricaoAjuste
        {
            get { return m_DescricaoAjuste.GetString(); }
            set { m_DescricaoAjuste.Value = value; }
        }

        public DateTime DataReferencia
        {
            get { return m_DataReferencia.GetDateTime(); }
            set { m_DataReferencia.Value = value; }
        }
        /// <summary>
        /// This value is held separately from the parent's CodigoContribSocial, and nothing in
        /// these classes copies one into the other.
        /// </summary>
        public int CodigoContribSocial
        {
            get { return m_CodigoContribSocial.GetInt32(); }
            set { m_CodigoContribSocial.Value = value; }
        }

        public bool GeradoAutomatico
        {
            get { return m_GeradoAutomatico.GetBool(); }
            set { m_GeradoAutomatico.Value = value; }
        }
        #endregion


        /// <summary>
        /// Builds a new dictionary on each call, so callers may modify it freely, and the distinct
        /// keys keep the initialiser from throwing. It lists eight of the twelve columns, leaving
        /// out Id, PisCofinsM210Id, CodigoContribSocial and GeradoAutomatico. NumProcesso gets a
        /// header of its own instead of its FieldsDescription label.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {

            return new Dictionary<string, string>(){
                {FieldsName.EntidadeId, FieldsDescription.EntidadeId},
                {FieldsName.DocDate, FieldsDescription.DocDate},
                {FieldsName.IndTipoAjusteId, FieldsDescription.IndTipoAjusteId},
                {FieldsName.CodAjuste, FieldsDescription.CodAjuste},
                {FieldsName.ValorAjuste, FieldsDescription.ValorAjuste},
                {FieldsName.NumProcesso, "Número do processo (Chave da Nfe)"},
                {FieldsName.DataReferencia, FieldsDescription.DataReferencia},
                {FieldsName.DescricaoAjuste, FieldsDescription.DescricaoAjuste},
            };
        }
    }
}
