/*
 * Maps one row of the DesIfPeriodo table to typed properties, and owns eight child lists of
 * register rows (0100, 0200, 0300, 0400, 0410, 0430, 0440 and 1000) that belong to that period.
 * Each column is a TableAdapterField built from a FieldsName and FieldsDescription pair, and each
 * property reads or writes that field's Value. The constructor subscribes four handlers to the
 * base adapter's events. After a select, every child list is reloaded from DBGaldeZa by the
 * period's Id. After an add or update, every child is stamped with the period's Id and saved
 * through SaveLines. After a remove, every loaded child is also marked Removed before it is saved.
 */
using Obberel.DI;
using Obberel.Framework;
using System;
using System.Collections.Generic;
using GaldeZa.DI;
using GaldeZa.Dominio;

namespace GaldeZa.DI.DES_IF
{
    /// <summary>
    /// Adapter for a period row. Its persistence cascades to the child register lists through the
    /// event handlers wired in the parameterless constructor.
    /// </summary>
    public class DesIfPeriodo : TableAdapter
    {
        #region [ Teble Definition ]

        /// <summary>
        /// Holds the table name that the constructor passes to the base adapter.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DesIfPeriodo";
        }

        /// <summary>
        /// Column names as stored in the table. Several differ from the member that holds them:
        /// Tipo_Inti is the column "tipoDeInstituicao" and Prtc_Decl_Ante is "ProtocoloRetificada".
        /// Renaming a value here changes which column the matching field reads and writes.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicio = "DataInicio";
            public static readonly string DataFim = "DataFim";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string Nome = "Nome";
            public static readonly string Tipo_Inti = "tipoDeInstituicao";
            public static readonly string ModuloDaDeclaracao = "ModuloDaDeclaracao";
            public static readonly string TipoDeclaracao = "TipoDeclaracao";
            public static readonly string Prtc_Decl_Ante = "ProtocoloRetificada";
            public static readonly string Tipo_Cnso = "tipoConsolidacao";
            public static readonly string Idn_VersaoDescricao = "Idn_VersaoDescricao";
            public static readonly string Tipo_Arred = "TipoArredondamento";
            public static readonly string Cod_Trib_DesIf = "TributacaoDesIf";
            public static readonly string ContabilidadePropria = "ContabilidadePropria";
            public static readonly string CNPJ_Rep_Rclh = "CNPJResponsavel";
            public static readonly string Motv_Nao_Exig = "MotivoExigibilidade";
            public static readonly string Proc_Motv_Nao_Exig = "SuspensaoExigibilidade";
            public static readonly string Tipo_Depe = "TipoDepe";
            public static readonly string DataInicioBacen = "DataInicioBacen";
            public static readonly string DataFimBacen = "DataFimBacen";
            public static readonly string ValorImposto = "ValorImposto";

            public static readonly string GerarRegistro0200 = "GerarRegistro0200";
            public static readonly string GerarRegistro0300 = "GerarRegistro0300";
            public static readonly string ConsiderarContaCosif0100 = "ConsiderarContaCosif0100";
            public static readonly string ConsiderarContaCosif0430 = "ConsiderarContaCosif0430";
        }

        /// <summary>
        /// Display labels, paired by name with FieldsName. Each field constructor below takes one
        /// entry from each struct, so an entry added to one struct needs its partner in the other.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicio = "Data Inicial";
            public static readonly string DataFim = "Data Final";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string Nome = "Nome";
            public static readonly string Tipo_Inti = "Tipo De Instituição";
            public static readonly string ModuloDaDeclaracao = "Módulo Da Declaração";
            public static readonly string TipoDeclaracao = "TipoDeclaracao";
            public static readonly string Prtc_Decl_Ante = "Protocolo Retificadora";
            public static readonly string Tipo_Cnso = "Tipo de Consolidação";
            public static readonly string Idn_VersaoDescricao = "Versão DESIF";
            public static readonly string Tipo_Arred = "Tipo Arredondamento";
            public static readonly string Cod_Trib_DesIf = "Tributação DesIf";
            public static readonly string ContabilidadePropria = "Contabilidade Própria";
            public static readonly string CNPJ_Rep_Rclh = "CNPJ Responsável";
            public static readonly string Motv_Nao_Exig = "Motivo Exigibilidade";
            public static readonly string Proc_Motv_Nao_Exig = "Suspensão Exigibilidade";
            public static readonly string Tipo_Depe = "Tipo de Dependência";
            public static readonly string DataInicioBacen = "Data Inicio Bacen";
            public static readonly string DataFimBacen = "Data Final Bacen";
            public static readonly string ValorImposto = "ValorImposto";

            public static readonly string GerarRegistro0200 = "Gerar Registro 0200";
            public static readonly string GerarRegistro0300 = "Gerar Registro 0300";
            public static readonly string ConsiderarContaCosif0100 = "Considerar a Conta Cosif no campo 3 PGCC do registro 0100";
            public static readonly string ConsiderarContaCosif0430 = "Considerar a Conta Cosif no campo 4 Sub_Titu do registro 0430";
        }

        #endregion

        #region [ Fields ]

        /// <summary>
        /// Key column. It is the only field built with the extra numeric and boolean arguments. The
        /// handlers copy its value into each child's DesIfPeriodoId.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, FieldsDescription.DataInicio, System.Data.DbType.DateTime);
        private TableAdapterField m_DataFim = new TableAdapterField(FieldsName.DataFim, FieldsDescription.DataFim, System.Data.DbType.DateTime);
        /// <summary>
        /// Text columns are built with a length in place of a DbType. Here Cnpj gets 20 and Nome
        /// gets 60.
        /// </summary>
        private TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, 20);
        private TableAdapterField m_Nome = new TableAdapterField(FieldsName.Nome, FieldsDescription.Nome, 60);
        private TableAdapterField m_Tipo_Inti = new TableAdapterField(FieldsName.Tipo_Inti, FieldsDescription.Tipo_Inti, System.Data.DbType.Int32);
        private TableAdapterField m_ModuloDaDeclaracao = new TableAdapterField(FieldsName.ModuloDaDeclaracao, FieldsDescription.ModuloDaDeclaracao, System.Data.DbType.Int32);
        private TableAdapterField m_TipoDeclaracao = new TableAdapterField(FieldsName.TipoDeclaracao, FieldsDescription.TipoDeclaracao, System.Data.DbType.Int32);
        /// <summary>
        /// Text column of length 30, read and written through the Prtc_Decl_Ante property.
        /// </summary>
        private TableAdapterField m_Prtc_Decl_Ante = new TableAdapterField(FieldsName.Prtc_Decl_Ante, FieldsDescription.Prtc_Decl_Ante, 30);
        private TableAdapterField m_Tipo_Cnso = new TableAdapterField(FieldsName.Tipo_Cnso, FieldsDescription.Tipo_Cnso, System.Data.DbType.Int32);
        private TableAdapterField m_Idn_VersaoDescricao = new TableAdapterField(FieldsName.Idn_VersaoDescricao, FieldsDescription.Idn_VersaoDescricao, 20);
        private TableAdapterField m_Tipo_Arred = new TableAdapterField(FieldsName.Tipo_Arred, FieldsDescription.Tipo_Arred, System.Data.DbType.Int32);
        private TableAdapterField m_Cod_Trib_DesIf = new TableAdapterField(FieldsName.Cod_Trib_DesIf, FieldsDescription.Cod_Trib_DesIf, System.Data.DbType.Int32);
        private TableAdapterField m_ContabilidadePropria = new TableAdapterField(FieldsName.ContabilidadePropria, FieldsDescription.ContabilidadePropria, System.Data.DbType.Boolean);
        private TableAdapterField m_CNPJ_Rep_Rclh = new TableAdapterField(FieldsName.CNPJ_Rep_Rclh, FieldsDescription.CNPJ_Rep_Rclh, 20);
        /// <summary>
        /// Proc_Motv_Nao_Exig is a text field of length 20, while its neighbour Motv_Nao_Exig is an
        /// Int32. The two are separate columns with different types.
        /// </summary>
        private TableAdapterField m_Proc_Motv_Nao_Exig = new TableAdapterField(FieldsName.Proc_Motv_Nao_Exig, FieldsDescription.Proc_Motv_Nao_Exig, 20);
        private TableAdapterField m_Motv_Nao_Exig = new TableAdapterField(FieldsName.Motv_Nao_Exig, FieldsDescription.Motv_Nao_Exig, System.Data.DbType.Int32);
        private TableAdapterField m_Tipo_Depe = new TableAdapterField(FieldsName.Tipo_Depe, FieldsDescription.Tipo_Depe, System.Data.DbType.Int32);
        
        /// <summary>
        /// The Bacen start and end dates are columns of their own, separate from DataInicio and
        /// DataFim.
        /// </summary>
        private TableAdapterField m_DataInicioBacen = new TableAdapterField(FieldsName.DataInicioBacen, FieldsDescription.DataInicioBacen, System.Data.DbType.DateTime);
        private TableAdapterField m_DataFimBacen = new TableAdapterField(FieldsName.DataFimBacen, FieldsDescription.DataFimBacen, System.Data.DbType.DateTime);
        /// <summary>
        /// The only Decimal column. The ValorImposto property reads it through GetDecimal.
        /// </summary>
        private TableAdapterField m_ValorImposto = new TableAdapterField(FieldsName.ValorImposto, FieldsDescription.ValorImposto, System.Data.DbType.Decimal);

        /// <summary>
        /// Four Boolean switches. The constructor gives defaults only to the two GerarRegistro
        /// fields.
        /// </summary>
        private TableAdapterField m_GerarRegistro0200 = new TableAdapterField(FieldsName.GerarRegistro0200, FieldsDescription.GerarRegistro0200, System.Data.DbType.Boolean);
        private TableAdapterField m_GerarRegistro0300 = new TableAdapterField(FieldsName.GerarRegistro0300, FieldsDescription.GerarRegistro0300, System.Data.DbType.Boolean);
        private TableAdapterField m_ConsiderarContaCosif0100 = new TableAdapterField(FieldsName.ConsiderarContaCosif0100, FieldsDescription.ConsiderarContaCosif0100, System.Data.DbType.Boolean);
        private TableAdapterField m_ConsiderarContaCosif0430 = new TableAdapterField(FieldsName.ConsiderarContaCosif0430, FieldsDescription.ConsiderarContaCosif0430, System.Data.DbType.Boolean);

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Builds an empty period. It creates all eight child lists and subscribes the four event
        /// handlers once per instance.
        /// </summary>
        public DesIfPeriodo()
            : base(Definition.TableName, false)
        {
            // The constructor gives both GerarRegistro flags the value 1, so a new period starts
            // with them set. The two ConsiderarContaCosif flags are left without a value.
            m_GerarRegistro0200.Value = 1;
            m_GerarRegistro0300.Value = 1;
            // The lists start empty rather than null, because each handler calls ForEach on them.
            // A period that has never been selected can still be added, updated or removed without
            // a NullReferenceException. Any list assigned through the public setters must likewise
            // not be null when a handler runs.
            desIfRegistro0100 = new List<DesIfRegistro0100>();
            desIfRegistro0200 = new List<DesIfRegistro0200>();
            desIfRegistro0300 = new List<DesIfRegistro0300>();
            desIfRegistro0400 = new List<DesIfRegistro0400>();
            desIfRegistro0410 = new List<DesIfRegistro0410>();
            desIfRegistro0430 = new List<DesIfRegistro0430>();
            desIfRegistro0440 = new List<DesIfRegistro0440>();
            desIfRegistro1000 = new List<DesIfRegistro1000>();
            // The handlers are wired here, so any instance built through this constructor cascades
            // its child saves. The copy constructor also reaches this line through this().
            OnAfterRemove += DesIfPeriodo_OnAfterRemove;
            OnAfterSelect += DesIfPeriodo_OnAfterSelect;
            OnAfterAdd += DesIfPeriodo_OnAfterAdd;
            OnAfterUpdate += DesIfPeriodo_OnAfterUpdate;
        }

        /// <summary>
        /// this() runs first, so the copy gets its own empty child lists and its own handler
        /// subscriptions before CopyBy takes values from periodo.
        /// </summary>
        public DesIfPeriodo(DesIfPeriodo periodo) : this()
        {
            CopyBy(periodo);
        }

        /// <summary>
        /// Runs after the base update. It walks the eight lists in a fixed order, from 0100 through
        /// 1000. For each list it sets every child's DesIfPeriodoId to this period's Id, then
        /// passes the list to SaveLines. Stamping before saving lets a child added to a list
        /// without a period link be saved under this period. Reordering the blocks changes the
        /// order in which child tables are written.
        /// </summary>
        private void DesIfPeriodo_OnAfterUpdate(object sender, TableAdapterEventArgs e)
        {
            // A list that is still empty just passes nothing through ForEach and SaveLines.
            desIfRegistro0100.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro0100);

            desIfRegistro0200.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro0200);

            desIfRegistro0300.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro0300);

            desIfRegistro0400.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro0400);

            desIfRegistro0410.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro0410);

            desIfRegistro0430.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro0430);

            desIfRegistro0440.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro0440);

            desIfRegistro1000.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro1000);
        }

        /// <summary>
        /// Same cascade as the update handler, but it runs after the base add. It reads Id at that
        /// point, so the children receive whatever Id the period holds once its own insert has
        /// finished.
        /// </summary>
        private void DesIfPeriodo_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // Children are stamped only here, after the add, so any DesIfPeriodoId set on them
            // before the add is overwritten with this Id.
            desIfRegistro0100.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro0100);

            desIfRegistro0200.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro0200);

            desIfRegistro0300.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro0300);

            desIfRegistro0400.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro0400);

            desIfRegistro0410.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro0410);

            desIfRegistro0430.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro0430);

            desIfRegistro0440.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro0440);

            desIfRegistro1000.ForEach(c => c.DesIfPeriodoId = Id);
            SaveLines(desIfRegistro1000);
        }

        /// <summary>
        /// Runs after a select. It replaces each list with the rows whose DesIfPeriodoId equals
        /// this Id. For example, selecting the period with Id 7 loads every register row of each of
        /// the eight types whose DesIfPeriodoId is 7. Any children held in the old lists are
        /// dropped, including ones not yet saved.
        /// </summary>
        private void DesIfPeriodo_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            // Each query filters on the child type's own FieldsName.DesIfPeriodoId column, paired
            // with this period's Id.
            desIfRegistro0100 = DBGaldeZa.GetAll<DesIfRegistro0100>(new KeyValuePair<string, object>(DesIfRegistro0100.FieldsName.DesIfPeriodoId, Id));
            desIfRegistro0200 = DBGaldeZa.GetAll<DesIfRegistro0200>(new KeyValuePair<string, object>(DesIfRegistro0200.FieldsName.DesIfPeriodoId, Id));
            desIfRegistro0300 = DBGaldeZa.GetAll<DesIfRegistro0300>(new KeyValuePair<string, object>(DesIfRegistro0300.FieldsName.DesIfPeriodoId, Id));
            desIfRegistro0400 = DBGaldeZa.GetAll<DesIfRegistro0400>(new KeyValuePair<string, object>(DesIfRegistro0400.FieldsName.DesIfPeriodoId, Id));
            desIfRegistro0410 = DBGaldeZa.GetAll<DesIfRegistro0410>(new KeyValuePair<string, object>(DesIfRegistro0410.FieldsName.DesIfPeriodoId, Id));
            desIfRegistro0430 = DBGaldeZa.GetAll<DesIfRegistro0430>(new KeyValuePair<string, object>(DesIfRegistro0430.FieldsName.DesIfPeriodoId, Id));
            desIfRegistro0440 = DBGaldeZa.GetAll<DesIfRegistro0440>(new KeyValuePair<string, object>(DesIfRegistro0440.FieldsName.DesIfPeriodoId, Id));
            desIfRegistro1000 = DBGaldeZa.GetAll<DesIfRegistro1000>(new KeyValuePair<string, object>(DesIfRegistro1000.FieldsName.DesIfPeriodoId, Id));
        }

        /// <summary>
        /// Runs after the base remove. For each list in the same order as the other handlers, it
        /// stamps the children with this Id, marks the whole list Removed with SetState, then saves
        /// it. Only children present in the lists are handled. Rows that exist in the table but
        /// were never loaded, for example because this instance was never selected, are not passed
        /// to SaveLines here.
        /// </summary>
        private void DesIfPeriodo_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            desIfRegistro0100.ForEach(c => c.DesIfPeriodoId = Id);
            // SetState is called on the list after the Id stamp and before SaveLines, so the save
            // sees every child in the Removed state.
            desIfRegistro0100.SetState(eState.Removed);
            SaveLines(desIfRegistro0100);

            desIfRegistro0200.ForEach(c => c.DesIfPeriodoId = Id);
            desIfRegistro0200.SetState(eState.Removed);
            SaveLines(desIfRegistro0200);

            desIfRegistro0300.ForEach(c => c.DesIfPeriodoId = Id);
            desIfRegistro0300.SetState(eState.Removed);
            SaveLines(desIfRegistro0300);

            desIfRegistro0400.ForEach(c => c.DesIfPeriodoId = Id);
            desIfRegistro0400.SetState(eState.Removed);
            SaveLines(desIfRegistro0400);

            desIfRegistro0410.ForEach(c => c.DesIfPeriodoId = Id);
            desIfRegistro0410.SetState(eState.Removed);
            SaveLines(desIfRegistro0410);

            desIfRegistro0430.ForEach(c => c.DesIfPeriodoId = Id);
            desIfRegistro0430.SetState(eState.Removed);
            SaveLines(desIfRegistro0430);

            desIfRegistro0440.ForEach(c => c.DesIfPeriodoId = Id);
            desIfRegistro0440.SetState(eState.Removed);
            SaveLines(desIfRegistro0440);

            desIfRegistro1000.ForEach(c => c.DesIfPeriodoId = Id);
            desIfRegistro1000.SetState(eState.Removed);
            SaveLines(desIfRegistro1000);
        }


        #endregion

        #region [ Public Fields ]

        /// <summary>
        /// Primary key. The after-add, after-update and after-remove handlers read it to link
        /// children, and the after-select handler uses it to filter them.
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

        public DateTime DataInicio
        {
            get { return m_DataInicio.GetDateTime(); }
            set { m_DataInicio.Value = value; }
        }

        public DateTime DataFim
        {
            get { return m_DataFim.GetDateTime(); }
            set { m_DataFim.Value = value; }
        }

        public string Nome
        {
            get { return m_Nome.GetString(); }
            set { m_Nome.Value = value; }
        }

        public string Cnpj
        {
            get { return m_Cnpj.GetString(); }
            set { m_Cnpj.Value = value; }
        }

        /// <summary>
        /// Stored in the column "tipoDeInstituicao".
        /// </summary>
        public int Tipo_Inti
        {
            get { return m_Tipo_Inti.GetInt32(); }
            set { m_Tipo_Inti.Value = value; }
        }

        public int ModuloDaDeclaracao
        {
            get { return m_ModuloDaDeclaracao.GetInt32(); }
            set { m_ModuloDaDeclaracao.Value = value; }
        }

        /// <summary>
        /// Casts the stored integer to the enum without checking it. A number with no matching
        /// member comes back as an unnamed enum value, not as an error. The property is read-only;
        /// set ModuloDaDeclaracao to change it.
        /// </summary>
        public DesIfModulodaDeclaracaoEnum ModuloDaDeclaracaoEnum
        {
            get { return (DesIfModulodaDeclaracaoEnum)ModuloDaDeclaracao; }
        }

        public int TipoDeclaracao
        {
            get { return m_TipoDeclaracao.GetInt32(); }
            set { m_TipoDeclaracao.Value = value; }
        }
        /// <summary>
        /// Read-only enum view of TipoDeclaracao, cast the same unchecked way.
        /// </summary>
        public DesIfTipoDeclaracaoEnum TipoDeclaracaoEnum
        {
            get { return (DesIfTipoDeclaracaoEnum)TipoDeclaracao; }
        }

        /// <summary>
        /// Both GerarRegistro getters read through GetBoolean a field that the constructor filled
        /// with the value 1.
        /// </summary>
        public bool GerarRegistro0200
        {
            get { return m_GerarRegistro0200.GetBoolean(); }
            set { m_GerarRegistro0200.Value = value; }
        }
        public bool GerarRegistro0300
        {
            get { return m_GerarRegistro0300.GetBoolean(); }
            set { m_GerarRegistro0300.Value = value; }
        }
        public bool ConsiderarContaCosif0100
        {
            get { return m_ConsiderarContaCosif0100.GetBoolean(); }
            set { m_ConsiderarContaCosif0100.Value = value; }
        }
        public bool ConsiderarContaCosif0430
        {
            get { return m_ConsiderarContaCosif0430.GetBoolean(); }
            set { m_ConsiderarContaCosif0430.Value = value; }
        }

        /// <summary>
        /// Stored in the column "ProtocoloRetificada", length 30.
        /// </summary>
        public string Prtc_Decl_Ante
        {
            get { return m_Prtc_Decl_Ante.GetString(); }
            set { m_Prtc_Decl_Ante.Value = value; }
        }
        public int Tipo_Cnso
        {
            get { return m_Tipo_Cnso.GetInt32(); }
            set { m_Tipo_Cnso.Value = value; }
        }
        /// <summary>
        /// Read-only enum view of Tipo_Cnso. The stored integer is cast with no range check.
        /// </summary>
        public DesIfTipoConsolidacaoEnum TipoConsolidacaoEnum
        {
            get { return (DesIfTipoConsolidacaoEnum)Tipo_Cnso; }
        }
        public string Idn_VersaoDescricao
        {
            get { return m_Idn_VersaoDescricao.GetString(); }
            set { m_Idn_VersaoDescricao.Value = value; }
        }
        public int Tipo_Arred
        {
            get { return m_Tipo_Arred.GetInt32(); }
            set { m_Tipo_Arred.Value = value; }
        }
        /// <summary>
        /// Read-only enum view of Tipo_Arred, cast the same unchecked way.
        /// </summary>
        public DesIfTipoArredondamentoEnum TipoArredondamentoEnum
        {
            get { return (DesIfTipoArredondamentoEnum)Tipo_Arred; }
        }

        public int Cod_Trib_DesIf
        {
            get { return m_Cod_Trib_DesIf.GetInt32(); }
            set { m_Cod_Trib_DesIf.Value = value; }
        }
        public bool ContabilidadePropria
        {
            get { return m_ContabilidadePropria.GetBoolean(); }
            set { m_ContabilidadePropria.Value = value; }
        }
        /// <summary>
        /// Stored in the column "CNPJResponsavel", length 20.
        /// </summary>
        public string CNPJ_Rep_Rclh
        {
            get { return m_CNPJ_Rep_Rclh.GetString(); }
            set { m_CNPJ_Rep_Rclh.Value = value; }
        }
        /// <summary>
        /// Text column "SuspensaoExigibilidade". Its partner Motv_Nao_Exig below stores the integer
        /// column "MotivoExigibilidade".
        /// </summary>
        public string Proc_Motv_Nao_Exig
        {
            get { return m_Proc_Motv_Nao_Exig.GetString(); }
            set { m_Proc_Motv_Nao_Exig.Value = value; }
        }
        public int Motv_Nao_Exig
        {
            get { return m_Motv_Nao_Exig.GetInt32(); }
            set { m_Motv_Nao_Exig.Value = value; }
        }
        public int Tipo_Depe
        {
            get { return m_Tipo_Depe.GetInt32(); }
            set { m_Tipo_Depe.Value = value; }
        }


        /// <summary>
        /// Separate from DataInicio and DataFim; each date pair has its own columns.
        /// </summary>
        public DateTime DataInicioBacen
        {
            get { return m_DataInicioBacen.GetDateTime(); }
            set { m_DataInicioBacen.Value = value; }
        }
        public DateTime DataFimBacen
        {
            get { return m_DataFimBacen.GetDateTime(); }
            set { m_DataFimBacen.Value = value; }
        }
        public decimal ValorImposto
        {
            get { return m_ValorImposto.GetDecimal(); }
            set { m_ValorImposto.Value = value; }
        }
        
        /// <summary>
        /// Child register rows of this period. The constructor sets them to empty lists and the
        /// after-select handler replaces them. The add, update and remove handlers save their
        /// contents.
        /// </summary>
        public List<DesIfRegistro0100> desIfRegistro0100 { get; set; }
        public List<DesIfRegistro0200> desIfRegistro0200 { get; set; }
        public List<DesIfRegistro0300> desIfRegistro0300 { get; set; }
        public List<DesIfRegistro0400> desIfRegistro0400 { get; set; }
        public List<DesIfRegistro0410> desIfRegistro0410 { get; set; }
        public List<DesIfRegistro0430> desIfRegistro0430 { get; set; }
        public List<DesIfRegistro0440> desIfRegistro0440 { get; set; }
        /// <summary>
        /// The 1000 list is always the last one stamped and saved in each handler.
        /// </summary>
        public List<DesIfRegistro1000> desIfRegistro1000 { get; set; }
        
        #endregion
    }
}
