/*
 * Maps two database tables, BlocoGItem and BlocoGMovimento, onto TableAdapter subclasses. Their
 * typed properties read and write private TableAdapterField objects, each pairing a column name
 * with a display caption. BlocoGItem owns a list of BlocoGMovimento rows, linked back to it
 * through BlocoGItemId, and keeps that list in step with itself through base-class events. After a
 * select it loads the list; after an add or update it stamps every child with its own Id and
 * passes the list to SaveLines; after a remove it reloads the stored children and sends them back
 * through SaveLines in the Removed state. BlocoGMovimento wires no events and is driven entirely
 * by its owning item.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;


namespace GaldeZa.DI.SpedFiscal.BlocoGImport
{
    /// <summary>
    /// Parent of BlocoGMovimento rows. The Movimentos list is not a column: it is filled and
    /// persisted only by the event handlers wired in the constructor, while the columns are the
    /// TableAdapterField members declared below.
    /// </summary>
    public class BlocoGItem : TableAdapter
    {

        /// <summary>
        /// Holds the table name that the constructor hands to the base class. Keeping it in a
        /// struct of static fields lets callers read it without creating an instance.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "BlocoGItem";
        }

        /// <summary>
        /// Column names. Each one is used to build a TableAdapterField member, and from outside as
        /// a filter key for DBTaxOne.GetAll, as BlocoGPeriodo.LoadItems does with BlocoGPeriodoId.
        /// Changing a value here changes the name used by both the field and every such filter.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoGPeriodoId = "BlocoGPeriodoId";
            public static readonly string CodigoItem = "CodigoItem";
            public static readonly string TipoMercadoria = "TipoMercadoria";
            public static readonly string NomeItem = "NomeItem";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string ContaContabilNome = "ContaContabilNome";
            public static readonly string NumeroParcelas = "NumeroParcelas";
            public static readonly string CentroCustoId = "CentroCustoId";
            public static readonly string CentroCustoCodigo = "CentroCustoCodigo";
            public static readonly string DescricaoFuncaoBem = "DescricaoFuncaoBem";
            public static readonly string VidaUtilMeses = "VidaUtilMeses";
            public static readonly string CodigoBemPrincipal = "CodigoBemPrincipal";
        }

        /// <summary>
        /// Captions paired with each column as the second TableAdapterField argument. Some, such as
        /// BlocoGPeriodoId, simply repeat the column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BlocoGPeriodoId = "BlocoGPeriodoId";
            public static readonly string CodigoItem = "Codigo do Bem/Componente";
            public static readonly string TipoMercadoria = "Tipo Mercadoria";
            public static readonly string NomeItem = "Nome do Bem/Componente";
            public static readonly string ContaContabil = "Código Conta";
            public static readonly string ContaContabilNome = "Descrição Conta";
            public static readonly string NumeroParcelas = "Nº Parcelas";
            public static readonly string CentroCustoId = "CentroCusto";
            public static readonly string CentroCustoCodigo = "Centro de Custo";
            public static readonly string DescricaoFuncaoBem = "Função do Bem";
            public static readonly string VidaUtilMeses = "Vida Útil em Meses";
            public static readonly string CodigoBemPrincipal = "Código do Bem Principal";
        }

        /// <summary>
        /// Only the key field uses the seven-argument constructor. The other fields pass either a
        /// DbType, read back through GetInt32, GetDecimal or GetDateTime, or a bare integer, read
        /// back through GetString.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Link to the owning BlocoGPeriodo row. BlocoGPeriodo overwrites it with its own Id just
        /// before saving its Items, and LoadItems filters on it.
        /// </summary>
        private TableAdapterField m_BlocoGPeriodoId = new TableAdapterField(FieldsName.BlocoGPeriodoId, FieldsDescription.BlocoGPeriodoId, DbType.Int32);
        private TableAdapterField m_CodigoItem = new TableAdapterField(FieldsName.CodigoItem, FieldsDescription.CodigoItem, 60);
        private TableAdapterField m_TipoMercadoria = new TableAdapterField(FieldsName.TipoMercadoria, FieldsDescription.TipoMercadoria, 1);
        private TableAdapterField m_NomeItem = new TableAdapterField(FieldsName.NomeItem, FieldsDescription.NomeItem, 200);
        private TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 30);
        private TableAdapterField m_ContaContabilNome = new TableAdapterField(FieldsName.ContaContabilNome, FieldsDescription.ContaContabilNome, 200);
        private TableAdapterField m_NumeroParcelas = new TableAdapterField(FieldsName.NumeroParcelas, FieldsDescription.NumeroParcelas, DbType.Int32);
        private TableAdapterField m_CentroCustoId = new TableAdapterField(FieldsName.CentroCustoId, FieldsDescription.CentroCustoId, DbType.Int32);
        private TableAdapterField m_CentroCustoCodigo = new TableAdapterField(FieldsName.CentroCustoCodigo, FieldsDescription.CentroCustoCodigo, 60);
        private TableAdapterField m_DescricaoFuncaoBem = new TableAdapterField(FieldsName.DescricaoFuncaoBem, FieldsDescription.DescricaoFuncaoBem, 200);
        private TableAdapterField m_VidaUtilMeses = new TableAdapterField(FieldsName.VidaUtilMeses, FieldsDescription.VidaUtilMeses, DbType.Int32);
        private TableAdapterField m_CodigoBemPrincipal = new TableAdapterField(FieldsName.CodigoBemPrincipal, FieldsDescription.CodigoBemPrincipal, 60);

        /// <summary>
        /// Movimentos is created before the handlers are wired, so a fresh instance starts with an
        /// empty list rather than null when the after-save handler first runs ForEach on it.
        /// </summary>
        public BlocoGItem() : base(Definition.TableName, false)
        {
            this.Movimentos = new List<BlocoGMovimento>();

            base.OnAfterRemove += BlocoGItem_OnAfterRemove;
            base.OnAfterSelect += BlocoGItem_OnAfterSelect;
            // Add and update share one handler, because in both cases the children must be
            // re-stamped with the current Id and saved.
            base.OnAfterAdd += BlocoGItem_OnAfterSave;
            base.OnAfterUpdate += BlocoGItem_OnAfterSave;
        }

        /// <summary>
        /// Runs after this row is added or updated, so the Id read here is whatever the row holds
        /// once that operation is done. Every child in Movimentos, including ones already stored,
        /// has its BlocoGItemId overwritten with that Id before the whole list goes to SaveLines. A
        /// movimento moved here from another item's list is therefore re-parented to this one. An
        /// empty list simply hands SaveLines nothing to save.
        /// </summary>
        private void BlocoGItem_OnAfterSave(object Sender, TableAdapterEventArgs e)
        {
            // Must come before SaveLines so the saved children carry this item's key rather than
            // the value they held when they were added to the list.
            Movimentos.ForEach(c => c.BlocoGItemId = Id);
            base.SaveLines<BlocoGMovimento>(Movimentos);
        }

        /// <summary>
        /// Fetches the children every time this row is selected, replacing the in-memory list.
        /// Unsaved edits to Movimentos are therefore lost on a reselect.
        /// </summary>
        private void BlocoGItem_OnAfterSelect(object Sender, TableAdapterEventArgs e)
        {
            LoadMovimentos();
        }

        /// <summary>
        /// Public so that BlocoGPeriodo.LoadItems can call it for each item returned by GetAll. It
        /// asks DBTaxOne.GetAll for every BlocoGMovimento whose BlocoGItemId equals this Id and
        /// assigns the result as a new list. For Id 42 the filter pair is ("BlocoGItemId", 42). Any
        /// reference held to the old Movimentos list is no longer the one this item saves.
        /// </summary>
        public void LoadMovimentos()
        {
            this.Movimentos =
                DBTaxOne.GetAll<BlocoGMovimento>(new KeyValuePair<string, object>(BlocoGMovimento.FieldsName.BlocoGItemId, this.Id));
        }

        /// <summary>
        /// Reloads from the database instead of using the in-memory list. The children handled are
        /// therefore exactly those stored under this Id: rows dropped from Movimentos in memory are
        /// still covered, and unsaved rows added to it are not. Id is read from this object's
        /// field, so the filter still has the key when the handler runs.
        /// </summary>
        private void BlocoGItem_OnAfterRemove(object Sender, TableAdapterEventArgs e)
        {

            this.LoadMovimentos();
            // Sets eState.Removed on the reloaded list before it goes to SaveLines, the same call
            // used for ordinary saves. The state is the only thing that distinguishes this pass
            // from a save.
            Movimentos.SetState(eState.Removed);
            base.SaveLines<BlocoGMovimento>(Movimentos);
        }


        /// <summary>
        /// Chains to the parameterless constructor first. The copy therefore has its own empty
        /// Movimentos list and its own event subscriptions before CopyBy takes values from
        /// pBlocoGItem.
        /// </summary>
        public BlocoGItem(BlocoGItem pBlocoGItem) : this()
        {
            base.CopyBy(pBlocoGItem);
        }

        /// <summary>
        /// Key that the children carry in BlocoGItemId. The select, save and remove handlers all
        /// read it from here.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }


        /// <summary>
        /// Overwritten by BlocoGPeriodo's after-save handler with the period's Id.
        /// </summary>
        public int BlocoGPeriodoId
        {
            get { return m_BlocoGPeriodoId.GetInt32(); }
            set { m_BlocoGPeriodoId.Value = value; }
        }


        public string CodigoItem
        {
            get { return m_CodigoItem.GetString(); }
            set { m_CodigoItem.Value = value; }
        }


        public string TipoMercadoria
        {
            get { return m_TipoMercadoria.GetString(); }
            set { m_TipoMercadoria.Value = value; }
        }


        public string NomeItem
        {
            get { return m_NomeItem.GetString(); }
            set { m_NomeItem.Value = value; }
        }


        public string ContaContabil
        {
            get { return m_ContaContabil.GetString(); }
            set { m_ContaContabil.Value = value; }
        }


        public string ContaContabilNome
        {
            get { return m_ContaContabilNome.GetString(); }
            set { m_ContaContabilNome.Value = value; }
        }


        public int NumeroParcelas
        {
            get { return m_NumeroParcelas.GetInt32(); }
            set { m_NumeroParcelas.Value = value; }
        }


        public int CentroCustoId
        {
            get { return m_CentroCustoId.GetInt32(); }
            set { m_CentroCustoId.Value = value; }
        }


        public string CentroCustoCodigo
        {
            get { return m_CentroCustoCodigo.GetString(); }
            set { m_CentroCustoCodigo.Value = value; }
        }


        public string DescricaoFuncaoBem
        {
            get { return m_DescricaoFuncaoBem.GetString(); }
            set { m_DescricaoFuncaoBem.Value = value; }
        }


        public int VidaUtilMeses
        {
            get { return m_VidaUtilMeses.GetInt32(); }
            set { m_VidaUtilMeses.Value = value; }
        }


        public string CodigoBemPrincipal
        {
            get { return m_CodigoBemPrincipal.GetString(); }
            set { m_CodigoBemPrincipal.Value = value; }
        }

        /// <summary>
        /// Plain auto-property, not a column. It is filled by LoadMovimentos and persisted by the
        /// after-save handler; setting it to null makes that handler throw at ForEach.
        /// </summary>
        public List<BlocoGMovimento> Movimentos { get; set; }
    }

    /// <summary>
    /// Leaf table under BlocoGItem. It wires no event handlers, so loading, stamping and removing
    /// its rows are all driven by the owning BlocoGItem.
    /// </summary>
    public class BlocoGMovimento : TableAdapter
    {

        public struct Definition
        {
            public static readonly string TableName = "BlocoGMovimento";
        }

        /// <summary>
        /// BlocoGItemId here is the key that BlocoGItem.LoadMovimentos filters on.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoGItemId = "BlocoGItemId";
            public static readonly string DataMovimento = "DataMovimento";
            public static readonly string TipoMovimento = "TipoMovimento";
            public static readonly string ValorIcmsOperacaoPropria = "ValorIcmsOperacaoPropria";
            public static readonly string ValorIcmsStOperacaoPropria = "ValorIcmsStOperacaoPropria";
            public static readonly string ValorIcmsFrete = "ValorIcmsFrete";
            public static readonly string ValorIcmsDifAliq = "ValorIcmsDifAliq";
            public static readonly string NumeroParcela = "NumeroParcela";
            public static readonly string ValorParcela = "ValorParcela";
            public static readonly string NumeroNf = "NumeroNf";
            public static readonly string SerieNf = "SerieNf";
            public static readonly string IndEmitNf = "IndEmitNf";
            public static readonly string DataNf = "DataNf";
            public static readonly string CodigoParceiroNf = "CodigoParceiroNf";
            public static readonly string ChaveNf = "ChaveNf";
            public static readonly string ModeloNf = "ModeloNf";
            public static readonly string NumeroSequencialItemDocFiscal = "NumeroSequencialItemDocFiscal";
            public static readonly string CodigoBemDocFiscal = "CodigoBemDocFiscal";
        }
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BlocoGItemId = "BlocoGItemId";
            public static readonly string DataMovimento = "Data Mov";
            public static readonly string TipoMovimento = "Tipo do Mov";
            public static readonly string ValorIcmsOperacaoPropria = "Vl. Icms Op";
            public static readonly string ValorIcmsStOperacaoPropria = "Vl. IcmsSt Op";
            public static readonly string ValorIcmsFrete = "Vl. Icms Frete";
            public static readonly string ValorIcmsDifAliq = "Vl. Icms Dif Aliq";
            public static readonly string NumeroParcela = "Nº Parcela";
            public static readonly string ValorParcela = "Vl. Parcela";
            public static readonly string NumeroNf = "Número NF";
            public static readonly string SerieNf = "Série NF";
            public static readonly string IndEmitNf = "Ind.Emit NF";
            public static readonly string DataNf = "Data NF";
            public static readonly string CodigoParceiroNf = "Cód. PN NF";
            public static readonly string ChaveNf = "Chave NF";
            public static readonly string ModeloNf = "Modelo NF";
            public static readonly string NumeroSequencialItemDocFiscal = "Nº Seq. Item";
            public static readonly string CodigoBemDocFiscal = "Código do Item";
        }

        /// <summary>
        /// Key field, built with the same seven-argument overload as BlocoGItem's Id.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Owning item's Id. BlocoGItem overwrites it on every add or update of that item.
        /// </summary>
        private TableAdapterField m_BlocoGItemId = new TableAdapterField(FieldsName.BlocoGItemId, FieldsDescription.BlocoGItemId, DbType.Int32);
        private TableAdapterField m_DataMovimento = new TableAdapterField(FieldsName.DataMovimento, FieldsDescription.DataMovimento, DbType.DateTime);
        private TableAdapterField m_TipoMovimento = new TableAdapterField(FieldsName.TipoMovimento, FieldsDescription.TipoMovimento, 2);
        private TableAdapterField m_ValorIcmsOperacaoPropria = new TableAdapterField(FieldsName.ValorIcmsOperacaoPropria, FieldsDescription.ValorIcmsOperacaoPropria, DbType.Decimal);
        private TableAdapterField m_ValorIcmsStOperacaoPropria = new TableAdapterField(FieldsName.ValorIcmsStOperacaoPropria, FieldsDescription.ValorIcmsStOperacaoPropria, DbType.Decimal);
        private TableAdapterField m_ValorIcmsFrete = new TableAdapterField(FieldsName.ValorIcmsFrete, FieldsDescription.ValorIcmsFrete, DbType.Decimal);
        private TableAdapterField m_ValorIcmsDifAliq = new TableAdapterField(FieldsName.ValorIcmsDifAliq, FieldsDescription.ValorIcmsDifAliq, DbType.Decimal);
        private TableAdapterField m_NumeroParcela = new TableAdapterField(FieldsName.NumeroParcela, FieldsDescription.NumeroParcela, DbType.Int32);
        private TableAdapterField m_ValorParcela = new TableAdapterField(FieldsName.ValorParcela, FieldsDescription.ValorParcela, DbType.Decimal);
        private TableAdapterField m_NumeroNf = new TableAdapterField(FieldsName.NumeroNf, FieldsDescription.NumeroNf, DbType.Int32);
        private TableAdapterField m_SerieNf = new TableAdapterField(FieldsName.SerieNf, FieldsDescription.SerieNf, 3);
        private TableAdapterField m_IndEmitNf = new TableAdapterField(FieldsName.IndEmitNf, FieldsDescription.IndEmitNf, DbType.Int32);
        private TableAdapterField m_DataNf = new TableAdapterField(FieldsName.DataNf, FieldsDescription.DataNf, DbType.DateTime);
        private TableAdapterField m_CodigoParceiroNf = new TableAdapterField(FieldsName.CodigoParceiroNf, FieldsDescription.CodigoParceiroNf, 60);
        private TableAdapterField m_ChaveNf = new TableAdapterField(FieldsName.ChaveNf, FieldsDescription.ChaveNf, 44);
        private TableAdapterField m_ModeloNf = new TableAdapterField(FieldsName.ModeloNf, FieldsDescription.ModeloNf, 2);
        private TableAdapterField m_NumeroSequencialItemDocFiscal = new TableAdapterField(FieldsName.NumeroSequencialItemDocFiscal, FieldsDescription.NumeroSequencialItemDocFiscal, DbType.Int32);
        private TableAdapterField m_CodigoBemDocFiscal = new TableAdapterField(FieldsName.CodigoBemDocFiscal, FieldsDescription.CodigoBemDocFiscal, 60);

        /// <summary>
        /// Unlike BlocoGItem, this constructor sets up no list and no handlers, so no child
        /// handling happens on select, save or remove.
        /// </summary>
        public BlocoGMovimento() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor, then CopyBy takes the values from
        /// pBlocoGMovimento.
        /// </summary>
        public BlocoGMovimento(BlocoGMovimento pBlocoGMovimento) : this()
        {
            base.CopyBy(pBlocoGMovimento);
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }


        /// <summary>
        /// Written by the parent's after-save handler. Setting it by hand is overwritten the next
        /// time the parent item is added or updated.
        /// </summary>
        public int BlocoGItemId
        {
            get { return m_BlocoGItemId.GetInt32(); }
            set { m_BlocoGItemId.Value = value; }
        }


        public DateTime DataMovimento
        {
            get { return m_DataMovimento.GetDateTime(); }
            set { m_DataMovimento.Value = value; }
        }


        public string TipoMovimento
        {
            get { return m_TipoMovimento.GetString(); }
            set { m_TipoMovimento.Value = value; }
        }


        public decimal ValorIcmsOperacaoPropria
        {
            get { return m_ValorIcmsOperacaoPropria.GetDecimal(); }
            set { m_ValorIcmsOperacaoPropria.Value = value; }
        }


        public decimal ValorIcmsStOperacaoPropria
        {
            get { return m_ValorIcmsStOperacaoPropria.GetDecimal(); }
            set { m_ValorIcmsStOperacaoPropria.Value = value; }
        }


        public decimal ValorIcmsFrete
        {
            get { return m_ValorIcmsFrete.GetDecimal(); }
            set { m_ValorIcmsFrete.Value = value; }
        }


        public decimal ValorIcmsDifAliq
        {
            get { return m_ValorIcmsDifAliq.GetDecimal(); }
            set { m_ValorIcmsDifAliq.Value = value; }
        }


        public int NumeroParcela
        {
            get { return m_NumeroParcela.GetInt32(); }
            set { m_NumeroParcela.Value = value; }
        }


        public decimal ValorParcela
        {
            get { return m_ValorParcela.GetDecimal(); }
            set { m_ValorParcela.Value = value; }
        }


        public int NumeroNf
        {
            get { return m_NumeroNf.GetInt32(); }
            set { m_NumeroNf.Value = value; }
        }


        public string SerieNf
        {
            get { return m_SerieNf.GetString(); }
            set { m_SerieNf.Value = value; }
        }


        public int IndEmitNf
        {
            get { return m_IndEmitNf.GetInt32(); }
            set { m_IndEmitNf.Value = value; }
        }


        public DateTime DataNf
        {
            get { return m_DataNf.GetDateTime(); }
            set { m_DataNf.Value = value; }
        }


        public string CodigoParceiroNf
        {
            get { return m_CodigoParceiroNf.GetString(); }
            set { m_CodigoParceiroNf.Value = value; }
        }


        public string ChaveNf
        {
            get { return m_ChaveNf.GetString(); }
            set { m_ChaveNf.Value = value; }
        }


        public string ModeloNf
        {
            get { return m_ModeloNf.GetString(); }
            set { m_ModeloNf.Value = value; }
        }


        public int NumeroSequencialItemDocFiscal
        {
            get { return m_NumeroSequencialItemDocFiscal.GetInt32(); }
            set { m_NumeroSequencialItemDocFiscal.Value = value; }
        }


        public string CodigoBemDocFiscal
        {
            get { return m_CodigoBemDocFiscal.GetString(); }
            set { m_CodigoBemDocFiscal.Value = value; }
        }
    }

}
