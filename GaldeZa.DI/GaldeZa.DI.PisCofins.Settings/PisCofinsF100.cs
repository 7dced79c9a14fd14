/*
 * Represents one row of the PisCofinsF100 table as typed properties and checks it before it is
 * added or updated. Every column is a TableAdapterField built from a FieldsName entry and its
 * FieldsDescription caption. Each property reads or writes its own field, and the enum properties
 * are casts over the integer ids. The constructor hooks the base class's before-add and
 * before-update events; both run the required-field check and then the CST check, and throw an
 * exception on the first failure. The row also exposes its rates and COFINS CST through
 * IApuracaoContribuicao, and ObterColunas lists column names with their captions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Obberel.DI;
using System.Data;
using GaldeZa.DI.EFDContribuicoes;
using GaldeZa.DI.PisCofins.Settings;
using System.Xml.Serialization;
using GaldeZa.DI.SpedContabil.SpedContabilHelpers;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsF100 : TableAdapter, IApuracaoContribuicao
    {
        /// <summary>
        /// Key column, and the only field given the extra arguments 11, 0, true, true; every other
        /// field passes just a name, a caption and either a DbType or a size.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// EntidadeId is also reported through IApuracaoContribuicao.EntidadeId.
        /// </summary>
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_TipoOperacaoId = new TableAdapterField(FieldsName.TipoOperacaoId, FieldsDescription.TipoOperacaoId, DbType.Int32);
        /// <summary>
        /// Text columns pass a number instead of a DbType: 30 for codes, 200 for names, 2 for each
        /// CST, 12 for the CFOP and 2000 for the complementary information.
        /// </summary>
        private TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 30);
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);
        private TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, DbType.DateTime);
        private TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 40);
        private TableAdapterField m_ItemName = new TableAdapterField(FieldsName.ItemName, FieldsDescription.ItemName, 200);
        /// <summary>
        /// Decimal columns hold the item value and, for PIS and COFINS separately, the base, rate
        /// and amount; nothing in this class recomputes an amount from its base and rate.
        /// </summary>
        private TableAdapterField m_ValorItem = new TableAdapterField(FieldsName.ValorItem, FieldsDescription.ValorItem, DbType.Decimal);
        private TableAdapterField m_CstPis = new TableAdapterField(FieldsName.CstPis, FieldsDescription.CstPis, 2);
        private TableAdapterField m_BaseCalculoPis = new TableAdapterField(FieldsName.BaseCalculoPis, FieldsDescription.BaseCalculoPis, DbType.Decimal);
        private TableAdapterField m_AliquotaPis = new TableAdapterField(FieldsName.AliquotaPis, FieldsDescription.AliquotaPis, DbType.Decimal);
        private TableAdapterField m_ValorPis = new TableAdapterField(FieldsName.ValorPis, FieldsDescription.ValorPis, DbType.Decimal);
        private TableAdapterField m_CstCofins = new TableAdapterField(FieldsName.CstCofins, FieldsDescription.CstCofins, 2);
        private TableAdapterField m_BaseCalculoCofins = new TableAdapterField(FieldsName.BaseCalculoCofins, FieldsDescription.BaseCalculoCofins, DbType.Decimal);
        private TableAdapterField m_AliquotaCofins = new TableAdapterField(FieldsName.AliquotaCofins, FieldsDescription.AliquotaCofins, DbType.Decimal);
        private TableAdapterField m_ValorCofins = new TableAdapterField(FieldsName.ValorCofins, FieldsDescription.ValorCofins, DbType.Decimal);
        /// <summary>
        /// Integer id column; this one, OrigemCreditoId, TipoCreditoId and TipoOperacaoId also have
        /// enum views among the properties below.
        /// </summary>
        private TableAdapterField m_BaseCalculoCreditoId = new TableAdapterField(FieldsName.BaseCalculoCreditoId, FieldsDescription.BaseCalculoCreditoId, DbType.Int32);
        private TableAdapterField m_OrigemCreditoId = new TableAdapterField(FieldsName.OrigemCreditoId, FieldsDescription.OrigemCreditoId, DbType.Int32);
        private TableAdapterField m_ContribuicaoSocialApuradaId = new TableAdapterField(FieldsName.ContribuicaoSocialApuradaId, FieldsDescription.ContribuicaoSocialApuradaId, DbType.Int32);
        private TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 30);
        private TableAdapterField m_CentroCusto = new TableAdapterField(FieldsName.CentroCusto, FieldsDescription.CentroCusto, 30);

        private TableAdapterField m_InformacaoComplementar = new TableAdapterField(FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar, 2000);
        private TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, 30);
        private TableAdapterField m_NaturezaReceita = new TableAdapterField(FieldsName.NaturezaReceita, FieldsDescription.NaturezaReceita, 10);
        private TableAdapterField m_TransId = new TableAdapterField(FieldsName.TransId, FieldsDescription.TransId, DbType.Int32);
        private TableAdapterField m_PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);
        private TableAdapterField m_Utilizacao = new TableAdapterField(FieldsName.Utilizacao, FieldsDescription.Utilizacao, DbType.Int32);
        private TableAdapterField m_Cfop = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 12);
        private TableAdapterField m_TipoCreditoId = new TableAdapterField(FieldsName.TipoCreditoId, FieldsDescription.TipoCreditoId, DbType.Int32);
        /// <summary>
        /// Boolean flags; the validation in this class does not read either of them.
        /// </summary>
        private TableAdapterField m_GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);
        private TableAdapterField m_ConsiderarReceitaBruta = new TableAdapterField(FieldsName.ConsiderarReceitaBruta, FieldsDescription.ConsiderarReceitaBruta, DbType.Boolean);

        /// <summary>
        /// Stored as Int16, unlike the Int32 ids, and read back through GetInt16 before it is cast
        /// to OrigemCargaDadosEnum.
        /// </summary>
        private TableAdapterField m_OrigemCargaDados = new TableAdapterField(FieldsName.OrigemCargaDados, FieldsDescription.OrigemCargaDados, DbType.Int16);

        /// <summary>
        /// Table name that the constructor passes to the base class.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsF100";
        }

        /// <summary>
        /// Column names; each string equals its member name and is used both to build the fields
        /// above and as keys in ObterColunas.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string TipoOperacaoId = "TipoOperacaoId";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string Serial = "Serial";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DocDate = "DocDate";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemName = "ItemName";
            public static readonly string ValorItem = "ValorItem";
            public static readonly string CstPis = "CstPis";
            public static readonly string BaseCalculoPis = "BaseCalculoPis";
            public static readonly string AliquotaPis = "AliquotaPis";
            public static readonly string ValorPis = "ValorPis";
            public static readonly string CstCofins = "CstCofins";
            public static readonly string BaseCalculoCofins = "BaseCalculoCofins";
            public static readonly string AliquotaCofins = "AliquotaCofins";
            public static readonly string ValorCofins = "ValorCofins";
            public static readonly string BaseCalculoCreditoId = "BaseCalculoCreditoId";
            public static readonly string OrigemCreditoId = "OrigemCreditoId";
            public static readonly string ContribuicaoSocialApuradaId = "ContribuicaoSocialApuradaId";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string CentroCusto = "CentroCusto";
            public static readonly string InformacaoComplementar = "InformacaoComplementar";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string NaturezaReceita = "NaturezaReceita";
            public static readonly string TransId = "TransId";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string Utilizacao = "Utilizacao";
            public static readonly string Cfop = "Cfop";
            public static readonly string TipoCreditoId = "TipoCreditoId";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
            public static readonly string ConsiderarReceitaBruta = "ConsiderarReceitaBruta";
            public static readonly string OrigemCargaDados = "OrigemCargaDados";
        }

        /// <summary>
        /// Portuguese captions paired with the column names; ObterColunas returns them as the
        /// dictionary values.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string TipoOperacaoId = "Tipo de Operação";
            public static readonly string CardCode = "Código do Parceiro";
            public static readonly string CardName = "Nome do Parceiro";
            public static readonly string Serial = "Nº Documento";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DocDate = "Data de Operação";
            public static readonly string ItemCode = "Código do Item";
            public static readonly string ItemName = "Descrição do Item";
            public static readonly string ValorItem = "Valor do Item";
            public static readonly string CstPis = "CST do PIS";
            public static readonly string BaseCalculoPis = "Base de Cálculo do PIS";
            public static readonly string AliquotaPis = "Aliquota do PIS";
            public static readonly string ValorPis = "Valor do PIS";
            public static readonly string CstCofins = "CST do COFINS";
            public static readonly string BaseCalculoCofins = "Base de Cálculo do COFINS";
            public static readonly string AliquotaCofins = "Aliquota do COFINS";
            public static readonly string ValorCofins = "Valor do COFINS";
            public static readonly string BaseCalculoCreditoId = "Base de Cálculo de Crédito";
            public static readonly string OrigemCreditoId = "Origem do Crédito";
            public static readonly string ContribuicaoSocialApuradaId = "Contribuição Social Apurada";
            public static readonly string ContaContabil = "Conta Contábil";
            public static readonly string CentroCusto = "Centro de Custo";
            public static readonly string InformacaoComplementar = "Info. Complementar";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string NaturezaReceita = "Natureza da Receita";
            public static readonly string TransId = "Número da Transação";
            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
            public static readonly string Utilizacao = "Utilizacao";
            public static readonly string Cfop = "Cfop";
            public static readonly string TipoCreditoId = "Tipo Crédito";
            public static readonly string GeradoAutomatico = "Gerado Automático";
            public static readonly string ConsiderarReceitaBruta = "Considerar Na Receita Bruta";
            public static readonly string OrigemCargaDados = "Origem da Carga de Dados";
        }

        /// <summary>
        /// Passes the table name and false to the base class, then subscribes the same validation
        /// to both add and update, so inserts and updates run identical checks.
        /// </summary>
        public PisCofinsF100() :
            base(Definition.TableName, false)
        {
            OnBeforeAdd += PisCofinsF100_OnBeforeAdd;
            OnBeforeUpdate += PisCofinsF100_OnBeforeUpdate;
        }

        /// <summary>
        /// Runs the required-field check before the CST check, so a missing CST shows up among the
        /// combined field errors instead of as a disallowed-CST message.
        /// </summary>
        private void PisCofinsF100_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
            ValidarCst();
        }

        /// <summary>
        /// Uses the same order as the add handler; keep the two handlers in step when changing
        /// either one.
        /// </summary>
        private void PisCofinsF100_OnBeforeUpdate(object Sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
            ValidarCst();
        }

        /// <summary>
        /// Allows only the CSTs listed for the row's operation type. PIS is checked before COFINS,
        /// so when both are wrong only the PIS message is thrown. Any other operation type passes
        /// with no CST check.
        /// </summary>
        private void ValidarCst()
        {
            if (TipoOperacaoEnum == TipoOperacaoEnum.Faturamento)
            {
                // Seventeen codes, "50" through "66". Contains compares whole strings exactly, so
                // "5" or " 50" fails. Example: CstPis "50" with CstCofins "70" passes the PIS test
                // and throws the COFINS message.
                var csts = new List<String>
                    {"50", "51", "52", "53", "54", "55", "56", "57", "58", "59", "60", "61", "62", "63", "64", "65", "66"};

                if (!csts.Contains(CstPis))
                {
                    // The message puts the rejected code in brackets, e.g. "Este Cst Pis[70]…", so
                    // the caller can see which value failed.
                    throw new Exception("Este Cst Pis[" + CstPis +
                                        "] não é permitido para o tipo de operação selecionado.");
                }

                if (!csts.Contains(CstCofins))
                {
                    throw new Exception("Este Cst Cofins[" + CstCofins +
                                        "] não é permitido para o tipo de operação selecionado.");
                }
            }

            // For this type, both CSTs must be "01", "02", "03" or "05"; "04" belongs to the set
            // for operations not subject to PIS/COFINS instead.
            if (TipoOperacaoEnum == TipoOperacaoEnum.PagamentoContribuicao)
            {
                var csts = new List<String> { "01", "02", "03", "05" };

                if (!csts.Contains(CstPis))
                {
                    throw new Exception("Este Cst Pis[" + CstPis +
                                        "] não é permitido para o tipo de operação selecionado.");
                }

                if (!csts.Contains(CstCofins))
                {
                    throw new Exception("Este Cst Cofins[" + CstCofins +
                                        "] não é permitido para o tipo de operação selecionado.");
                }
            }

            // The three sets share no code, so a CST that is valid for one operation type is
            // rejected after switching to another of the three.
            if (TipoOperacaoEnum == TipoOperacaoEnum.NaoSujeitaPisCofins)
            {
                var csts = new List<String> { "04", "06", "07", "08", "09", "49", "99" };

                if (!csts.Contains(CstPis))
                {
                    throw new Exception("Este Cst Pis[" + CstPis +
                                        "] não é permitido para o tipo de operação selecionado.");
                }

                if (!csts.Contains(CstCofins))
                {
                    throw new Exception("Este Cst Cofins[" + CstCofins +
                                        "] não é permitido para o tipo de operação selecionado.");
                }
            }
        }

        /// <summary>
        /// Collects every required-field error before throwing, so all missing fields come back in
        /// one exception rather than one at a time.
        /// </summary>
        private void ValidarCampos()
        {
            // Each check uses a fixed key and adds it at most once, so Add never meets a duplicate
            // key within one call.
            var erros = new Dictionary<String, String>();

            Validar(erros);

            if (erros.Any())
            {
                // The shared helper turns the error dictionary into a single message; an empty
                // dictionary never reaches it.
                throw new Exception(SpedContabilHelpers.FormatarMensagensDeErros(erros));
            }
        }

        /// <summary>
        /// Adds one entry for each failed rule; it does not throw on its own and leaves CST
        /// membership to ValidarCst.
        /// </summary>
        void Validar(Dictionary<String, String> erros)
        {
            // An unset date is recognised only as DateTime.MinValue; any other date passes.
            if (DocDate == DateTime.MinValue)
            {
                erros.Add("DataOperacao", "O campo [Data Operação] é obrigatório");
            }

            // Only negative ids fail this check, so zero passes.
            if (TipoOperacaoId < 0)
            {
                erros.Add("TipoOperacao", "O campo [Tipo Operação] é obrigatório");
            }

            // Zero and negative values are both rejected; for example, 0 or -10.5 adds the
            // ValorItem error.
            if (ValorItem <= 0)
            {
                erros.Add("ValorItem", "O campo [Valor do Item] é obrigatório");
            }

            // Null and empty fail here, but whitespace such as " " passes; ValidarCst then rejects
            // it for the three checked operation types and ignores it for any other.
            if (string.IsNullOrEmpty(CstPis))
            {
                erros.Add("CstPis", "O campo [Cst PIS ] é obrigatório");
            }

            if (string.IsNullOrEmpty(CstCofins))
            {
                erros.Add("CstCofins", "O campo [Cst COFINS] é obrigatório");
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the validation handlers are subscribed
        /// before CopyBy runs with pPisCofinsF100.
        /// </summary>
        public PisCofinsF100(PisCofinsF100 pPisCofinsF100) : this()
        {
            CopyBy(pPisCofinsF100);
        }

        /// <summary>
        /// Each property below reads its field through the typed getter and writes the raw value
        /// back to the field's Value.
        /// </summary>
        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int EntidadeId
        {
            get => m_EntidadeId.GetInt32();
            set => m_EntidadeId.Value = value;
        }

        public int TipoOperacaoId
        {
            get => m_TipoOperacaoId.GetInt32();
            set => m_TipoOperacaoId.Value = value;
        }

        /// <summary>
        /// Casts the stored integer without a range check, so an id outside the enum gives an
        /// unnamed enum value rather than an exception; the setter writes through TipoOperacaoId.
        /// </summary>
        public TipoOperacaoEnum TipoOperacaoEnum
        {
            get => (TipoOperacaoEnum)TipoOperacaoId;
            // To<int> turns the enum into its number before it is stored in the integer id.
            set => TipoOperacaoId = value.To<int>();
        }

        public String CardCode
        {
            get => m_CardCode.GetString();
            set => m_CardCode.Value = value;
        }

        public String CardName
        {
            get => m_CardName.GetString();
            set => m_CardName.Value = value;
        }

        public int Serial
        {
            get => m_Serial.GetInt32();
            set => m_Serial.Value = value;
        }

        public int ObjType
        {
            get => m_ObjType.GetInt32();
            set => m_ObjType.Value = value;
        }

        public int DocEntry
        {
            get => m_DocEntry.GetInt32();
            set => m_DocEntry.Value = value;
        }

        /// <summary>
        /// Validar compares this value with DateTime.MinValue to detect a missing date.
        /// </summary>
        public DateTime DocDate
        {
            get => m_DocDate.GetDateTime();
            set => m_DocDate.Value = value;
        }

        public String ItemCode
        {
            get => m_ItemCode.GetString();
            set => m_ItemCode.Value = value;
        }

        public String ItemName
        {
            get => m_ItemName.GetString();
            set => m_ItemName.Value = value;
        }

        public decimal ValorItem
        {
            get => m_ValorItem.GetDecimal();
            set => m_ValorItem.Value = value;
        }

        /// <summary>
        /// Held as text, so leading zeros matter: "01" is allowed for PagamentoContribuicao but "1"
        /// is not.
        /// </summary>
        public String CstPis
        {
            get => m_CstPis.GetString();
            set => m_CstPis.Value = value;
        }

        public decimal BaseCalculoPis
        {
            get => m_BaseCalculoPis.GetDecimal();
            set => m_BaseCalculoPis.Value = value;
        }

        public decimal AliquotaPis
        {
            get => m_AliquotaPis.GetDecimal();
            set => m_AliquotaPis.Value = value;
        }

        public decimal ValorPis
        {
            get => m_ValorPis.GetDecimal();
            set => m_ValorPis.Value = value;
        }

        public int ContribuicaoSocialApuradaId
        {
            get => m_ContribuicaoSocialApuradaId.GetInt32();
            set => m_ContribuicaoSocialApuradaId.Value = value;
        }

        public String CstCofins
        {
            get => m_CstCofins.GetString();
            set => m_CstCofins.Value = value;
        }

        public decimal BaseCalculoCofins
        {
            get => m_BaseCalculoCofins.GetDecimal();
            set => m_BaseCalculoCofins.Value = value;
        }

        public decimal AliquotaCofins
        {
            get => m_AliquotaCofins.GetDecimal();
            set => m_AliquotaCofins.Value = value;
        }

        public decimal ValorCofins
        {
            get => m_ValorCofins.GetDecimal();
            set => m_ValorCofins.Value = value;
        }

        public String ContaContabil
        {
            get => m_ContaContabil.GetString();
            set => m_ContaContabil.Value = value;
        }

        public String CentroCusto
        {
            get => m_CentroCusto.GetString();
            set => m_CentroCusto.Value = value;
        }

        public int BaseCalculoCreditoId
        {
            get => m_BaseCalculoCreditoId.GetInt32();
            set => m_BaseCalculoCreditoId.Value = value;
        }

        /// <summary>
        /// Enum view over BaseCalculoCreditoId, cast and stored the same way as TipoOperacaoEnum.
        /// </summary>
        public BaseCalculoCreditoEnum BaseCalculoCreditoEnum
        {
            get => (BaseCalculoCreditoEnum)BaseCalculoCreditoId;
            set => BaseCalculoCreditoId = value.To<int>();
        }

        public int OrigemCreditoId
        {
            get => m_OrigemCreditoId.GetInt32();
            set => m_OrigemCreditoId.Value = value;
        }

        /// <summary>
        /// Enum view over OrigemCreditoId, whose values are the ones seeded by the OrigemCredito
        /// lookup table.
        /// </summary>
        public OrigemCreditoEnum OrigemCreditoEnum
        {
            get => (OrigemCreditoEnum)OrigemCreditoId;
            set => OrigemCreditoId = value.To<int>();
        }

        public String InformacaoComplementar
        {
            get => m_InformacaoComplementar.GetString();
            set => m_InformacaoComplementar.Value = value;
        }

        public String Cnpj
        {
            get => m_Cnpj.GetString();
            set => m_Cnpj.Value = value;
        }

        public String NaturezaReceita
        {
            get => m_NaturezaReceita.GetString();
            set => m_NaturezaReceita.Value = value;
        }

        public int TransId
        {
            get => m_TransId.GetInt32();
            set => m_TransId.Value = value;
        }

        public int PisCofinsSettingId
        {
            get => m_PisCofinsSettingId.GetInt32();
            set => m_PisCofinsSettingId.Value = value;
        }

        public int Utilizacao
        {
            get => m_Utilizacao.GetInt32();
            set => m_Utilizacao.Value = value;
        }

        public String Cfop
        {
            get => m_Cfop.GetString();
            set => m_Cfop.Value = value;
        }

        public int TipoCreditoId
        {
            get => m_TipoCreditoId.GetInt32();
            set => m_TipoCreditoId.Value = value;
        }

        /// <summary>
        /// Enum view over TipoCreditoId; unlike the other enum views, its name keeps the Id suffix.
        /// </summary>
        public TipoCreditoEnum TipoCreditoIdEnum
        {
            get => (TipoCreditoEnum)TipoCreditoId;
            set => TipoCreditoId = value.To<int>();
        }

        public bool GeradoAutomatico
        {
            get => m_GeradoAutomatico.GetBool();
            set => m_GeradoAutomatico.Value = value;
        }
        public bool ConsiderarReceitaBruta
        {
            get => m_ConsiderarReceitaBruta.GetBool();
            set => m_ConsiderarReceitaBruta.Value = value;
        }

        /// <summary>
        /// The only enum property that reads its field directly: the getter casts the GetInt16
        /// result, and the setter stores the enum value itself in the field.
        /// </summary>
        public OrigemCargaDadosEnum OrigemCargaDados
        {
            get => (OrigemCargaDadosEnum)m_OrigemCargaDados.GetInt16();
            set => m_OrigemCargaDados.Value = value;
        }

        /// <summary>
        /// Explicit interface members, reachable only through an IApuracaoContribuicao reference.
        /// </summary>
        decimal IApuracaoContribuicao.AliqPis => AliquotaPis;

        decimal IApuracaoContribuicao.AliqCofins => AliquotaCofins;

        /// <summary>
        /// Reports only the COFINS CST; CstPis is not exposed through the interface.
        /// </summary>
        string IApuracaoContribuicao.Cst => CstCofins;

        /// <summary>
        /// Fixed register code shared by every row of this type.
        /// </summary>
        string IApuracaoContribuicao.Registro => "F100";

        /// <summary>
        /// Always 0 for rows of this type.
        /// </summary>
        int IApuracaoContribuicao.BensGrupoId => 0;

        int IApuracaoContribuicao.EntidadeId => EntidadeId;

        /// <summary>
        /// Builds a new dictionary on each call, mapping column name to caption for twenty-five
        /// columns. Id, Serial, ObjType, DocEntry, Cnpj, TransId, PisCofinsSettingId,
        /// TipoCreditoId, both boolean flags and OrigemCargaDados are left out.
        /// </summary>
        public static Dictionary<String, String> ObterColunas()
        {
            return
                new Dictionary<String, String>
                {
                    {FieldsName.EntidadeId, FieldsDescription.EntidadeId},
                    {FieldsName.DocDate, FieldsDescription.DocDate},
                    {FieldsName.ValorItem, FieldsDescription.ValorItem},
                    {FieldsName.CardCode, FieldsDescription.CardCode},
                    {FieldsName.CardName, FieldsDescription.CardName},
                    {FieldsName.ItemCode, FieldsDescription.ItemCode},
                    {FieldsName.ItemName, FieldsDescription.ItemName},
                    {FieldsName.CstPis, FieldsDescription.CstPis},
                    {FieldsName.BaseCalculoPis, FieldsDescription.BaseCalculoPis},
                    {FieldsName.AliquotaPis, FieldsDescription.AliquotaPis},
                    {FieldsName.ValorPis, FieldsDescription.ValorPis},
                    {FieldsName.CstCofins, FieldsDescription.CstCofins},
                    {FieldsName.BaseCalculoCofins, FieldsDescription.BaseCalculoCofins},
                    {FieldsName.AliquotaCofins, FieldsDescription.AliquotaCofins},
                    {FieldsName.ValorCofins, FieldsDescription.ValorCofins},
                    {FieldsName.BaseCalculoCreditoId, FieldsDescription.BaseCalculoCreditoId},
                    {FieldsName.OrigemCreditoId, FieldsDescription.OrigemCreditoId},
                    {FieldsName.ContribuicaoSocialApuradaId, FieldsDescription.ContribuicaoSocialApuradaId},
                    {FieldsName.ContaContabil, FieldsDescription.ContaContabil},
                    {FieldsName.CentroCusto, FieldsDescription.CentroCusto},                    
                    {FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar},                   
                    {FieldsName.NaturezaReceita, FieldsDescription.NaturezaReceita},
                    {FieldsName.Cfop, FieldsDescription.Cfop},
                    {FieldsName.TipoOperacaoId, FieldsDescription.TipoOperacaoId},
                    {FieldsName.Utilizacao, FieldsDescription.Utilizacao}
                };
        }
    }
}
