/*
 * Holds the Portuguese display texts for the DIMP escrituração blocks, the registers and their
 * coded fields, and builds lookup tables that map numeric codes to those texts. Each
 * ObterFormatacao-style method builds a new Dictionary of boxed integer codes to descriptions. It
 * pairs that dictionary with a field name, taken from a DIMP register's FieldsName class or from
 * the caller's column name, in a KeyValuePair. Several tables reuse the same description
 * constants, so editing one constant changes every table that holds it. The version helpers are a
 * string-keyed combo and two lists of earlier version codes, and the lists share VERSAO_09 with
 * the combo.
 */
using System;
using System.Collections.Generic;

namespace GaldeZa.DI.DIMP.Dominio
{
    /// <summary>
    /// Only constants, static fields and static factory methods, with no instance state; each table
    /// is rebuilt on every call rather than cached.
    /// </summary>
    public static class ConstantesDIMP
    {
        #region CONSTANTES COMUNS

        /// <summary>
        /// The const strings are copied into any assembly that references them at compile time, so
        /// a changed text reaches other projects only after they are rebuilt.
        /// </summary>
        public const String ESCRITURACAO = "Escrituração";
        /// <summary>
        /// The block and register labels carry the register number in brackets followed by its
        /// description, such as "[Registro 0100] - Dados Cliente".
        /// </summary>
        public const String Bloco0 = "[Bloco 0]";
        public const String Registro0002 = "[Registro 0002] - Identificação de liquidantes diversos";
        public const String Registro0005 = "[Registro 0005] - Dados Complementares Autor Arquivo";
        public const String Registro0006 = "[Registro 0006] - Dados Complementares Técnico responsável";
        public const String Registro0100 = "[Registro 0100] - Dados Cliente";
        public const String Registro0105 = "[Registro 0105] - Van do Cliente";
        public const String Registro0200 = "[Registro 0200] - Meio de Captura";
        public const String Registro0201 = "[Registro 0201] - Titulares Conta Conjunta";
        public const String Registro0209 = "[Registro 0209] - Cadastro de Estabelecimento";
        public const String Registro0300 = "[Registro 0300] - Dados Instituição Parceira";
        public const String Registro0600 = "[Registro 0600] - Autorizações Instituição Parceira";
        public const String Registro0700 = "[Registro 0700] - Indentificação da Intimação Para Informações Específicas";

        /// <summary>
        /// Bloco 1 labels cover the monthly summaries, the daily operations per capture and the
        /// cancellation registers.
        /// </summary>
        public const String Bloco1 = "[Bloco 1]";
        public const String Registro1100 = "[Registro 1100] - Resumo Mensal Operações de Pagamento";
        public const String Registro1110 = "[Registro 1110] - Operações Diárias de Pagamento Por Captura";
        public const String Registro1115 = "[Registro 1115] - Operações Por Comprovante de Transação";
        public const String Registro1120 = "[Registro 1120] - Intermediador de Serviços e Negócios";
        public const String Registro1200 = "[Registro 1200] - Cancelamento Extemporâneo";
        public const String Registro1220 = "[Registro 1220] - Cancelamento Transação de Intermediador";
        public const String Registro1500 = "[Registro 1500] - Resumo Mensal das Operações Financeiras";
        public const String Registro1600 = "[Registro 1600] - Cancelamento Extemporâneo Consolidade";

        #endregion CONSTANTES COMUNS

        #region REGISTRO 0002
        /// <summary>
        /// These are static fields rather than const, so each table reads their current value when
        /// it is built instead of a value fixed at compile time.
        /// </summary>
        public static String REMESSA_NORMAL = "Remessa de Arquivo Normal";
        public static String REMESSA_RETIFICACAO = "Remessa de Arquivo Retificação de Informações";
        public static String REMESSA_INTIMACAO = "Remessa de Arquivo para atender Intimação";
        public static String REMESSA_ZEADO = "Remessa de Arquivo Zerado";
        public static String REMESSA_ENCERRAMENTO = "Remessa de Arquivo Encerramento de Atividades";
        public static String AUTORIZACAO_INSTITUICAO_PARCEIRA = "Autorização Instituição Parceira";
        public static String REALIZA_OPERACOES_DISPENSADAS = "Realiza Operações Dispensadas";
        public static String NAO_REALIZA_OPERACOES = "Não Realiza Operações na UF de Destino do Arquivo";
        public static String APENAS_TRANSACOES_WHITE_LABEL = "Apenas Transações como White Label";

        #endregion REGISTRO 0002

        #region REGISTRO 0100

        /// <summary>
        /// Environment descriptions, indexed 1 and 2 by ObterFormatacaoTipoAmbiente.
        /// </summary>
        public static String PRODUCAO = "Produção";
        public static String HOMOLOGACAO = "Homologação";

        #endregion REGISTRO 0100

        #region REGISTRO 0105

        /// <summary>
        /// Technology descriptions, indexed 1 to 9 in ObterFormatacaoTipoTecnologia, where the last
        /// two describe account ownership rather than a capture technology.
        /// </summary>
        public const String TEF_POS_INTEGRADO = "TEF-POS INTEGRADOS";
        public const String MOBILE = "MOBILE";
        public const String POS = "POS";
        public const String E_COMMERCE = "E-Commerce";
        public const String DEMAIS_TECNOLOGIAS = "Demais tecnologias";
        public const String URA_MOTO = "URA / MOTO";
        public const String PAGAMENTO_EFETUADO = "Pagamento Efetuado em Dinheiro ou Outra Estrutura";
        public const String CONTA_INDIVIDUAL = "Conta Titularidade Individual";
        public const String CONTA_CONJUNTA = "Conta Conjunta";

        /// <summary>
        /// Terminal ownership texts, coded 0 for own and 1 for third party in
        /// ObterFormatacaoTerminal.
        /// </summary>
        public const String TERMINAL_PROPRIO = "Terminal Próprio";
        public const String TERMINAL_TERCEIRO = "Terminal Terceiro";
        /// <summary>
        /// SmartPOS texts for codes 0 and 1; code -1 in that table reuses NENHUM from the register
        /// 1110 region.
        /// </summary>
        public const String NaoSmartPos = "Não é SmartPOS";
        public const String SimSmartPos = "É SmartPOS";
        #endregion REGISTRO 0105

        #region REGISTRO 0600

        /// <summary>
        /// Authorization type texts for register 0600, coded 1 and 2, while the
        /// transaction-existence answers are coded 0 for "Não" and 1 for "Sim".
        /// </summary>
        public const String INCLUSAO = "Inclusão";
        public const String EXCLUSAO = "Exclusão";
        /// <summary>
        /// "Sim" and "Não" are plain answers, so the same literal may also appear in unrelated
        /// tables.
        /// </summary>
        public const String SimExisteTransacoes = "Sim";
        public const String NaoExisteTransacoes = "Não";

        #endregion REGISTRO 0600

        #region REGISTRO 1110
        /// <summary>
        /// Operation nature texts for register 1110, shared by three tables: the full one, a
        /// reduced one and the one for register 1500.
        /// </summary>
        public const String CARTAO_CREDITO = "Cartão de Crédito";
        public const String CARTAO_DEBITO = "Cartão de Débito";
        public const String BOLETO_TRANSACAO_PROPRIA = "Boleto de transações próprias, conforme data da emissão";
        public const String TRANSFERENCIA_RECURSO = "Transferência de Recursos";
        public const String PAGAMENTO_DINHEIRO = "Pagamento efetuado em dinheiro ou por outra estrutura";
        public const String PIX = "PIX";
        public const String VOUCHER = "Voucher e cartão pré pago";
        public const String SAQUE_TROCO = "Saque ou troco em estabelecimento comercial ou operações de PIX Saque ou Pix Troco";
        public const String RECEPCAO_PAGAMENTO = "Recepção de pagamento de boletos, guias emitidos por terceiro e recargas de celular realizado por estabelecimento comercial ou prestador de serviços";

        /// <summary>
        /// Legal nature and PIX type descriptions, each paired with NENHUM under code -1 in its
        /// table.
        /// </summary>
        public const String CPF = "CPF (PF)";
        public const String CNPJ = "CNPJ (PJ)";
        /// <summary>
        /// NENHUM is shared by the SmartPOS, legal nature and PIX type tables, so changing it
        /// changes all three.
        /// </summary>
        public const String NENHUM = "Nenhum";
        public const String DINAMICO = "Dinâmico";
        public const String ESTATICO = "Estático";

        #endregion REGISTRO 1110

        #region REGISTRO 1200

        /// <summary>
        /// Cancellation type texts for register 1200, coded 0, 1 and 2, starting from zero unlike
        /// most tables here.
        /// </summary>
        public const String CHARGE_BACK = "ChargeBack";
        public const String CANCELAMENTO_OPERACIONAL = "Cancelamento Operacional";
        public const String CORRECAO_LANCAMENTO = "Correção de Lançamento";

        #endregion REGISTRO 1200

        #region REGISTRO 1500

        /// <summary>
        /// Int16 flags for whether register 1500 has movements. A boxed Int16 is not equal to a
        /// boxed Int32 with the same value, so these flags would not find the Int32 keys of the
        /// tables below.
        /// </summary>
        public const Int16 ExisteMovimentos = 1;
        public const Int16 NaoExisteMovimentos = 0;

        #endregion REGISTRO 1500

        #region REGISTRO 0002
        /// <summary>
        /// Register 0002 texts for the liquidator-group answer and the seller-information answer,
        /// each coded 0 for no and 1 for yes in its table.
        /// </summary>
        public const String TP_RELPertenceNao = "Não pertence ao mesmo grupo e/ou não é possível afirmar se reportará as transações contidas neste arquivo";
        public const String TP_RELPertence = "Sim, pertence ao mesmo grupo e/ou não vai reportar as transações contidas neste arquivo";
        public const String INFO_SELLERNao = "Não possui dados do beneficiário do pagamento (seller que efetuou a venda ou prestou o serviço)";
        public const String INFO_SELLERSim = "Sim, possui dados do beneficiário final do pagamento";
        /// <summary>
        /// This version code is shared by the version combo and VersaoAnterior, so changing it
        /// moves both together.
        /// </summary>
        public const String VERSAO_09 = "09";
        #endregion REGISTRO 0002

        #region FUNÇÕES AUXILIARES

        /// <summary>
        /// Maps the file purpose codes 1 to 9 to their descriptions, keyed by the escrituração
        /// CodigoFinalidade field name. Codes 7 and 8 reuse the same texts that
        /// ObterFormatacaoIndicadorOperacaoPagamento maps to 1 and 0.
        /// </summary>
        public static KeyValuePair<String, Dictionary<Object, String>> ObterFormatacaoCodigoFinalidade()
        {
            // The keys are int literals boxed as Object, so a lookup must use a boxed Int32. For
            // example, TryGetValue((object)2) finds REMESSA_RETIFICACAO, but the same lookup with
            // (short)2 or 2L finds nothing.
            var combo = new Dictionary<Object, String>()
                                {
                                    { 1,REMESSA_NORMAL },
                                    { 2,REMESSA_RETIFICACAO },
                                    { 3,REMESSA_INTIMACAO },
                                    { 4,REMESSA_ZEADO },
                                    { 5,REMESSA_ENCERRAMENTO },
                                    { 6,AUTORIZACAO_INSTITUICAO_PARCEIRA },
                                    { 7,REALIZA_OPERACOES_DISPENSADAS },
                                    { 8,NAO_REALIZA_OPERACOES },
                                    { 9,APENAS_TRANSACOES_WHITE_LABEL },
                                };
            // The pair's key is the field name this table formats, taken from
            // DIMPEscrituracao.FieldsName.
            return new KeyValuePair<String, Dictionary<object, string>>(DIMPEscrituracao.FieldsName.CodigoFinalidade, combo);
        }

        /// <summary>
        /// Only codes 1 and 2 are mapped, so any other environment value has no entry in the table.
        /// </summary>
        public static KeyValuePair<String, Dictionary<Object, String>> ObterFormatacaoTipoAmbiente()
        {
            var combo = new Dictionary<Object, String>()
                                {
                                    { 1, PRODUCAO },
                                    { 2, HOMOLOGACAO },
                                };
            return new KeyValuePair<String, Dictionary<object, string>>(DIMPEscrituracao.FieldsName.TipoAmbiente, combo);
        }

        /// <summary>
        /// Unlike the other helpers, this returns a plain string-to-string dictionary with no field
        /// name. The keys are two-digit version codes, so a lookup with "9" instead of "09" finds
        /// nothing.
        /// </summary>
        public static Dictionary<String,String> ObterValoresComboVersao()
        {
            // Each version code maps to a text shown beside it. Code "08" maps to a dash instead
            // of a date, and "10" is the only code missing from both VersaoAnterior lists.
            var combo = new Dictionary<String, String>()
                                {
                                    { "01", "01/01/2020" },
                                    { "02", "01/01/2020" },
                                    { "03", "01/03/2020" },
                                    { "04", "01/08/2020" },
                                    { "05", "01/09/2020" },
                                    { "06", "01/01/2021" },
                                    { "07", "01/11/2020" },
                                    { "08", "-" },
                                    { VERSAO_09, "01/04/2023" },
                                    { "10", "01/06/2025" },
                                };
            return combo;
        }

        /*
         * 0 - Não realiza operações na UF de destino do arquivo
         * 1 - Realiza operações dispensadas       
         */
        public static KeyValuePair<String, Dictionary<Object, String>> ObterFormatacaoIndicadorOperacaoPagamento()
        {
            // Unlike the purpose table, where these texts sit at 8 and 7, here 0 maps to "does not
            // operate" and 1 to "dispensed operations".
            var combo = new Dictionary<Object, String>()
                                {
                                    { 0, NAO_REALIZA_OPERACOES },
                                    { 1, REALIZA_OPERACOES_DISPENSADAS },
                                };
            // Keyed by the register 0100 field for the payment operation indicator, even though
            // the descriptions come from the register 0002 region.
            return new KeyValuePair<String, Dictionary<object, string>>(DIMPRegistro0100.FieldsName.IndicadorOperacaoComercialPagamento, combo);
        }

        /// <summary>
        /// Technology codes run from 1 to 9 with no gaps, and the table is keyed by the register
        /// 0200 TipoTecnologia field.
        /// </summary>
        public static KeyValuePair<String, Dictionary<Object, String>> ObterFormatacaoTipoTecnologia()
        {
            var combo = new Dictionary<Object, String>()
                                {
                                    { 1,TEF_POS_INTEGRADO },
                                    { 2,MOBILE },
                                    { 3,POS },
                                    { 4,E_COMMERCE },
                                    { 5,DEMAIS_TECNOLOGIAS },
                                    { 6,URA_MOTO },
                                    { 7,PAGAMENTO_EFETUADO },
                                    { 8,CONTA_INDIVIDUAL },
                                    { 9,CONTA_CONJUNTA },
                                };
            // All three register 0200 tables use field names from DIMPRegistro0200.FieldsName, so
            // each table matches one column of that register.
            return new KeyValuePair<String, Dictionary<object, string>>(DIMPRegistro0200.FieldsName.TipoTecnologia, combo);
        }

        /// <summary>
        /// A two-value table with 0 for an own terminal and 1 for a third-party terminal.
        /// </summary>
        public static KeyValuePair<String, Dictionary<Object, String>> ObterFormatacaoTerminal()
        {
            var combo = new Dictionary<Object, String>()
                                {
                                    { 0, TERMINAL_PROPRIO },
                                    { 1, TERMINAL_TERCEIRO },
                                };
            return new KeyValuePair<String, Dictionary<object, string>>(DIMPRegistro0200.FieldsName.Terminal, combo);
        }

        /// <summary>
        /// Three states: -1 for no value, 0 for not SmartPOS and 1 for SmartPOS.
        /// </summary>
        public static KeyValuePair<String, Dictionary<Object, String>> ObterFormatacaoSmartPos()
        {
            // The -1 entry gives the "none" case a text of its own, so an absent value is shown as
            // NENHUM rather than left without a description.
            var combo = new Dictionary<Object, String>()
                                {
                                    { -1, NENHUM },
                                    { 0, NaoSmartPos },
                                    { 1, SimSmartPos },
                                };
            return new KeyValuePair<String, Dictionary<object, string>>(DIMPRegistro0200.FieldsName.SmartPOS, combo);
        }

        /// <summary>
        /// Authorization codes start at 1, so a value of 0 has no description in this table.
        /// </summary>
        public static KeyValuePair<String, Dictionary<Object, String>> ObterFormatacaoTipoAutorizacao()
        {
            var combo = new Dictionary<Object, String>()
                                {
                                    { 1,INCLUSAO },
                                    { 2,EXCLUSAO },
                                };
            return new KeyValuePair<String, Dictionary<object, string>>(DIMPRegistro0600.FieldsName.TipoAutorizacao, combo);
        }

        /// <summary>
        /// Maps 0 to "Não" and 1 to "Sim" for the register 0600 ExisteTransacoes field.
        /// </summary>
        public static KeyValuePair<String, Dictionary<Object, String>> ObterFormatacaoExisteTransação()
        {
            var combo = new Dictionary<Object, String>()
                                {
                                    { 0,NaoExisteTransacoes },
                                    { 1,SimExisteTransacoes },
                                };
            return new KeyValuePair<String, Dictionary<object, string>>(DIMPRegistro0600.FieldsName.ExisteTransacoes, combo);
        }

        /// <summary>
        /// The caller supplies the column name, so the same code table can label any column that
        /// holds an operation nature.
        /// </summary>
        public static KeyValuePair<String, Dictionary<Object, String>> ObterFormatacaoNaturezaOperacao(string nomeColuna)
        {
            var combo = new Dictionary<Object, String>()
                                {
                                    { 1, CARTAO_CREDITO },
                                    { 2, CARTAO_DEBITO },
                                    { 3, BOLETO_TRANSACAO_PROPRIA },
                                    { 4, TRANSFERENCIA_RECURSO },
                                    { 5, PAGAMENTO_DINHEIRO },
                                    { 6, PIX },
                                    { 7, VOUCHER },
                                    { 8, SAQUE_TROCO },
                                    { 11, RECEPCAO_PAGAMENTO },
                                };
            // The codes skip 9 and 10 and jump from 8 to 11, so values 9 and 10 have no entry.
            return new KeyValuePair<String, Dictionary<object, string>>(nomeColuna, combo);
        }

        /// <summary>
        /// Legal nature codes are -1 for none, 0 for CPF and 1 for CNPJ, labelled under the column
        /// name the caller passes in.
        /// </summary>
        public static KeyValuePair<String, Dictionary<Object, String>> ObterFormatacaoNaturezaJuridicaOrigem(string nomeColuna)
        {
            var combo = new Dictionary<Object, String>()
                                {
                                    { -1, NENHUM},
                                    { 0, CPF },
                                    { 1, CNPJ },
                                };
            return new KeyValuePair<String, Dictionary<object, string>>(nomeColuna, combo);
        }
        /// <summary>
        /// PIX type codes follow the same -1, 0 and 1 pattern as the legal nature table, with 0 for
        /// dynamic and 1 for static.
        /// </summary>
        public static KeyValuePair<String, Dictionary<Object, String>> ObterFormatacaoIndicadorTipoPix(string nomeColuna)
        {
            var combo = new Dictionary<Object, String>()
                                {
                                    { -1, NENHUM},
                                    { 0, DINAMICO },
                                    { 1, ESTATICO },
                                };
            return new KeyValuePair<String, Dictionary<object, string>>(nomeColuna, combo);
        }

        /// <summary>
        /// The only table here whose first code is 0 for a non-"no" answer, with chargeback at 0.
        /// </summary>
        public static KeyValuePair<String, Dictionary<Object, String>> ObterFormatacaoTipoCancelamento()
        {
            var combo = new Dictionary<Object, String>()
                                {
                                    { 0,CHARGE_BACK },
                                    { 1,CANCELAMENTO_OPERACIONAL },
                                    { 2,CORRECAO_LANCAMENTO },
                                };
            return new KeyValuePair<String, Dictionary<object, string>>(DIMPRegistro1200.FieldsName.TipoCancelamento, combo);
        }

        /// <summary>
        /// A subset of the full operation nature table that leaves out codes 1, 2, 7 and 11, so
        /// card and voucher codes find no description here.
        /// </summary>
        public static KeyValuePair<String, Dictionary<Object, String>> ObterFormatacaoNaturezaOperacaoReduzido(string nomeColuna)
        {
            var combo = new Dictionary<Object, String>()
                                {
                                    { 3, BOLETO_TRANSACAO_PROPRIA },
                                    { 4, TRANSFERENCIA_RECURSO },
                                    { 5, PAGAMENTO_DINHEIRO },
                                    { 6, PIX },
                                    { 8, SAQUE_TROCO },
                                };
            return new KeyValuePair<String, Dictionary<object, string>>(nomeColuna, combo);
        }

        /// <summary>
        /// An even smaller subset for register 1500 that also drops code 5, leaving 3, 4, 6 and 8.
        /// </summary>
        public static KeyValuePair<String, Dictionary<Object, String>> ObterFormatacaoNaturezaOperacaoRegistro1500(string nomeColuna)
        {
            var combo = new Dictionary<Object, String>()
                                {
                                    { 3, BOLETO_TRANSACAO_PROPRIA },
                                    { 4, TRANSFERENCIA_RECURSO },
                                    { 6, PIX },
                                    { 8, SAQUE_TROCO },
                                };
            return new KeyValuePair<String, Dictionary<object, string>>(nomeColuna, combo);
        }

        /// <summary>
        /// Keyed by the register 0002 LiquidPertence field, with 0 for "does not belong or cannot
        /// say" and 1 for "belongs".
        /// </summary>
        public static KeyValuePair<String, Dictionary<Object, String>> ObterLiquidantePertence()
        {
            var combo = new Dictionary<Object, String>()
                                {
                                    { 0, TP_RELPertenceNao },
                                    { 1, TP_RELPertence },
                                };
            return new KeyValuePair<String, Dictionary<object, string>>(DIMPRegistro0002.FieldsName.LiquidPertence, combo);
        }

        /// <summary>
        /// Keyed by the register 0002 CNPJDetemInform field, with 0 when there is no seller
        /// information and 1 when there is.
        /// </summary>
        public static KeyValuePair<String, Dictionary<Object, String>> ObterDetemInfoSeller()
        {
            var combo = new Dictionary<Object, String>()
                                {
                                    { 0, INFO_SELLERNao },
                                    { 1, INFO_SELLERSim },
                                };
            return new KeyValuePair<String, Dictionary<object, string>>(DIMPRegistro0002.FieldsName.CNPJDetemInform, combo);
        }
        #endregion FUNÇÕES AUXILIARES

        /// <summary>
        /// Lists every version code from "01" up to VERSAO_09; "10" from the combo is not listed.
        /// </summary>
        public static List<String> VersaoAnterior = new List<String> { "01", "02", "03", "04", "05", "06", "07", "08", VERSAO_09 };
        /// <summary>
        /// The same list without "09", so a version "09" file counts as earlier here only for the
        /// general list and not for register 0002.
        /// </summary>
        public static List<String> VersaoAnteriorRegistro0002 = new List<String> { "01", "02", "03", "04", "05", "06", "07", "08" };
    }
}
