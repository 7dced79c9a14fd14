/*
 * Maps two database tables for a point-of-sale integration. IntegracaoPdvStatus is a domain table
 * keyed by IntegracaoPdvStatusEnum, and it gets its fixed rows from a handler that runs just
 * before its values load. IntegracaoPdv is a configuration record in which each property reads and
 * writes one TableAdapterField. Each field is built from a FieldsName column name and a
 * FieldsDescription grid caption, so renaming a column touches only the FieldsName entry.
 * StatusId, Periodo and Situacao are int columns that are also exposed as enums by casting both
 * ways, so each int property and its enum property share one stored value.
 */
#pragma warning disable 1591

namespace GaldeZa.DI.ImpressoraFiscal.IntegracaoWelmeLor
{
    using Obberel.DI;
    using Obberel.Framework;
    using System;
    using System.Data;

    /// <summary>
    /// Domain table whose key type is IntegracaoPdvStatusEnum, so each row ID is one enum member;
    /// its rows come from the list built in the before-load handler below.
    /// </summary>
    public class IntegracaoPdvStatus : TableAdapterDomain<IntegracaoPdvStatusEnum>
    {
        #region Definição da Classe

        /// <summary>
        /// Constantes de Definições da Tabela
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Passed to the base constructor; the database table must carry exactly this name.
            /// </summary>
            public static readonly string TableName = "IntegracaoPdvStatus";
        }

        #endregion

        /// <summary>
        /// The table name is the only argument the base constructor takes here, unlike
        /// IntegracaoPdv, which also passes false.
        /// </summary>
        public IntegracaoPdvStatus() : base(Definition.TableName)
        {
            // Subscribed in the constructor, so every instance supplies the seed rows when its
            // values load, including the instances created inside the handler's own list.
            OnBeforeLoadValues += DownloadStatus_OnBeforeLoadValues;
        }

        private void DownloadStatus_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Replaces InicialValues with five rows, one per enum member listed, each with a fixed
            // Portuguese description; a new IntegracaoPdvStatusEnum member is part of this list
            // only if an entry is added here.
            InicialValues = new System.Collections.Generic.List<TableAdapter>()
            {
                new IntegracaoPdvStatus(){ ID = IntegracaoPdvStatusEnum.Nenhum, Description = "Não Informado" } ,
                new IntegracaoPdvStatus(){ ID = IntegracaoPdvStatusEnum.ConsultaUrl, Description = "Consulta de URL" } ,
                new IntegracaoPdvStatus(){ ID = IntegracaoPdvStatusEnum.DownloadRealizado, Description = "Download Realizado" } ,
                new IntegracaoPdvStatus(){ ID = IntegracaoPdvStatusEnum.NaoEncontradoMovimento, Description = "Não Encontrado Movimento"} ,
                new IntegracaoPdvStatus(){ ID = IntegracaoPdvStatusEnum.ErroInterno, Description = "Erro Interno (Download)"}
            };
        }
    }

    /// <summary>
    /// Descricao: Classe de Entidade de Dados de Configuração da Integração com o Novo POS
    /// </summary>
    public class IntegracaoPdv : TableAdapter
    {
        #region Campos

        /// <summary>
        /// Primary key declared as DbType.Int64 with size 11 and scale 0; the Id property reads it
        /// with GetInt64, so the declared type and the accessor must change together.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int64, 11, 0, true, true);

        /// <summary>
        /// Int32 columns pass only name, caption and DbType; the string columns below pass a length
        /// (200, 100 or 1000) in the third argument instead of a DbType.
        /// </summary>
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// Stores the status as a plain int; StatusEnum casts it to and from
        /// IntegracaoPdvStatusEnum, the same enum that keys the IntegracaoPdvStatus table above.
        /// </summary>
        private readonly TableAdapterField m_StatusId = new TableAdapterField(FieldsName.StatusId, FieldsDescription.StatusId, DbType.Int32);
        private readonly TableAdapterField m_CdEmpresa = new TableAdapterField(FieldsName.CdEmpresa, FieldsDescription.CdEmpresa, 200);
        private readonly TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, 200);
        private readonly TableAdapterField m_Senha = new TableAdapterField(FieldsName.Senha, FieldsDescription.Senha, 200);
        /// <summary>
        /// Sole storage behind both Periodo and PeriodoEnum; writing either property updates this
        /// one field.
        /// </summary>
        private readonly TableAdapterField m_Periodo = new TableAdapterField(FieldsName.Periodo, FieldsDescription.Periodo, DbType.Int32);
        private readonly TableAdapterField m_DataFormatada = new TableAdapterField(FieldsName.DataFormatada, FieldsDescription.DataFormatada, 200);
        private readonly TableAdapterField m_DescPeriodo = new TableAdapterField(FieldsName.DescPeriodo, FieldsDescription.DescPeriodo, 100);
        /// <summary>
        /// Sole storage behind Situacao and SituacaoConsultaEnum.
        /// </summary>
        private readonly TableAdapterField m_Situacao = new TableAdapterField(FieldsName.Situacao, FieldsDescription.Situacao, DbType.Int32);
        private readonly TableAdapterField m_DataConsulta = new TableAdapterField(FieldsName.DataConsulta, FieldsDescription.DataConsulta, DbType.DateTime);
        private readonly TableAdapterField m_DateAdd = new TableAdapterField(FieldsName.DateAdd, FieldsDescription.DateAdd, DbType.DateTime);
        private readonly TableAdapterField m_DataHoraAdd = new TableAdapterField(FieldsName.DataHoraAdd, FieldsDescription.DataHoraAdd, DbType.DateTime);
        /// <summary>
        /// Hash and Caminho get the widest string length in this class, 1000.
        /// </summary>
        private readonly TableAdapterField m_Hash = new TableAdapterField(FieldsName.Hash, FieldsDescription.Hash, 1000);
        private readonly TableAdapterField m_Caminho = new TableAdapterField(FieldsName.Caminho, FieldsDescription.Caminho, 1000);
        private readonly TableAdapterField m_FiltrarDocMvPorDataDeSaida = new TableAdapterField(FieldsName.FiltrarDocMvPorDataDeSaida, FieldsDescription.FiltrarDocMvPorDataDeSaida, DbType.Boolean);
        #endregion

        #region Construtores

        /// <summary>
        /// Uses the table name from Definition below; the field objects above are already
        /// initialized when this body runs, because C# runs field initializers before the
        /// constructor body.
        /// </summary>
        public IntegracaoPdv() : base(Definition.TableName, false)
        {
            OnBeforeAdd += Process_OnBeforeAdd;
        }
        #endregion

        private void Process_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
        }

        #region Definição da Classe

        /// <summary>
        /// Constantes de Definições da Tabela
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Table name handed to the base constructor; it must match the database table.
            /// </summary>
            public static readonly string TableName = "IntegracaoPdv";
        }

        /// <summary>
        /// Constantes para Uso nas Tabelas do Banco de Dados, para facilitar no Desacoplamento do Banco de Dados.
        /// </summary>
        public struct FieldsName
        {
            #region Atributos

            /// <summary>
            /// Column names used by the field definitions above; here every value equals its member
            /// name.
            /// </summary>
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string StatusId = "StatusId";
            public static readonly string CdEmpresa = "CdEmpresa";
            public static readonly string Usuario = "Usuario";
            public static readonly string Senha = "Senha";
            public static readonly string Periodo = "Periodo";
            public static readonly string DataFormatada = "DataFormatada";
            public static readonly string DescPeriodo = "DescPeriodo";
            public static readonly string Situacao = "Situacao";
            public static readonly string DataConsulta = "DataConsulta";
            public static readonly string DateAdd = "DateAdd";
            public static readonly string DataHoraAdd = "DataHoraAdd";
            public static readonly string Hash = "Hash";
            public static readonly string Caminho = "Caminho";
            public static readonly string FiltrarDocMvPorDataDeSaida = "FiltrarDocMvPorDataDeSaida";
            #endregion
        }

        /// <summary>
        /// Constantes das Descrições dos Campos do Banco de Dados para uso nas Grids
        /// </summary>
        public struct FieldsDescription
        {
            #region Propriedades

            /// <summary>
            /// Captions shown in grids for the columns named in FieldsName, matched by member name.
            /// </summary>
            public static readonly string Id = "Código";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string StatusId = "Status";
            public static readonly string CdEmpresa = "Código Empresa";
            public static readonly string Usuario = "Usuário";
            public static readonly string Senha = "Senha";
            public static readonly string Periodo = "Período";
            public static readonly string DataFormatada = "Data Formatada";
            public static readonly string DescPeriodo = "Descrição Período";
            public static readonly string Situacao = "Situação";
            public static readonly string DataConsulta = "Data Consulta";
            /// <summary>
            /// DateAdd and DataHoraAdd share this caption, so grids show both columns under the
            /// same heading.
            /// </summary>
            public static readonly string DateAdd = "Data de Criação";
            public static readonly string DataHoraAdd = "Data de Criação";
            public static readonly string Hash = "Hash";
            public static readonly string Caminho = "Caminho";
            public static readonly string FiltrarDocMvPorDataDeSaida = "Filtrar documento pela data de saída";
            #endregion
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Identificador Único do Registro (Chave Primária)
        /// </summary>
        public long Id
        {
            // Reads with GetInt64 to match the DbType.Int64 declared on m_Id.
            get { return m_Id.GetInt64(); }
            set { m_Id.Value = value; }
        }

        public string CdEmpresa
        {
            get { return m_CdEmpresa.GetString(); }
            set { m_CdEmpresa.Value = value; }
        }

        public string Usuario
        {
            get { return m_Usuario.GetString(); }
            set { m_Usuario.Value = value; }
        }

        public string Senha
        {
            get { return m_Senha.GetString(); }
            set { m_Senha.Value = value; }
        }

        public int Periodo
        {
            get { return m_Periodo.GetInt32(); }
            set { m_Periodo.Value = value; }
        }

        public IntegracaoPdvPeriodoEnum PeriodoEnum
        {
            // A C# enum cast never fails, so a stored number with no matching member still comes
            // back as an unnamed enum value (for example 7 if no member has value 7).
            get { return (IntegracaoPdvPeriodoEnum) Periodo; }
            // Converts through To<int>() and writes through Periodo, so m_Periodo stays the only
            // storage.
            set { Periodo = value.To<int>(); }
        }

        public string DataFormatada
        {
            get { return m_DataFormatada.GetString(); }
            set { m_DataFormatada.Value = value; }
        }

        public string DescPeriodo
        {
            get { return m_DescPeriodo.GetString(); }
            set { m_DescPeriodo.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public int StatusId
        {
            get { return m_StatusId.GetInt32(); }
            set { m_StatusId.Value = value; }
        }
        public IntegracaoPdvStatusEnum StatusEnum
        {
            // Same cast rule as PeriodoEnum: any stored int converts, whether or not
            // IntegracaoPdvStatusEnum defines it.
            get { return (IntegracaoPdvStatusEnum)StatusId; }
            // Writes through StatusId, so StatusId and StatusEnum always reflect one value.
            set { StatusId = value.To<int>(); }
        }

        public int Situacao
        {
            get { return m_Situacao.GetInt32(); }
            set { m_Situacao.Value = value; }
        }

        public SituacaoIntegracaoPdvEnum SituacaoConsultaEnum
        {
            // Despite the different name, this reads and writes the same Situacao column, cast to
            // SituacaoIntegracaoPdvEnum.
            get { return (SituacaoIntegracaoPdvEnum)Situacao; }
            set { Situacao = value.To<int>(); }
        }

        public DateTime DataConsulta
        {
            get { return m_DataConsulta.GetDateTime(); }
            set { m_DataConsulta.Value = value; }
        }

        public DateTime DateAdd
        {
            get { return m_DateAdd.GetDateTime(); }
            set { m_DateAdd.Value = value; }
        }

        public DateTime DataHoraAdd
        {
            get { return m_DataHoraAdd.GetDateTime(); }
            set { m_DataHoraAdd.Value = value; }
        }

        public string Hash
        {
            get { return m_Hash.GetString(); }
            set { m_Hash.Value = value; }
        }

        public string Caminho
        {
            get { return m_Caminho.GetString(); }
            set { m_Caminho.Value = value; }
        }

        public bool FiltrarDocMvPorDataDeSaida
        {
            // Read with GetBoolean to match the DbType.Boolean declared on the field.
            get { return m_FiltrarDocMvPorDataDeSaida.GetBoolean(); }
            set { m_FiltrarDocMvPorDataDeSaida.Value = value; }
        }
        #endregion
    }
}
#pragma warning restore 1591
