/*
 * Maps one row of the "Doc" table onto a TableAdapter subclass. Each column is a readonly
 * TableAdapterField built from a name in FieldsName and a label in FieldsDescription, and each
 * public property only reads or writes that field's Value. The constructor hooks OnBeforeAdd, so
 * that before a row is added BatchId is filled in when it still reads as 0. The number comes from
 * joining the digits of EntityId, DocType and DocEntry. The enum-typed properties and the Is…
 * helpers read the stored integers and flags, and they work only on the instance's current values.
 */
using GaldeZa.Dominio.Common;
using Obberel.DI;
using System;
using System.Data;
using GaldeZa.Tipos;
using Obberel.DI.B1.Documents;
using System.Collections.Generic;


namespace GaldeZa.DI.Nfse
{
    /// <summary>
    /// Passes the table name from Definition and a false flag to the TableAdapter base. Apart from
    /// DocInBatches, every public property is backed by one of the m_ fields below, so adding a
    /// column means adding a field, a FieldsName entry, a FieldsDescription entry and a wrapper
    /// property.
    /// </summary>
    public class Doc : TableAdapter
    {
        #region Variaveis Membro
        /// <summary>
        /// m_BatchId is the only field built with seven constructor arguments; every other field
        /// passes three. C# runs all these field initializers before the base constructor and
        /// before the constructor body subscribes the add handler, so the fields already exist when
        /// either of those runs.
        /// </summary>
        private readonly TableAdapterField m_BatchId = new TableAdapterField(
            FieldsName.BatchId, FieldsDescription.BatchId, DbType.Int64, 11, 0, true, false);
        /// <summary>
        /// Kept apart from m_BatchId, and nothing in this class writes it. It holds only what a
        /// caller assigns through BatchIdUpdated, and the add handler never touches it.
        /// </summary>
        private readonly TableAdapterField m_BatchIdUpdated = new TableAdapterField(
            FieldsName.BatchIdUpdated, FieldsDescription.BatchIdUpdated, DbType.Int64);
        /// <summary>
        /// EntityId, DocType and DocEntry feed GetBatchId. Changing any of them after BatchId is
        /// set does not recompute it, because the handler only fills a BatchId that reads as 0.
        /// </summary>
        private readonly TableAdapterField m_EntityId = new TableAdapterField(
            FieldsName.EntityId, FieldsDescription.EntityId, DbType.Int32);
        /// <summary>
        /// Stored as a plain Int32. DocTypeEnum reinterprets it as eDocumentObjectType by casting,
        /// so any integer can be written here without checks.
        /// </summary>
        private readonly TableAdapterField m_DocType = new TableAdapterField(
            FieldsName.DocType, FieldsDescription.DocType, DbType.Int32);
        /// <summary>
        /// Its digits come last in the joined string that GetBatchId converts, so its value makes
        /// up the low-order digits of the derived BatchId.
        /// </summary>
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(
            FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// No code in this class assigns CreateDate, so it stays at whatever the caller or the
        /// adapter sets.
        /// </summary>
        private readonly TableAdapterField m_CreateDate = new TableAdapterField(
            FieldsName.CreateDate, FieldsDescription.CreateDate, DbType.DateTime);
        /// <summary>
        /// String columns use the overload that takes a number in place of a DbType; here that
        /// number is 200. The getter reads it with GetString.
        /// </summary>
        private readonly TableAdapterField m_KeyNfe = new TableAdapterField(
            FieldsName.KeyNfe, FieldsDescription.KeyNfe, 200);
        /// <summary>
        /// The raw integer behind StatusIdEnum. IsAutorized, IsDownload, IsCanceled and
        /// IsSubstituida all test this column and no other.
        /// </summary>
        private readonly TableAdapterField m_StatusId = new TableAdapterField(
            FieldsName.StatusId, FieldsDescription.StatusId, DbType.Int32);
        /// <summary>
        /// A boolean column with no logic attached in this class; only the IsManual property reads
        /// or writes it.
        /// </summary>
        private readonly TableAdapterField m_IsManual = new TableAdapterField(
            FieldsName.IsManual, FieldsDescription.IsManual, DbType.Boolean);
        /// <summary>
        /// The property that wraps this field is spelled SerialNfse, while the FieldsName member is
        /// SerialNfSe. Search for both spellings when renaming.
        /// </summary>
        private readonly TableAdapterField m_SerialNfse = new TableAdapterField(
            FieldsName.SerialNfSe, FieldsDescription.SerialNfSe, 30);
        /// <summary>
        /// Drives IsCanceledProcess and, through it, IsSendProcess. It is set separately from
        /// StatusId, so a row can have this flag set while its status is not Canceled, and the
        /// reverse.
        /// </summary>
        private readonly TableAdapterField m_IsCancel = new TableAdapterField(
            FieldsName.IsCancel, FieldsDescription.IsCancel, DbType.Boolean);
        /// <summary>
        /// Plain Int32 column; nothing in this class links it to IsCancel or to StatusId.
        /// </summary>
        private readonly TableAdapterField m_CancelId = new TableAdapterField(
           FieldsName.CancelId, FieldsDescription.CancelId, DbType.Int32);
        /// <summary>
        /// Read back through IsTextProcess, which returns this flag unchanged.
        /// </summary>
        private readonly TableAdapterField m_IsText = new TableAdapterField(
           FieldsName.IsText, FieldsDescription.IsText, DbType.Boolean);
        private readonly TableAdapterField m_TypeOperation = new TableAdapterField(
          FieldsName.TypeOperation, FieldsDescription.TypeOperation, DbType.Int32);  
        private readonly TableAdapterField m_IbgeCodeOperation = new TableAdapterField(
          FieldsName.IbgeCodeOperation, FieldsDescription.IbgeCodeOperation, DbType.Int32);
        /// <summary>
        /// Declared with DbType.Int32, but the NumRPS property exposes a long and reads the field
        /// with GetInt64. Code that changes either side must keep the two compatible.
        /// </summary>
        private readonly TableAdapterField m_NumRPS = new TableAdapterField(
          FieldsName.NumRPS, FieldsDescription.NumRPS, DbType.Int32);
        /// <summary>
        /// Int64 column exposed as BatchGroupedId. It is separate from BatchId, and the add handler
        /// does not derive or fill it.
        /// </summary>
        private readonly TableAdapterField m_BatchGroupedId = new TableAdapterField(
            FieldsName.BatchGroupedId, FieldsDescription.BatchGroupedId, DbType.Int64);
        /// <summary>
        /// Int64 column exposed as BatchIdSub, next to the IsSubstituicao flag. No code here checks
        /// that the two agree.
        /// </summary>
        private readonly TableAdapterField m_BatchIdSub = new TableAdapterField(
          FieldsName.BatchIdSub, FieldsDescription.BatchIdSub, DbType.Int64);
        /// <summary>
        /// Declared Int32 and read with GetInt32. The NumTransmiting property widens the result to
        /// long, and its setter stores whatever long it is given.
        /// </summary>
        private readonly TableAdapterField m_NumTransmiting = new TableAdapterField(
        FieldsName.NumTransmiting, FieldsDescription.NumTransmiting, DbType.Int32);
        private readonly TableAdapterField m_IsSubstituicao = new TableAdapterField(
          FieldsName.IsSubstituicao, FieldsDescription.IsSubstituicao, DbType.Boolean);
        /// <summary>
        /// String column with a numeric argument of 200, exposed as DeliveryAddress. It sits
        /// outside the "Propriedades V2" block of properties.
        /// </summary>
        private readonly TableAdapterField m_DeliveryAddress = new TableAdapterField(
          FieldsName.DeliveryAddress, FieldsDescription.DeliveryAddress, 200);
        /// <summary>
        /// First of the columns whose properties are grouped under the "Propriedades V2" region
        /// further down.
        /// </summary>
        private readonly TableAdapterField m_DataDeEmissao = new TableAdapterField(
            FieldsName.DataDeEmissao, FieldsDescription.DataDeEmissao, DbType.DateTime);
        /// <summary>
        /// Declared with a numeric argument of 14, the same as m_CpfCnpjTomador.
        /// </summary>
        private readonly TableAdapterField m_CnpjPrestador = new TableAdapterField(
            FieldsName.CnpjPrestador, FieldsDescription.CnpjPrestador, 14);
        private readonly TableAdapterField m_InscricaoMunicipalPrestador = new TableAdapterField(
            FieldsName.InscricaoMunicipalPrestador, FieldsDescription.InscricaoMunicipalPrestador, 50);
        private readonly TableAdapterField m_CcmPrestador = new TableAdapterField(
            FieldsName.CcmPrestador, FieldsDescription.CcmPrestador, 50);
        private readonly TableAdapterField m_RazaoSocialPrestador = new TableAdapterField(
            FieldsName.RazaoSocialPrestador, FieldsDescription.RazaoSocialPrestador, 200);
        private readonly TableAdapterField m_EnderecoPrestador = new TableAdapterField(
            FieldsName.EnderecoPrestador, FieldsDescription.EnderecoPrestador, 200);
        private readonly TableAdapterField m_MunicipioPrestador = new TableAdapterField(
            FieldsName.MunicipioPrestador, FieldsDescription.MunicipioPrestador, 60);
        /// <summary>
        /// UfPrestador and UfTomador are the two string columns declared with a numeric argument of
        /// 2.
        /// </summary>
        private readonly TableAdapterField m_UfPrestador = new TableAdapterField(
            FieldsName.UfPrestador, FieldsDescription.UfPrestador, 2);
        /// <summary>
        /// Stored as Int32, unlike the neighbouring string columns for the same party.
        /// </summary>
        private readonly TableAdapterField m_IbgePrestador = new TableAdapterField(
            FieldsName.IbgePrestador, FieldsDescription.IbgePrestador, DbType.Int32);
        /// <summary>
        /// CepPrestador and CepTomador are strings with an argument of 10, not integers, so any
        /// formatting characters are kept as given.
        /// </summary>
        private readonly TableAdapterField m_CepPrestador = new TableAdapterField(
            FieldsName.CepPrestador, FieldsDescription.CepPrestador, 10);
        private readonly TableAdapterField m_TelefonePrestador = new TableAdapterField(
                FieldsName.TelefonePrestador, FieldsDescription.TelefonePrestador, 20);
        /// <summary>
        /// Declared with an argument of 14, and a single column holds the value whichever kind of
        /// number its label "CPF/CNPJ do Tomador" refers to.
        /// </summary>
        private readonly TableAdapterField m_CpfCnpjTomador = new TableAdapterField(
            FieldsName.CpfCnpjTomador, FieldsDescription.CpfCnpjTomador, 14);
        private readonly TableAdapterField m_InscricaoMunicipalTomador = new TableAdapterField(
            FieldsName.InscricaoMunicipalTomador, FieldsDescription.InscricaoMunicipalTomador, 20);
        private readonly TableAdapterField m_RazaoSocialTomador = new TableAdapterField(
            FieldsName.RazaoSocialTomador, FieldsDescription.RazaoSocialTomador, 200);
        private readonly TableAdapterField m_LogradouroTomador = new TableAdapterField(
            FieldsName.LogradouroTomador, FieldsDescription.LogradouroTomador, 60);
        private readonly TableAdapterField m_NumeroEnderecoTomador = new TableAdapterField(
            FieldsName.NumeroEnderecoTomador, FieldsDescription.NumeroEnderecoTomador, 10);
        private readonly TableAdapterField m_BairroTomador = new TableAdapterField(
            FieldsName.BairroTomador, FieldsDescription.BairroTomador, 60);
        private readonly TableAdapterField m_CidadeTomador = new TableAdapterField(
            FieldsName.CidadeTomador, FieldsDescription.CidadeTomador, 60);
        private readonly TableAdapterField m_UfTomador = new TableAdapterField(
            FieldsName.UfTomador, FieldsDescription.UfTomador, 2);
        /// <summary>
        /// Integer column like m_IbgePrestador; both are read with GetInt32.
        /// </summary>
        private readonly TableAdapterField m_IbgeTomador = new TableAdapterField(
            FieldsName.IbgeTomador, FieldsDescription.IbgeTomador, DbType.Int32);
        private readonly TableAdapterField m_TelefoneTomador = new TableAdapterField(
            FieldsName.TelefoneTomador, FieldsDescription.TelefoneTomador, 20);
        private readonly TableAdapterField m_EmailTomador = new TableAdapterField(
            FieldsName.EmailTomador, FieldsDescription.EmailTomador, 100);
        private readonly TableAdapterField m_ItemListaServico = new TableAdapterField(
            FieldsName.ItemListaServico, FieldsDescription.ItemListaServico, 20);
        /// <summary>
        /// Discriminacao has the largest numeric argument of any string column here, 2000.
        /// </summary>
        private readonly TableAdapterField m_Discriminacao = new TableAdapterField(
            FieldsName.Discriminacao, FieldsDescription.Discriminacao, 2000);
        /// <summary>
        /// The monetary columns from here to m_ValorIss are plain decimals. This class computes
        /// none of them, so ValorLiquido and ValorIss are stored as given and are not derived from
        /// the other values.
        /// </summary>
        private readonly TableAdapterField m_ValorPis = new TableAdapterField(
            FieldsName.ValorPis, FieldsDescription.ValorPis, DbType.Decimal);
        private readonly TableAdapterField m_ValorCofins = new TableAdapterField(
            FieldsName.ValorCofins, FieldsDescription.ValorCofins, DbType.Decimal);
        private readonly TableAdapterField m_ValorIr = new TableAdapterField(
            FieldsName.ValorIr, FieldsDescription.ValorIr, DbType.Decimal);
        private readonly TableAdapterField m_ValorInss = new TableAdapterField(
            FieldsName.ValorInss, FieldsDescription.ValorInss, DbType.Decimal);
        private readonly TableAdapterField m_ValorCsll = new TableAdapterField(
            FieldsName.ValorCsll, FieldsDescription.ValorCsll, DbType.Decimal);
        /// <summary>
        /// Stored independently. Nothing here subtracts deductions or discounts from ValorServico.
        /// </summary>
        private readonly TableAdapterField m_ValorDeducoes = new TableAdapterField(
            FieldsName.ValorDeducoes, FieldsDescription.ValorDeducoes, DbType.Decimal);
        private readonly TableAdapterField m_ValorDescontoIncondicionado = new TableAdapterField(
            FieldsName.ValorDescontoIncondicionado, FieldsDescription.ValorDescontoIncondicionado, DbType.Decimal);
        private readonly TableAdapterField m_ValorDescontoCondicionado = new TableAdapterField(
            FieldsName.ValorDescontoCondicionado, FieldsDescription.ValorDescontoCondicionado, DbType.Decimal);
        private readonly TableAdapterField m_ValorOutrasRetencoes = new TableAdapterField(
            FieldsName.ValorOutrasRetencoes, FieldsDescription.ValorOutrasRetencoes, DbType.Decimal);
        private readonly TableAdapterField m_ValorServico = new TableAdapterField(
            FieldsName.ValorServico, FieldsDescription.ValorServico, DbType.Decimal);
        /// <summary>
        /// Assigned by callers. No code in this class keeps it consistent with ValorServico and the
        /// retention columns.
        /// </summary>
        private readonly TableAdapterField m_ValorLiquido = new TableAdapterField(
            FieldsName.ValorLiquido, FieldsDescription.ValorLiquido, DbType.Decimal);
        /// <summary>
        /// One of three ISS rate columns, along with m_AliquotaIssSap and
        /// m_AliquotaIssNfseNacional. This class does not compare or reconcile them.
        /// </summary>
        private readonly TableAdapterField m_ValorAliquotaIss = new TableAdapterField(
            FieldsName.ValorAliquotaIss, FieldsDescription.ValorAliquotaIss, DbType.Decimal);
        private readonly TableAdapterField m_ValorIss = new TableAdapterField(
            FieldsName.ValorIss, FieldsDescription.ValorIss, DbType.Decimal);
        /// <summary>
        /// Boolean column whose property reads it with GetBool. SendEmailByService and
        /// SaveXmlPdfByService also use GetBool, while every other boolean property uses
        /// GetBoolean.
        /// </summary>
        private readonly TableAdapterField m_IssRetido = new TableAdapterField(
            FieldsName.IssRetido, FieldsDescription.IssRetido, DbType.Boolean);
        /// <summary>
        /// Stored as decimal rather than integer, so fractional quantities round-trip unchanged.
        /// </summary>
        private readonly TableAdapterField m_QtdServicos = new TableAdapterField(
            FieldsName.QtdServicos, FieldsDescription.QtdServicos, DbType.Decimal);
        private readonly TableAdapterField m_CepTomador = new TableAdapterField(
            FieldsName.CepTomador, FieldsDescription.CepTomador, 10);
        /// <summary>
        /// Boolean column read with GetBool, one of the three that do not use GetBoolean.
        /// </summary>
        private readonly TableAdapterField m_SendEmailByService = new TableAdapterField(
            FieldsName.SendEmailByService, FieldsDescription.SendEmailByService, DbType.Boolean);
        private readonly TableAdapterField m_SaveXmlPdfByService = new TableAdapterField(
            FieldsName.SaveXmlPdfByService, FieldsDescription.SaveXmlPdfByService, DbType.Boolean);
        private readonly TableAdapterField m_ExigeImpressao = new TableAdapterField(
            FieldsName.ExigeImpressao, FieldsDescription.ExigeImpressao, DbType.Boolean);
        private readonly TableAdapterField m_NumeroPAS = new TableAdapterField(
            FieldsName.NumeroPAS, FieldsDescription.NumeroPAS, DbType.Int32);
        /// <summary>
        /// EmailDest has a larger numeric argument (240) than EmailTomador (100). The two columns
        /// are separate.
        /// </summary>
        private readonly TableAdapterField m_EmailDest = new TableAdapterField(
           FieldsName.EmailDest, FieldsDescription.EmailDest, 240);
        private readonly TableAdapterField m_DataAutorizacao = new TableAdapterField(
           FieldsName.DataAutorizacao, FieldsDescription.DataAutorizacao, DbType.DateTime);
        /// <summary>
        /// Integer column exposed as QtReenvio. Nothing in this class increments it.
        /// </summary>
        private readonly TableAdapterField m_QtReenvio = new TableAdapterField(
            FieldsName.QtReenvio, FieldsDescription.QtReenvio, DbType.Int32);
        /// <summary>
        /// The string column with the second-largest numeric argument, 400.
        /// </summary>
        private readonly TableAdapterField m_LinkImpressao = new TableAdapterField(
            FieldsName.LinkImpressao, FieldsDescription.LinkImpressao, 400);
        /// <summary>
        /// NumeroLoteCustomizado and SequencialLoteCustomizado are both Int64 and independent of
        /// BatchId and BatchGroupedId.
        /// </summary>
        private readonly TableAdapterField m_NumeroLoteCustomizado = new TableAdapterField(
            FieldsName.NumeroLoteCustomizado, FieldsDescription.NumeroLoteCustomizado, DbType.Int64);
        private readonly TableAdapterField m_RpsCustomizado = new TableAdapterField(
            FieldsName.RpsCustomizado, FieldsDescription.RpsCustomizado, DbType.Boolean);      
        /// <summary>
        /// Boolean column exposed as NaoEnviarAutomaticamente. No predicate in this class consults
        /// it.
        /// </summary>
        private readonly TableAdapterField m_NaoEnviarAutomaticamente = new TableAdapterField(
            FieldsName.NaoEnviarAutomaticamente, FieldsDescription.NaoEnviarAutomaticamente, DbType.Boolean);
        /// <summary>
        /// Raw integer behind StatusWebClientIdEnum, which casts it to StatusWebClientNfseEnum.
        /// </summary>
        private readonly TableAdapterField m_StatusWebClientId = new TableAdapterField(
           FieldsName.StatusWebClientId, FieldsDescription.StatusWebClientId, DbType.Int32);
        private readonly TableAdapterField m_SequencialLoteCustomizado = new TableAdapterField(
            FieldsName.SequencialLoteCustomizado, FieldsDescription.SequencialLoteCustomizado, DbType.Int64);
        private readonly TableAdapterField m_RecriarDanfse = new TableAdapterField(
            FieldsName.RecriarDanfse, FieldsDescription.RecriarDanfse, DbType.Boolean);
        /// <summary>
        /// Uses the same DocStatusEnum as StatusId through StatusDeTransmissaoIdEnum, but the Is…
        /// predicates ignore it and read only StatusId.
        /// </summary>
        private readonly TableAdapterField m_StatusDeTransmissaoId = new TableAdapterField(
            FieldsName.StatusDeTransmissaoId, FieldsDescription.StatusDeTransmissaoId, DbType.Int32);
        /// <summary>
        /// DateTime column exposed as UltimaAlocacao. Nothing in this class updates it.
        /// </summary>
        private readonly TableAdapterField m_UltimaAlocacao = new TableAdapterField(
            FieldsName.UltimaAlocacao, FieldsDescription.UltimaAlocacao, DbType.DateTime);
        private readonly TableAdapterField m_Servico = new TableAdapterField(
            FieldsName.Servico, FieldsDescription.Servico, 200);
        private readonly TableAdapterField m_EmissorDaAutorizacao = new TableAdapterField(
            FieldsName.EmissorDaAutorizacao, FieldsDescription.EmissorDaAutorizacao, DbType.Int32);
        /// <summary>
        /// A string column, unlike the numeric custom-batch columns above it.
        /// </summary>
        private readonly TableAdapterField m_SerieCustomizada = new TableAdapterField(
            FieldsName.SerieCustomizada, FieldsDescription.SerieCustomizada, 30);
        private readonly TableAdapterField m_ServicoEnvioId = new TableAdapterField(
            FieldsName.ServicoEnvioId, FieldsDescription.ServicoEnvioId, DbType.Int32);
        /// <summary>
        /// Stored alongside m_AliquotaIssNfseNacional and m_ValorAliquotaIss. Each is read and
        /// written on its own.
        /// </summary>
        private readonly TableAdapterField m_AliquotaIssSap = new TableAdapterField(
            FieldsName.AliquotaIssSap, FieldsDescription.AliquotaIssSap, DbType.Decimal);
        private readonly TableAdapterField m_AliquotaIssNfseNacional = new TableAdapterField(
            FieldsName.AliquotaIssNfseNacional, FieldsDescription.AliquotaIssNfseNacional, DbType.Decimal);
        /// <summary>
        /// CalcularImpostosManualmente and CalculoManualDePisCofins are independent flags. This
        /// class does not make one imply the other.
        /// </summary>
        private readonly TableAdapterField m_CalcularImpostosManualmente = new TableAdapterField(
            FieldsName.CalcularImpostosManualmente, FieldsDescription.CalcularImpostosManualmente, DbType.Boolean);
        private readonly TableAdapterField m_CalculoManualDePisCofins = new TableAdapterField(
            FieldsName.CalculoManualDePisCofins, FieldsDescription.CalculoManualDePisCofins, DbType.Boolean);
        #endregion

        #region Estrutura

        /// <summary>
        /// Holds the name handed to the TableAdapter base constructor. It is a struct used only as
        /// a container for a static member.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// static readonly rather than const, so it cannot be used where C# requires a
            /// compile-time constant, such as attribute arguments or switch case labels.
            /// </summary>
            public static readonly string TableName = "Doc";
        }

        /// <summary>
        /// Column names passed as the first argument of each TableAdapterField. Every string equals
        /// its own member name, so a rename here changes the column name.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Like every member here, static readonly and not const, so these names cannot appear
            /// in switch case labels or attribute arguments.
            /// </summary>
            public static readonly string BatchId = "BatchId";
            public static readonly string BatchIdUpdated = "BatchIdUpdated";
            public static readonly string EntityId = "EntityId";
            public static readonly string DocType = "DocType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string CreateDate = "CreateDate";
            public static readonly string KeyNfe = "KeyNfe";
            public static readonly string StatusId = "StatusId";
            public static readonly string IsManual = "IsManual";
            public static readonly string SerialNfSe = "SerialNfSe";
            public static readonly string IsCancel = "IsCancel";
            public static readonly string CancelId = "CancelId";
            public static readonly string IsText = "IsText";
            public static readonly string TypeOperation = "TypeOperation";
            public static readonly string IbgeCodeOperation = "IbgeCodeOperation";
            public static readonly string NumRPS = "NumRPS";
            public static readonly string BatchGroupedId = "BatchGroupedId";
            public static readonly string BatchIdSub = "BatchIdSub";
            public static readonly string NumTransmiting = "NumTransmiting";
            public static readonly string IsSubstituicao = "IsSubstituicao";
            public static readonly string DeliveryAddress = "DeliveryAddress";
            public static readonly string DataDeEmissao = "DataDeEmissao";
            public static readonly string CnpjPrestador = "CnpjPrestador";
            public static readonly string InscricaoMunicipalPrestador = "InscricaoMunicipalPrestador";
            public static readonly string CcmPrestador = "CcmPrestador";
            public static readonly string RazaoSocialPrestador = "RazaoSocialPrestador";
            public static readonly string EnderecoPrestador = "EnderecoPrestador";
            public static readonly string MunicipioPrestador = "MunicipioPrestador";
            public static readonly string UfPrestador = "UfPrestador";
            public static readonly string IbgePrestador = "IbgePrestador";
            public static readonly string CepPrestador = "CepPrestador";
            public static readonly string TelefonePrestador = "TelefonePrestador";
            public static readonly string CpfCnpjTomador = "CpfCnpjTomador";
            public static readonly string InscricaoMunicipalTomador = "InscricaoMunicipalTomador";
            public static readonly string RazaoSocialTomador = "RazaoSocialTomador";
            public static readonly string LogradouroTomador = "LogradouroTomador";
            public static readonly string NumeroEnderecoTomador = "NumeroEnderecoTomador";
            public static readonly string BairroTomador = "BairroTomador";
            public static readonly string CidadeTomador = "CidadeTomador";
            public static readonly string UfTomador = "UfTomador";
            public static readonly string IbgeTomador = "IbgeTomador";
            public static readonly string TelefoneTomador = "TelefoneTomador";
            public static readonly string EmailTomador = "EmailTomador";
            public static readonly string ItemListaServico = "ItemListaServico";
            public static readonly string Discriminacao = "Discriminacao";
            public static readonly string ValorPis = "ValorPis";
            public static readonly string ValorCofins = "ValorCofins";
            public static readonly string ValorIr = "ValorIr";
            public static readonly string ValorInss = "ValorInss";
            public static readonly string ValorCsll = "ValorCsll";
            public static readonly string ValorDeducoes = "ValorDeducoes";
            /// <summary>
            /// Listed among the value columns, though its field is declared further down. Members
            /// are looked up by name, so their order here does not matter.
            /// </summary>
            public static readonly string NaoEnviarAutomaticamente = "NaoEnviarAutomaticamente";
            public static readonly string ValorDescontoIncondicionado = "ValorDescontoIncondicionado";
            public static readonly string ValorDescontoCondicionado = "ValorDescontoCondicionado";
            public static readonly string ValorOutrasRetencoes = "ValorOutrasRetencoes";
            public static readonly string ValorServico = "ValorServico";
            public static readonly string ValorLiquido = "ValorLiquido";
            public static readonly string ValorAliquotaIss = "ValorAliquotaIss";
            public static readonly string ValorIss = "ValorIss";
            public static readonly string IssRetido = "IssRetido";
            public static readonly string QtdServicos = "QtdServicos";
            public static readonly string CepTomador = "CepTomador";
            public static readonly string SendEmailByService = "SendEmailByService";
            public static readonly string SaveXmlPdfByService = "SaveXmlPdfByService";
            public static readonly string ExigeImpressao = "ExigeImpressao";
            public static readonly string NumeroPAS = "NumeroPAS";
            public static readonly string EmailDest = "EmailDest";
            public static readonly string DataAutorizacao = "DataAutorizacao";
            public static readonly string QtReenvio = "QtReenvio";
            public static readonly string LinkImpressao = "LinkImpressao";
            public static readonly string NumeroLoteCustomizado = "NumeroLoteCustomizado";
            public static readonly string RpsCustomizado = "RpsCustomizado";
            public static readonly string StatusWebClientId = "StatusWebClientId";
            public static readonly string SequencialLoteCustomizado = "SequencialLoteCustomizado";
            public static readonly string RecriarDanfse = "RecriarDanfse";
            public static readonly string StatusDeTransmissaoId = "StatusDeTransmissaoId";
            public static readonly string UltimaAlocacao = "UltimaAlocacao";
            public static readonly string Servico = "Servico";
            public static readonly string EmissorDaAutorizacao = "EmissorDaAutorizacao";
            public static readonly string SerieCustomizada = "SerieCustomizada";
            public static readonly string ServicoEnvioId = "ServicoEnvioId";
            public static readonly string AliquotaIssSap = "AliquotaIssSap";
            public static readonly string AliquotaIssNfseNacional = "AliquotaIssNfseNacional";
            public static readonly string CalcularImpostosManualmente = "CalcularImpostosManualmente";
            public static readonly string CalculoManualDePisCofins = "CalculoManualDePisCofins";

        }

        /// <summary>
        /// Portuguese display labels passed as the second argument of each TableAdapterField. This
        /// class reads them nowhere else.
        /// </summary>
        public struct FieldsDescription
        {

            /// <summary>
            /// The label for the column that the add handler fills in.
            /// </summary>
            public static readonly string BatchId = "N° do Lote";
            public static readonly string BatchIdUpdated = "N° do Lote Modificado";
            public static readonly string EntityId = "ID da Entidade";
            public static readonly string DocType = "Documento";
            public static readonly string DocEntry = "N° do Documento";
            public static readonly string CreateDate = "Data de Criação";
            public static readonly string KeyNfe = "Chave da NFe/NFSe";
            public static readonly string StatusId = "Status";
            public static readonly string IsManual = "Manual";
            public static readonly string SerialNfSe = "N° da NFSe";
            public static readonly string IsCancel = "Cancelamento";
            public static readonly string CancelId = "Código do Cancelamento";
            public static readonly string IsText = "Arquivo Texto";
            public static readonly string TypeOperation = "Natureza da Operação";
            public static readonly string IbgeCodeOperation = "Cód. Ibge do Serviço prestado";
            public static readonly string NaoEnviarAutomaticamente = "Não Enviar Automaticamente";
            public static readonly string NumRPS = "Número RPS";
            public static readonly string BatchGroupedId = "Lote de Envio";
            /// <summary>
            /// The label for BatchIdSub. Pair it with the IsSubstituicao label when editing either.
            /// </summary>
            public static readonly string BatchIdSub = "N° Nfse a Ser Substituida";
            /// <summary>
            /// The only label that repeats its column name instead of giving Portuguese text.
            /// </summary>
            public static readonly string NumTransmiting = "NumTransmiting";
            public static readonly string IsSubstituicao = "Substituição";
            public static readonly string DeliveryAddress = "Endereço de Prestação";
            public static readonly string DataDeEmissao = "Data de Emissão";
            public static readonly string CnpjPrestador = "CNPJ do Prestador";
            public static readonly string InscricaoMunicipalPrestador = "IM do Prestador";
            public static readonly string CcmPrestador = "CCM do Prestador";
            public static readonly string RazaoSocialPrestador = "Razão Social do Prestador";
            public static readonly string EnderecoPrestador = "Endereço do Prestador";
            public static readonly string MunicipioPrestador = "Município do Prestador";
            public static readonly string UfPrestador = "Uf do Prestador";
            public static readonly string IbgePrestador = "Código IBGE do Prestador";
            public static readonly string CepPrestador = "Cep do Prestador";
            public static readonly string TelefonePrestador = "Telefone do Prestador";
            public static readonly string CpfCnpjTomador = "CPF/CNPJ do Tomador";
            public static readonly string InscricaoMunicipalTomador = "IM do Tomador";
            public static readonly string RazaoSocialTomador = "Razão Social do Tomador";
            public static readonly string LogradouroTomador = "Logradouro do Tomador";
            public static readonly string NumeroEnderecoTomador = "Nº End. do Tomador";
            public static readonly string BairroTomador = "Bairro do Tomador";
            public static readonly string CidadeTomador = "Cidade do Tomador";
            public static readonly string UfTomador = "Uf do Tomador";
            public static readonly string IbgeTomador = "Código IBGE do Tomador";
            public static readonly string TelefoneTomador = "Telefone do Tomador";
            public static readonly string EmailTomador = "Email do Tomador";
            public static readonly string ItemListaServico = "Item Lista Servico";
            public static readonly string Discriminacao = "Discriminacao";
            public static readonly string ValorPis = "Valor Pis";
            public static readonly string ValorCofins = "Valor Cofins";
            public static readonly string ValorIr = "Valor Ir";
            public static readonly string ValorInss = "Valor Inss";
            public static readonly string ValorCsll = "Valor Csll";
            public static readonly string ValorDeducoes = "Valor das Deduções";
            public static readonly string ValorDescontoIncondicionado = "Valor do Desconto Incondicionado";
            public static readonly string ValorDescontoCondicionado = "Valor do Desconto Condicionado";
            public static readonly string ValorOutrasRetencoes = "Valor Outras Retencoes";
            public static readonly string ValorServico = "Valor dos Serviços";
            public static readonly string ValorLiquido = "Valor Líquido";
            public static readonly string ValorAliquotaIss = "Valor Alíquota Iss";
            public static readonly string ValorIss = "Valor Iss";
            public static readonly string IssRetido = "Iss Retido";
            public static readonly string QtdServicos = "Qtd. Serviços";
            public static readonly string CepTomador = "Cep do Tomador";
            public static readonly string SendEmailByService = "Enviar email via serviço";
            public static readonly string SaveXmlPdfByService = "Salvar Xml e Pdf via serviço";
            public static readonly string ExigeImpressao = "Exige NF Impressa";
            public static readonly string NumeroPAS = "Número PAS";
            public static readonly string EmailDest = "Email de Destino";
            public static readonly string DataAutorizacao = "Data de Autorização";
            public static readonly string QtReenvio = "Quantidade de Reenvio";
            public static readonly string LinkImpressao = "Link de Impressão";
            public static readonly string NumeroLoteCustomizado = "Número Lote Customizado";
            public static readonly string RpsCustomizado = "RPS Customizado";
            public static readonly string StatusWebClientId = "Situação WebClient";
            public static readonly string SequencialLoteCustomizado = "Sequencial Lote Customizado";
            public static readonly string RecriarDanfse = "Recriar DANFS-e";
            public static readonly string StatusDeTransmissaoId = "Status De Transmissão";
            public static readonly string UltimaAlocacao = "Última Alocação";
            public static readonly string Servico = "Serviço";
            public static readonly string EmissorDaAutorizacao = "Emissor da Autorização";
            public static readonly string SerieCustomizada = "Serie Customizada";
            public static readonly string ServicoEnvioId = "Serviço de Envio ID";
            public static readonly string AliquotaIssSap = "Alíquota de ISS da NFSe no SAP";
            public static readonly string AliquotaIssNfseNacional = "Alíquota de ISS da NFSe Nacional";
            public static readonly string CalcularImpostosManualmente = "Impostos Calculados Manualmente";
            public static readonly string CalculoManualDePisCofins = "PIS e COFINS Calculados Manualmente";
        }

        #endregion Estrutura

        #region Constructors

        /// <summary>
        /// Attaching the OnBeforeAdd handler here gives every Doc, including ones made by the copy
        /// constructor, the BatchId default before add.
        /// </summary>
        public Doc()
            : base(Doc.Definition.TableName, false)
        {

            // Subscribed once per instance. The handler is an instance method, so it reads this
            // object's EntityId, DocType and DocEntry.
            base.OnBeforeAdd += Process_OnBeforeAdd;
        }

        /// <summary>
        /// Runs on the base OnBeforeAdd event. It fills BatchId only when it reads as 0, so a value
        /// the caller set beforehand is kept. EntityId, DocType and DocEntry must be set before
        /// add, or their current readings go into the derived number.
        /// </summary>
        private void Process_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            // Checking for 0 instead of overwriting lets a caller force a specific BatchId. It
            // also means that once derived, the number stays the same on later adds of the same
            // instance.
            if (BatchId == 0)
                BatchId = GetBatchId();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the handler is attached and every
        /// field exists before values are copied from pProcess.
        /// </summary>
        public Doc(Doc pProcess)
            : this()
        {
            // Runs after the base setup. If the copied BatchId reads as 0, the add handler will
            // still derive one from whatever EntityId, DocType and DocEntry are in place at add
            // time.
            CopyBy<Doc>(pProcess);
        }
        #endregion

        /// <summary>
        /// Builds the batch number by writing EntityId, DocType and DocEntry as decimal text with
        /// no separator and converting the result with To&lt;long&gt;. For example, EntityId 2,
        /// DocType 15 and DocEntry 307 give "215307", which becomes 215307.
        /// </summary>
        private long GetBatchId()
        {
            // Uses string interpolation, so each integer is written in full with no padding. The
            // number of digits in the result depends on the values themselves.
            return $"{EntityId}{DocType}{DocEntry}".To<long>();
        }
        /// <summary>
        /// Only a caller writes this Int64 column; the add handler does not.
        /// </summary>
        public long BatchIdUpdated
        {
            get { return m_BatchIdUpdated.GetInt64(); }
            set { m_BatchIdUpdated.Value = value; }
        }

        public long NumeroLoteCustomizado
        {
            get { return m_NumeroLoteCustomizado.GetInt64(); }
            set { m_NumeroLoteCustomizado.Value = value; }
        }

        /// <summary>
        /// Read by the add handler to decide whether to derive a value. A caller can assign it
        /// directly to skip the derivation.
        /// </summary>
        public long BatchId
        {
            get { return m_BatchId.GetInt64(); }
            set { m_BatchId.Value = value; }
        }
        public int EntityId
        {
            get { return m_EntityId.GetInt32(); }
            set { m_EntityId.Value = value; }
        }
        public int DocType
        {
            get { return m_DocType.GetInt32(); }
            set { m_DocType.Value = value; }
        }

        /// <summary>
        /// Casts DocType to eDocumentObjectType and back. A cast between int and enum never throws,
        /// so an integer with no named member passes through unchanged.
        /// </summary>
        public eDocumentObjectType DocTypeEnum
        {
            get => (eDocumentObjectType)DocType;
            set => DocType = (int)value;
        }
        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }
        public DateTime CreateDate
        {
            get { return m_CreateDate.GetDateTime(); }
            set { m_CreateDate.Value = value; }
        }
        public string KeyNfe
        {
            get { return m_KeyNfe.GetString(); }
            set { m_KeyNfe.Value = value; }
        }
        public int StatusId
        {
            get { return m_StatusId.GetInt32(); }
            set { m_StatusId.Value = value; }
        }
        /// <summary>
        /// Casts StatusId to DocStatusEnum. The Is… predicates below compare this value, so an
        /// integer outside the enum's named members makes every one of them return false.
        /// </summary>
        public DocStatusEnum StatusIdEnum
        {
            get => (DocStatusEnum)StatusId;
            set => StatusId = (int)value;
        }
        public bool IsManual
        {
            get { return m_IsManual.GetBoolean(); }
            set { m_IsManual.Value = value; }
        }
        public bool IsCancel
        {
            get { return m_IsCancel.GetBoolean(); }
            set { m_IsCancel.Value = value; }
        }
        public string SerialNfse
        {
            get { return m_SerialNfse.GetString(); }
            set { m_SerialNfse.Value = value; }
        }
        public int CancelId
        {
            get { return m_CancelId.GetInt32(); }
            set { m_CancelId.Value = value; }
        }
        public bool IsText
        {
            get { return m_IsText.GetBoolean(); }
            set { m_IsText.Value = value; }
        }

        public int TypeOperation
        {
            get { return m_TypeOperation.GetInt32(); }
            set { m_TypeOperation.Value = value; }
        }
        public int IbgeCodeOperation
        {
            get { return m_IbgeCodeOperation.GetInt32(); }
            set { m_IbgeCodeOperation.Value = value; }
        }
        /// <summary>
        /// Exposed as long and read with GetInt64, although its field is declared with
        /// DbType.Int32.
        /// </summary>
        public long NumRPS
        {
            get { return m_NumRPS.GetInt64(); }
            set { m_NumRPS.Value = value; }
        }
        /// <summary>
        /// The getter widens the GetInt32 result to long. The setter stores the long it receives.
        /// </summary>
        public long NumTransmiting
        {
            get { return m_NumTransmiting.GetInt32(); }
            set { m_NumTransmiting.Value = value; }
        }
        public long BatchGroupedId
        {
            get { return m_BatchGroupedId.GetInt64(); }
            set { m_BatchGroupedId.Value = value; }
        }
        public long BatchIdSub
        {
            get { return m_BatchIdSub.GetInt64(); }
            set { m_BatchIdSub.Value = value; }
        }
        public bool IsSubstituicao
        {
            get { return m_IsSubstituicao.GetBoolean(); }
            set { m_IsSubstituicao.Value = value; }
        }

        public string EmailDest
        {
            get { return m_EmailDest.GetString(); }
            set { m_EmailDest.Value = value; }
        }
        public DateTime DataAutorizacao
        {
            get { return m_DataAutorizacao.GetDateTime(); }
            set { m_DataAutorizacao.Value = value; }
        }

        public int QtReenvio
        {
            get { return m_QtReenvio.GetInt32(); }
            set { m_QtReenvio.Value = value; }
        }
        public bool NaoEnviarAutomaticamente
        {
            get { return m_NaoEnviarAutomaticamente.GetBoolean(); }
            set { m_NaoEnviarAutomaticamente.Value = value; }
        }
        /// <summary>
        /// True only for DocStatusEnum.Authorized. A Canceled or Substituida row returns false even
        /// if it was authorized earlier.
        /// </summary>
        public bool IsAutorized()
        {
            return StatusIdEnum == DocStatusEnum.Authorized;
        }
        /// <summary>
        /// True for Authorized or Canceled, so it covers more rows than IsAutorized. Substituida
        /// and every other status return false.
        /// </summary>
        public bool IsDownload()
        {
            return StatusIdEnum == DocStatusEnum.Authorized || StatusIdEnum == DocStatusEnum.Canceled;
        }
        /// <summary>
        /// Returns the IsCancel flag, not the status. Use IsCanceled to test whether StatusId says
        /// Canceled.
        /// </summary>
        public bool IsCanceledProcess()
        {
            return IsCancel;
        }
        /// <summary>
        /// Defined as the negation of IsCanceledProcess, so for any row exactly one of the two
        /// returns true.
        /// </summary>
        public bool IsSendProcess()
        {
            return IsCanceledProcess() == false;
        }
        /// <summary>
        /// Tests StatusId against Canceled and ignores the IsCancel flag, so it can disagree with
        /// IsCanceledProcess.
        /// </summary>
        public bool IsCanceled()
        {
            return StatusIdEnum == DocStatusEnum.Canceled;
        }
        /// <summary>
        /// Tests only StatusId for Substituida. The IsSubstituicao flag and BatchIdSub do not
        /// affect it.
        /// </summary>
        public bool IsSubstituida()
        {
            return StatusIdEnum == DocStatusEnum.Substituida;
        }
        /// <summary>
        /// Returns IsText unchanged. The flag and the method are interchangeable.
        /// </summary>
        public bool IsTextProcess()
        {
            return IsText;
        }
        public string DeliveryAddress
        {
            get { return m_DeliveryAddress.GetString(); }
            set { m_DeliveryAddress.Value = value; }
        }

        /// <summary>
        /// The only public property with no TableAdapterField behind it. It is a plain
        /// auto-property that stays null until a caller assigns a list, and CopyBy in the copy
        /// constructor may or may not carry it over.
        /// </summary>
        public List<Doc> DocInBatches
        {
            get;
            set;
        }

        #region Propriedades V2
        /// <summary>
        /// Every property in this region forwards to one field with the getter that matches its
        /// declared type.
        /// </summary>
        public DateTime DataDeEmissao
        {
            get { return m_DataDeEmissao.GetDateTime(); }
            set { m_DataDeEmissao.Value = value; }
        }
        public string CnpjPrestador
        {
            get { return m_CnpjPrestador.GetString(); }
            set { m_CnpjPrestador.Value = value; }
        }
        public string InscricaoMunicipalPrestador
        {
            get { return m_InscricaoMunicipalPrestador.GetString(); }
            set { m_InscricaoMunicipalPrestador.Value = value; }
        }
        public string CcmPrestador
        {
            get { return m_CcmPrestador.GetString(); }
            set { m_CcmPrestador.Value = value; }
        }
        public string RazaoSocialPrestador
        {
            get { return m_RazaoSocialPrestador.GetString(); }
            set { m_RazaoSocialPrestador.Value = value; }
        }
        public string EnderecoPrestador
        {
            get { return m_EnderecoPrestador.GetString(); }
            set { m_EnderecoPrestador.Value = value; }
        }
        public string MunicipioPrestador
        {
            get { return m_MunicipioPrestador.GetString(); }
            set { m_MunicipioPrestador.Value = value; }
        }
        public string UfPrestador
        {
            get { return m_UfPrestador.GetString(); }
            set { m_UfPrestador.Value = value; }
        }
        public int IbgePrestador
        {
            get { return m_IbgePrestador.GetInt32(); }
            set { m_IbgePrestador.Value = value; }
        }
        public string CepPrestador
        {
            get { return m_CepPrestador.GetString(); }
            set { m_CepPrestador.Value = value; }
        }
        public string TelefonePrestador
        {
            get { return m_TelefonePrestador.GetString(); }
            set { m_TelefonePrestador.Value = value; }
        }
        public string CpfCnpjTomador
        {
            get { return m_CpfCnpjTomador.GetString(); }
            set { m_CpfCnpjTomador.Value = value; }
        }
        public string InscricaoMunicipalTomador
        {
            get { return m_InscricaoMunicipalTomador.GetString(); }
            set { m_InscricaoMunicipalTomador.Value = value; }
        }
        public string RazaoSocialTomador
        {
            get { return m_RazaoSocialTomador.GetString(); }
            set { m_RazaoSocialTomador.Value = value; }
        }
        public string LogradouroTomador
        {
            get { return m_LogradouroTomador.GetString(); }
            set { m_LogradouroTomador.Value = value; }
        }
        public string NumeroEnderecoTomador
        {
            get { return m_NumeroEnderecoTomador.GetString(); }
            set { m_NumeroEnderecoTomador.Value = value; }
        }
        public string BairroTomador
        {
            get { return m_BairroTomador.GetString(); }
            set { m_BairroTomador.Value = value; }
        }
        public string CidadeTomador
        {
            get { return m_CidadeTomador.GetString(); }
            set { m_CidadeTomador.Value = value; }
        }
        public string UfTomador
        {
            get { return m_UfTomador.GetString(); }
            set { m_UfTomador.Value = value; }
        }
        public int IbgeTomador
        {
            get { return m_IbgeTomador.GetInt32(); }
            set { m_IbgeTomador.Value = value; }
        }
        public string TelefoneTomador
        {
            get { return m_TelefoneTomador.GetString(); }
            set { m_TelefoneTomador.Value = value; }
        }
        public string EmailTomador
        {
            get { return m_EmailTomador.GetString(); }
            set { m_EmailTomador.Value = value; }
        }
        public string ItemListaServico
        {
            get { return m_ItemListaServico.GetString(); }
            set { m_ItemListaServico.Value = value; }
        }
        public string Discriminacao
        {
            get { return m_Discriminacao.GetString(); }
            set { m_Discriminacao.Value = value; }
        }
        public decimal ValorPis
        {
            get { return m_ValorPis.GetDecimal(); }
            set { m_ValorPis.Value = value; }
        }
        public decimal ValorCofins
        {
            get { return m_ValorCofins.GetDecimal(); }
            set { m_ValorCofins.Value = value; }
        }
        public decimal ValorIr
        {
            get { return m_ValorIr.GetDecimal(); }
            set { m_ValorIr.Value = value; }
        }
        public decimal ValorInss
        {
            get { return m_ValorInss.GetDecimal(); }
            set { m_ValorInss.Value = value; }
        }
        public decimal ValorCsll
        {
            get { return m_ValorCsll.GetDecimal(); }
            set { m_ValorCsll.Value = value; }
        }
        public decimal ValorDeducoes
        {
            get { return m_ValorDeducoes.GetDecimal(); }
            set { m_ValorDeducoes.Value = value; }
        }
        public decimal ValorDescontoIncondicionado
        {
            get { return m_ValorDescontoIncondicionado.GetDecimal(); }
            set { m_ValorDescontoIncondicionado.Value = value; }
        }
        public decimal ValorDescontoCondicionado
        {
            get { return m_ValorDescontoCondicionado.GetDecimal(); }
            set { m_ValorDescontoCondicionado.Value = value; }
        }
        public decimal ValorOutrasRetencoes
        {
            get { return m_ValorOutrasRetencoes.GetDecimal(); }
            set { m_ValorOutrasRetencoes.Value = value; }
        }
        public decimal ValorServico
        {
            get { return m_ValorServico.GetDecimal(); }
            set { m_ValorServico.Value = value; }
        }
        public decimal ValorLiquido
        {
            get { return m_ValorLiquido.GetDecimal(); }
            set { m_ValorLiquido.Value = value; }
        }
        public decimal ValorAliquotaIss
        {
            get { return m_ValorAliquotaIss.GetDecimal(); }
            set { m_ValorAliquotaIss.Value = value; }
        }
        public decimal ValorIss
        {
            get { return m_ValorIss.GetDecimal(); }
            set { m_ValorIss.Value = value; }
        }
        /// <summary>
        /// Reads with GetBool, like SendEmailByService and SaveXmlPdfByService.
        /// </summary>
        public bool IssRetido
        {
            get { return m_IssRetido.GetBool(); }
            set { m_IssRetido.Value = value; }
        }
        public decimal QtdServicos
        {
            get { return m_QtdServicos.GetDecimal(); }
            set { m_QtdServicos.Value = value; }
        }
        public string CepTomador
        {
            get { return m_CepTomador.GetString(); }
            set { m_CepTomador.Value = value; }
        }
        public bool SendEmailByService
        {
            get { return m_SendEmailByService.GetBool(); }
            set { m_SendEmailByService.Value = value; }
        }
        public bool SaveXmlPdfByService
        {
            get { return m_SaveXmlPdfByService.GetBool(); }
            set { m_SaveXmlPdfByService.Value = value; }
        }
        public bool ExigeImpressao
        {
            get { return m_ExigeImpressao.GetBoolean(); }
            set { m_ExigeImpressao.Value = value; }
        }
        public int NumeroPAS
        {
            get { return m_NumeroPAS.GetInt32(); }
            set { m_NumeroPAS.Value = value; }
        }

        public string LinkImpressao
        {
            get { return m_LinkImpressao.GetString(); }
            set { m_LinkImpressao.Value = value; }
        }

        public bool RpsCustomizado
        {
            get { return m_RpsCustomizado.GetBoolean(); }
            set { m_RpsCustomizado.Value = value; }
        }
        public int StatusWebClientId
        {
            get { return m_StatusWebClientId.GetInt32(); }
            set { m_StatusWebClientId.Value = value; }
        }

        /// <summary>
        /// Casts StatusWebClientId to StatusWebClientNfseEnum with no range check, like the other
        /// enum wrappers.
        /// </summary>
        public StatusWebClientNfseEnum StatusWebClientIdEnum
        {
            get => (StatusWebClientNfseEnum)StatusWebClientId;
            set => StatusWebClientId = (int)value;
        }
        public long SequencialLoteCustomizado
        {
            get { return m_SequencialLoteCustomizado.GetInt64(); }
            set { m_SequencialLoteCustomizado.Value = value; }
        }
        public bool RecriarDanfse
        {
            get { return m_RecriarDanfse.GetBoolean(); }
            set { m_RecriarDanfse.Value = value; }
        }
        public int StatusDeTransmissaoId
        {
            get { return m_StatusDeTransmissaoId.GetInt32(); }
            set { m_StatusDeTransmissaoId.Value = value; }
        }
        /// <summary>
        /// Uses DocStatusEnum, like StatusIdEnum. Writing a status here does not change StatusId,
        /// and the Is… predicates do not see it.
        /// </summary>
        public DocStatusEnum StatusDeTransmissaoIdEnum
        {
            get => (DocStatusEnum)StatusDeTransmissaoId;
            set => StatusDeTransmissaoId = (int)value;
        }
        public DateTime UltimaAlocacao
        {
            get { return m_UltimaAlocacao.GetDateTime(); }
            set { m_UltimaAlocacao.Value = value; }
        }
        public string Servico
        {
            get { return m_Servico.GetString(); }
            set { m_Servico.Value = value; }
        }
        public int EmissorDaAutorizacao
        {
            get { return m_EmissorDaAutorizacao.GetInt32(); }
            set { m_EmissorDaAutorizacao.Value = value; }
        }
        public string SerieCustomizada
        {
            get { return m_SerieCustomizada.GetString(); }
            set { m_SerieCustomizada.Value = value; }
        }
        public int ServicoEnvioId
        {
            get { return m_ServicoEnvioId.GetInt32(); }
            set { m_ServicoEnvioId.Value = value; }
        }
        /// <summary>
        /// Exposes one of the three stored ISS rates. Reading it never falls back to
        /// ValorAliquotaIss or AliquotaIssNfseNacional.
        /// </summary>
        public decimal AliquotaIssSap
        {
            get { return m_AliquotaIssSap.GetDecimal(); }
            set { m_AliquotaIssSap.Value = value; }
        }
        public decimal AliquotaIssNfseNacional
        {
            get { return m_AliquotaIssNfseNacional.GetDecimal(); }
            set { m_AliquotaIssNfseNacional.Value = value; }
        }
        /// <summary>
        /// Stored flag with no effect inside this class, because none of the value properties are
        /// computed here.
        /// </summary>
        public bool CalcularImpostosManualmente
        {
            get { return m_CalcularImpostosManualmente.GetBoolean(); }
            set { m_CalcularImpostosManualmente.Value = value; }
        }
        /// <summary>
        /// Independent of CalcularImpostosManualmente. Nothing here sets one flag from the other.
        /// </summary>
        public bool CalculoManualDePisCofins
        {
            get { return m_CalculoManualDePisCofins.GetBoolean(); }
            set { m_CalculoManualDePisCofins.Value = value; }
        }

        #endregion
    }
}
