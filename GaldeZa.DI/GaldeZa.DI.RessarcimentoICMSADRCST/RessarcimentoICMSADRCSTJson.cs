/*
 * Represents one header record of a table-backed entity. Each column is a TableAdapterField, and
 * typed properties read and write those fields. Five child lists hang off the header and are
 * linked to it through their RessarcimentoADRCSTId. Handlers wired in the constructor keep the
 * children in step with the header. After a select the lists are reloaded by ID, and after an add
 * or update each child is stamped with the header ID and passed to SaveLines. A remove reloads the
 * children in OnBeforeRemove and then marks them Removed and saves them in OnAfterRemove, so those
 * two handlers depend on running in that order.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using GaldeZa.DI.BlocoK;
using GaldeZa.DI.RessarcimentoICMSADRCST;
using GaldeZa.Dominio.Enum;
using TaxOne.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
    /// <summary>
    /// The base constructor receives the string "RessarcimentoIcmsADRCST" and false. Every column
    /// below is a field instance owned by this object, so each header instance carries its own
    /// values.
    /// </summary>
    public class RessarcimentoIcmsADRCST : TableAdapter
    {
        /// <summary>
        /// Column names passed to the TableAdapterField constructors below. The string values, not
        /// the member names, are what the fields carry, so CNPJCD is "CnpjCD" and CodRegimeEspecial
        /// is "CodRegEspecial".
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string RessarcimentoStStatusId = "RessarcimentoStStatusId";
            public static readonly string FinalidadeArquivoId = "FinalidadeArquivoId";
            public static readonly string PeriodoId = "PeriodoId";
            public static readonly string DataBuscaInicial = "DataBuscaInicial";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string Usuario = "Usuario";
            public static readonly string DataCriacao = "DataCriacao";
            public static readonly string DefineOpcaoCD = "DefineOpcaoCD";
            public static readonly string OpcaoRG1200 = "OpcaoRG1200";
            public static readonly string OpcaoRG1300 = "OpcaoRG1300";
            public static readonly string OpcaoRG1400 = "OpcaoRG1400";
            public static readonly string OpcaoRG1500 = "OpcaoRG1500";
            public static readonly string CodRespRetIcmsSt = "CodRespRetIcmsSt";
            public static readonly string EntidadeIdCD = "EntidadeIdCD";
            public static readonly string CNPJCD = "CnpjCD";
            public static readonly string IECD = "IECD";
            public static readonly string CodRegimeEspecial = "CodRegEspecial";
            public static readonly string DefCodBarraReg1000 = "DefCodBarraReg1000";
            public static readonly string InventarioFiscalId = "InventarioFiscalId";
            public static readonly string ROTSt = "ROTSt";
        }

        /// <summary>
        /// Display labels paired with the column names. Some are readable text, while others repeat
        /// the column name unchanged, such as FinalidadeArquivoId, DefineOpcaoCD and
        /// DefCodBarraReg1000.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string FinalidadeArquivoId = "FinalidadeArquivoId";
            public static readonly string RessarcimentoStStatusId = "Status";
            public static readonly string PeriodoId = "Período";
            public static readonly string DataBuscaInicial = "DataBuscaInicial";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string Usuario = "Usuário";
            public static readonly string DataCriacao = "Data Criação";
            public static readonly string DefineOpcaoCD = "DefineOpcaoCD";
            public static readonly string OpcaoRG1200 = "Opcao RG1200";
            public static readonly string OpcaoRG1300 = "Opcao RG1300";
            public static readonly string OpcaoRG1400 = "Opcao RG1400";
            public static readonly string OpcaoRG1500 = "Opcao RG1500";
            public static readonly string CodRespRetIcmsSt = "Cod. Resp. Retenção ICMS-ST";
            public static readonly string EntidadeIdCD = "Centro de Distribuição";
            public static readonly string CNPJCD = "CNPJ do Centro de Distribuição";
            public static readonly string IECD = "Inscrição Estadual do Centro de Distribuição";
            public static readonly string CodRegimeEspecial = "Código do Regime Especial";
            public static readonly string DefCodBarraReg1000 = "DefCodBarraReg1000";
            public static readonly string InventarioFiscalId = "Nº Inventário Fiscal";
            public static readonly string ROTSt = "ROT ST";
        }

        /// <summary>
        /// ID is the only field built with the longer constructor, which takes extra numeric and
        /// boolean arguments. Every other field passes just a name, a label and either a DbType or
        /// a number.
        /// </summary>
        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);
        TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        TableAdapterField m_FinalidadeArquivoId = new TableAdapterField(FieldsName.FinalidadeArquivoId, FieldsDescription.FinalidadeArquivoId, System.Data.DbType.Int32);
        TableAdapterField m_RessarcimentoStStatusId = new TableAdapterField(FieldsName.RessarcimentoStStatusId, FieldsDescription.RessarcimentoStStatusId, System.Data.DbType.Int32);
        TableAdapterField m_PeriodoId = new TableAdapterField(FieldsName.PeriodoId, FieldsDescription.PeriodoId, System.Data.DbType.Int32);
        TableAdapterField m_DataBuscaInicial = new TableAdapterField(FieldsName.DataBuscaInicial, FieldsDescription.DataBuscaInicial, System.Data.DbType.DateTime);
        TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, System.Data.DbType.DateTime);
        TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, System.Data.DbType.DateTime);
        /// <summary>
        /// Fields read through GetString use the overload that takes a number in place of a DbType:
        /// Usuario here, and CNPJCD, IECD, CodRegEspecial and DefCodBarraReg1000 below, with 50,
        /// 20, 200, 10 and 1.
        /// </summary>
        TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, 50);
        TableAdapterField m_DataCriacao = new TableAdapterField(FieldsName.DataCriacao, FieldsDescription.DataCriacao, System.Data.DbType.DateTime);
        TableAdapterField m_DefineOpcaoCD = new TableAdapterField(FieldsName.DefineOpcaoCD, FieldsDescription.DefineOpcaoCD, System.Data.DbType.Boolean);
        TableAdapterField m_OpcaoRG1200 = new TableAdapterField(FieldsName.OpcaoRG1200, FieldsDescription.OpcaoRG1200, System.Data.DbType.Int32);
        TableAdapterField m_OpcaoRG1300 = new TableAdapterField(FieldsName.OpcaoRG1300, FieldsDescription.OpcaoRG1300, System.Data.DbType.Int32);
        TableAdapterField m_OpcaoRG1400 = new TableAdapterField(FieldsName.OpcaoRG1400, FieldsDescription.OpcaoRG1400, System.Data.DbType.Int32);
        TableAdapterField m_OpcaoRG1500 = new TableAdapterField(FieldsName.OpcaoRG1500, FieldsDescription.OpcaoRG1500, System.Data.DbType.Int32);
        TableAdapterField m_EntidadeIdCD = new TableAdapterField(FieldsName.EntidadeIdCD, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        TableAdapterField m_CNPJCD = new TableAdapterField(FieldsName.CNPJCD, FieldsDescription.CNPJCD, 20);
        TableAdapterField m_IECD = new TableAdapterField(FieldsName.IECD, FieldsDescription.IECD, 200);
        TableAdapterField m_CodRegEspecial = new TableAdapterField(FieldsName.CodRegimeEspecial, FieldsDescription.CodRegimeEspecial, 10);
        TableAdapterField m_DefCodBarraReg1000 = new TableAdapterField(FieldsName.DefCodBarraReg1000, FieldsDescription.DefCodBarraReg1000, 1);
        TableAdapterField m_InventarioFiscalId = new TableAdapterField(FieldsName.InventarioFiscalId, FieldsDescription.InventarioFiscalId, System.Data.DbType.Int32);
        /// <summary>
        /// This backing field uses an underscore prefix unlike its neighbours. The property
        /// exposing it is CodRespRetIcmsST, with a capital T, while the column string is
        /// CodRespRetIcmsSt.
        /// </summary>
        TableAdapterField _CodRespRetIcmsSt = new TableAdapterField(FieldsName.CodRespRetIcmsSt, FieldsDescription.CodRespRetIcmsSt, System.Data.DbType.Int32);
        TableAdapterField m_ROTSt = new TableAdapterField(FieldsName.ROTSt, FieldsDescription.ROTSt, System.Data.DbType.Boolean);

        /// <summary>
        /// The five child lists start empty so that OnAfterAdd and OnAfterUpdate can call ForEach
        /// on a new header that was never selected. OnAfterSelect and OnBeforeRemove replace them
        /// with whatever GetAll returns.
        /// </summary>
        public List<RessarcimentoADRCSTEntrada> RessarcimentoEntradas { get; set; } = new List<RessarcimentoADRCSTEntrada>();
        public List<RessarcimentoADRCSTDevolucaoEntrada> RessarcimentoDevolucoesEntradas { get; set; } = new List<RessarcimentoADRCSTDevolucaoEntrada>();
        public List<RessarcimentoADRCSTSaida> RessarcimentoSaidas { get; set; } = new List<RessarcimentoADRCSTSaida>();
        public List<RessarcimentoADRCSTDevolucaoSaida> RessarcimentoDevolucoesSaidas { get; set; } = new List<RessarcimentoADRCSTDevolucaoSaida>();
        public List<MovimentoADRCSTEntrada> MovimentosADRCSTEntradas { get; set; } = new List<MovimentoADRCSTEntrada>();  
        #region Tratamento de Eventos

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public RessarcimentoIcmsADRCST() : base("RessarcimentoIcmsADRCST", false)
        {
            // All seven handlers are attached here, once per instance. The Before handlers for add
            // and update are attached even though their bodies are empty.
            this.OnBeforeAdd += new TableAdapterEventHandler(RessarcimentoIcmsADRCST_OnBeforeAdd);
            this.OnAfterAdd += new TableAdapterEventHandler(RessarcimentoIcmsADRCST_OnAfterAdd);
            this.OnAfterSelect += new TableAdapterEventHandler(RessarcimentoIcmsADRCST_OnAfterSelect);
            this.OnBeforeUpdate += new TableAdapterEventHandler(RessarcimentoIcmsADRCST_OnBeforeUpdate);
            this.OnAfterUpdate += new TableAdapterEventHandler(RessarcimentoIcmsADRCST_OnAfterUpdate);
            this.OnBeforeRemove += new TableAdapterEventHandler(RessarcimentoIcmsADRCST_OnBeforeRemove);
            this.OnAfterRemove += new TableAdapterEventHandler(RessarcimentoIcmsADRCST_OnAfterRemove);
        }

        /// <summary>
        /// Relies on OnBeforeRemove having just reloaded each list from the database, so the
        /// children marked Removed and saved are the stored ones rather than what was in memory.
        /// Lists are handled in the same order as in every other handler: entradas, devoluções de
        /// entradas, saídas, devoluções de saídas, then movimentos.
        /// </summary>
        void RessarcimentoIcmsADRCST_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            RessarcimentoEntradas.SetState(eState.Removed);
            SaveLines(RessarcimentoEntradas);

            RessarcimentoDevolucoesEntradas.SetState(eState.Removed);
            SaveLines(RessarcimentoDevolucoesEntradas);

            RessarcimentoSaidas.SetState(eState.Removed);
            SaveLines(RessarcimentoSaidas);

            RessarcimentoDevolucoesSaidas.SetState(eState.Removed);
            SaveLines(RessarcimentoDevolucoesSaidas);

            MovimentosADRCSTEntradas.SetState(eState.Removed);
            SaveLines(MovimentosADRCSTEntradas);
        }

        /// <summary>
        /// Replaces each in-memory list with the rows whose RessarcimentoADRCSTId equals this
        /// header's ID, then passes each one straight to SaveLines before the header itself is
        /// removed. For example, with ID 42 all five queries ask for rows whose
        /// RessarcimentoADRCSTId is 42, and any unsaved children held before the call are dropped.
        /// </summary>
        void RessarcimentoIcmsADRCST_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            RessarcimentoEntradas = DBTaxOne.GetAll<RessarcimentoADRCSTEntrada>(new KeyValuePair<string, object>(RessarcimentoADRCSTEntrada.FieldsName.RessarcimentoADRCSTId, ID));
            SaveLines(RessarcimentoEntradas);

            RessarcimentoDevolucoesEntradas = DBTaxOne.GetAll<RessarcimentoADRCSTDevolucaoEntrada>(new KeyValuePair<string, object>(RessarcimentoADRCSTDevolucaoEntrada.FieldsName.RessarcimentoADRCSTId, ID));
            SaveLines(RessarcimentoDevolucoesEntradas);

            RessarcimentoSaidas = DBTaxOne.GetAll<RessarcimentoADRCSTSaida>(new KeyValuePair<string, object>(RessarcimentoADRCSTSaida.FieldsName.RessarcimentoADRCSTId, ID));
            SaveLines(RessarcimentoSaidas);

            RessarcimentoDevolucoesSaidas = DBTaxOne.GetAll<RessarcimentoADRCSTDevolucaoSaida>(new KeyValuePair<string, object>(RessarcimentoADRCSTDevolucaoSaida.FieldsName.RessarcimentoADRCSTId, ID));
            SaveLines(RessarcimentoDevolucoesSaidas);

            MovimentosADRCSTEntradas = DBTaxOne.GetAll<MovimentoADRCSTEntrada>(new KeyValuePair<string, object>(MovimentoADRCSTEntrada.FieldsName.RessarcimentoADRCSTId, ID));
            SaveLines(MovimentosADRCSTEntradas);
        }

        /// <summary>
        /// Same steps as OnAfterAdd. Every child in each list gets RessarcimentoADRCSTId set to the
        /// current ID before SaveLines, so children added to a list since the last select are
        /// linked to this header. Only what the lists currently hold is stamped and saved.
        /// </summary>
        void RessarcimentoIcmsADRCST_OnAfterUpdate(object sender, TableAdapterEventArgs e)
        {
            RessarcimentoEntradas.ForEach(c => c.RessarcimentoADRCSTId = ID);
            SaveLines(RessarcimentoEntradas);

            RessarcimentoDevolucoesEntradas.ForEach(c => c.RessarcimentoADRCSTId = ID);
            SaveLines(RessarcimentoDevolucoesEntradas);

            RessarcimentoSaidas.ForEach(c => c.RessarcimentoADRCSTId = ID);
            SaveLines(RessarcimentoSaidas);

            RessarcimentoDevolucoesSaidas.ForEach(c => c.RessarcimentoADRCSTId = ID);
            SaveLines(RessarcimentoDevolucoesSaidas);

            MovimentosADRCSTEntradas.ForEach(c => c.RessarcimentoADRCSTId = ID);
            SaveLines(MovimentosADRCSTEntradas);
        }

        /// <summary>
        /// Reloads all five lists by ID after the header is read, discarding any unsaved in-memory
        /// entries. Later add, update or remove handlers then work on these freshly loaded lists.
        /// </summary>
        void RessarcimentoIcmsADRCST_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            RessarcimentoEntradas = DBTaxOne.GetAll<RessarcimentoADRCSTEntrada>(new KeyValuePair<string, object>(RessarcimentoADRCSTEntrada.FieldsName.RessarcimentoADRCSTId, ID));
            RessarcimentoDevolucoesEntradas = DBTaxOne.GetAll<RessarcimentoADRCSTDevolucaoEntrada>(new KeyValuePair<string, object>(RessarcimentoADRCSTDevolucaoEntrada.FieldsName.RessarcimentoADRCSTId, ID));
            RessarcimentoSaidas = DBTaxOne.GetAll<RessarcimentoADRCSTSaida>(new KeyValuePair<string, object>(RessarcimentoADRCSTSaida.FieldsName.RessarcimentoADRCSTId, ID));
            RessarcimentoDevolucoesSaidas = DBTaxOne.GetAll<RessarcimentoADRCSTDevolucaoSaida>(new KeyValuePair<string, object>(RessarcimentoADRCSTDevolucaoSaida.FieldsName.RessarcimentoADRCSTId, ID));
            MovimentosADRCSTEntradas = DBTaxOne.GetAll<MovimentoADRCSTEntrada>(new KeyValuePair<string, object>(MovimentoADRCSTEntrada.FieldsName.RessarcimentoADRCSTId, ID));
        }

        /// <summary>
        /// Attached in the constructor but empty, so nothing is checked or prepared before an
        /// update.
        /// </summary>
        void RessarcimentoIcmsADRCST_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
        }

        /// <summary>
        /// Runs after the header has been added, so each child is stamped with the ID the header
        /// holds at that point. Children are saved only after the header, never before it.
        /// </summary>
        void RessarcimentoIcmsADRCST_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {

            RessarcimentoEntradas.ForEach(c => c.RessarcimentoADRCSTId = ID);
            SaveLines(RessarcimentoEntradas);

            RessarcimentoDevolucoesEntradas.ForEach(c => c.RessarcimentoADRCSTId = ID);
            SaveLines(RessarcimentoDevolucoesEntradas);

            RessarcimentoSaidas.ForEach(c => c.RessarcimentoADRCSTId = ID);
            SaveLines(RessarcimentoSaidas);

            RessarcimentoDevolucoesSaidas.ForEach(c => c.RessarcimentoADRCSTId = ID);
            SaveLines(RessarcimentoDevolucoesSaidas);

            MovimentosADRCSTEntradas.ForEach(c => c.RessarcimentoADRCSTId = ID);
            SaveLines(MovimentosADRCSTEntradas);
        }

        /// <summary>
        /// Attached in the constructor but empty, so no check runs before an add.
        /// </summary>
        void RessarcimentoIcmsADRCST_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
        }

        /// <summary>
        /// Loads every RessarcimentoIcmsADRCST record and throws if any shares this record's
        /// EntidadeId, DataInicial and DataFinal and also has status Fechado. For example, with
        /// EntidadeId 7 and a period from 1 to 31 March, a stored record for entity 7 and that same
        /// period with status Fechado raises the exception. A stored record with another status, or
        /// with a period ending on 30 March, does not. DateTime equality includes the time part, so
        /// dates must match exactly.
        /// </summary>
        void VerificaExisteRessarcimentoEntidadePeriodo()
        {
            if (DBTaxOne.GetAll<RessarcimentoIcmsADRCST>().Exists(c => c.EntidadeId == EntidadeId && c.DataInicial == DataInicial && c.DataFinal == DataFinal && c.RessarcimentoStStatusEnum == RessarcimentoICMSADRCSTStatusEnum.Fechado))
                throw new Exception(string.Format("Já existe um Ressarcimento para esta entidade e período !"));
        }

        #endregion Tratamento de Eventos

        #region Propriedades

        /// <summary>
        /// Each property reads its field through the matching GetInt32, GetDateTime, GetString or
        /// GetBoolean and writes by assigning Value, so the properties and fields hold the same
        /// data. ID is also the value every child handler filters by and stamps onto children.
        /// </summary>
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }
        public int RessarcimentoStStatusId
        {
            get { return m_RessarcimentoStStatusId.GetInt32(); }
            set { m_RessarcimentoStStatusId.Value = value; }
        }
        /// <summary>
        /// Enum view over RessarcimentoStStatusId. The getter casts the stored int, so a number
        /// with no matching member still comes back as an enum value without error. The setter
        /// converts back with To&lt;int&gt;. The duplicate check compares this value against
        /// Fechado.
        /// </summary>
        public RessarcimentoICMSADRCSTStatusEnum RessarcimentoStStatusEnum
        {
            get { return (RessarcimentoICMSADRCSTStatusEnum)RessarcimentoStStatusId; }
            set { RessarcimentoStStatusId = value.To<int>(); }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public int FinalidadeArquivoId
        {
            get { return m_FinalidadeArquivoId.GetInt32(); }
            set { m_FinalidadeArquivoId.Value = value; }
        }
        /// <summary>
        /// Same pattern as RessarcimentoStStatusEnum, applied to FinalidadeArquivoId. The lowercase
        /// name is the spelling callers must use.
        /// </summary>
        public RessarcimentoICMSADRCSTFinalidadeEnum ressarcimentoStFinalidadeEnum
        {
            get { return (RessarcimentoICMSADRCSTFinalidadeEnum)FinalidadeArquivoId; }
            set { FinalidadeArquivoId = value.To<int>(); }
        }

        public int PeriodoId
        {
            get { return m_PeriodoId.GetInt32(); }
            set { m_PeriodoId.Value = value; }
        }

        /// <summary>
        /// Stored in its own column, separate from DataInicial. Nothing in this class relates the
        /// two dates.
        /// </summary>
        public DateTime DataBuscaInicial
        {
            get { return m_DataBuscaInicial.GetDateTime(); }
            set { m_DataBuscaInicial.Value = value; }
        }

        /// <summary>
        /// DataInicial and DataFinal, together with EntidadeId, are the values the duplicate check
        /// compares against every stored record.
        /// </summary>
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

        public string Usuario
        {
            get { return m_Usuario.GetString(); }
            set { m_Usuario.Value = value; }
        }

        public DateTime DataCriacao
        {
            get { return m_DataCriacao.GetDateTime(); }
            set { m_DataCriacao.Value = value; }
        }

        /// <summary>
        /// A boolean column, whereas the OpcaoRG fields below are plain ints with no enum view.
        /// </summary>
        public bool DefineOpcaoCD
        {
            get { return m_DefineOpcaoCD.GetBoolean(); }
            set { m_DefineOpcaoCD.Value = value; }
        }

        public int OpcaoRG1200
        {
            get { return m_OpcaoRG1200.GetInt32(); }
            set { m_OpcaoRG1200.Value = value; }
        }

        public int OpcaoRG1300
        {
            get { return m_OpcaoRG1300.GetInt32(); }
            set { m_OpcaoRG1300.Value = value; }
        }

        public int OpcaoRG1400
        {
            get { return m_OpcaoRG1400.GetInt32(); }
            set { m_OpcaoRG1400.Value = value; }
        }

        public int OpcaoRG1500
        {
            get { return m_OpcaoRG1500.GetInt32(); }
            set { m_OpcaoRG1500.Value = value; }
        }

        /// <summary>
        /// EntidadeIdCD, CNPJCD and IECD are independent columns; setting one does not fill the
        /// others.
        /// </summary>
        public int EntidadeIdCD
        {
            get { return m_EntidadeIdCD.GetInt32(); }
            set { m_EntidadeIdCD.Value = value; }
        }

        public string CNPJCD
        {
            get { return m_CNPJCD.GetString(); }
            set { m_CNPJCD.Value = value; }
        }

        public string IECD
        {
            get { return m_IECD.GetString(); }
            set { m_IECD.Value = value; }
        }

        public string CodRegEspecial
        {
            get { return m_CodRegEspecial.GetString(); }
            set { m_CodRegEspecial.Value = value; }
        }

        /// <summary>
        /// Stored as text, with the number 1 passed to its field, unlike the option columns above,
        /// which are Int32 or Boolean.
        /// </summary>
        public string DefCodBarraReg1000
        {
            get { return m_DefCodBarraReg1000.GetString(); }
            set { m_DefCodBarraReg1000.Value = value; }
        }

        public int InventarioFiscalId
        {
            get { return m_InventarioFiscalId.GetInt32(); }
            set { m_InventarioFiscalId.Value = value; }
        }

        /// <summary>
        /// The property name ends in ST while its field and column end in St, so callers must use
        /// this exact spelling.
        /// </summary>
        public int CodRespRetIcmsST
        {
            get { return _CodRespRetIcmsSt.GetInt32(); }
            set { _CodRespRetIcmsSt.Value = value; }
        }

        /// <summary>
        /// Boolean like DefineOpcaoCD, read through GetBoolean and written by assigning Value.
        /// </summary>
        public bool ROTSt
        {
            get { return m_ROTSt.GetBoolean(); }
            set { m_ROTSt.Value = value; }
        }
     

        #endregion Propriedades
    }
}
