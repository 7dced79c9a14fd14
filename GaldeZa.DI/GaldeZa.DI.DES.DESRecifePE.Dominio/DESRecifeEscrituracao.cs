/*
 * Holds one escrituração header together with its children: three public lists (Detalhes,
 * DetalheCupons, ServicosRecebidos) and an internal Rodape. Scalar values live in private
 * TableAdapterField objects behind typed properties, read and written the same way as in the cupom
 * class. The child collections are plain fields outside that mechanism. The lists start empty and
 * Rodape starts null, so a caller must fill them and assign Rodape before any code dereferences
 * it.
 */
namespace GaldeZa.DI.DES.DESRecifePE.Dominio
{
    using Obberel.DI;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public class DESRecifeEscrituracao : TableAdapter
    {
        /// <summary>
        /// As in the other adapters, Id alone uses the longer constructor with 11, 0, true, true.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField _EntidadeNomeFantasia = new TableAdapterField(FieldsName.EntidadeNomeFantasia, FieldsDescription.EntidadeNomeFantasia, 100);
        private readonly TableAdapterField _VersaoArquivo = new TableAdapterField(FieldsName.VersaoArquivo, FieldsDescription.VersaoArquivo, 3);
        /// <summary>
        /// Declared with the same 14 as CpfCnpjTomador in the cupom class, so both CPF/CNPJ values
        /// are held as text.
        /// </summary>
        private readonly TableAdapterField _CPFCNPJContribuinte = new TableAdapterField(FieldsName.CPFCNPJContribuinte, FieldsDescription.CPFCNPJContribuinte, 14);
        private readonly TableAdapterField _InscricaoMunicipalContribuinte = new TableAdapterField(FieldsName.InscricaoMunicipalContribuinte, FieldsDescription.InscricaoMunicipalContribuinte, 30);
        /// <summary>
        /// The period is just two independent DateTime fields. Nothing checks that the start is on
        /// or before the end.
        /// </summary>
        private readonly TableAdapterField _DataInicioPeriodoTransferido = new TableAdapterField(FieldsName.DataInicioPeriodoTransferido, FieldsDescription.DataInicioPeriodoTransferido, DbType.DateTime);
        private readonly TableAdapterField _DataFimPeriodoTransferido = new TableAdapterField(FieldsName.DataFimPeriodoTransferido, FieldsDescription.DataFimPeriodoTransferido, DbType.DateTime);
        private readonly TableAdapterField _RegimeEspecialDeTributacao = new TableAdapterField(FieldsName.RegimeEspecialDeTributacao, FieldsDescription.RegimeEspecialDeTributacao, 2);

        /// <summary>
        /// The lists are public mutable fields, not properties. Initialized empty, they accept Add
        /// at once, but any caller may replace a list, even with null.
        /// </summary>
        public List<DESRecifeDetalhe> Detalhes = new List<DESRecifeDetalhe>();
        /// <summary>
        /// Adding a cupom here does not set its DESRecifeEscrituracaoId. The list holds references
        /// only, so the stored link must be assigned separately.
        /// </summary>
        public List<DESRecifeDetalheCupom> DetalheCupons = new List<DESRecifeDetalheCupom>();
        public List<DESRecifeServicosRecebidos> ServicosRecebidos = new List<DESRecifeServicosRecebidos>();
        /// <summary>
        /// Rodape is internal, matching the internal DESRecifeRodape class. It has no initializer,
        /// so it stays null until code in this assembly assigns it.
        /// </summary>
        internal DESRecifeRodape Rodape;

        /// <summary>
        /// As before, field initializers run before this base call, so every TableAdapterField
        /// exists when TableAdapter receives the table name.
        /// </summary>
        public DESRecifeEscrituracao() : base(Definition.TableName, false)
        {
        }

        public string CPFCNPJContribuinte
        {
            get => 
                this._CPFCNPJContribuinte.GetString();
            set => 
                this._CPFCNPJContribuinte.Value = value;
        }

        public System.DateTime DataFimPeriodoTransferido
        {
            get => 
                this._DataFimPeriodoTransferido.GetDateTime();
            set => 
                this._DataFimPeriodoTransferido.Value = value;
        }

        public System.DateTime DataInicioPeriodoTransferido
        {
            get => 
                this._DataInicioPeriodoTransferido.GetDateTime();
            set => 
                this._DataInicioPeriodoTransferido.Value = value;
        }

        public int EntidadeId
        {
            get => 
                this._EntidadeId.GetInt32();
            set => 
                this._EntidadeId.Value = value;
        }

        public string EntidadeNomeFantasia
        {
            get => 
                this._EntidadeNomeFantasia.GetString();
            set => 
                this._EntidadeNomeFantasia.Value = value;
        }

        public int Id
        {
            get => 
                this._Id.GetInt32();
            set => 
                this._Id.Value = value;
        }

        public string InscricaoMunicipalContribuinte
        {
            get => 
                this._InscricaoMunicipalContribuinte.GetString();
            set => 
                this._InscricaoMunicipalContribuinte.Value = value;
        }

        /// <summary>
        /// RegimeEspecialDeTributacao is held as text with 2, not as an Int32, so a value with a
        /// leading zero keeps it.
        /// </summary>
        public string RegimeEspecialDeTributacao
        {
            get => 
                this._RegimeEspecialDeTributacao.GetString();
            set => 
                this._RegimeEspecialDeTributacao.Value = value;
        }

        /// <summary>
        /// VersaoArquivo is text with 3. The property does no trimming or length check.
        /// </summary>
        public string VersaoArquivo
        {
            get => 
                this._VersaoArquivo.GetString();
            set => 
                this._VersaoArquivo.Value = value;
        }

        public struct Definition
        {
            public static readonly string TableName = "DESRecifeEscrituracao";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string EntidadeNomeFantasia = "Nome Fantasia Entidade";
            public static readonly string VersaoArquivo = "Versao do Arquivo";
            public static readonly string CPFCNPJContribuinte = "CPF/CNPJ do Contribuinte";
            public static readonly string InscricaoMunicipalContribuinte = "Insc. Municipal do Contribuinte";
            public static readonly string DataInicioPeriodoTransferido = "Data Inicio do Periodo Transferido";
            public static readonly string DataFimPeriodoTransferido = "Data Fim do Periodo Transferido";
            public static readonly string RegimeEspecialDeTributacao = "Regime Especial de Tributação";
        }

        /// <summary>
        /// Each value equals its property's name and is passed first to the matching
        /// TableAdapterField.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string EntidadeNomeFantasia = "EntidadeNomeFantasia";
            public static readonly string VersaoArquivo = "VersaoArquivo";
            public static readonly string CPFCNPJContribuinte = "CPFCNPJContribuinte";
            public static readonly string InscricaoMunicipalContribuinte = "InscricaoMunicipalContribuinte";
            public static readonly string DataInicioPeriodoTransferido = "DataInicioPeriodoTransferido";
            public static readonly string DataFimPeriodoTransferido = "DataFimPeriodoTransferido";
            public static readonly string RegimeEspecialDeTributacao = "RegimeEspecialDeTributacao";
        }
    }
}
