/*
 * Describes one settings row of the ParametrosDeEmissaoNacional table through the Obberel.DI
 * TableAdapter base, with one TableAdapterField per column and one public property per field.
 * Column names come from FieldsName and readable labels from FieldsDescription; most fields also
 * name a DbType. Properties hold no state: getters read their field through a typed accessor and
 * setters write its Value. The constructor attaches ValidateFields to both OnBeforeAdd and
 * OnBeforeUpdate, so its cross-field rules run whenever the base raises either event, and the copy
 * constructor reaches CopyBy only after those handlers exist.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Nfse
{
    public class ParametrosDeEmissaoNacional : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = nameof(ParametrosDeEmissaoNacional);
        }

        /// <summary>
        /// Column names kept as static readonly strings, so a column can be referred to without
        /// hard-coding text. Most are nameof of the matching property, so renaming the property
        /// renames the column and the stored table has to change with it; the entries set from
        /// string literals do not follow a rename.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string EntityId = nameof(ParametrosDeEmissaoNacional.EntityId);
            public static readonly string UseCustomDescription = nameof(ParametrosDeEmissaoNacional.UseCustomDescription);
            public static readonly string UseCustomObservation = nameof(ParametrosDeEmissaoNacional.UseCustomObservation);
            public static readonly string UseDocForPartner = nameof(ParametrosDeEmissaoNacional.UseDocForPartner);
            /// <summary>
            /// A literal equal to the property name, so it stays fixed if UsarEnderecoDeCobranca is
            /// renamed.
            /// </summary>
            public static readonly string UsarEnderecoDeCobranca = "UsarEnderecoDeCobranca";
            public static readonly string WaitingMinutesConsult = nameof(ParametrosDeEmissaoNacional.WaitingMinutesConsult);
            public static readonly string ConcatenateItemDescriptionWithComments = nameof(ParametrosDeEmissaoNacional.ConcatenateItemDescriptionWithComments);
            public static readonly string ConcatenateItemDescriptionWithHeader = nameof(ParametrosDeEmissaoNacional.ConcatenateItemDescriptionWithHeader);
            public static readonly string ConcatenateItemDescriptionWithFooter = nameof(ParametrosDeEmissaoNacional.ConcatenateItemDescriptionWithFooter);
            public static readonly string InfoWithComments = nameof(ParametrosDeEmissaoNacional.InfoWithComments);
            public static readonly string InfoWithHeader = nameof(ParametrosDeEmissaoNacional.InfoWithHeader);
            public static readonly string InfoWithFooter = nameof(ParametrosDeEmissaoNacional.InfoWithFooter);
            public static readonly string UseCustomSequenceRPS = nameof(ParametrosDeEmissaoNacional.UseCustomSequenceRPS);
            public static readonly string NextRPS = nameof(ParametrosDeEmissaoNacional.NextRPS);
            /// <summary>
            /// The stored column is "ChkConsiderarDataDocumento", not the property name
            /// ConsiderarDataDocumento, so a lookup by the property's name will not find this
            /// column.
            /// </summary>
            public static readonly string ConsiderarDataDocumento = "ChkConsiderarDataDocumento";
            public static readonly string SaveInvoiceAuthorized = nameof(ParametrosDeEmissaoNacional.SaveInvoiceAuthorized);
            public static readonly string UsePartnerWithoutAddress = nameof(ParametrosDeEmissaoNacional.UsePartnerWithoutAddress);
            public static readonly string SaveNumDfe = nameof(ParametrosDeEmissaoNacional.SaveNumDfe);
            public static readonly string DontSendCanceledDocument = nameof(ParametrosDeEmissaoNacional.DontSendCanceledDocument);
            public static readonly string UpdateNumKeyNfse = nameof(ParametrosDeEmissaoNacional.UpdateNumKeyNfse);
            public static readonly string NotCancelForStatusClosed = nameof(ParametrosDeEmissaoNacional.NotCancelForStatusClosed);
            public static readonly string ReenviarNfseComErroIterno = nameof(ParametrosDeEmissaoNacional.ReenviarNfseComErroIterno);
            public static readonly string TempoDeReenvio = nameof(ParametrosDeEmissaoNacional.TempoDeReenvio);
            public static readonly string UsarNumNfseComoNomeDoXmlAutorizado = nameof(ParametrosDeEmissaoNacional.UsarNumNfseComoNomeDoXmlAutorizado);
            public static readonly string ServicoEnvioId = nameof(ParametrosDeEmissaoNacional.ServicoEnvioId);
            public static readonly string ValidarBoletosBankPlus = nameof(ParametrosDeEmissaoNacional.ValidarBoletosBankPlus);
            public static readonly string BloquearCancelamentoBank = nameof(ParametrosDeEmissaoNacional.BloquearCancelamentoBank);
            public static readonly string AlterarStatusBoletoBank = nameof(ParametrosDeEmissaoNacional.AlterarStatusBoletoBank);
            public static readonly string UsarCampoCustomizadoParaDescricaoDosItens = nameof(ParametrosDeEmissaoNacional.UsarCampoCustomizadoParaDescricaoDosItens);
            public static readonly string CampoCustomizadoParaDescricaoDosItens = nameof(ParametrosDeEmissaoNacional.CampoCustomizadoParaDescricaoDosItens);
            /// <summary>
            /// nameof here resolves to the int property of this class, not to the MetodoDeEnvio
            /// domain class, so the column name is the plain string "MetodoDeEnvio".
            /// </summary>
            public static readonly string MetodoDeEnvio = nameof(ParametrosDeEmissaoNacional.MetodoDeEnvio); 
            public static readonly string RegimeApuracaoSimplesNacional = "RegimeApuracaoSimplesNacional"; 
            public static readonly string NaoEnviarInscricaoMunicipalDoPrestador = "NaoEnviarInscricaoMunicipalDoPrestador"; 
        }

        /// <summary>
        /// Labels for each column, matched to FieldsName by member name; every field below is built
        /// from the pair with the same name, so adding a column means adding to both structs.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string EntityId = "ID Entidade";
            public static readonly string UseCustomDescription = "Usar processo customizado para a descrição dos itens";
            public static readonly string UseCustomObservation = "Usar processo customizado para descrição da observação";
            public static readonly string UseDocForPartner = "Considerar os dados do documento para informações do parceiro.";
            public static readonly string UsarEnderecoDeCobranca = "Usar Endereço de Cobrança";
            public static readonly string WaitingMinutesConsult = "Tempo de espera da consulta de lote";
            public static readonly string ConcatenateItemDescriptionWithComments = "Concatenar descrição do item com observações do documento";
            public static readonly string ConcatenateItemDescriptionWithHeader = "Concatenar descrição do item com comentários iniciais do documento";
            public static readonly string ConcatenateItemDescriptionWithFooter = "Concatenar descrição do item com comentários finais do documento";
            public static readonly string InfoWithComments = "Incluir na informações a observações do documento";
            public static readonly string InfoWithHeader = "Incluir na informações a observações iniciais";
            public static readonly string InfoWithFooter = "Incluir na informações a observações finais";
            public static readonly string UseCustomSequenceRPS = "Usar sequencia customizada para RPS";
            public static readonly string NextRPS = "Próxima sequencia RPS";
            public static readonly string ConsiderarDataDocumento = "Considerar a data do documento para emissão da Nfse";
            public static readonly string SaveInvoiceAuthorized = "Salvar dados da Nfse autorizada";
            public static readonly string UsePartnerWithoutAddress = "Permitir Parceiro Sem Endereço";
            public static readonly string SaveNumDfe = "Salvar Número Fiscal Eletrônico";
            public static readonly string DontSendCanceledDocument = "Não permitir envio de documento cancelado no SAP";
            public static readonly string UpdateNumKeyNfse = "Atualizar Número e Chave da NFSe";
            public static readonly string NotCancelForStatusClosed = "Não enviar cancelamento de documentos com status FECHADO para a prefeitura";
            public static readonly string ReenviarNfseComErroIterno = "Permitir o reenvio da NFS-e com status de erro interno (Via serviço)";
            public static readonly string TempoDeReenvio = "Tempo para reenvio";
            public static readonly string UsarNumNfseComoNomeDoXmlAutorizado = "Usar número NFSe como nome do xml autorizado";
            public static readonly string ServicoEnvioId = "Serviço de Envio";
            public static readonly string ValidarBoletosBankPlus = "Validar status dos Boletos do BankPlus";
            public static readonly string BloquearCancelamentoBank = "Bloquear Cancelamento de boletos do BankPlus";
            public static readonly string AlterarStatusBoletoBank = "Alterar Status boletos do BankPlus";
            public static readonly string UsarCampoCustomizadoParaDescricaoDosItens = "Usar Campo Customizado Para Descricao dos Itens";
            public static readonly string CampoCustomizadoParaDescricaoDosItens = "Campo Customizado Para Descricao dos Itens";
            public static readonly string MetodoDeEnvio = "Método de Envio";
        }

        /// <summary>
        /// The id column is the only field built with the extra 11, 0, true arguments; the other
        /// fields pass name, label and either a DbType or, for the one text column, a number.
        /// </summary>
        private readonly TableAdapterField m_EntityId = new TableAdapterField(FieldsName.EntityId, FieldsDescription.EntityId, DbType.Int32, 11, 0, true);
        /// <summary>
        /// Flag columns: each is declared DbType.Boolean and exposed as a bool property below.
        /// </summary>
        private readonly TableAdapterField m_UseCustomDescription = new TableAdapterField(FieldsName.UseCustomDescription, FieldsDescription.UseCustomDescription, DbType.Boolean);
        private readonly TableAdapterField m_UseCustomObservation = new TableAdapterField(FieldsName.UseCustomObservation, FieldsDescription.UseCustomObservation, DbType.Boolean);
        private readonly TableAdapterField m_UseDocForPartner = new TableAdapterField(FieldsName.UseDocForPartner, FieldsDescription.UseDocForPartner, DbType.Boolean);
        private readonly TableAdapterField m_UsarEnderecoDeCobranca = new TableAdapterField(FieldsName.UsarEnderecoDeCobranca, FieldsDescription.UsarEnderecoDeCobranca, DbType.Boolean);
        /// <summary>
        /// Int32 column behind WaitingMinutesConsult; ValidateFields applies no check to it.
        /// </summary>
        private readonly TableAdapterField m_WaitingMinutesConsult = new TableAdapterField(FieldsName.WaitingMinutesConsult, FieldsDescription.WaitingMinutesConsult, DbType.Int32);
        private readonly TableAdapterField m_ConcatenateItemDescriptionWithComments = new TableAdapterField(FieldsName.ConcatenateItemDescriptionWithComments, FieldsDescription.ConcatenateItemDescriptionWithComments, DbType.Boolean);
        private readonly TableAdapterField m_ConcatenateItemDescriptionWithHeader = new TableAdapterField(FieldsName.ConcatenateItemDescriptionWithHeader, FieldsDescription.ConcatenateItemDescriptionWithHeader, DbType.Boolean);
        private readonly TableAdapterField m_ConcatenateItemDescriptionWithFooter = new TableAdapterField(FieldsName.ConcatenateItemDescriptionWithFooter, FieldsDescription.ConcatenateItemDescriptionWithFooter, DbType.Boolean);
        private readonly TableAdapterField m_InfoWithComments = new TableAdapterField(FieldsName.InfoWithComments, FieldsDescription.InfoWithComments, DbType.Boolean);
        private readonly TableAdapterField m_InfoWithHeader = new TableAdapterField(FieldsName.InfoWithHeader, FieldsDescription.InfoWithHeader, DbType.Boolean);
        private readonly TableAdapterField m_InfoWithFooter = new TableAdapterField(FieldsName.InfoWithFooter, FieldsDescription.InfoWithFooter, DbType.Boolean);
        private readonly TableAdapterField m_UseCustomSequenceRPS = new TableAdapterField(FieldsName.UseCustomSequenceRPS, FieldsDescription.UseCustomSequenceRPS, DbType.Boolean);
        /// <summary>
        /// Int32 column for NextRPS; ValidateFields rejects negatives here only while
        /// UseCustomSequenceRPS is true.
        /// </summary>
        private readonly TableAdapterField m_NextRPS = new TableAdapterField(FieldsName.NextRPS, FieldsDescription.NextRPS, DbType.Int32);
        private readonly TableAdapterField m_ConsiderarDataDocumento = new TableAdapterField(FieldsName.ConsiderarDataDocumento, FieldsDescription.ConsiderarDataDocumento, DbType.Boolean);
        private readonly TableAdapterField m_SaveInvoiceAuthorized = new TableAdapterField(FieldsName.SaveInvoiceAuthorized, FieldsDescription.SaveInvoiceAuthorized, DbType.Boolean);
        private readonly TableAdapterField m_UsePartnerWithoutAddress = new TableAdapterField(FieldsName.UsePartnerWithoutAddress, FieldsDescription.UsePartnerWithoutAddress, DbType.Boolean);
        private readonly TableAdapterField m_SaveNumDfe = new TableAdapterField(FieldsName.SaveNumDfe, FieldsDescription.SaveNumDfe, DbType.Boolean);
        private readonly TableAdapterField m_DontSendCanceledDocument = new TableAdapterField(FieldsName.DontSendCanceledDocument, FieldsDescription.DontSendCanceledDocument, DbType.Boolean);
        private readonly TableAdapterField m_UpdateNumKeyNfse = new TableAdapterField(FieldsName.UpdateNumKeyNfse, FieldsDescription.UpdateNumKeyNfse, DbType.Boolean);
        private readonly TableAdapterField m_NotCancelForStatusClosed = new TableAdapterField(FieldsName.NotCancelForStatusClosed, FieldsDescription.NotCancelForStatusClosed, DbType.Boolean);
        private readonly TableAdapterField m_ReenviarNfseComErroIterno = new TableAdapterField(FieldsName.ReenviarNfseComErroIterno, FieldsDescription.ReenviarNfseComErroIterno, DbType.Boolean);
        /// <summary>
        /// Int32 column for TempoDeReenvio; ValidateFields requires it to be non-zero only while
        /// ReenviarNfseComErroIterno is true.
        /// </summary>
        private readonly TableAdapterField m_TempoDeReenvio = new TableAdapterField(FieldsName.TempoDeReenvio, FieldsDescription.TempoDeReenvio, DbType.Int32);
        private readonly TableAdapterField m_UsarNumNfseComoNomeDoXmlAutorizado = new TableAdapterField(FieldsName.UsarNumNfseComoNomeDoXmlAutorizado, FieldsDescription.UsarNumNfseComoNomeDoXmlAutorizado, DbType.Boolean);
        private readonly TableAdapterField m_ServicoEnvioId = new TableAdapterField(FieldsName.ServicoEnvioId, FieldsDescription.ServicoEnvioId, DbType.Int32);
        private readonly TableAdapterField m_ValidarBoletosBankPlus = new TableAdapterField(FieldsName.ValidarBoletosBankPlus, FieldsDescription.ValidarBoletosBankPlus, DbType.Boolean);
        private readonly TableAdapterField m_BloquearCancelamentoBank = new TableAdapterField(FieldsName.BloquearCancelamentoBank, FieldsDescription.BloquearCancelamentoBank, DbType.Boolean);
        private readonly TableAdapterField m_AlterarStatusBoletoBank = new TableAdapterField(FieldsName.AlterarStatusBoletoBank, FieldsDescription.AlterarStatusBoletoBank, DbType.Boolean);
        private readonly TableAdapterField m_UsarCampoCustomizadoParaDescricaoDosItens = new TableAdapterField(FieldsName.UsarCampoCustomizadoParaDescricaoDosItens, FieldsDescription.UsarCampoCustomizadoParaDescricaoDosItens, DbType.Boolean);
        /// <summary>
        /// Declared through the overload that takes a number instead of a DbType and read back with
        /// GetString; ValidateFields requires it to be non-empty while
        /// UsarCampoCustomizadoParaDescricaoDosItens is true.
        /// </summary>
        private readonly TableAdapterField m_CampoCustomizadoParaDescricaoDosItens = new TableAdapterField(FieldsName.CampoCustomizadoParaDescricaoDosItens, FieldsDescription.CampoCustomizadoParaDescricaoDosItens, 60);
        /// <summary>
        /// Int32 column; the property exposes it as int, not as MetodoDeEnvioEnum.
        /// </summary>
        private readonly TableAdapterField m_MetodoDeEnvio = new TableAdapterField(FieldsName.MetodoDeEnvio, FieldsDescription.MetodoDeEnvio, DbType.Int32);

        /// <summary>
        /// Passes the table name and false to the base, then subscribes validation to two events.
        /// The handlers are attached per instance, so every constructor path has to run this one;
        /// the copy constructor does so through this().
        /// </summary>
        public ParametrosDeEmissaoNacional() : base(Definition.TableName, false)
        {     
            // One handler serves both adding and updating, so the same rules apply to a new row
            // and to a changed one; an exception from ValidateFields is thrown inside the handler
            // and reaches the code that raised the event.
            OnBeforeAdd += SettingEntityNacional_OnBeforeAdd;
            OnBeforeUpdate += SettingEntityNacional_OnBeforeAdd;
        }

        /// <summary>
        /// Despite the Add in its name, this handler is also subscribed to OnBeforeUpdate; it
        /// ignores sender and e and only runs ValidateFields.
        /// </summary>
        private void SettingEntityNacional_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            ValidateFields();
        }
       
        /// <summary>
        /// Overridden with an empty body and no base call, so Create on this type runs no code.
        /// </summary>
        public override void Create()
        {
        }

        /// <summary>
        /// this() runs first, so the validation handlers are in place, and only then is CopyBy
        /// called with the given instance; a copy is therefore validated on its own add or update
        /// like any new row.
        /// </summary>
        public ParametrosDeEmissaoNacional(ParametrosDeEmissaoNacional pSettingEntityNacional) : this()
        {
            CopyBy(pSettingEntityNacional);
        }

        /// <summary>
        /// Checks three pairs of a switch and its dependent value, in order, and throws a plain
        /// Exception with a Portuguese message at the first broken rule, so only one problem is
        /// reported per call; when a switch is false its dependent value is not checked at all.
        /// </summary>
        private void ValidateFields()
        {
            // Example: UseCustomSequenceRPS true with NextRPS -1 throws; NextRPS 0 passes, since
            // the test is < 0; with the switch false, -1 also passes.
            if (UseCustomSequenceRPS && NextRPS < 0)
            {
                throw new Exception("O sequencial do RPS não pode ser menor que zero.");
            }

            // The test is equality with zero: ReenviarNfseComErroIterno true with TempoDeReenvio 0
            // throws, while 10 passes. Reached only if the RPS rule passed.
            if (ReenviarNfseComErroIterno && TempoDeReenvio == 0)
            {
                throw new Exception("Informe o tempo de reenvio da NFS-e com erro interno.");
            }

            // string.IsNullOrEmpty rejects null and "" but accepts whitespace such as " "; with
            // the flag false any value gets through, including null.
            if (UsarCampoCustomizadoParaDescricaoDosItens && string.IsNullOrEmpty(CampoCustomizadoParaDescricaoDosItens))
            {
                throw new Exception("Informe o nome do campo para descrição customizada de cada item da nota.");
            }
        }
        /// <summary>
        /// Each property below keeps no state of its own: the getter reads the backing
        /// TableAdapterField through a typed accessor and the setter assigns its Value, so a
        /// property always shows whatever its field currently holds.
        /// </summary>
        public int EntityId
        {
            get { return m_EntityId.GetInt32(); }
            set { m_EntityId.Value = value; }
        }
        
        public bool UseCustomDescription
        {
            get { return m_UseCustomDescription.GetBoolean(); }
            set { m_UseCustomDescription.Value = value; }
        }

        public bool UseCustomObservation
        {
            get { return m_UseCustomObservation.GetBoolean(); }
            set { m_UseCustomObservation.Value = value; }
        }

        public bool UseDocForPartner
        {
            get { return m_UseDocForPartner.GetBoolean(); }
            set { m_UseDocForPartner.Value = value; }
        }

        /// <summary>
        /// Read with GetBool, like UsarNumNfseComoNomeDoXmlAutorizado and the three BankPlus flags;
        /// the other flags use GetBoolean.
        /// </summary>
        public bool UsarEnderecoDeCobranca
        {
            get { return m_UsarEnderecoDeCobranca.GetBool(); }
            set { m_UsarEnderecoDeCobranca.Value = value; }
        }

        /// <summary>
        /// Plain int with no check in ValidateFields.
        /// </summary>
        public int WaitingMinutesConsult
        {
            get { return m_WaitingMinutesConsult.GetInt32(); }
            set { m_WaitingMinutesConsult.Value = value; }
        }

        public bool ConcatenateItemDescriptionWithComments
        {
            get { return m_ConcatenateItemDescriptionWithComments.GetBoolean(); }
            set { m_ConcatenateItemDescriptionWithComments.Value = value; }
        }

        public bool ConcatenateItemDescriptionWithHeader
        {
            get { return m_ConcatenateItemDescriptionWithHeader.GetBoolean(); }
            set { m_ConcatenateItemDescriptionWithHeader.Value = value; }
        }

        public bool ConcatenateItemDescriptionWithFooter
        {
            get { return m_ConcatenateItemDescriptionWithFooter.GetBoolean(); }
            set { m_ConcatenateItemDescriptionWithFooter.Value = value; }
        }

        public bool InfoWithComments
        {
            get { return m_InfoWithComments.GetBoolean(); }
            set { m_InfoWithComments.Value = value; }
        }

        public bool InfoWithHeader
        {
            get { return m_InfoWithHeader.GetBoolean(); }
            set { m_InfoWithHeader.Value = value; }
        }

        public bool InfoWithFooter
        {
            get { return m_InfoWithFooter.GetBoolean(); }
            set { m_InfoWithFooter.Value = value; }
        }

        /// <summary>
        /// Switch for NextRPS: while true, ValidateFields requires NextRPS to be zero or more.
        /// </summary>
        public bool UseCustomSequenceRPS
        {
            get { return m_UseCustomSequenceRPS.GetBoolean(); }
            set { m_UseCustomSequenceRPS.Value = value; }
        }

        /// <summary>
        /// Range-checked only while UseCustomSequenceRPS is true, and only against going below
        /// zero.
        /// </summary>
        public int NextRPS
        {
            get { return m_NextRPS.GetInt32(); }
            set { m_NextRPS.Value = value; }
        }

        /// <summary>
        /// Backed by the column named ChkConsiderarDataDocumento, not ConsiderarDataDocumento.
        /// </summary>
        public bool ConsiderarDataDocumento
        {
            get { return m_ConsiderarDataDocumento.GetBoolean(); }
            set { m_ConsiderarDataDocumento.Value = value; }
        }

        public bool SaveInvoiceAuthorized
        {
            get { return m_SaveInvoiceAuthorized.GetBoolean(); }
            set { m_SaveInvoiceAuthorized.Value = value; }
        }

        public bool UsePartnerWithoutAddress
        {
            get { return m_UsePartnerWithoutAddress.GetBoolean(); }
            set { m_UsePartnerWithoutAddress.Value = value; }
        }

        public bool SaveNumDfe
        {
            get { return m_SaveNumDfe.GetBoolean(); }
            set { m_SaveNumDfe.Value = value; }
        }

        public bool DontSendCanceledDocument
        {
            get { return m_DontSendCanceledDocument.GetBoolean(); }
            set { m_DontSendCanceledDocument.Value = value; }
        }

        public bool UpdateNumKeyNfse
        {
            get { return m_UpdateNumKeyNfse.GetBoolean(); }
            set { m_UpdateNumKeyNfse.Value = value; }
        }

        public bool NotCancelForStatusClosed
        {
            get { return m_NotCancelForStatusClosed.GetBoolean(); }
            set { m_NotCancelForStatusClosed.Value = value; }
        }

        /// <summary>
        /// Switch for TempoDeReenvio: setting it true makes a zero TempoDeReenvio fail validation
        /// on add or update.
        /// </summary>
        public bool ReenviarNfseComErroIterno
        {
            get { return m_ReenviarNfseComErroIterno.GetBoolean(); }
            set { m_ReenviarNfseComErroIterno.Value = value; }
        }

        /// <summary>
        /// Must be non-zero while ReenviarNfseComErroIterno is true; this class sets no unit or
        /// other range for it.
        /// </summary>
        public int TempoDeReenvio
        {
            get { return m_TempoDeReenvio.GetInt32(); }
            set { m_TempoDeReenvio.Value = value; }
        }

        public bool UsarNumNfseComoNomeDoXmlAutorizado
        {
            get { return m_UsarNumNfseComoNomeDoXmlAutorizado.GetBool(); }
            set { m_UsarNumNfseComoNomeDoXmlAutorizado.Value = value; }
        }

        /// <summary>
        /// An int id read with GetInt32; ValidateFields does not check it.
        /// </summary>
        public int ServicoEnvioId
        {
            get { return m_ServicoEnvioId.GetInt32(); }
            set { m_ServicoEnvioId.Value = value; }
        }

        public bool ValidarBoletosBankPlus
        {
            get { return m_ValidarBoletosBankPlus.GetBool(); }
            set { m_ValidarBoletosBankPlus.Value = value; }
        }

        public bool BloquearCancelamentoBank
        {
            get { return m_BloquearCancelamentoBank.GetBool(); }
            set { m_BloquearCancelamentoBank.Value = value; }
        }

        public bool AlterarStatusBoletoBank
        {
            get { return m_AlterarStatusBoletoBank.GetBool(); }
            set { m_AlterarStatusBoletoBank.Value = value; }
        }

        /// <summary>
        /// Switch for CampoCustomizadoParaDescricaoDosItens: while true, that name has to be
        /// non-null and non-empty.
        /// </summary>
        public bool UsarCampoCustomizadoParaDescricaoDosItens
        {
            get { return m_UsarCampoCustomizadoParaDescricaoDosItens.GetBoolean(); }
            set { m_UsarCampoCustomizadoParaDescricaoDosItens.Value = value; }
        }

        /// <summary>
        /// The only string property; GetString supplies the value that ValidateFields tests with
        /// IsNullOrEmpty.
        /// </summary>
        public string CampoCustomizadoParaDescricaoDosItens
        {
            get { return m_CampoCustomizadoParaDescricaoDosItens.GetString(); }
            set { m_CampoCustomizadoParaDescricaoDosItens.Value = value; }
        }

        /// <summary>
        /// Exposed as a raw int, so this class does not restrict it to MetodoDeEnvioEnum values.
        /// </summary>
        public int MetodoDeEnvio
        {
            get { return m_MetodoDeEnvio.GetInt32(); }
            set { m_MetodoDeEnvio.Value = value; }
        }
              
    }
}
