/*
 * Maps the AjusteApuracaoUtilizacaoEspecial table to a typed row object and fills it with a fixed
 * catalog of codes when the table is empty. Each column is held in a private
 * Obberel.DI.TableAdapterField built from a pair of constants in FieldsName and FieldsDescription.
 * Each public property reads through a typed getter on its field and writes by assigning the
 * field's Value. The constructor passes the table name to the TableAdapter base, sets InicialValue
 * and subscribes to OnBeforeLoadValues. When that event fires, the handler asks DBTaxOne whether
 * any row already exists, and only if none does it build the seed list, grouped by UF, and assign
 * it to InicialValues.
 */
namespace GaldeZa.DI.ApuracaoAjustes
{
    using Obberel.DI;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// Representa um tipo criado no banco de dados.
    /// </summary>
    public class AjusteApuracaoUtilizacaoEspecial : Obberel.DI.TableAdapter
    {
        /// <summary>
        /// Nome da tabela no banco de dados e outras informações.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Passed to the base constructor together with false, so it is the single place that
            /// ties this class to its table. The FieldsName strings below are the names each field
            /// is created with inside that table.
            /// </summary>
            public static readonly string TableName = "AjusteApuracaoUtilizacaoEspecial";
        }

        /// <summary>
        /// Descrição de cada campo para lançamento interno.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Each constant in this struct is the first argument of one TableAdapterField below.
            /// Changing a value changes the name that field is created with, while the public C#
            /// property keeps its own name, so callers that use the property are unaffected but
            /// anything matching on the string is.
            /// </summary>
            public static readonly string ID = "ID";

            public static readonly string Codigo = "Codigo";

            public static readonly string UF = "UF";

            public static readonly string Descricao = "Descricao";

            public static readonly string DataInicio = "DataInicio";

            /// <summary>
            /// DataFim has a field and a property like the other columns, but no seed row in the
            /// handler assigns it.
            /// </summary>
            public static readonly string DataFim = "DataFim";
        }

        /// <summary>
        /// Descrição de cada campo para exibição na tela.
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// These strings are the second argument of each TableAdapterField. For ID, Codigo and
            /// UF they equal the FieldsName values, while Descricao, DataInicio and DataFim differ
            /// only by added accents or spaces, such as "Data Início" against "DataInicio".
            /// </summary>
            public static readonly string ID = "ID";

            public static readonly string Codigo = "Codigo";

            public static readonly string UF = "UF";

            public static readonly string Descricao = "Descrição";

            public static readonly string DataInicio = "Data Início";

            public static readonly string DataFim = "Data Fim";
        }

        /// <summary>
        /// ID is the only field created with the longer constructor overload, taking DbType.Int32,
        /// the number 11, null and two true flags. No seed row assigns ID, so every row built by
        /// the handler leaves this field as the constructor set it up.
        /// </summary>
        private Obberel.DI.TableAdapterField m_ID = new Obberel.DI.TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, null, true, true);

        public int ID
        {
            // The getter converts the field's current Value through GetInt32 each time it is read;
            // the class keeps no separate int copy, so a value set through m_ID is seen here at
            // once.
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        /// <summary>
        /// Codigo is not unique on its own. The same code recurs across UF values (code 1 appears
        /// in every UF block), and inside one UF it can recur with different DataInicio values, so
        /// a lookup needs UF and, in some cases, DataInicio as well to find a single row.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Codigo = new Obberel.DI.TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, DbType.Int32);

        public int Codigo
        {
            get { return m_Codigo.GetInt32(); }
            set { m_Codigo.Value = value; }
        }

        /// <summary>
        /// UF uses the overload that takes a name, a description and the integer 20, without a
        /// DbType, unlike the numeric and date fields. Seed rows store two-letter codes such as
        /// "BA" or "GO", and the generic rows store string.Empty rather than null.
        /// </summary>
        private Obberel.DI.TableAdapterField m_UF = new Obberel.DI.TableAdapterField(FieldsName.UF, FieldsDescription.UF, 20);

        public string UF
        {
            get { return m_UF.GetString(); }
            set { m_UF.Value = value; }
        }

        /// <summary>
        /// Descricao uses the same overload with 500. Seed descriptions range from a single word
        /// such as "Outros" to full sentences citing articles of RICMS/00, and the text is stored
        /// exactly as written, including accents and upper case.
        /// </summary>
        private Obberel.DI.TableAdapterField m_Descricao = new Obberel.DI.TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 500);

        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }

        /// <summary>
        /// DataInicio is set on every seed row except the six generic ones with an empty UF. Inside
        /// one UF it is what tells apart rows that share a Codigo, for example BA code 1 dated
        /// 01/01/2009 and BA code 1 dated 01/01/2015.
        /// </summary>
        private Obberel.DI.TableAdapterField m_DataInicio = new Obberel.DI.TableAdapterField(FieldsName.DataInicio, FieldsDescription.DataInicio, DbType.DateTime);

        public DateTime DataInicio
        {
            get { return m_DataInicio.GetDateTime(); }
            set { m_DataInicio.Value = value; }
        }

        /// <summary>
        /// No seed row assigns DataFim, so every seeded row keeps whatever this field holds when it
        /// is never set.
        /// </summary>
        private Obberel.DI.TableAdapterField m_DataFim = new Obberel.DI.TableAdapterField(FieldsName.DataFim, FieldsDescription.DataFim, DbType.DateTime);

        /// <summary>
        /// Like the other properties, the setter only stores into the field's Value; it does not
        /// compare the end date with DataInicio.
        /// </summary>
        public DateTime DataFim
        {
            get { return m_DataFim.GetDateTime(); }
            set { m_DataFim.Value = value; }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        public AjusteApuracaoUtilizacaoEspecial()
            : base(Definition.TableName, false)
        {
            // Set to true before the OnBeforeLoadValues handler is attached. It is a separate
            // member from the InicialValues list that the handler fills, and it is set on every
            // instance, including each seed row the handler creates.
            this.InicialValue = true;

            // Subscribing in the constructor means every instance carries its own subscription,
            // including each seed row created inside the handler, since those rows are built
            // through this same constructor.
            this.OnBeforeLoadValues += AjusteApuracaoUtilizacao_OnBeforeLoadValues;
        }

        /// <summary>
        /// Supplies the default catalog of usage codes, but only when the table holds no rows yet.
        /// The check goes to the database through DBTaxOne.GetAll on every call, so a table with
        /// even one row, whatever its UF or code, gets no seed list from this handler. Sender and e
        /// are not used.
        /// </summary>
        private void AjusteApuracaoUtilizacao_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            //---------------------------------
            //Valores Iniciais padrão
            //---------------------------------
            if (DBTaxOne.GetAll<AjusteApuracaoUtilizacaoEspecial>().Any())
            {
                // Returning here leaves InicialValues untouched by this handler. Rows that users
                // later edit or delete are therefore not restored on a later load, and a partly
                // filled table does not get the missing codes added. Seeding is the whole list or
                // nothing.
                return;
            }

            // Typed with the base class TableAdapter, which the final assignment to InicialValues
            // accepts. Rows are added in source order, and that order is not sorted by Codigo: in
            // the second RJ group code 99 comes before 30, and code 6 comes after 33.
            var lupd = new List<TableAdapter>();
            // The first six rows have UF set to string.Empty and no DataInicio, unlike every later
            // row. Their codes 1, 21, 41, 61, 81 and 99, with Dedução, Compensação, Transferência,
            // Restituição, Estorno and Outros, come back as a base set in the BA, MG, PB, SE, RJ
            // and AP blocks, each time with an explicit UF and a start date.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 1, UF = string.Empty, Descricao = @"Dedução" });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 21, UF = string.Empty, Descricao = @"Compensação" });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 41, UF = string.Empty, Descricao = @"Transferência" });
            // Some descriptions use verbatim @ strings and others regular ones. None of them
            // contains a backslash or a double quote, so both forms give the same text and either
            // can be used when adding rows.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 61, UF = string.Empty, Descricao = "Restituição" });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 81, UF = string.Empty, Descricao = "Estorno" });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 99, UF = string.Empty, Descricao = @"Outros" });


            //Bahia
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 1, UF = @"BA", Descricao = "DEDUÇÃO - UTILIZADO NA COMPENSAÇÃO PREVISTA NO REGIME DE CONTA-CORRENTE FISCAL DE APURAÇÃO DO IMPOSTO NORMAL A RECOLHER DO MÊS DO PRÓPRIO CONTRIBUINTE", DataInicio = Convert.ToDateTime("01/01/2015 00:00:00") });

            // BA codes 1 to 12 all start on 01/01/2015 and share a long upper-case description
            // pattern. BA code 1 appears both in this group and in the 2009 group below, each time
            // with a different description, so a BA lookup by code 1 matches two rows unless
            // DataInicio is also taken into account.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 2, UF = @"BA", Descricao = "DEDUÇÃO - UTILIZADO PARA PAGAMENTO DE DÉBITO DO IMPOSTO DECORRENTE DE ENTRADA DE MERCADORIA IMPORTADA DO EXTERIOR, DO PRÓPRIO CONTRIBUINTE", DataInicio = Convert.ToDateTime("01/01/2015 00:00:00") });

            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 3, UF = @"BA", Descricao = "DEDUÇÃO - UTILIZADO PARA PAGAMENTO DE DÉBITO DO IMPOSTO DECORRENTE DE DENÚNCIA ESPONTÂNEA (DECLARAÇÃO DE DÉBITO), DO PRÓPRIO CONTRIBUINTE", DataInicio = Convert.ToDateTime("01/01/2015 00:00:00") });

            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 4, UF = @"BA", Descricao = "DEDUÇÃO - UTILIZADO PARA PAGAMENTO DE DÉBITO DO IMPOSTO DECORRENTE DE AUTUAÇÃO FISCAL E NOTIFICAÇÃO FISCAL, DO PRÓPRIO CONTRIBUINTE", DataInicio = Convert.ToDateTime("01/01/2015 00:00:00") });

            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 5, UF = @"BA", Descricao = "DEDUÇÃO - UTILIZADO NA TRANSFERÊNCIA A OUTRO ESTABELECIMENTO DA MESMA EMPRESA, PARA COMPENSAÇÃO COM O ICMS NORMAL", DataInicio = Convert.ToDateTime("01/01/2015 00:00:00") });

            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 6, UF = @"BA", Descricao = "DEDUÇÃO - UTILIZADO PARA TRANSFERÊNCIA OUTRO ESTABELECIMENTO DA MESMA EMPRESA, PARA PAGAMENTO DE DÉBITO DO IMPOSTO DECORRENTE DE ENTRADA DE MERCADORIA IMPORTADA DO EXTERIOR", DataInicio = Convert.ToDateTime("01/01/2015 00:00:00") });

            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 7, UF = @"BA", Descricao = "DEDUÇÃO - UTILIZADO PARA TRANSFERÊNCIA A OUTRO ESTABELECIMENTO DA MESMA EMPRESA, PARA PAGAMENTO DE DÉBITO DO IMPOSTO DECORRENTE DE DENÚNCIA ESPONTÂNEA", DataInicio = Convert.ToDateTime("01/01/2015 00:00:00") });

            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 8, UF = @"BA", Descricao = "DEDUÇÃO - UTILIZADO PARA TRANSFERÊNCIA A OUTRO ESTABELECIMENTO DA MESMA EMPRESA, PARA PAGAMENTO DE DÉBITO DO IMPOSTO DECORRENTE DE AUTUAÇÃO FISCAL E NOTIFICAÇÃO FISCAL", DataInicio = Convert.ToDateTime("01/01/2015 00:00:00") });

            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 9, UF = @"BA", Descricao = "DEDUÇÃO - UTILIZADO NA TRANSFERÊNCIA A TERCEIROS, PARA COMPENSAÇÃO COM O ICMS NORMAL", DataInicio = Convert.ToDateTime("01/01/2015 00:00:00") });

            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 10, UF = @"BA", Descricao = "DEDUÇÃO - UTILIZADO NA TRANSFERÊNCIA A TERCEIROS, PARA PAGAMENTO DE DÉBITO DO IMPOSTO DECORRENTE DE ENTRADA DE MERCADORIA IMPORTADA DO EXTERIOR", DataInicio = Convert.ToDateTime("01/01/2015 00:00:00") });

            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 11, UF = @"BA", Descricao = "DEDUÇÃO - UTILIZADO NA TRANSFERÊNCIA A TERCEIROS, PARA PAGAMENTO DE DÉBITO DO IMPOSTO DECORRENTE DE DENÚNCIA ESPONTÂNEA", DataInicio = Convert.ToDateTime("01/01/2015 00:00:00") });

            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 12, UF = @"BA", Descricao = "DEDUÇÃO - UTILIZADO NA TRANSFERÊNCIA A TERCEIROS, PARA PAGAMENTO DE DÉBITO DO IMPOSTO DECORRENTE DE AUTUAÇÃO FISCAL E NOTIFICAÇÃO FISCAL", DataInicio = Convert.ToDateTime("01/01/2015 00:00:00") });


            // This second BA group repeats the six generic codes with a DataInicio of 01/01/2009,
            // earlier than the 2015 rows above. Codes 21, 41, 61, 81 and 99 occur only once in BA,
            // but code 1 has both start dates.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 1, UF = @"BA", Descricao = "Dedução", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 21, UF = @"BA", Descricao = "Compensação", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 41, UF = @"BA", Descricao = "Transferência", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 61, UF = @"BA", Descricao = "Restituição", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 81, UF = @"BA", Descricao = "Estorno", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 99, UF = @"BA", Descricao = "Outros", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });

            //Goiás
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 1, UF = @"GO", Descricao = "Dedução do ICMS normal", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            // GO uses consecutive codes 1 to 10, all dated 01/01/2009, and apart from code 1 it
            // uses none of the generic codes 21, 41, 61, 81 or 99. Its descriptions name their own
            // uses, such as credit transfer or FOMENTAR/PRODUZIR deductions, rather than the short
            // generic labels.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 2, UF = @"GO", Descricao = "Compensação de auto de infração", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 3, UF = @"GO", Descricao = "Transferência de crédito", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 4, UF = @"GO", Descricao = "Restituição de crédito em moeda", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 5, UF = @"GO", Descricao = "Dedução do ICMS Substituição Tributária apurado no mês (Substituto)", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 6, UF = @"GO", Descricao = "Compensação com documento de arrecadação (Substituição Tributária)", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 7, UF = @"GO", Descricao = "Estorno de Crédito", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 8, UF = @"GO", Descricao = @"Dedução do ICMS Operações não Incentivadas - FOMENTAR/PRODUZIR", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 9, UF = @"GO", Descricao = @"Dedução do ICMS média - FOMENTAR/PRODUZIR", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 10, UF = @"GO", Descricao = @"Dedução do ICMS parcela não Financiada - FOMENTAR/PRODUZIR", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });


            //Minas Gerais
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 1, UF = @"MG", Descricao = "Dedução", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            // Convert.ToDateTime parses each string with the current thread culture. "01/08/2014"
            // becomes 1 August 2014 under a day-first culture such as pt-BR and 8 January 2014
            // under a month-first culture, while strings like "01/01/2009" give the same date
            // either way.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 2, UF = @"MG", Descricao = "Utilização de crédito limitado para abatimento de saldo devedor", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 3, UF = @"MG", Descricao = "Utilização de crédito para abatimento de saldo devedor sem limitação", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            // MG code 3 is added twice, once dated 01/08/2014 and again dated 01/07/2015 with a
            // narrower description about operações próprias. Read day-first, the later row starts
            // eleven months after the earlier one, August 2014 to July 2015.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 3, UF = @"MG", Descricao = "Utilização de crédito para abatimento de saldo devedor na apuração de ICMS operações próprias", DataInicio = Convert.ToDateTime("01/07/2015 00:00:00") });
            // Codes 4 and 5 start on 01/09/2016 and differ only in the final words of their
            // descriptions, Operações Próprias against Substituição Tributária.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 4, UF = @"MG", Descricao = "Utilização de crédito para abatimento de saldo devedor - FEM Operações Próprias", DataInicio = Convert.ToDateTime("01/09/2016 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 5, UF = @"MG", Descricao = "Utilização de crédito para abatimento de saldo devedor - FEM Substituição Tributária", DataInicio = Convert.ToDateTime("01/09/2016 00:00:00") });
            // MG keeps each generic code, 21 and 41, dated 01/01/2009 and adds the codes that
            // follow it numerically, 22 to 24 and 42 to 53, dated 01/08/2014. The final three
            // rows, 61, 81 and 99, return to the generic codes and 2009 start date.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 21, UF = @"MG", Descricao = "Compensação", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 22, UF = @"MG", Descricao = "Utilização de crédito para pagamento de crédito tributário", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 23, UF = @"MG", Descricao = "Utilização de crédito para pagamento de ICMS importação de ativo permanente", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 24, UF = @"MG", Descricao = "Utilização de crédito para pagamento de ICMS dif. alíquota de mercadoria p/ ativo permanente", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 41, UF = @"MG", Descricao = "Transferência", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 42, UF = @"MG", Descricao = "Crédito transferido para pagamento de cotas / ações", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 43, UF = @"MG", Descricao = "Crédito transferido para aquisição de ativo permanente", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 44, UF = @"MG", Descricao = "Crédito transferido para aquisição de material de construção", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 45, UF = @"MG", Descricao = "Crédito transferido para aquisição de mercadoria", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 46, UF = @"MG", Descricao = "Crédito transferido para distribuidor de energia/comunicação ou consorciado", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 47, UF = @"MG", Descricao = "Crédito transferido para estabelecimento de mesma titularidade situado no Estado", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 48, UF = @"MG", Descricao = "Crédito transferido para outro contribuinte mineiro", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 49, UF = @"MG", Descricao = "Crédito transferido para contribuinte mineiro p/ instalação ou expansão do estabelecimento", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 50, UF = @"MG", Descricao = "Crédito transferido para estabelecimento de mesma titularidade p/ pgto. de créd. tributário", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 51, UF = @"MG", Descricao = "Crédito transferido para outro contribuinte mineiro para pgto. de crédito tributário", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 52, UF = @"MG", Descricao = "Crédito transferido para outro contribuinte mineiro para pgto. de ICMS importação", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 53, UF = @"MG", Descricao = "Crédito transferido para contribuinte paulista - Prot. ICMS 12/84", DataInicio = Convert.ToDateTime("01/08/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 61, UF = @"MG", Descricao = "Restituição", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 81, UF = @"MG", Descricao = "Estorno", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 99, UF = @"MG", Descricao = "Outros", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });

            //Sao Paulo
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 1, UF = @"SP", Descricao = "Compensação Escritural - conjuntamente com a apuração relativa às operações submetidas ao regime comum de tributação, mediante lançamento no livro Registro de Apuração do ICMS (inciso I do artigo 270 do RICMS/00)", DataInicio = Convert.ToDateTime("01/01/2017 00:00:00") });
            // SP has four rows, codes 1 to 4, all dated 01/01/2017. Code 1 is the only generic
            // code among them, and here it carries its own long description instead of "Dedução";
            // each description cites article 270 of RICMS/00.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 2, UF = @"SP", Descricao = "Nota Fiscal de Ressarcimento - mercadoria recebida diretamente do estabelecimento do sujeito passivo por substituição, mediante emissão de documento fiscal, previamente visado pela repartição fiscal, indicando como destinatário o referido estabelecimento e como valor da operação aquele a ser ressarcido (art 270, II do RICMS/00)", DataInicio = Convert.ToDateTime("01/01/2017 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 3, UF = @"SP", Descricao = "Pedido de Ressarcimento - mediante requerimento à Secretaria da Fazenda (inciso III do artigo 270 do RICMS/00)", DataInicio = Convert.ToDateTime("01/01/2017 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 4, UF = @"SP", Descricao = "Liquidação de débito fiscal do estabelecimento ou de outro do mesmo titular (§ 2º do artigo 270 do RICMS/00)", DataInicio = Convert.ToDateTime("01/01/2017 00:00:00") });

            //Paraiba
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 1, UF = @"PB", Descricao = "Dedução", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            // PB holds exactly the six generic codes and labels, dated 01/01/2009, so these rows
            // differ from the first six rows of the list only in UF and DataInicio.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 21, UF = @"PB", Descricao = "Compensação", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 41, UF = @"PB", Descricao = "Transferência", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 61, UF = @"PB", Descricao = "Restituição", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 81, UF = @"PB", Descricao = "Estorno", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 99, UF = @"PB", Descricao = "Outros", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });

            //Sergipe
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 1, UF = @"SE", Descricao = "Dedução", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 21, UF = @"SE", Descricao = "Compensação", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 41, UF = @"SE", Descricao = "Transferência", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            // SE adds codes 42 to 46 after the generic 41 and codes 91 to 93 before 99, all dated
            // 01/01/2009. Since they share one start date, no SE code needs DataInicio to tell it
            // apart.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 42, UF = @"SE", Descricao = "Transferência de saldo credor Acumulado para o livro apuração II", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 43, UF = @"SE", Descricao = "Transf. Crédito fiscal acumulado para o livro apuração I", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 44, UF = @"SE", Descricao = "Transf. Crédito fiscal acumulado para outro contribuinte", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 45, UF = @"SE", Descricao = "Centralizada:Transf. de saldo credor", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 46, UF = @"SE", Descricao = "Crédito fiscal acumulado do mês transferido do livro apuração I", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 61, UF = @"SE", Descricao = "Restituição", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 81, UF = @"SE", Descricao = "Estorno", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 91, UF = @"SE", Descricao = "Crédito fiscal acumulado utilizado na aquisição de bens", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 92, UF = @"SE", Descricao = "Crédito fiscal acumulado utilizado na aquisição de insumo e matéria-prima", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 93, UF = @"SE", Descricao = "Crédito fiscal acumulado utilizado no pagamento de débitos", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 99, UF = @"SE", Descricao = "Outros", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });

            //Rio Janeiro
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 1, UF = @"RJ", Descricao = "Dedução", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 21, UF = @"RJ", Descricao = "Compensação", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 41, UF = @"RJ", Descricao = "Transferência", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 61, UF = @"RJ", Descricao = "Restituição", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 81, UF = @"RJ", Descricao = "Estorno", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 99, UF = @"RJ", Descricao = "Outros", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });

            // From here RJ adds rows dated 01/05/2014. Codes 1, 21 and 99 also occur in the 2009
            // RJ group above with other descriptions, so in RJ each of those three codes matches
            // two rows that differ in start date and text.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 1, UF = @"RJ", Descricao = "Utilização do Próprio para pagamento de Auto de Infração", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 2, UF = @"RJ", Descricao = "Utilização do Próprio para pagamento de Dívida Ativa", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 3, UF = @"RJ", Descricao = "Utilização do Próprio para pagamento de Parcelamento", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 4, UF = @"RJ", Descricao = "Utilização do Próprio para pagamento de ICMS de Importação", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 5, UF = @"RJ", Descricao = "Utilização do Próprio para pagamento de Sucata em geral", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 10, UF = @"RJ", Descricao = "Compensações entre estabelecimentos para utilização na  Apuração Normal", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 11, UF = @"RJ", Descricao = "Transferência entre estabelecimentos do mesmo sujeito passivo para pagamento de Auto de Infração", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 12, UF = @"RJ", Descricao = "Transferência entre estabelecimentos do mesmo sujeito passivo para pagamento de Débito Inscrito em Dívida Ativa", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 13, UF = @"RJ", Descricao = "Transferência entre estabelecimentos do mesmo sujeito passivo para pagamento de Parcelamento", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 14, UF = @"RJ", Descricao = "Transferência entre estabelecimentos do mesmo sujeito passivo para pagamento de Importação", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 15, UF = @"RJ", Descricao = "Transferência entre estabelecimentos do mesmo sujeito passivo para pagamento de Sucata em geral", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 20, UF = @"RJ", Descricao = "Transferência para terceiros para utilização na Apuração Normal", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 21, UF = @"RJ", Descricao = "Transferência para terceiros para pagamento de Auto de Infração", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 22, UF = @"RJ", Descricao = "Transferência para terceiros para pagamento de Débito Inscrito em Dívida Ativa", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 23, UF = @"RJ", Descricao = "Transferência para terceiros para pagamento de Parcelamento", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 24, UF = @"RJ", Descricao = "Transferência para terceiros para pagamento de ICMS de Importação", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 25, UF = @"RJ", Descricao = "Transferência para terceiros para pagamento de Sucata em geral", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            // Code 99 sits between 25 and 30, and its description here is about provisioning, not
            // the generic "Outros" that RJ code 99 has in the 2009 group.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 99, UF = @"RJ", Descricao = "Provisão para Uso Próprio e para Terceiros", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 30, UF = @"RJ", Descricao = "Baixa de Provisão por indeferimento", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 31, UF = @"RJ", Descricao = "Baixa de Provisão por desistência", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 32, UF = @"RJ", Descricao = "Utilização da provisão para Uso Próprio", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 33, UF = @"RJ", Descricao = "Utilização da provisão para Transferência para Terceiros", DataInicio = Convert.ToDateTime("01/05/2014 00:00:00") });
            // Code 6 is added after code 33 and starts on 01/06/2014, one month after the rest of
            // this group when read day-first, so codes 1 to 6 are not all in effect from the same
            // date.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 6, UF = @"RJ", Descricao = "Utilização do Próprio na Apuração Normal", DataInicio = Convert.ToDateTime("01/06/2014 00:00:00") });
            // Codes 50 to 52 start on 01/06/2017 and code 53 on 01/07/2017; all four descriptions
            // refer to FUNDES resources.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 50, UF = @"RJ", Descricao = "Liberação pecuniária de crédito com recursos do FUNDES", DataInicio = Convert.ToDateTime("01/06/2017 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 51, UF = @"RJ", Descricao = "Compensação do ICMS em função de recursos não repassados do FUNDES", DataInicio = Convert.ToDateTime("01/06/2017 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 52, UF = @"RJ", Descricao = "Baixa de saldo remanescente do FUNDES por rescisão contratual ou término do prazo para sua utilização", DataInicio = Convert.ToDateTime("01/06/2017 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 53, UF = @"RJ", Descricao = "Compensação do ICMS por filial em função de recursos não repassados do FUNDES", DataInicio = Convert.ToDateTime("01/07/2017 00:00:00") });

            //Amapá
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 1, UF = @"AP", Descricao = "Dedução", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            // AP keeps the generic codes dated 01/01/2009 and adds codes 2, 3, 42 and 43 dated
            // 01/02/2017. The 30% limit in this description is stored only as text; no field of
            // this class holds it or applies it.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 2, UF = @"AP", Descricao = "Utilização de crédito para abatimento de saldo devedor, limitado a 30%", DataInicio = Convert.ToDateTime("01/02/2017 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 3, UF = @"AP", Descricao = "Utilização de crédito limitado para abatimento de saldo devedor", DataInicio = Convert.ToDateTime("01/02/2017 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 21, UF = @"AP", Descricao = "Compensação", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 41, UF = @"AP", Descricao = "Transferência", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 42, UF = @"AP", Descricao = "Crédito transferido para estabelecimento de mesma titularidade situado no Estado", DataInicio = Convert.ToDateTime("01/02/2017 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 43, UF = @"AP", Descricao = "Crédito transferido para outro contribuinte amapaense", DataInicio = Convert.ToDateTime("01/02/2017 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 61, UF = @"AP", Descricao = "Restituição", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 81, UF = @"AP", Descricao = "Estorno", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });
            // After this last AP row the whole list is assigned to InicialValues in one step. A
            // new code must be added with another lupd.Add before that assignment, and it reaches
            // only tables that are still empty when the handler runs, since tables with existing
            // rows exit at the early return.
            lupd.Add(new AjusteApuracaoUtilizacaoEspecial() { Codigo = 99, UF = @"AP", Descricao = "Outros", DataInicio = Convert.ToDateTime("01/01/2009 00:00:00") });

            //---------------------------------
            //FIM: Valores Iniciais padrão
            //---------------------------------

            this.InicialValues = lupd;
        }
    }
}
