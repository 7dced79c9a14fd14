/*
 * Maps one row of the PisCofinsM210 table to typed properties and keeps four child collections in
 * step with it: M211, M215, M220 and M230 rows. Each column is a TableAdapterField built from a
 * FieldsName entry and a FieldsDescription entry, and each property reads or writes that field.
 * The constructor attaches handlers to the base events. After a select, the four lists are queried
 * by this row's Id. After an add or update, every child is stamped with Id and saved, and after a
 * remove, every child is marked removed and saved. M220 children go one level deeper and load
 * their own M225 rows when the lists are filled.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM210 : TableAdapter
    {
        /// <summary>
        /// This is the key column, and unlike the other fields it is built with extra size and flag
        /// arguments. Its value is what each child row receives as PisCofinsM210Id after a save,
        /// and it is what every child query filters on.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);
        private TableAdapterField m_CodigoContribSocial = new TableAdapterField(FieldsName.CodigoContribSocial, FieldsDescription.CodigoContribSocial, System.Data.DbType.Int32);
        /// <summary>
        /// This and the following decimal columns each back one decimal property. The class does
        /// not derive any of them from another, so base, adjustment and total values stay exactly
        /// as the caller sets them.
        /// </summary>
        private TableAdapterField m_ValorReceitaBruta = new TableAdapterField(FieldsName.ValorReceitaBruta, FieldsDescription.ValorReceitaBruta, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorBaseCalculoContribuicao = new TableAdapterField(FieldsName.ValorBaseCalculoContribuicao, FieldsDescription.ValorBaseCalculoContribuicao, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorAjusteAcrescimoBaseContribuicao = new TableAdapterField(FieldsName.ValorAjusteAcrescimoBaseContribuicao, FieldsDescription.ValorAjusteAcrescimoBaseContribuicao, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorAjusteReducaoBaseContribuicao = new TableAdapterField(FieldsName.ValorAjusteReducaoBaseContribuicao, FieldsDescription.ValorAjusteReducaoBaseContribuicao, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorBaseCalculoContribuicaoAjustada = new TableAdapterField(FieldsName.ValorBaseCalculoContribuicaoAjustada, FieldsDescription.ValorBaseCalculoContribuicaoAjustada, System.Data.DbType.Decimal);
        private TableAdapterField m_AliqPis = new TableAdapterField(FieldsName.AliqPis, FieldsDescription.AliqPis, System.Data.DbType.Decimal);
        private TableAdapterField m_BasePisQuantidade = new TableAdapterField(FieldsName.BasePisQuantidade, FieldsDescription.BasePisQuantidade, System.Data.DbType.Decimal);
        private TableAdapterField m_AliqPisQuantidade = new TableAdapterField(FieldsName.AliqPisQuantidade, FieldsDescription.AliqPisQuantidade, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorTotalContribuicao = new TableAdapterField(FieldsName.ValorTotalContribuicao, FieldsDescription.ValorTotalContribuicao, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorAjusteAcrescimo = new TableAdapterField(FieldsName.ValorAjusteAcrescimo, FieldsDescription.ValorAjusteAcrescimo, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorAjusteReducao = new TableAdapterField(FieldsName.ValorAjusteReducao, FieldsDescription.ValorAjusteReducao, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorContribDiferirPeriodo = new TableAdapterField(FieldsName.ValorContribDiferirPeriodo, FieldsDescription.ValorContribDiferirPeriodo, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorContribDiferirPeriodoAnterior = new TableAdapterField(FieldsName.ValorContribDiferirPeriodoAnterior, FieldsDescription.ValorContribDiferirPeriodoAnterior, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorTotalContribPeriodo = new TableAdapterField(FieldsName.ValorTotalContribPeriodo, FieldsDescription.ValorTotalContribPeriodo, System.Data.DbType.Decimal);
        /// <summary>
        /// This column is stored and exposed as a plain integer; this class neither loads nor saves
        /// anything through it.
        /// </summary>
        private TableAdapterField m_PisCofinsM200Id = new TableAdapterField(FieldsName.PisCofinsM200Id, FieldsDescription.PisCofinsM200Id, System.Data.DbType.Int32);


        /// <summary>
        /// This is the single source of the table name handed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM210";
        }

        /// <summary>
        /// These column names are used both to build the fields above and as query keys. Changing a
        /// value here changes the column the field binds to. The child classes expose the same kind
        /// of struct, and their PisCofinsM210Id entry is what this class filters on.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DocDate = "DocDate";
            public static readonly string CodigoContribSocial = "CodigoContribSocial";
            public static readonly string ValorReceitaBruta = "ValorReceitaBruta";
            public static readonly string ValorBaseCalculoContribuicao = "ValorBaseCalculoContribuicao";
            public static readonly string ValorAjusteAcrescimoBaseContribuicao = "ValorAjusteAcrescimoBaseContribuicao";
            public static readonly string ValorAjusteReducaoBaseContribuicao = "ValorAjusteReducaoBaseContribuicao";
            public static readonly string ValorBaseCalculoContribuicaoAjustada = "ValorBaseCalculoContribuicaoAjustada";
            public static readonly string AliqPis = "AliqPis";
            public static readonly string BasePisQuantidade = "BasePisQuantidade";
            public static readonly string AliqPisQuantidade = "AliqPisQuantidade";
            public static readonly string ValorTotalContribuicao = "ValorTotalContribuicao";
            public static readonly string ValorAjusteAcrescimo = "ValorAjusteAcrescimo";
            public static readonly string ValorAjusteReducao = "ValorAjusteReducao";
            public static readonly string ValorContribDiferirPeriodo = "ValorContribDiferirPeriodo";
            public static readonly string ValorContribDiferirPeriodoAnterior = "ValorContribDiferirPeriodoAnterior";
            public static readonly string ValorTotalContribPeriodo = "ValorTotalContribPeriodo";
            public static readonly string PisCofinsM200Id = "PisCofinsM200Id";
        }

        /// <summary>
        /// These are human-readable labels paired one-to-one with the columns; several entries
        /// simply repeat the column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string DocDate = "Data de Operação";
            public static readonly string CodigoContribSocial = "Código da contribuição social apurada no período";
            public static readonly string ValorReceitaBruta = "Valor da Receita Bruta";
            public static readonly string ValorBaseCalculoContribuicao = "Valor da Base de Cálculo da Contribuição";
            public static readonly string ValorAjusteAcrescimoBaseContribuicao = "ValorAjusteAcrescimoBaseContribuicao";
            public static readonly string ValorAjusteReducaoBaseContribuicao = "ValorAjusteReducaoBaseContribuicao";
            public static readonly string ValorBaseCalculoContribuicaoAjustada = "ValorBaseCalculoContribuicaoAjustada";
            public static readonly string AliqPis = "Alíquota do PIS/PASEP (em percentual)";
            public static readonly string BasePisQuantidade = "Quantidade – Base de cálculo PIS";
            public static readonly string AliqPisQuantidade = "Alíquota do PIS (em reais)";
            public static readonly string ValorTotalContribuicao = "Valor total da contribuição social apurada";
            public static readonly string ValorAjusteAcrescimo = "Valor total dos ajustes de acréscimo";
            public static readonly string ValorAjusteReducao = "Valor total dos ajustes de redução";
            public static readonly string ValorContribDiferirPeriodo = "Valor da contribuição a diferir no período";
            public static readonly string ValorContribDiferirPeriodoAnterior = "Valor da contribuição diferida em períodos anteriores";
            public static readonly string ValorTotalContribPeriodo = "Valor Total da Contribuição do Período";
            public static readonly string PisCofinsM200Id = "PisCofinsM200Id";
        }


        #region Construtores
        /// <summary>
        /// The lists start empty so that the save and remove handlers, and any caller, can iterate
        /// them before a select has filled them. Because the handlers are attached here, copies
        /// made through the copy constructor react to the base events as well.
        /// </summary>
        public PisCofinsM210() :
            base(Definition.TableName, false)
        {
            M211List = new List<PisCofinsM211>();
            M215List = new List<PisCofinsM215>();
            M220List = new List<PisCofinsM220>();
            M230List = new List<PisCofinsM230>();
            // The remove handler is wrapped in an explicit TableAdapterEventHandler while the
            // others use method-group conversion; both forms subscribe in the same way.
            OnAfterRemove += new TableAdapterEventHandler(PisCofinsM210_OnAfterRemove);
            OnAfterSelect += PisCofinsM210_OnAfterSelect;
            OnAfterAdd += PisCofinsM210_OnAfterSave;
            OnAfterUpdate += PisCofinsM210_OnAfterSave;
        }

        #region Membros de IValidator<PisCofins>
        /// <summary>
        /// Runs after both add and update. Each child receives Id as it stands once this row has
        /// been written, and only then is SaveLines called, so children created together with a new
        /// parent point at it. Lists are saved in the order M211, M215, M220, M230, and an empty
        /// list makes ForEach and the stamping do nothing.
        /// </summary>
        private void PisCofinsM210_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            M211List.ForEach(c => { c.PisCofinsM210Id = Id; });
            SaveLines(M211List);

            M215List.ForEach(c => { c.PisCofinsM210Id = Id; });
            SaveLines(M215List);

            M220List.ForEach(c => { c.PisCofinsM210Id = Id; });
            SaveLines(M220List);


            M230List.ForEach(m => { m.PisCofinsM210Id = Id; });
            SaveLines(M230List);
        }

        /// <summary>
        /// Refills the four child lists on demand with the same queries the after-select handler
        /// runs. Each call replaces the list objects, so references held elsewhere to the old lists
        /// no longer reflect this record, and any unsaved edits in them are dropped.
        /// </summary>
        public void LoadValores()
        {
            LoadListM211();
            LoadListM215();
            LoadListM220();
            LoadListM230();
        }

        /// <summary>
        /// Builds a one-pair filter from the child's PisCofinsM210Id column name and this record's
        /// Id, then assigns the result of GetAll in place of the current list.
        /// </summary>
        public void LoadListM211()
        {
            M211List = DBGaldeZa.GetAll<PisCofinsM211>(new KeyValuePair<string, object>(PisCofinsM211.FieldsName.PisCofinsM210Id, Id));
        }
        public void LoadListM215()
        {
            M215List = DBGaldeZa.GetAll<PisCofinsM215>(new KeyValuePair<string, object>(PisCofinsM215.FieldsName.PisCofinsM210Id, Id));
        }

        public void LoadListM220()
        {
            // Only this list is loaded recursively. Each M220 then runs its own M225 query, so
            // loading a parent with three M220 rows costs one query here plus three more.
            M220List = DBGaldeZa.GetAll<PisCofinsM220>(new KeyValuePair<string, object>(PisCofinsM220.FieldsName.PisCofinsM210Id, Id));
            M220List.ForEach(c => { c.LoadValores(); });
        }

        public void LoadListM230()
        {
            M230List = DBGaldeZa.GetAll<PisCofinsM230>(new KeyValuePair<string, object>(PisCofinsM230.FieldsName.PisCofinsM210Id, Id));
        }

        /// <summary>
        /// Runs the same four loads as LoadValores, automatically after the base selects this row,
        /// so the children match the Id just read.
        /// </summary>
        private void PisCofinsM210_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            LoadListM211();
            LoadListM215();
            LoadListM220();
            LoadListM230();
        }

        /// <summary>
        /// Every child currently held in memory is marked removed and then saved, in the order
        /// M220, M215, M211, M230. Rows in the database that were never loaded into these lists are
        /// not touched here. PisCofinsM220 has its own after-remove handler that does the same for
        /// its M225 rows.
        /// </summary>
        private void PisCofinsM210_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            M220List.SetState(eState.Removed);
            SaveLines(M220List);
            M215List.SetState(eState.Removed);
            SaveLines(M215List);
            M211List.SetState(eState.Removed);
            SaveLines(M211List);
            M230List.SetState(eState.Removed);
            SaveLines(M230List);
        }
        #endregion
        /// <summary>
        ///     Construtor da classe
        ///</summary>
        ///<param name="pPisCofinsM210">Registro origem, será feito uma copia .</param>
        public PisCofinsM210(PisCofinsM210 pPisCofinsM210) :
            this()
        {
            // Chains to the parameterless constructor first, so the lists and event handlers exist
            // before CopyBy runs with the source record.
            CopyBy(pPisCofinsM210);
        }
        #endregion
        #region Propriedades

        /// <summary>
        /// Setting Id by hand changes which child rows the load methods fetch and which parent
        /// value the save handler stamps on children.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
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

        public int PisCofinsM200Id
        {
            get { return m_PisCofinsM200Id.GetInt32(); }
            set { m_PisCofinsM200Id.Value = value; }
        }

        /// <summary>
        /// This integer and ContribuicaoSocialApuradaEnum share one stored field.
        /// </summary>
        public int CodigoContribSocial
        {
            get { return m_CodigoContribSocial.GetInt32(); }
            set { m_CodigoContribSocial.Value = value; }
        }
        /// <summary>
        /// Setting this property writes the converted integer into CodigoContribSocial. Reading it
        /// casts whatever integer is stored, so a code with no matching member still comes back as
        /// an enum value rather than throwing.
        /// </summary>
        public ContribuicaoSocialApuradaEnum ContribuicaoSocialApuradaEnum
        {
            get { return (ContribuicaoSocialApuradaEnum)CodigoContribSocial; }
            set { CodigoContribSocial = value.To<int>(); }
        }
        /// <summary>
        /// This decimal property and the ones after it are plain pass-throughs to their fields,
        /// with no rounding or range check applied.
        /// </summary>
        public decimal ValorReceitaBruta
        {
            get { return m_ValorReceitaBruta.GetDecimal(); }
            set { m_ValorReceitaBruta.Value = value; }
        }
        public decimal ValorBaseCalculoContribuicao
        {
            get { return m_ValorBaseCalculoContribuicao.GetDecimal(); }
            set { m_ValorBaseCalculoContribuicao.Value = value; }
        }
        public decimal ValorAjusteAcrescimoBaseContribuicao
        {
            get { return m_ValorAjusteAcrescimoBaseContribuicao.GetDecimal(); }
            set { m_ValorAjusteAcrescimoBaseContribuicao.Value = value; }
        }
        public decimal ValorAjusteReducaoBaseContribuicao
        {
            get { return m_ValorAjusteReducaoBaseContribuicao.GetDecimal(); }
            set { m_ValorAjusteReducaoBaseContribuicao.Value = value; }
        }
        public decimal ValorBaseCalculoContribuicaoAjustada
        {
            get { return m_ValorBaseCalculoContribuicaoAjustada.GetDecimal(); }
            set { m_ValorBaseCalculoContribuicaoAjustada.Value = value; }
        }
        public decimal AliqPis
        {
            get { return m_AliqPis.GetDecimal(); }
            set { m_AliqPis.Value = value; }
        }
        public decimal BasePisQuantidade
        {
            get { return m_BasePisQuantidade.GetDecimal(); }
            set { m_BasePisQuantidade.Value = value; }
        }
        public decimal AliqPisQuantidade
        {
            get { return m_AliqPisQuantidade.GetDecimal(); }
            set { m_AliqPisQuantidade.Value = value; }
        }
        public decimal ValorTotalContribuicao
        {
            get { return m_ValorTotalContribuicao.GetDecimal(); }
            set { m_ValorTotalContribuicao.Value = value; }
        }
        public decimal ValorAjusteAcrescimo
        {
            get { return m_ValorAjusteAcrescimo.GetDecimal(); }
            set { m_ValorAjusteAcrescimo.Value = value; }
        }
        public decimal ValorAjusteReducao
        {
            get { return m_ValorAjusteReducao.GetDecimal(); }
            set { m_ValorAjusteReducao.Value = value; }
        }
        public decimal ValorContribDiferirPeriodo
        {
            get { return m_ValorContribDiferirPeriodo.GetDecimal(); }
            set { m_ValorContribDiferirPeriodo.Value = value; }
        }
        public decimal ValorContribDiferirPeriodoAnterior
        {
            get { return m_ValorContribDiferirPeriodoAnterior.GetDecimal(); }
            set { m_ValorContribDiferirPeriodoAnterior.Value = value; }
        }
        public decimal ValorTotalContribPeriodo
        {
            get { return m_ValorTotalContribPeriodo.GetDecimal(); }
            set { m_ValorTotalContribPeriodo.Value = value; }
        }
        /// <summary>
        /// The child collections are settable, so a caller may replace them; the handlers act on
        /// whatever list is assigned when the event fires. A null assignment would make ForEach in
        /// those handlers throw a NullReferenceException.
        /// </summary>
        public List<PisCofinsM211> M211List { get; set; }

        public List<PisCofinsM215> M215List { get; set; }

        public List<PisCofinsM230> M230List { get; set; }
        /// <summary>
        /// Each entry in this list is loaded through its own LoadValores, unlike the other three
        /// lists.
        /// </summary>
        public List<PisCofinsM220> M220List { get; set; }
        #endregion
    }
}
