/*
 * Models one referenced-process record as a TableAdapter row in the table named by
 * Definition.TableName, with each column held in a TableAdapterField and exposed through a typed
 * property. The handlers subscribed to OnBeforeAdd and OnBeforeUpdate run ValidateFields, which
 * picks the required columns from the origin stored in TipoProcessoId and throws at the first one
 * missing. Three enum properties wrap the integer ids for origin, judicial action and
 * administrative action, converting in both directions. GetAll loads the records of one entity,
 * and CarregarRegistros1011 fills Registros1011 with PisCofins1011 rows linked by this record's
 * process number.
 */
namespace GaldeZa.DI.ProcessosReferenciado
{
    using Obberel.DI;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using GaldeZa.DI.PisCofins.Settings;
    using TaxOne.Tipos;

    [Serializable]
    public class ProcessoReferenciado : TableAdapter
    {
        public struct Definition
        {
            #region Metodos (static)

            public static readonly string TableName = "ProcessoReferenciado";

            #endregion
        }

        /// <summary>
        /// These column names are used both to build the fields below and as filter keys in GetAll,
        /// and FieldsDescription pairs each name with its label.
        /// </summary>
        public struct FieldsName
        {
            #region Metodos (static)

            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string TipoProcessoId = "TipoProcessoId";
            public static readonly string NumeroDocumento = "NumeroDocumento";
            public static readonly string ObjType = "ObjType";
            public static readonly string NumeroProcesso = "NumeroProcesso";
            public static readonly string Parceiro = "Parceiro";
            public static readonly string SecaoJudiciaria = "SecaoJudiciaria";
            public static readonly string Vara = "Vara";
            public static readonly string AcaojudicialId = "AcaojudicialId";
            public static readonly string AcaoAdiministrativaId = "AcaoAdiministrativaId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string DataProcesso = "DataProcesso";
            public static readonly string Descricao = "Descricao";
            public static readonly string SeriesStr = "SeriesStr";
            public static readonly string Model = "Model";
            public static readonly string Serial = "Serial";
            public static readonly string NfmName = "NfmName";
            public static readonly string NameObj = "NameObj";
            public static readonly string DataSentencaDespacho = "DataSentencaDespacho";

            #endregion
        }

        /// <summary>
        /// These labels are passed as the second argument of each TableAdapterField.
        /// </summary>
        public struct FieldsDescription
        {
            #region Metodos (static)

            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "ID da Entidade";
            public static readonly string TipoProcessoId = "Tipo de Processo";
            public static readonly string NumeroDocumento = "Número Documento";
            public static readonly string Parceiro = "Parceiro de Négocios";
            public static readonly string ObjType = "Tipo Objeto";
            public static readonly string NumeroProcesso = "Número do Processo";
            public static readonly string SecaoJudiciaria = "Seção Judiciária";
            public static readonly string Vara = "Vara Criminal";
            public static readonly string AcaojudicialId = "Ação judicial";
            public static readonly string AcaoAdiministrativaId = "Ação Adiministrativa";
            public static readonly string DataProcesso = "Data da Sentença/Despacho";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string Descricao = "Descrição";
            public static readonly string SeriesStr = "Serie";
            public static readonly string Model = "Modelo";
            public static readonly string Serial = "Serial";
            public static readonly string NfmName = "Modelo da Nota";
            public static readonly string NameObj = "Nome do Objeto";
            public static readonly string DataSentencaDespacho = "Data Sentença/Despacho";

            #endregion
        }

        /// <summary>
        /// This list is not backed by a TableAdapterField. It starts empty and is replaced
        /// wholesale, not appended to, by CarregarRegistros1011.
        /// </summary>
        public List<PisCofins1011> Registros1011 { get; set; } = new List<PisCofins1011>();


        #region Campos

        /// <summary>
        /// This is the only field here given a size and two extra flags after its DbType.
        /// </summary>
        private TableAdapterField m_id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_entidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_tipoProcesso = new TableAdapterField(FieldsName.TipoProcessoId, FieldsDescription.TipoProcessoId, DbType.Int32);
        private TableAdapterField m_numeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, DbType.Int32);
        /// <summary>
        /// Fields created with a number instead of a DbType are the text columns, read back through
        /// GetString. The number differs per column, for example 200 here, 20 for NumeroProcesso
        /// and 2 for Vara.
        /// </summary>
        private TableAdapterField m_parceiro = new TableAdapterField(FieldsName.Parceiro, FieldsDescription.Parceiro, 200);
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private TableAdapterField m_numeroProcesso = new TableAdapterField(FieldsName.NumeroProcesso, FieldsDescription.NumeroProcesso, 20);
        private TableAdapterField m_secaoJudiciaria = new TableAdapterField(FieldsName.SecaoJudiciaria, FieldsDescription.SecaoJudiciaria, 200);
        private TableAdapterField m_vara = new TableAdapterField(FieldsName.Vara, FieldsDescription.Vara, 2);
        private TableAdapterField m_acaoJudicial = new TableAdapterField(FieldsName.AcaojudicialId, FieldsDescription.AcaojudicialId, DbType.Int32);
        private TableAdapterField m_acaoAdiministrativa = new TableAdapterField(FieldsName.AcaoAdiministrativaId, FieldsDescription.AcaoAdiministrativaId, DbType.Int32);
        private TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField m_data = new TableAdapterField(FieldsName.DataProcesso, FieldsDescription.DataProcesso, DbType.DateTime);
        private TableAdapterField m_descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 100);

        /// <summary>
        /// The series, model, serial and name columns below are plain stored values that
        /// ValidateFields never checks.
        /// </summary>
        private TableAdapterField m_SeriesStr = new TableAdapterField(FieldsName.SeriesStr, FieldsDescription.SeriesStr, 10);
        private TableAdapterField m_Model = new TableAdapterField(FieldsName.Model, FieldsDescription.Model, DbType.Int32);
        private TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        private TableAdapterField m_NfmName = new TableAdapterField(FieldsName.NfmName, FieldsDescription.NfmName, 20);
        private TableAdapterField m_NameObj = new TableAdapterField(FieldsName.NameObj, FieldsDescription.NameObj, 100);


        #endregion

        #region Construtores

        /// <summary>
        /// The same handler is attached to OnBeforeAdd and OnBeforeUpdate, so a record is validated
        /// before both an add and an update. The false argument goes to the base constructor as
        /// given.
        /// </summary>
        public ProcessoReferenciado()
            : base(Definition.TableName, false)
        {
            this.OnBeforeAdd += ProcessoReferenciado_OnBeforeUpdate;
            this.OnBeforeUpdate += ProcessoReferenciado_OnBeforeUpdate;
        }



        /// <summary>
        /// Despite its name, this handler serves both events and only calls ValidateFields, so an
        /// exception thrown there propagates out to whatever raised the event.
        /// </summary>
        private void ProcessoReferenciado_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            ValidateFields();
        }

        /// <summary>
        /// Checks only the rules for the origin in ProcessoReferenciadoEnum. Outros needs
        /// NumeroProcesso. JusticaFederal needs NumeroProcesso, SecaoJudiciaria, Vara, Descricao
        /// and a nonzero AcaojudicialId. Adiministrativo needs NumeroProcesso and a nonzero
        /// AcaoAdiministrativaId. A TipoProcessoId matching none of these passes with no check. It
        /// throws a plain Exception at the first gap, so for a JusticaFederal record with
        /// NumeroProcesso "123", SecaoJudiciaria set and Vara empty, the message names Vara, and
        /// Descricao and AcaojudicialId are never looked at. Strings are tested with IsNullOrEmpty,
        /// so whitespace-only values pass.
        /// </summary>
        public void ValidateFields()
        {
            if (ProcessoReferenciadoEnum == OrigemProcessoReferenciadoEnum.Outros)
            {
                if (string.IsNullOrEmpty(NumeroProcesso))
                {
                    throw new Exception("O campo [NumeroProcesso] é obrigatório.");

                }
            }
            if (ProcessoReferenciadoEnum == OrigemProcessoReferenciadoEnum.JusticaFederal)
            {
                if (string.IsNullOrEmpty(NumeroProcesso))
                {
                    throw new Exception("O campo [NumeroProcesso] é obrigatório.");
                }
                if (string.IsNullOrEmpty(SecaoJudiciaria))
                {
                    throw new Exception("O campo [Seção Judiciária] é obrigatório.");
                }

                if (string.IsNullOrEmpty(Vara))
                {
                    throw new Exception("O campo [Vara] é obrigatório.");

                }

                if (string.IsNullOrEmpty(Descricao))
                {
                    throw new Exception("O campo [Descrição] é obrigatório.");

                }
                // An id of 0 is treated as no judicial action chosen.
                if (AcaojudicialId == 0)
                {
                    throw new Exception("O campo [Ação Judicial] é obrigatório.");

                }
            }
            if (ProcessoReferenciadoEnum == OrigemProcessoReferenciadoEnum.Adiministrativo)
            {
                if (string.IsNullOrEmpty(NumeroProcesso))
                {
                    throw new Exception("O campo [NumeroProcesso] é obrigatório.");
                }
                if (AcaoAdiministrativaId == 0)
                {
                    throw new Exception("O campo [Ação Adiministrativa] é obrigatório.");
                }

            }
        }
        /// <summary>
        /// Calls the parameterless constructor first, so the validation handlers are attached, then
        /// hands the source record to CopyBy.
        /// </summary>
        public ProcessoReferenciado(ProcessoReferenciado referenciado) : this()
        {
            CopyBy(referenciado);
        }

        #endregion

        #region Propriedades

        public int Id
        {
            // Every property reads and writes through its TableAdapterField rather than a backing
            // variable, so the values live only in those fields.
            get { return (m_id.GetInt32()); }
            set { m_id.Value = value; }
        }

        public int EntidadeId
        {
            get { return (m_entidadeId.GetInt32()); }
            set { m_entidadeId.Value = value; }
        }

        public int NumeroDocumento
        {
            get { return (m_numeroDocumento.GetInt32()); }
            set { m_numeroDocumento.Value = value; }
        }
        /// <summary>
        /// NumeroProcesso is required by every origin that ValidateFields checks, and it is the key
        /// CarregarRegistros1011 uses to find PisCofins1011 rows.
        /// </summary>
        public string NumeroProcesso
        {
            get { return (m_numeroProcesso.GetString()); }
            set { m_numeroProcesso.Value = value; }
        }

        public string Parceiro
        {
            get { return (m_parceiro.GetString()); }
            set { m_parceiro.Value = value; }
        }

        public int ObjType
        {
            get { return (m_ObjType.GetInt32()); }
            set { m_ObjType.Value = value; }
        }
        public string SecaoJudiciaria
        {
            get { return (m_secaoJudiciaria.GetString()); }
            set { m_secaoJudiciaria.Value = value; }
        }

        public string Vara
        {
            get { return (m_vara.GetString()); }
            set { m_vara.Value = value; }
        }
        public int AcaojudicialId
        {
            get { return (m_acaoJudicial.GetInt32()); }
            set { m_acaoJudicial.Value = value; }
        }

        /// <summary>
        /// Casts the stored integer to AcaoJudicialEnum, and an integer with no matching member
        /// comes back as an unnamed enum value instead of failing. The setter converts back with
        /// To&lt;int&gt;().
        /// </summary>
        public AcaoJudicialEnum AcaoJudicialReferenciadoEnum
        {
            get { return (AcaoJudicialEnum)AcaojudicialId; }
            set { AcaojudicialId = value.To<int>(); }
        }
        public int AcaoAdiministrativaId
        {
            get { return (m_acaoAdiministrativa.GetInt32()); }
            set { m_acaoAdiministrativa.Value = value; }
        }
        /// <summary>
        /// Same two-way conversion as AcaoJudicialReferenciadoEnum, over AcaoAdiministrativaId.
        /// </summary>
        public AcaoAdiministrativaEnum AcaoAdiministrativaReferenciadoEnum
        {
            get { return (AcaoAdiministrativaEnum)AcaoAdiministrativaId; }
            set { AcaoAdiministrativaId = value.To<int>(); }
        }

        /// <summary>
        /// Holds the origin as a raw integer. Read and set it through ProcessoReferenciadoEnum to
        /// work with named origins.
        /// </summary>
        public int TipoProcessoId
        {
            get { return (m_tipoProcesso.GetInt32()); }
            set { m_tipoProcesso.Value = value; }
        }

        /// <summary>
        /// This is the origin view of TipoProcessoId, and ValidateFields compares it against the
        /// three OrigemProcessoReferenciadoEnum members.
        /// </summary>
        public OrigemProcessoReferenciadoEnum ProcessoReferenciadoEnum
        {
            get { return (OrigemProcessoReferenciadoEnum)TipoProcessoId; }
            set { TipoProcessoId = value.To<int>(); }
        }

        /// <summary>
        /// Stored in the DataProcesso column, whose label is the sentence or dispatch date.
        /// </summary>
        public DateTime DataProcesso
        {
            get { return (m_data.GetDateTime()); }
            set { m_data.Value = value; }
        }

        public DateTime DataInicial
        {
            get { return (m_DataInicial.GetDateTime()); }
            set { m_DataInicial.Value = value; }
        }

        public DateTime DataFinal
        {
            get { return (m_DataFinal.GetDateTime()); }
            set { m_DataFinal.Value = value; }
        }

        public string Descricao
        {
            get { return (m_descricao.GetString()); }
            set { m_descricao.Value = value; }
        }

        public string SeriesStr
        {
            get { return (m_SeriesStr.GetString()); }
            set { m_SeriesStr.Value = value; }
        }

        public int Model
        {
            get { return (m_Model.GetInt32()); }
            set { m_Model.Value = value; }
        }

        public int Serial
        {
            get { return (m_Serial.GetInt32()); }
            set { m_Serial.Value = value; }
        }

        public string NfmName
        {
            get { return (m_NfmName.GetString()); }
            set { m_NfmName.Value = value; }
        }

        public string NameObj
        {
            get { return (m_NameObj.GetString()); }
            set { m_NameObj.Value = value; }
        }
        #endregion

        /// <summary>
        /// Uses nothing from the current instance. It asks DBTaxOne.GetAll for every
        /// ProcessoReferenciado whose EntidadeId column equals the argument.
        /// </summary>
        public List<ProcessoReferenciado> GetAll(int entidadeId)
        {
            return DBTaxOne.GetAll<ProcessoReferenciado>(new KeyValuePair<string, object>(FieldsName.EntidadeId, entidadeId));
        }

        /// <summary>
        /// Matches PisCofins1011 rows on three columns at once: ProcessoReferenciado1010Id against
        /// this record's NumeroProcesso (not its Id), PisCofinsSettingId against the given setting
        /// id, and EntidadeId against this record's EntidadeId. NumeroProcesso and EntidadeId must
        /// be set before calling, and the result replaces Registros1011 rather than adding to it.
        /// </summary>
        public void CarregarRegistros1011(int pisCofinsSettingId)
        {
            this.Registros1011 = DBTaxOne.GetAll<PisCofins1011>(new KeyValuePair<string, object>(PisCofins1011.FieldsName.ProcessoReferenciado1010Id, this.NumeroProcesso),
                                                                   new KeyValuePair<string, object>(PisCofins1011.FieldsName.PisCofinsSettingId, pisCofinsSettingId),
                                                                   new KeyValuePair<string, object>(PisCofins1011.FieldsName.EntidadeId, this.EntidadeId));
        }
    }
}
