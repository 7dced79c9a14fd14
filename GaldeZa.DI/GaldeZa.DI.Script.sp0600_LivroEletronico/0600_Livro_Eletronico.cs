/*
 * Declares a settings table record for an electronic book run and a procedure wrapper, sp0700_LVE,
 * that turns the procedure's output into a text file, followed by a run of bare wrappers.
 * sp0700_LVE fills Computador and Usuario when it is built. The caller sets Entidade, the dates,
 * Substituto, BlocoH, InventarioFiscalId and a target folder in Directory, then calls Execute.
 * Execute runs the base procedure and writes the lines to a file in one of two ways, depending on
 * the connection's IsHana flag. Afterwards Directory holds the full path of the written file.
 */
using System;
using System.Data;
using System.Text;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.Sped.Tabelas;
using GaldeZa.DI.Sped.Tabelas.FiscalEletronico;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Dominio.Fiscal.Documentos;
using GaldeZa.Dominio.Util;
using TaxOne.Infra.Context;
using Obberel.DI;
using Obberel.DI.B1.Helpers;
using Obberel.DI.B1.Users;
using Obberel.Framework;
using TaxOne.Tipos;

namespace GaldeZa.DI.Script.sp0600_LivroEletronico
{
    #region Definição de Tabelas
    /// <summary>
    /// Maps the LivroEletronicoSetting table. Each private field couples a column name from
    /// FieldsName, a label from FieldsDescription and a DbType, and each public property reads or
    /// writes that field's Value.
    /// </summary>
    public class LivroEletronicoSetting : TableAdapter
    {
        #region "TableAdapter - LivroEletronicoSetting"

        public struct Definition
        {
            public static readonly string TableName = "LivroEletronicoSetting";
        }

        #endregion

        #region "FieldsName - LivroEletronicoSetting"

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string FinalidadeArquivoId = "FinalidadeArquivoId";
            public static readonly string BlocoH = "BlocoH";
            public static readonly string DataInventario = "DataInventario";
            public static readonly string InventarioFiscalId = "InventarioFiscalId";
        }
        #endregion

        #region "FieldsDescriptions - LivroEletronicoSetting"

        /// <summary>
        /// FinalidadeArquivoId is labelled "Substituto", the same name sp0700_LVE uses for the
        /// parameter behind its own FinalidadeArquivoEnum.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string FinalidadeArquivoId = "Substituto";
            public static readonly string BlocoH = "Bloco H";
            public static readonly string DataInventario = "Data do Inventário";
            public static readonly string InventarioFiscalId = "Codigo Inventário Fiscal";
        }
        #endregion




        /// <summary>
        /// Id is the only field flagged as primary key and auto-increment.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, primaryKey: true, autoIncrement: true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField m_FinalidadeArquivoId = new TableAdapterField(FieldsName.FinalidadeArquivoId, FieldsDescription.FinalidadeArquivoId, DbType.Int16);
        private TableAdapterField m_BlocoH = new TableAdapterField(FieldsName.BlocoH, FieldsDescription.BlocoH, DbType.Boolean);
        private TableAdapterField m_DataInventario = new TableAdapterField(FieldsName.DataInventario, FieldsDescription.DataInventario, DbType.DateTime);
        private TableAdapterField m_InventarioFiscalId = new TableAdapterField(FieldsName.InventarioFiscalId, FieldsDescription.InventarioFiscalId, DbType.Int32);


        public LivroEletronicoSetting() : base(Definition.TableName, false) { }

        /// <summary>
        /// Chaining to this() runs the table-name base constructor before CopyBy copies the values
        /// of the given instance into this one.
        /// </summary>
        public LivroEletronicoSetting(LivroEletronicoSetting pLivroEletronicoSetting)
            : this()
        {
            CopyBy(pLivroEletronicoSetting);
        }

        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public DateTime DataInicial { get { return m_DataInicial.GetDateTime(); } set { m_DataInicial.Value = value; } }
        public DateTime DataFinal { get { return m_DataFinal.GetDateTime(); } set { m_DataFinal.Value = value; } }
        public int FinalidadeArquivoId { get { return m_FinalidadeArquivoId.GetInt32(); } set { m_FinalidadeArquivoId.Value = value; } }
        /// <summary>
        /// A plain enum cast with no range check, so an id with no matching
        /// FinalidadeSpedFiscalEnum member still converts and comes back unchanged through
        /// To&lt;int&gt;().
        /// </summary>
        public FinalidadeSpedFiscalEnum FinalidadeArquivoEnum
        {
            get { return (FinalidadeSpedFiscalEnum)FinalidadeArquivoId; }
            set { FinalidadeArquivoId = value.To<int>(); }
        }
        public bool BlocoH { get { return m_BlocoH.GetBoolean(); } set { m_BlocoH.Value = value; } }
        public DateTime? DataInventario { get { return m_DataInventario.GetDateTime(); } set { m_DataInventario.Value = value; } }
        public int InventarioFiscalId { get { return m_InventarioFiscalId.GetInt32(); } set { m_InventarioFiscalId.Value = value; } }
    }

    #endregion

    #region Stored Procedure
    /// <summary>
    /// Holds the parameters of the book procedure and, in Execute, writes the generated lines to a
    /// text file inside Directory.
    /// </summary>
    public class sp0700_LVE : TaxOneStoredProcedure
    {
        #region "FieldsName - Sp_LVE"

        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DtIni = "DtIni";
            public static readonly string DtFin = "DtFin";
            public static readonly string Substituto = "Substituto";
            public static readonly string BlocoH = "BlocoH";
            public static readonly string InventarioFiscalId = "InventarioFiscalId";

        }
        #endregion

        #region "FieldsDescription - Sp_LVE"

        public struct FieldsDescription
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DtIni = "DtIni";
            public static readonly string DtFin = "DtFin";
            public static readonly string Substituto = "Substituto";
            public static readonly string BlocoH = "BlocoH";
            public static readonly string InventarioFiscalId = "InventarioFiscalId";

        }
        #endregion

        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, FieldsDescription.Computador, 100);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32);
        private TableAdapterField m_DtIni = new TableAdapterField(FieldsName.DtIni, FieldsDescription.DtIni, DbType.DateTime);
        private TableAdapterField m_DtFin = new TableAdapterField(FieldsName.DtFin, FieldsDescription.DtFin, DbType.DateTime);
        private TableAdapterField m_Substituto = new TableAdapterField(FieldsName.Substituto, FieldsDescription.Substituto, 1);
        private TableAdapterField m_BlocoH = new TableAdapterField(FieldsName.BlocoH, FieldsDescription.BlocoH, DbType.Boolean);
        private TableAdapterField m_InventarioFiscalId = new TableAdapterField(FieldsName.InventarioFiscalId, FieldsDescription.InventarioFiscalId, DbType.Int32);


        /// <summary>
        /// Calls SetDefaulValues so Usuario and Computador are filled before the caller sets
        /// anything else. Building an instance therefore needs Connection.Instance with a company
        /// database and user name.
        /// </summary>
        public sp0700_LVE()
            : base("Sp_LVE", "Sp_0700_LVE")
        {
            SetDefaulValues();
        }
        public string Computador { get { return m_Computador.GetString(); } set { m_Computador.Value = value; } }
        public int Usuario { get { return m_Usuario.GetInt32(); } set { m_Usuario.Value = value; } }
        public int Entidade { get { return m_Entidade.GetInt32(); } set { m_Entidade.Value = value; } }
        public DateTime DtIni { get { return m_DtIni.GetDateTime(); } set { m_DtIni.Value = value; } }
        public DateTime DtFin { get { return m_DtFin.GetDateTime(); } set { m_DtFin.Value = value; } }
        public int Substituto { get { return m_Substituto.GetInt32(); } set { m_Substituto.Value = value; } }
        /// <summary>
        /// Same conversion as in LivroEletronicoSetting, stored through Substituto. An unmatched
        /// number casts without error.
        /// </summary>
        public FinalidadeSpedFiscalEnum FinalidadeArquivoEnum
        {
            get { return (FinalidadeSpedFiscalEnum)Substituto; }
            set { Substituto = value.To<int>(); }
        }
        public bool BlocoH { get { return m_BlocoH.GetBoolean(); } set { m_BlocoH.Value = value; } }
        public int InventarioFiscalId { get { return m_InventarioFiscalId.GetInt32(); } set { m_InventarioFiscalId.Value = value; } }
        /// <summary>
        /// Not backed by a TableAdapterField. It holds the target folder on entry to Execute and
        /// the full file path after a successful run. Set it back to a folder before each call,
        /// because Execute combines it with the new file name.
        /// </summary>
        public string Directory { get; set; }

        /// <summary>
        /// When GetByKey finds no user for the connection's user name, Usuario stays 0 instead of
        /// keeping an earlier value. Computador always gets the current machine name.
        /// </summary>
        private void SetDefaulValues()
        {
            var userAjjunto = new User(Connection.Instance.ConnectionParameter.CompanyDb);
            int v = 0;
            if (userAjjunto.GetByKey(Connection.Instance.ConnectionParameter.UserName))
            {
                v = userAjjunto.InternalK;
            }

            Usuario = v;
            Computador = System.Environment.MachineName;

        }

        /// <summary>
        /// Returns true only after a file is written, or when SaveFile reports success. Returns
        /// false when the base run fails or, outside IsHana, when it yields no rows.
        /// </summary>
        public bool Execute()
        {
            //Tipo de banco de dados HANA
            if (Connection.Instance.IsHana)
            {

                // On failure it returns before the entity lookup or any file work, so no file is
                // created or deleted.
                if (!base.Execute(false))
                    return false;

                // The entity record is loaded only for its CNPJ, which goes into the file name.
                var entidade = DBTaxOne.GetByKey<Entidade>(Entidade, "Entidade");

                // Reads back the rows stored in LVE_BSB, filtered by the same Computador and
                // Usuario values this object passed to the procedure. Only the lines produced for
                // this machine and user end up in the file.
                var lve = DBTaxOne.CreateObject<LVE_BSB>();
                var query = new TableQuery(lve, false);
                query.Where.Add(new QueryParam(lve.Collumns[LVE_BSB.FieldsName.Computador], Computador));
                query.Where.Add(new QueryParam(lve.Collumns[LVE_BSB.FieldsName.Usuario], Usuario));

                // Item1 is the SQL text and Item2 its parameters, and both are handed to Query
                // together.
                var sql = SqlQueryGenerator.GetSelectStatment(query);
                var sb = new StringBuilder();
                // The callback runs once per returned row and appends its Conteudo column followed
                // by a line break, so the last line also ends with one. With no rows the builder
                // stays empty, an empty file is written and Execute still returns true.
                Connection.Instance.Query(sql.Item1,
                    x =>
                     {
                         sb.AppendLine(x.Field<string>(LVE_BSB.FieldsName.Conteudo));
                     }, sql.Item2);

                // The name is "LVE_", the CNPJ after RemoverFormatacao, and the local time as
                // yyyyMMddHHmmss, which is 14 digits down to the second, then ".txt".
                var file = System.IO.Path.Combine(Directory
                    , $"LVE_{entidade.CNPJ.RemoverFormatacao()}{ DateTime.Now:yyyyMMddHHmmss}.txt");
                // Two runs for the same entity within the same second produce the same name. In
                // that case the older file is removed before the new text is written.
                if (System.IO.File.Exists(file))
                    System.IO.File.Delete(file);

                System.IO.File.WriteAllText(file, sb.ToString());
                // Directory is replaced with the full path so the caller can find the written
                // file.
                Directory = file;
                return true;
            }

            // Because && short-circuits, Result is inspected only after the base run succeeds. A
            // successful run with zero rows falls through to false.
            if (base.Execute(true) && Result.Rows.Count > 0)
            {

                // Only the first row's FileName column names the file. The whole Result table is
                // passed to SaveFile, which writes its Conteudo column.
                var file = System.IO.Path.Combine(Directory, Result.Rows[0][ResultDefault.FileName].ToString());
                Directory = file;
                return StreamWrite.SaveFile(Result, ResultDefault.Conteudo, file);
            }

            return false;
        }
    }

    /// <summary>
    /// Each class from here to the end adds nothing beyond two names handed to the base
    /// constructor. The first is "Sp_" plus the class name without its number, and the second is
    /// "Sp_" plus the full class name.
    /// </summary>
    public class sp0601_LVE_BL0_0000 : TaxOneStoredProcedure
    {
        public sp0601_LVE_BL0_0000()
            : base("Sp_LVE_BL0_0000", "Sp_0601_LVE_BL0_0000")
        { }
    }

    public class sp0602_LVE_BL0_0005 : TaxOneStoredProcedure
    {
        public sp0602_LVE_BL0_0005()
            : base("Sp_LVE_BL0_0005", "Sp_0602_LVE_BL0_0005")
        { }
    }
    public class sp0603_LVE_BL0_0100 : TaxOneStoredProcedure
    {
        public sp0603_LVE_BL0_0100()
            : base("Sp_LVE_BL0_0100", "Sp_0603_LVE_BL0_0100")
        { }
    }
    public class sp0604_LVE_BL0_0125 : TaxOneStoredProcedure
    {
        public sp0604_LVE_BL0_0125()
            : base("Sp_LVE_BL0_0125", "Sp_0604_LVE_BL0_0125")
        { }
    }
    public class sp0605_LVE_BL0_0150_0175 : TaxOneStoredProcedure
    {
        public sp0605_LVE_BL0_0150_0175()
            : base("Sp_LVE_BL0_0150_0175", "Sp_0605_LVE_BL0_0150_0175")
        { }
    }
    public class sp0606_LVE_BL0_0200 : TaxOneStoredProcedure
    {
        public sp0606_LVE_BL0_0200()
            : base("Sp_LVE_BL0_0200", "Sp_0606_LVE_BL0_0200")
        { }
    }
    public class sp0607_LVE_BL0_0400 : TaxOneStoredProcedure
    {
        public sp0607_LVE_BL0_0400()
            : base("Sp_LVE_BL0_0400", "Sp_0607_LVE_BL0_0400")
        { }
    }
    public class sp0608_LVE_BL0_0450 : TaxOneStoredProcedure
    {
        public sp0608_LVE_BL0_0450()
            : base("Sp_LVE_BL0_0450", "Sp_0608_LVE_BL0_0450")
        { }
    }
    public class sp0609_LVE_BL0_0990 : TaxOneStoredProcedure
    {
        public sp0609_LVE_BL0_0990()
            : base("Sp_LVE_BL0_0990", "Sp_0609_LVE_BL0_0990")
        { }
    }
    public class sp0610_LVE_BL1_1001 : TaxOneStoredProcedure
    {
        public sp0610_LVE_BL1_1001()
            : base("Sp_LVE_BL1_1001", "Sp_0610_LVE_BL1_1001")
        { }
    }
    public class sp0611_LVE_BL1_1600 : TaxOneStoredProcedure
    {
        public sp0611_LVE_BL1_1600()
            : base("Sp_LVE_BL1_1600", "Sp_0611_LVE_BL1_1600")
        { }
    }
    public class sp0612_LVE_BL1_1990 : TaxOneStoredProcedure
    {
        public sp0612_LVE_BL1_1990()
            : base("Sp_LVE_BL1_1990", "Sp_0612_LVE_BL1_1990")
        { }
    }
    public class sp0613_LVE_BL8_8001 : TaxOneStoredProcedure
    {
        public sp0613_LVE_BL8_8001()
            : base("Sp_LVE_BL8_8001", "Sp_0613_LVE_BL8_8001")
        { }
    }
    public class sp0614_LVE_BL8_8990 : TaxOneStoredProcedure
    {
        public sp0614_LVE_BL8_8990()
            : base("Sp_LVE_BL8_8990", "Sp_0614_LVE_BL8_8990")
        { }
    }
    public class sp0615_LVE_BL9_9001 : TaxOneStoredProcedure
    {
        public sp0615_LVE_BL9_9001()
            : base("Sp_LVE_BL9_9001", "Sp_0615_LVE_BL9_9001")
        { }
    }
    public class sp0616_LVE_BL9_9900 : TaxOneStoredProcedure
    {
        public sp0616_LVE_BL9_9900()
            : base("Sp_LVE_BL9_9900", "Sp_0616_LVE_BL9_9900")
        { }
    }
    public class sp0617_LVE_BL9_9990 : TaxOneStoredProcedure
    {
        public sp0617_LVE_BL9_9990()
            : base("Sp_LVE_BL9_9990", "Sp_0617_LVE_BL9_9990")
        { }
    }

    public class sp0618_LVE_BL9_9999 : TaxOneStoredProcedure
    {
        public sp0618_LVE_BL9_9999()
            : base("Sp_LVE_BL9_9999", "Sp_0618_LVE_BL9_9999")
        { }
    }

    public class sp0619_LVE_BLA_A001 : TaxOneStoredProcedure
    {
        public sp0619_LVE_BLA_A001()
            : base("Sp_LVE_BLA_A001", "Sp_0619_LVE_BLA_A001")
        { }
    }
    public class sp0620_LVE_BLA_A990 : TaxOneStoredProcedure
    {
        public sp0620_LVE_BLA_A990()
            : base("Sp_LVE_BLA_A990", "Sp_0620_LVE_BLA_A990")
        { }
    }
    public class sp0621_LVE_BLB_B001 : TaxOneStoredProcedure
    {
        public sp0621_LVE_BLB_B001()
            : base("Sp_LVE_BLB_B001", "Sp_0621_LVE_BLB_B001")
        { }
    }
    public class sp0622_LVE_BLB_B400 : TaxOneStoredProcedure
    {
        public sp0622_LVE_BLB_B400()
            : base("Sp_LVE_BLB_B400", "Sp_0622_LVE_BLB_B400")
        { }
    }
    public class sp0623_LVE_BLB_B470 : TaxOneStoredProcedure
    {
        public sp0623_LVE_BLB_B470()
            : base("Sp_LVE_BLB_B470", "Sp_0623_LVE_BLB_B470")
        { }
    }
    public class sp0624_LVE_BLB_B990 : TaxOneStoredProcedure
    {
        public sp0624_LVE_BLB_B990()
            : base("Sp_LVE_BLB_B990", "Sp_0624_LVE_BLB_B990")
        { }
    }
    public class sp0625_LVE_BLC_C001 : TaxOneStoredProcedure
    {
        public sp0625_LVE_BLC_C001()
            : base("Sp_LVE_BLC_C001", "Sp_0625_LVE_BLC_C001")
        { }
    }
    public class sp0626_LVE_BLC_C020_C300 : TaxOneStoredProcedure
    {
        public sp0626_LVE_BLC_C020_C300()
            : base("Sp_LVE_BLC_C020_C300", "Sp_0626_LVE_BLC_C020_C300")
        { }
    }
    public class sp0627_LVE_BLC_C990 : TaxOneStoredProcedure
    {
        public sp0627_LVE_BLC_C990()
            : base("Sp_LVE_BLC_C990", "Sp_0627_LVE_BLC_C990")
        { }
    }
    public class sp0628_LVE_BLD_D001 : TaxOneStoredProcedure
    {
        public sp0628_LVE_BLD_D001()
            : base("Sp_LVE_BLD_D001", "Sp_0628_LVE_BLD_D001")
        { }
    }
    public class sp0629_LVE_BLD_D990 : TaxOneStoredProcedure
    {
        public sp0629_LVE_BLD_D990()
            : base("Sp_LVE_BLD_D990", "Sp_0629_LVE_BLD_D990")
        { }
    }
    public class sp0630_LVE_BLE_E001 : TaxOneStoredProcedure
    {
        public sp0630_LVE_BLE_E001()
            : base("Sp_LVE_BLE_E001", "Sp_0630_LVE_BLE_E001")
        { }
    }
    public class sp0631_LVE_BLE_E020_E025 : TaxOneStoredProcedure
    {
        public sp0631_LVE_BLE_E020_E025()
            : base("Sp_LVE_BLE_E020_E025", "Sp_0631_LVE_BLE_E020_E025")
        { }
    }
    public class sp0632_LVE_BLE_E050_E055 : TaxOneStoredProcedure
    {
        public sp0632_LVE_BLE_E050_E055()
            : base("Sp_LVE_BLE_E050_E055", "Sp_0632_LVE_BLE_E050_E055")
        { }
    }
    public class sp0633_LVE_BLE_E120 : TaxOneStoredProcedure
    {
        public sp0633_LVE_BLE_E120()
            : base("Sp_LVE_BLE_E120", "Sp_0633_LVE_BLE_E120")
        { }
    }
    public class sp0634_LVE_BLE_E300 : TaxOneStoredProcedure
    {
        public sp0634_LVE_BLE_E300()
            : base("Sp_LVE_BLE_E300", "Sp_0634_LVE_BLE_E300")
        { }
    }
    public class sp0635_LVE_BLE_E310 : TaxOneStoredProcedure
    {
        public sp0635_LVE_BLE_E310()
            : base("Sp_LVE_BLE_E310", "Sp_0635_LVE_BLE_E310")
        { }
    }
    public class sp0636_LVE_BLE_E320 : TaxOneStoredProcedure
    {
        public sp0636_LVE_BLE_E320()
            : base("Sp_LVE_BLE_E320", "Sp_0636_LVE_BLE_E320")
        { }
    }
    public class sp0637_LVE_BLE_E330 : TaxOneStoredProcedure
    {
        public sp0637_LVE_BLE_E330()
            : base("Sp_LVE_BLE_E330", "Sp_0637_LVE_BLE_E330")
        { }
    }
    public class sp0638_LVE_BLE_E340 : TaxOneStoredProcedure
    {
        public sp0638_LVE_BLE_E340()
            : base("Sp_LVE_BLE_E340", "Sp_0638_LVE_BLE_E340")
        { }
    }
    public class sp0639_LVE_BLE_E360 : TaxOneStoredProcedure
    {
        public sp0639_LVE_BLE_E360()
            : base("Sp_LVE_BLE_E360", "Sp_0639_LVE_BLE_E360")
        { }
    }
    public class sp0640_LVE_BLE_E990 : TaxOneStoredProcedure
    {
        public sp0640_LVE_BLE_E990()
            : base("Sp_LVE_BLE_E990", "Sp_0640_LVE_BLE_E990")
        { }
    }
    public class sp0641_LVE_BLH_H001 : TaxOneStoredProcedure
    {
        public sp0641_LVE_BLH_H001()
            : base("Sp_LVE_BLH_H001", "Sp_0641_LVE_BLH_H001")
        { }
    }
    public class sp0642_LVE_BLH_H020 : TaxOneStoredProcedure
    {
        public sp0642_LVE_BLH_H020()
            : base("Sp_LVE_BLH_H020", "Sp_0642_LVE_BLH_H020")
        { }
    }
    public class sp0643_LVE_BLH_H020_H025 : TaxOneStoredProcedure
    {
        public sp0643_LVE_BLH_H020_H025()
            : base("Sp_LVE_BLH_H020_H025", "Sp_0643_LVE_BLH_H020_H025")
        { }
    }
    public class sp0644_LVE_BLH_H990 : TaxOneStoredProcedure
    {
        public sp0644_LVE_BLH_H990()
            : base("Sp_LVE_BLH_H990", "Sp_0644_LVE_BLH_H990")
        { }
    }

    #endregion
}
