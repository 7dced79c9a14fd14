/*
 * Maps one row of the ConglomeradoEconomicoEmpresaParticipanteK115 table onto typed properties,
 * with TableAdapterField members holding the column values. The constructor hooks Salvar to the
 * adapter's before-add and before-update events, so every insert or update first runs Validar.
 * Validar loads the parent K110 event through ObterEventoSocietarioPai, using the current
 * EventoSocietarioId. It then checks that event against the participation condition, and Salvar
 * throws one combined exception if any check fails.
 */
using Obberel.DI;
using Obberel.Framework.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GaldeZa.DI.SpedContabil.SpedContabilHelpers;

namespace GaldeZa.DI.SpedContabil.ConglomeradosEconomicos
{
    public class ConglomeradoEconomicoEmpresaParticipanteK115 : TableAdapter
    {
        /// <summary>
        /// The table name here is passed to the base constructor and ties this adapter to its
        /// table.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ConglomeradoEconomicoEmpresaParticipanteK115";
        }

        #region Fields Name
        /// <summary>
        /// These are the column names given to each TableAdapterField below, so a renamed column
        /// must be changed here.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EmpresaConsolidadaId = "EmpresaConsolidadaId";
            public static readonly string EventoSocietarioId = "EventoSocietarioId";
            public static readonly string ParametroEcdId = "ParametroEcdId";
            public static readonly string CodigoEmpresaParticipante = "CodigoEmpresaParticipante";
            public static readonly string NomeDaEmpresa = "NomeDaEmpresa";
            public static readonly string CondicaoDaParticipacao = "CondicaoDaParticipacao";
            public static readonly string PercentualEnvolvido = "PercentualEnvolvido";
        }
        #endregion

        #region Fields Description
        /// <summary>
        /// These are the human-readable labels paired with each column in the field declarations.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EmpresaConsolidadaId = "Empresa Consolidada";
            public static readonly string EventoSocietarioId = "Evento Societario";
            public static readonly string ParametroEcdId = "Parametro Ecd";
            public static readonly string CodigoEmpresaParticipante = "Empresa Participante";
            public static readonly string NomeDaEmpresa = "Nome Da Empresa";
            public static readonly string CondicaoDaParticipacao = "Condição Da Participação";
            public static readonly string PercentualEnvolvido = "Percentual Envolvido";
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Salvar is subscribed to both events, so the same validation guards inserts and updates.
        /// Dropping either subscription would let that path save a row without any check.
        /// </summary>
        public ConglomeradoEconomicoEmpresaParticipanteK115() : base(Definition.TableName, false)
        {
            OnBeforeAdd += Salvar;
            OnBeforeUpdate += Salvar;
        }

        /// <summary>
        /// Salvar throws only when Validar returns at least one entry. The exception message is
        /// built from all entries by FormatarMensagensDeErros, so nothing is thrown when validation
        /// passes.
        /// </summary>
        private void Salvar(object sender, TableAdapterEventArgs e)
        {
            var mensagens = Validar();
            if (mensagens.Any())
            {
                throw new Exception(SpedContabilHelpers.SpedContabilHelpers.FormatarMensagensDeErros(mensagens));
            }

        }

        /// <summary>
        /// Validar checks one rule per condition value, and each rule tests the parent event with
        /// its own predicate. CondicaoDeParticipacaoEnum holds a single value, so at most one rule
        /// can fire and the dictionary never gets a duplicate key. For example, with the condition
        /// Adquirente and EmpresaAdquirente() false, the result has only the key "Condicao de
        /// Participacao 02". Any condition other than these three always returns an empty
        /// dictionary.
        /// </summary>
        private Dictionary<string, string> Validar()
        {
            var mensagens = new Dictionary<string, string>();
            // Each read of the property calls GetByKey, so the parent is stored once here and
            // reused by all three checks. The lookup runs even when none of the conditions match.
            var eventoSocietarioPai = ObterEventoSocietarioPai;
            
            if (CondicaoDeParticipacaoEnum == CondicaoDeParticipacaoEnum.Sucessora && !eventoSocietarioPai.EmpresaSucessora())
            {
                mensagens.Add("Condicao de Participacao 01", "Para essa condição de participação o evento societário deve ser igaul a 3, 4 5 ou 6");
            }

            if (CondicaoDeParticipacaoEnum == CondicaoDeParticipacaoEnum.Adquirente && !eventoSocietarioPai.EmpresaAdquirente())
            {
                mensagens.Add("Condicao de Participacao 02", "Para essa condição de participação o evento societário deve ser igaul a 1");
            }

            if (CondicaoDeParticipacaoEnum == CondicaoDeParticipacaoEnum.Alienante && !eventoSocietarioPai.EmpresaAlienante()){

                mensagens.Add("Condicao de Participacao 03", "Para essa condição de participação o evento societário deve ser igaul a 2");
            }

            return mensagens;
        }
        #endregion

        #region Methods Methods
        /// <summary>
        /// The getter looks up the parent K110 row by whatever EventoSocietarioId holds at the
        /// moment of the read. Changing that id changes what the next read returns.
        /// </summary>
        public ConglomeradoEconomicoEventoSocietarioK110 ObterEventoSocietarioPai
        {
            get
            {
                return DBTaxOne.GetByKey<ConglomeradoEconomicoEventoSocietarioK110>(EventoSocietarioId);
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// These fields back the properties below and hold the actual column values. NomeDaEmpresa
        /// uses the overload that takes a length of 200 instead of a DbType.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EmpresaConsolidadaId = new TableAdapterField(FieldsName.EmpresaConsolidadaId, FieldsDescription.EmpresaConsolidadaId, DbType.Int32);
        private readonly TableAdapterField m_EventoSocietarioId = new TableAdapterField(FieldsName.EventoSocietarioId, FieldsDescription.EventoSocietarioId, DbType.Int32);
        private readonly TableAdapterField m_ParametroEcdId = new TableAdapterField(FieldsName.ParametroEcdId, FieldsDescription.ParametroEcdId, DbType.Int32);
        private readonly TableAdapterField m_CodigoEmpresaParticipante = new TableAdapterField(FieldsName.CodigoEmpresaParticipante, FieldsDescription.CodigoEmpresaParticipante, DbType.Int32);
        private readonly TableAdapterField m_NomeDaEmpresa = new TableAdapterField(FieldsName.NomeDaEmpresa, FieldsDescription.NomeDaEmpresa, 200);
        private readonly TableAdapterField m_CondicaoDaParticipacao = new TableAdapterField(FieldsName.CondicaoDaParticipacao, FieldsDescription.CondicaoDaParticipacao, DbType.Int32);
        private readonly TableAdapterField m_PercentualEnvolvido = new TableAdapterField(FieldsName.PercentualEnvolvido, FieldsDescription.PercentualEnvolvido, DbType.Decimal);
        #endregion

        #region Properties
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public int EmpresaConsolidadaId
        {
            get { return m_EmpresaConsolidadaId.GetInt32(); }
            set { m_EmpresaConsolidadaId.Value = value; }
        }
        public string NomeDaEmpresa
        {
            get { return m_NomeDaEmpresa.GetString(); }
            set { m_NomeDaEmpresa.Value = value; }
        }
        public int EventoSocietarioId
        {
            get { return m_EventoSocietarioId.GetInt32(); }
            set { m_EventoSocietarioId.Value = value; }
        }
        public int ParametroEcdId
        {
            get { return m_ParametroEcdId.GetInt32(); }
            set { m_ParametroEcdId.Value = value; }
        }
        public int CodigoEmpresaParticipante
        {
            get { return m_CodigoEmpresaParticipante.GetInt32(); }
            set { m_CodigoEmpresaParticipante.Value = value; }
        }
        public int CondicaoDaParticipacao
        {
            get { return m_CondicaoDaParticipacao.GetInt32(); }
            set { m_CondicaoDaParticipacao.Value = value; }
        }
        /// <summary>
        /// This is a typed view over the stored integer CondicaoDaParticipacao. The getter casts
        /// without a range check, so a stored 7 comes back as (CondicaoDeParticipacaoEnum)7, and
        /// Validar then matches none of its rules. The setter writes the enum's integer through
        /// ConvertExtentions.To&lt;int&gt;.
        /// </summary>
        public CondicaoDeParticipacaoEnum CondicaoDeParticipacaoEnum
        {
            get { return (CondicaoDeParticipacaoEnum)CondicaoDaParticipacao; }
            set { CondicaoDaParticipacao =TaxOne.Tipos.ConvertExtentions.To<int>(value); }
        }
        /// <summary>
        /// The value is read through GetDecimal and is stored with DbType.Decimal, matching
        /// m_PercentualEnvolvido.
        /// </summary>
        public decimal PercentualEnvolvido
        {
            get { return m_PercentualEnvolvido.GetDecimal(); }
            set { m_PercentualEnvolvido.Value = value; }
        }
        #endregion
    }
}
