/*
 * Keeps fiscal participation index codes for each Estado through the TableAdapter base. Five
 * TableAdapterField members hold one record's columns, and typed properties read and write them.
 * The parameterless constructor wires three base events. Before values load, every stored row is
 * removed and a fixed list of Codigo, Descricao, Estado and Data entries is assigned to
 * InicialValues. Before an add or an update, ValidateDuplicatedFields rejects a record whose
 * Codigo and Estado pair already belongs to a different Id, so one Codigo may repeat across Estado
 * values. Objects built by the copy constructor subscribe to none of these events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal
{
    /// <summary>
    /// One instance is one row of the table named in Definition.TableName. Each column appears four
    /// times: an m_ field, a FieldsName entry, a FieldsDefinition entry and a property. Adding or
    /// renaming a column means changing all four together, because each TableAdapterField is built
    /// from the matching FieldsName and FieldsDefinition values.
    /// </summary>
    public class IndiceParticipacaoFiscal : TableAdapter
    {
        #region Fields

        /// <summary>
        /// Key column, declared as DbType.Int32. Within this class only ValidateDuplicatedFields
        /// reads it, and comparing Id there is what stops an update from clashing with its own
        /// stored row. The size argument and the two flags are handed to TableAdapterField
        /// unchanged, so their effect lies in that type.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDefinition.Id, DbType.Int32, 11, 0, true, true);

        /// <summary>
        /// Codigo column with declared size 60. Every seeded code fits: the longest, the MG road
        /// transport code, has 45 characters, and the prefixed codes such as the SP ones have 9 or
        /// 10. Codigo is also the value the duplicate check filters on, so a change to its size or
        /// type affects that query too.
        /// </summary>
        private readonly TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDefinition.Codigo, 60);
        /// <summary>
        /// Descricao column with size 4000. The longest seeded texts, such as the BA deferred
        /// purchase entries and several ES entries, run to a few hundred characters and fit easily.
        /// Nothing in this class checks Descricao for duplicates, and identical descriptions do
        /// occur under different Estado values.
        /// </summary>
        private readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDefinition.Descricao, 4000);
        /// <summary>
        /// Estado column with size 10, and every seeded value is two letters. It is the second half
        /// of the uniqueness pair checked before add and update. The check compares it with C#
        /// string equality, so case and surrounding spaces count there.
        /// </summary>
        private readonly TableAdapterField m_Estado = new TableAdapterField(FieldsName.Estado, FieldsDefinition.Estado, 10);
        /// <summary>
        /// Data column, typed DbType.DateTime. Each seed entry sets it from a year, month and day,
        /// so its time of day is midnight. Within one Estado all seeds share the same Data, apart
        /// from the last two RJ entries.
        /// </summary>
        private readonly TableAdapterField m_Data = new TableAdapterField(FieldsName.Data, FieldsDefinition.Data, DbType.DateTime);
        #endregion

        #region Definitions

        /// <summary>
        /// Holds only a static table name and is never instantiated here. It acts as a named group
        /// of constants, and its one value goes to the base constructor.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Passed to base(...) by the parameterless constructor. Changing it points every
            /// instance built that way at a different table. The copy constructor does not pass it.
            /// </summary>
            public static readonly string TableName = "IndiceParticipacaoFiscal";
        }

        /// <summary>
        /// Column names used as the first argument of each TableAdapterField. Codigo also serves as
        /// the filter key in ValidateDuplicatedFields, so the column and the filter must name the
        /// same thing.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            /// <summary>
            /// The same string is the column of m_Codigo and the key of the GetAll filter, so a
            /// rename here moves both at once.
            /// </summary>
            public static readonly string Codigo = "Codigo";
            public static readonly string Descricao = "Descricao";
            public static readonly string Estado = "Estado";
            public static readonly string Data = "Data";
        }

        /// <summary>
        /// Human-readable labels used as the second argument of each TableAdapterField. They differ
        /// from FieldsName only for Codigo and Descricao, which carry accents. The query in
        /// ValidateDuplicatedFields uses FieldsName, not these labels.
        /// </summary>
        public struct FieldsDefinition
        {
            public static readonly string Id = "Id";
            /// <summary>
            /// Accented label; the column name for the same field, in FieldsName.Codigo, stays
            /// unaccented.
            /// </summary>
            public static readonly string Codigo = "Código";
            public static readonly string Descricao = "Descrição";
            public static readonly string Estado = "Estado";
            public static readonly string Data = "Data";
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Builds an empty record tied to Definition.TableName and wires the seed handler and the
        /// two validation handlers. The seed handler itself calls this constructor once per entry,
        /// so each seed object also receives these subscriptions and its own InicialValue flag.
        /// </summary>
        public IndiceParticipacaoFiscal() : base(Definition.TableName, false)
        {
            // Set before any handler is attached. Every instance made by this constructor carries
            // it, the seed objects created inside the load handler included.
            InicialValue = true;

            // Attached to OnBeforeLoadValues, so the handler runs each time the base raises that
            // event. Each run deletes every stored row and assigns a freshly built InicialValues
            // list; nothing is kept from an earlier run.
            OnBeforeLoadValues += IndiceParticipacaoFiscal_OnAfterCreate;
            // Before an add, the Codigo plus Estado check runs. Its exception is not caught in the
            // handler, so it reaches whatever raised OnBeforeAdd.
            OnBeforeAdd += IndiceParticipacaoFiscal_OnBeforeAdd;
            // Updates get the same check. The Id comparison inside it keeps a record from matching
            // its own stored row, so re-saving an unchanged record does not throw.
            OnBeforeUpdate += IndiceParticipacaoFiscal_OnBeforeUpdate;
        }

        /// <summary>
        /// Copies another record's values through CopyBy. It has no constructor initializer, so C#
        /// runs TableAdapter's parameterless constructor and this class's field initializers. The
        /// base(Definition.TableName, false) call, InicialValue and the three event subscriptions
        /// from the other constructor are not applied here, so adds and updates from a copy skip
        /// ValidateDuplicatedFields.
        /// </summary>
        public IndiceParticipacaoFiscal(IndiceParticipacaoFiscal fiscal)
        {
            // The argument goes straight to CopyBy. A null argument is not checked here, so its
            // outcome depends on that base method.
            CopyBy(fiscal);
        }

        #endregion
        #region Properties

        /// <summary>
        /// Read through GetInt32 and written by storing the int into m_Id.Value.
        /// ValidateDuplicatedFields compares this value against the Id of each stored row that
        /// shares the Codigo.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        /// <summary>
        /// The value returned here is both the filter passed to GetAll and the value compared in
        /// ValidateDuplicatedFields. Because the check reads Codigo and Estado only when an event
        /// fires, the order in which a caller sets the two properties makes no difference.
        /// </summary>
        public string Codigo
        {
            get { return m_Codigo.GetString(); }
            set { m_Codigo.Value = value; }
        }

        /// <summary>
        /// Free text with no rule in this class. Each seed entry sets it once, and the duplicate
        /// check ignores it.
        /// </summary>
        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }

        /// <summary>
        /// Second key of the uniqueness pair. Together with Codigo it decides whether an add or an
        /// update throws. For example, SC "02" passes even if RS "02" is stored.
        /// </summary>
        public string Estado
        {
            get { return m_Estado.GetString(); }
            set { m_Estado.Value = value; }
        }

        /// <summary>
        /// The setter accepts any DateTime. The seeds pass values built from year, month and day,
        /// whose time of day is already midnight.
        /// </summary>
        public DateTime Data
        {
            get { return m_Data.GetDateTime(); }
            set { m_Data.Value = value; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Update guard. A stored row with another Id and the same Codigo and Estado makes
        /// ValidateDuplicatedFields throw. Otherwise the handler returns and leaves e untouched.
        /// </summary>
        private void IndiceParticipacaoFiscal_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            ValidateDuplicatedFields();
        }

        /// <summary>
        /// Add guard, identical to the update guard. A row counts as the same record only when its
        /// Id equals this instance's Id, whatever value the unsaved instance holds at that point.
        /// </summary>
        private void IndiceParticipacaoFiscal_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            ValidateDuplicatedFields();
        }

        /// <summary>
        /// Rebuilds the seed data: it deletes every row of the table, creates one object per known
        /// code and assigns the whole list to InicialValues. Sender and e are not used. The list is
        /// fixed in code, so every run produces the same entries in the same order regardless of
        /// what was stored before.
        /// </summary>
        private void IndiceParticipacaoFiscal_OnAfterCreate(object sender, TableAdapterEventArgs e)
        {
            // GetAll is called without a filter, so it returns every stored row. Rows a user added
            // beyond the seed codes are returned too, and the next step deletes them along with
            // the seeds.
            var models = DBGaldeZa.GetAll<IndiceParticipacaoFiscal>();
            // Rows are removed one at a time. If a Remove throws, the rows already handled stay
            // removed and the exception leaves the handler before InicialValues is assigned, so
            // the table can end up partly emptied with no seed list supplied.
            models.ForEach(c =>
            {
                c.Remove();
            });

            // Typed as List<TableAdapter> so it can be assigned to InicialValues at the end.
            // Entries are grouped by Estado in this order: SP, MG, ES, BA, TO, IP, RS, SC, PE, AC,
            // RJ. Within a group every entry shares one Data, except that the last two RJ entries
            // carry a later one.
            var values = new List<TableAdapter>();

            // First SP entry. SP codes are SPDIPAM followed by two digits. No Id is set here, so
            // each seed keeps whatever m_Id holds after construction.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "SPDIPAM11",
                Descricao = "Compras escrituradas de mercadorias de produtores agropecuários paulistas por município de origem.",
                Estado = "SP",
                Data = new DateTime(2015, 01, 01).Date
            });

            // The description is stored exactly as written, accents included. Nothing in this
            // class trims, normalises or translates text before it reaches the 4000-character
            // column.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "SPDIPAM12",
                Descricao = "Compras não escrituradas de mercadorias de agropecuários paulistas por município de origem e outros ajustes determinados pela SEFAZ-SP.",
                Estado = "SP",
                Data = new DateTime(2015, 01, 01).Date
            });

            // One of the longest SP texts, a full rule with an exclusion sentence. To this class
            // it is only a string, since no code here reads Descricao.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "SPDIPAM13",
                Descricao = "Recebimentos, por cooperativas, de mercadorias remetidas por produtores rurais deste Estado, desde que ocorra a efetiva transmissão da propriedade para a cooperativa. Excluem-se as situações em que haja previsão de retorno da mercadoria ao cooperado, como quando a cooperativa é simples depositária.",
                Estado = "SP",
                Data = new DateTime(2015, 01, 01).Date
            });

            // The semicolons separate several cases under one code. They are part of the stored
            // string; nothing here splits it into separate entries.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "SPDIPAM22",
                Descricao = "Vendas efetuadas por revendedores ambulantes autônomos em outros municípios paulistas; Refeições preparadas fora do município do declarante, em operações autorizadas por Regime Especial; operações realizadas por empresas devidamente autorizadas a declarar por meio de uma única Inscrição Estadual; Outros ajustes determinados pela Secretaria da Fazenda mediante instrução expressa e específica.",
                Estado = "SP",
                Data = new DateTime(2015, 01, 01).Date
            });

            // .Date on a value built from year, month and day changes nothing. The constructor
            // already sets the time to 00:00:00, so .Date returns an equal DateTime. The same
            // holds for every other seed.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "SPDIPAM23",
                Descricao = "Rateio dos serviços de transporte intermunicipal e interestadual iniciados em municípios paulistas.",
                Estado = "SP",
                Data = new DateTime(2015, 01, 01).Date
            });

            // Shares the Rateio wording of the neighbouring SP entries, but its Codigo differs, so
            // the uniqueness check sees no overlap.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "SPDIPAM24",
                Descricao = "Rateio dos serviços de comunicação aos municípios paulistas onde tenham sido prestados.",
                Estado = "SP",
                Data = new DateTime(2015, 01, 01).Date
            });

            // The dash in this description is a non-ASCII character. It is kept as-is because
            // Descricao is passed through without conversion.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "SPDIPAM25",
                Descricao = "Rateio de energia elétrica – Estabelecimento Distribuidor de Energia.",
                Estado = "SP",
                Data = new DateTime(2015, 01, 01).Date
            });

            // Parentheses and nested clauses are part of the text. Only Codigo and Estado affect
            // how this row is matched.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "SPDIPAM26",
                Descricao = "Informar o Valor Adicionado (deduzidos os custos de insumos) referente à produção própria ou arrendada nos estabelecimentos nos quais o contribuinte não possua Inscrição Estadual inscrita.",
                Estado = "SP",
                Data = new DateTime(2015, 01, 01).Date
            });

            // The SP numbers jump from the twenties to the thirties here. Codigo is a string, so
            // the digits carry no numeric order or arithmetic meaning within this class.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "SPDIPAM31",
                Descricao = "Saídas não escrituradas e outros ajustes determinados pela SEFAZ-SP.",
                Estado = "SP",
                Data = new DateTime(2015, 01, 01).Date
            });

            // Pairs in wording with the previous entry, incoming versus outgoing adjustments. Each
            // is still a separate row with its own Codigo.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "SPDIPAM35",
                Descricao = "Entradas não escrituradas e outros ajustes determinados pela SEFAZ-SP.",
                Estado = "SP",
                Data = new DateTime(2015, 01, 01).Date
            });

            // Last SP entry. The MG entries that follow use a different code style, with no shared
            // prefix.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "SPDIPAM36",
                Descricao = "Entradas não escrituradas de produtores não equiparados.",
                Estado = "SP",
                Data = new DateTime(2015, 01, 01).Date
            });

            // First MG entry. MG codes are words joined by underscores rather than a prefix and a
            // number. Codigo allows that because it is a plain string of up to 60 characters. Here
            // Codigo and Descricao carry the same text.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "Cooperativas",
                Descricao = "Cooperativas",
                Estado = "MG",
                Data = new DateTime(2015, 01, 01).Date
            });
            // Codigo drops the accents and spaces that Descricao keeps, so a lookup by code must
            // use the underscore form exactly.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "Geracao_de_Energia_Eletrica",
                Descricao = "Geração de Energia Elétrica",
                Estado = "MG",
                Data = new DateTime(2015, 01, 01).Date
            });
            // At 40 characters this is among the longer MG codes and still fits within the 60
            // declared for Codigo.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "Outras_Entradas_a_Detalhar_por_Municipio",
                Descricao = "Outras Entradas a Detalhar por município",
                Estado = "MG",
                Data = new DateTime(2015, 01, 01).Date
            });
            // This is the longest seeded Codigo, at 45 characters. If the column size were reduced
            // below that, this row would no longer fit.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "Prestacao_de_Servico_de_Transporte_Rodoviario",
                Descricao = "Prestação de Serviço de Transporte Rodoviário",
                Estado = "MG",
                Data = new DateTime(2015, 01, 01).Date
            });
            // Its description matches IPM 3.1 in the IP group word for word. That is allowed
            // because only the Codigo plus Estado pair is checked.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "Produtos_Agropecuarios",
                Descricao = "Produtos Agropecuários/Hortifrutigranjeiros",
                Estado = "MG",
                Data = new DateTime(2015, 01, 01).Date
            });
            // Last MG entry. The ES entries that follow use their own Data value.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "Transporte_Tomado",
                Descricao = "Transporte Tomado",
                Estado = "MG",
                Data = new DateTime(2015, 01, 01).Date
            });
            // First ES entry. ES codes run ESIPM01 through ESIPM13 with no gaps. Each description
            // starts with an upper-case category, then a dash and the explanation.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ESIPM01",
                Descricao = "PRODUÇÃO RURAL PRÓPRIA - Entradas para comercialização ou industrialização, de produtos agropecuários produzidos em propriedade rural que o contribuinte é responsável, inclusive as entradas por retorno de animal em sistema de integração.",
                Estado = "ES",
                Data = new DateTime(2015, 10, 01).Date
            });
            // The acronym inside the text is explained in the text itself; the code only stores
            // the string.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ESIPM02",
                Descricao = "COOPERATIVAS E CONTRIBUINTES QUE POSSUAM REOA - Valor dos produtos agropecuários adquiridos por cooperativas ou contribuintes que possuam Regime Especial de Obrigação Acessória - REOA - para emitir a NFe referente à entrada de produtos.",
                Estado = "ES",
                Data = new DateTime(2015, 10, 01).Date
            });

            // The description mentions what not to include, but no code here enforces that. It is
            // stored text only.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ESIPM03",
                Descricao = "AQUISIÇÕES DE PESSOAS FÍSICAS - Valor correspondente às aquisições de mercadorias de pessoas físicas, tais como sucatas e veículos usados. Não consideraras aquisições de produtores rurais que tenham emitido nota fiscal de produtor.",
                Estado = "ES",
                Data = new DateTime(2015, 10, 01).Date
            });

            // Together with the distribution entry after it, this shows that related categories
            // get separate consecutive ES codes.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ESIPM04",
                Descricao = "GERAÇÃO DE ENERGIA ELÉTRICA - Receita referente à produção de energia elétrica, deduzidos os custos de produção. Detalhando para o Município de localização do estabelecimento produtor, que é onde está instalado o motor primário.",
                Estado = "ES",
                Data = new DateTime(2015, 10, 01).Date
            });

            // Another rateio rule described in text. The apportioning it describes is not computed
            // anywhere in this class.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ESIPM05",
                Descricao = "DISTRIBUIÇÃO DE ENERGIA ELÉTRICA - Receita de energia elétrica distribuída, deduzido o valor da compra de energia elétrica, utilizando o critério de rateio proporcional e considerando o valor total do fornecimento.",
                Estado = "ES",
                Data = new DateTime(2015, 10, 01).Date
            });

            // The description covers transport started in another state. This class keeps it as
            // text and applies no logic to it.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ESIPM06",
                Descricao = "PRESTAÇÃO SERVIÇO DE TRANSPORTE - Valor das prestações de serviços de transporte intermunicipal e interestadual, para o Município que tenha iniciado o transporte. Se iniciado em outro Estado, registra-se para o Município sede da transportadora.",
                Estado = "ES",
                Data = new DateTime(2015, 10, 01).Date
            });
            // The hyphen follows CATEGORY with no space after it. It is stored exactly as written.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ESIPM07",
                Descricao = "SERVIÇOS DE COMUNICAÇÃO E TELECOMUNICAÇÃO -Valor correspondente para cada Município nos quais foram realizadas prestações de serviços de comunicação e telecomunicação, não considerando o faturamento referente à comercialização de equipamentos.",
                Estado = "ES",
                Data = new DateTime(2015, 10, 01).Date
            });

            // The backslash-escaped quotes become plain quote marks in the stored string. Removing
            // the escapes would end the literal early and break compilation.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ESIPM08",
                Descricao = "PRODUÇÃO DE PETRÓLEO E GÁS NATURAL - Valor referente às atividades de produção de petróleo ou gás natural, considerando para o rateio do Município o critério \"cabeça do poço\", que é onde estão instalados os equipamentos de extração.",
                Estado = "ES",
                Data = new DateTime(2015, 10, 01).Date
            });

            // A single ES entry; there is no separate incoming or outgoing pair for ES codes.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ESIPM09",
                Descricao = "DISTRIBUIÇÃO DE ÁGUA CANALIZADA - Valor relativo ao faturamento de água tratada, considerando o fornecimento para cada Município individualmente e rateando os custos proporcionalmente. Sendo vedada a inclusão do faturamento relativo ao esgoto.",
                Estado = "ES",
                Data = new DateTime(2015, 10, 01).Date
            });

            // Parallels the canalised water entry above under its own code, ESIPM10.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ESIPM10",
                Descricao = "DISTRIBUIÇÃO DE GÁS NATURAL CANALIZADO - Valor do faturamento com gás natural canalizado, deduzido por critério de rateio as compras de gás natural e os tributos incidentes.",
                Estado = "ES",
                Data = new DateTime(2015, 10, 01).Date
            });

            // Refers to regime-based centralised registrations. Like every entry, it is uniquely
            // identified by Codigo plus Estado, not by its wording.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ESIPM11",
                Descricao = "COZINHAS INDUSTRIAIS E SISTEMA DE INSCRIÇÃO CENTRALIZADA - Faturamento não incluídos nos itens anteriores, realizados por contribuintes com inscrição centralizada, legislação do ICMS ou regime especial, como cozinhas industriais.",
                Estado = "ES",
                Data = new DateTime(2015, 10, 01).Date
            });

            // Short description; the column imposes no minimum length.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ESIPM12",
                Descricao = "FOMENTOS AGROPECUÁRIOS - Valor correspondente ao fomento agropecuário realizados pelo contribuinte.",
                Estado = "ES",
                Data = new DateTime(2015, 10, 01).Date
            });

            // Last ES entry. The BA entries that follow, each under its own line comment, come as
            // BAE and BAS pairs for 01 to 06 and 99, while 07 to 20 exist only as BAE codes.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ESIPM13",
                Descricao = "MUDANÇA PARA OUTRO MUNICÍPIO - Será informado para o Município onde o contribuinte estava localizado, o valor referente ao estoque final de mercadorias constantes no dia da mudança para outro Município.",
                Estado = "ES",
                Data = new DateTime(2015, 10, 01).Date
            });

            //BA aquisicao de servico de transporte
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE01",
                Descricao = "Aquisição de Serviços de Transporte - valor contábil das entradas e aquisições de serviço de transporte intermunicipal e/ou interestadual, por município baiano, proporcionalmente às saídas informadas, excluindo-se as operações dedutíveis",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA prestação de servço de transporte
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAS01",
                Descricao = "Prestação de Serviços de Transporte - valor contábil das saídas e prestações de serviço de transporte intermunicipal e/ou interestadual, por município baiano de início (origem) da prestação, excluindo-se as operações dedutíveis",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisicao de serviço de comunicação/telecomunicação
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE02",
                Descricao = "Aquisição de serviços de Comunicação/Telecomunicação -  valor contábil das entradas e aquisições de serviço de comunicação, por município baiano, proporcionalmente às saídas, excluindo-se as operações dedutíveis",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA prestação de serviço de comunicação/telecomunicação
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAS02",
                Descricao = "Prestação de serviços de Comunicação/Telecomunicação - valor contábil das saídas e prestações de serviço de comunicação, por município baiano onde ocorreu a prestação, excluindo-se as operações dedutíveis",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisição de energia elétrica ou água
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE03",
                Descricao = "Geração e Distribuição de Energia Elétrica e Água - Entradas - valor contábil das entradas  e insumos utilizados na geração e distribuição de energia elétrica ou água, por município baiano, proporcionalmente às saídas, excluindo-se as operações dedutíveis",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA prestação de serviço de geração e distribuição de energia elétrica ou água
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAS03",
                Descricao = "Geração e Distribuição de Energia Elétrica e Água - Saídas - valor contábil das saídas de geração e distribuição de energia elétrica ou água, por município baiano onde ocorreu o fato gerador ou, no caso da distribuição, por município baiano onde ocorreu o fornecimento, excluindo-se as operações dedutíveis",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA regimes especiais
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE04",
                Descricao = "Regimes Especiais - Entradas - valor contábil das entradas, por município baiano, para as empresas que possuem regime especial de escrituração centralizada, excluindo-se as operações dedutíveis e observando o disposto no referido regime",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA regimes especiais - saídas
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAS04",
                Descricao = "Regimes Especiais - Saídas - valor contábil das saídas, por município baiano de ocorrência do fato gerador, para as empresas que possuem regime especial de escrituração centralizada, excluindo-se as operações dedutíveis e observando o disposto no referido regime",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA exclusões nas entradas, IPI e ICMS/ST
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE05",
                Descricao = "Exclusões nas entradas - IPI e ICMS/ST - Informar, para o município de localização do estabelecimento, a parcela do ICMS retido por substituição tributária e a parcela do IPI que não integra a base de cálculo do ICMS",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA exclusões nas saídas, IPI e ICMS/ST
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAS05",
                Descricao = "Exclusões nas saídas - IPI e ICMS/ST - Informar, para o município de localização do estabelecimento, a parcela do ICMS retido por substituição tributária e a parcela do IPI que não integre a base de cálculo do ICMS",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA operações não dedutíveis nas entradas
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE06",
                Descricao = "Operações não dedutíveis nas entradas - Informar, para o município de localização do estabelecimento, caso tenham ocorrido, as operações realizadas com os CFOPs genéricos 1949, 2949 e 3949, e que representem uma real movimentação econômica para a empresa, ou seja, gerem valor adicionado (agregado)",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA operações não dedutíveis nas saídas
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAS06",
                Descricao = "Operações não dedutíveis nas saídas - Informar, para o município de localização do estabelecimento, caso tenham ocorrido, as operações realizadas com os CFOPs genéricos 5949, 6949 e 7949, e que representem uma real movimentação econômica para a empresa, ou seja, gerem valor adicionado (agregado)",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisição de produto diferido - eucalipto    
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE07",
                Descricao = "Aquisição de produto diferido - Eucalipto - valor das aquisições internas de EUCALIPTO oriundas de contribuintes não inscritos, inclusive do produtor rural pessoa física inscrito, por município baiano de origem, acobertadas pelo regime de diferimento",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisição de produto diferido - Animais vivos
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE08",
                Descricao = "Aquisição de produto diferido - Animais vivos - valor das aquisições internas de GADO BOVINO, SUÍNO, BUFALINO, ASININO, EQUINO E MUAR EM PÉ, oriundas de contribuintes não inscritos, inclusive do produtor rural pessoa física inscrito, por município baiano de origem, acobertadas pelo regime de diferimento",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisição de produto diferido - Leite fresco
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE09",
                Descricao = "Aquisição de produto diferido - Leite fresco - valor das aquisições internas de LEITE FRESCO oriundas de contribuintes não inscritos, inclusive do produtor rural pessoa física inscrito, por município baiano de origem, acobertadas pelo regime de diferimento",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisição de produto diferido - Mariscos/Peixes
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE10",
                Descricao = "Aquisição de produto diferido - Mariscos/Peixes - valor das aquisições internas de LAGOSTA, CAMARÕES E PEIXES, oriundas de contribuintes não inscritos, por município baiano de origem, acobertadas pelo regime de diferimento",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisição de produto diferido - sucatas
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE11",
                Descricao = "Aquisição de produto diferido - Sucatas - valor das aquisições internas de SUCATAS METÁLICAS, SUCATAS NÃO METÁLICAS, SUCATAS DE ALUMÍNIO, FRAGMENTOS, RETALHOS DE PLASTICOS E TECIDOS, SUCATAS DE PNEUS E BORRACHAS - RECICLÁVEIS, oriundas de contribuintes não inscritos, inclusive do produtor rural pessoa física inscrito, por município baiano de origem, acobertadas pelo regime de diferimento",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisição de produto diferido - Couros e Peles
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE12",
                Descricao = "Aquisição de produto diferido - Couros e Peles - valor das aquisições internas de COUROS E PELES, oriundas de contribuintes não inscritos, inclusive do produtor rural pessoa física inscrito, por município baiano de origem, acobertadas pelo regime de diferimento",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisição de produto diferido - Materiais para combustão
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE13",
                Descricao = "Aquisição de produto diferido - Materiais para combustão - valor das aquisições internas de LENHA E OUTROS MATERIAIS PARA COMBUSTÃO INDUSTRIAL, oriundas de contribuintes não inscritos, inclusive do produtor rural pessoa física inscrito, por município baiano de origem, acobertadas pelo regime de diferimento",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisição de produto diferido - Embalagens e insumos
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE14",
                Descricao = "Aquisição de produto diferido - Embalagens e insumos - valor das aquisições internas de EMBALAGENS E INSUMOS oriundas de contribuintes não inscritos, inclusive do produtor rural pessoa física inscrito, por município baiano de origem, acobertadas pelo regime de diferimento",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisição de produto diferido - Cravo da índia
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE15",
                Descricao = "Aquisição de produto diferido - Cravo da Índia - valor das aquisições internas de CRAVO DA ÍNDIA, oriundas de contribuintes não inscritos, inclusive do produtor rural pessoa física inscrito, por município baiano de origem, acobertadas pelo regime de diferimento",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisição de produto diferido - Bambu
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE16",
                Descricao = "Aquisição de produto diferido - Bambu - valor das aquisições internas de BAMBU, oriundas de contribuintes não inscritos, inclusive do produtor rural pessoa física inscrito, por município baiano de origem, acobertadas pelo regime de diferimento",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisição de produto diferido - Resíduo papel/papelão
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE17",
                Descricao = "Aquisição de produto diferido - Resíduo papel/papelão - valor das aquisições internas de RESÍDUOS DE PAPEL E PAPELÃO, oriundas de contribuintes não inscritos, inclusive do produtor rural pessoa física inscrito, por município baiano de origem, acobertadas pelo regime de diferimento",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisição de produto diferido - Sebo, osso, chifre e casco
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE18",
                Descricao = "Aquisição de produto diferido - Sebo, osso, chifre e casco - valor das aquisições internas de SEBO, OSSOS, CHIFRES E CASCO, oriundas de contribuintes não inscritos, inclusive do produtor rural pessoa física inscrito, por município baiano de origem, acobertadas pelo regime de diferimento",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisição de produto diferido - Argila
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE19",
                Descricao = "Aquisição de produto diferido - Argila - valor das aquisições internas de ARGILA, oriundas de contribuintes não inscritos, inclusive do produtor rural pessoa física inscrito, por município baiano de origem, acobertadas pelo regime de diferimento",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA aquisição de produto diferido - Outros
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE20",
                Descricao = "Aquisição de produto diferido - Outros - valor das aquisições internas de outros produtos não especificados nas linhas anteriores, oriundas de contribuintes não inscritos, inclusive do produtor rural pessoa física inscrito, por município baiano de origem, acobertadas pelo regime de diferimento",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA outros ajustes nas entradas
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAE99",
                Descricao = "Outros ajustes nas entradas - outros ajustes específicos determinados pela Sefaz BA",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //BA outros ajustes nas saídas
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "BAS99",
                Descricao = "Outros ajustes nas saídas - outros ajustes específicos determinados pela Sefaz BA",
                Estado = "BA",
                Data = new DateTime(2018, 1, 1).Date
            });

            //TO
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPME01",
                Descricao = "Agricultura - Valor Contábil das Entradas de insumos para produção própria de produtos agrícolas, produzidos em propriedade rural de responsabilidade do contribuinte, ainda que no sistema integrado, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });

            // TO entries come in pairs. TOIPME is the entradas row and TOIPMS the saídas row, and
            // the same two-digit number names the same activity, as this row does for the TOIPME01
            // entry before it.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPMS01",
                Descricao = "Agricultura - Valor Contábil das Saídas para comercialização ou industrialização de produção própria de produtos agrícolas, produzidos em propriedade rural de responsabilidade do contribuinte, ainda que no sistema integrado, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });

            // Second TO pair. The E and S codes differ in one letter, so both pass the uniqueness
            // check under Estado "TO".
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPME02",
                Descricao = "Pecuária - Valor Contábil das Entradas de mercadorias e/ou aquisições de serviços para produção pecuária, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPMS02",
                Descricao = "Pecuária - Valor Contábil das Saídas de mercadorias e/ou prestações de serviços de produção pecuária, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            // In TO and AC, pesca rows follow the same wording pattern. Only the Estado and the
            // municipality adjective in the text differ.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPME03",
                Descricao = "Pesca - Valor Contábil das Entradas de mercadorias e/ou aquisições de serviços para produção de pescado, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPMS03",
                Descricao = "Pesca - Valor Contábil das Saídas de mercadorias e/ou prestações de serviços da produção de pescado, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            // Transport entradas. Its saídas partner, TOIPMS04, follows immediately.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPME04",
                Descricao = "Transporte - Valor Contábil das Entradas provenientes das aquisições de serviços de Transporte por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPMS04",
                Descricao = "Transporte - Valor Contábil das Saídas referente a prestações de serviços de Transporte por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            // The parenthesised word is part of the description. Descricao has no format rules.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPME05",
                Descricao = "Produção de Energia Elétrica (Usinas) - Valor Contábil das Entradas de mercadorias e/ou aquisições de serviços utilizados na geração de energia elétrica, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPMS05",
                Descricao = "Produção de Energia Elétrica (Usinas) - Valor Contábil das Saídas de mercadorias e/ou prestações de serviços da geração de energia elétrica, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            // The E row covers incoming energy and inputs, while the following S row covers energy
            // transmitted, distributed and sold.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPME06",
                Descricao = "Energia Elétrica - Valor Contábil das Entradas de energia elétrica e insumos utilizados na transmissão, distribuição e comercialização de energia elétrica, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPMS06",
                Descricao = "Energia Elétrica - Valor Contábil das Saídas de energia elétrica transmitida, distribuída e comercializada, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            // TO has a canalised water pair at 07 that AC lacks. From 07 onward the same number
            // names different activities in the two groups: TO 08 is communication, while AC 07 is
            // communication.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPME07",
                Descricao = "Água Canalizada - Valor Contábil das Entradas e insumos utilizados na Captação, tratamento e distribuição de água canalizada, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPMS07",
                Descricao = "Água Canalizada - Valor Contábil das Saídas referente à distribuição de água canalizada, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPME08",
                Descricao = "Comunicação e Telecomunicação - Valor Contábil das Entradas e aquisições de serviços de comunicação e telecomunicação, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPMS08",
                Descricao = "Comunicação e Telecomunicação - Valor Contábil das Saídas e prestações de serviços de comunicação e telecomunicação, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            // Fuel pair in TO, numbered 09. The matching AC pair uses 08 because of the numbering
            // shift.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPME09",
                Descricao = "Combustível - Valor Contábil das Entradas de mercadorias para produção e comercialização de combustíveis, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPMS09",
                Descricao = "Combustível - Valor Contábil das Saídas relativas da produção e comercialização de combustíveis, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            // Commerce pair in TO, numbered 10, versus 09 in AC.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPME10",
                Descricao = "Comércio - Valor Contábil das Entradas de mercadorias para comercialização, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPMS10",
                Descricao = "Comércio - Valor Contábil das Saídas de mercadorias, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPME11",
                Descricao = "Indústria - Valor Contábil das Entradas mercadorias e insumos utilizadas na produção industrial, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });
            // Last TO entry, the industry saídas row numbered 11. The IP group that follows uses a
            // different Data.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "TOIPMS11",
                Descricao = "Indústria - Valor Contábil das Saídas de mercadorias industrializadas, por município tocantinense, excluindo-se as operações dedutíveis",
                Estado = "TO",
                Data = new DateTime(2018, 4, 1).Date
            });

            // First entry whose Estado is "IP". Codes have the form "IPM", a space, a section
            // digit, a dot and an item digit, running from 3.1 to 5.7. The space and the dot are
            // part of the stored Codigo, so any lookup must match them exactly.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 3.1",
                Descricao = "Produtos Agropecuários/Hortifrutigranjeiros",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            // Section 3 runs from 3.1 to 3.5. The dotted numbering is text only and is not parsed
            // anywhere in this class.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 3.2",
                Descricao = "Transporte Tomado de Transportador Autônomo ou Empresa Transportadora não Inscrita no Estado",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            // Same description as the MG "Cooperativas" entry. The two rows stay distinct because
            // both Codigo and Estado differ.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 3.3",
                Descricao = "Cooperativas",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 3.4",
                Descricao = "Geração de Energia Elétrica para Utilização Própria (Autogeração)",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 3.5",
                Descricao = "Vendas em Outros Municípios Fora da Sede do Estabelecimento, com Retenção do ICMS por Substituição Tributária, Inclusive Marketing Porta a Porta a Consumidor Final",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            // Section 4 starts here and continues without gaps to 4.9.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 4.1",
                Descricao = "Prestação de Serviço de Transporte Rodoviário de Cargas",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 4.2",
                Descricao = "Prestação de Serviço de Transporte Aéreo de Cargas",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 4.3",
                Descricao = "Prestação de Serviço de Transporte Aquaviário de Cargas",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            // The description names a condition, the deposit spanning municipalities. Nothing here
            // evaluates it; it is stored for display.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 4.4",
                Descricao = "Extração de Substâncias Minerais - Na Hipótese da Jazida se Estender por Mais de um Município",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 4.5",
                Descricao = "Atividades de Distribuição de Energia Elétrica",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 4.6",
                Descricao = "Atividades de Prestação de Serviços de Comunicação/Telecomunicação",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 4.7",
                Descricao = "Produção de Petróleo e Gás Natural - Na Hipótese da Produção se Estender por Mais de um Município",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 4.8",
                Descricao = "Distribuição de Água Canalizada",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 4.9",
                Descricao = "Distribuição de Gás Natural Canalizado",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            // Section 5 starts here and continues to 5.7.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 5.1",
                Descricao = "Atividades de Prestação de Serviço de Transporte Dutoviário/Ferroviário",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 5.2",
                Descricao = "Sistemas de Integração entre Empresário, Sociedade Empresária ou Empresa Individual de Responsabilidade Limitada e Produtores Rurais",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 5.3",
                Descricao = "Atividades do Estabelecimento do Contribuinte que se estenderem pelos Territórios de mais de um Município",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 5.4",
                Descricao = "Atividades de Geração/Transmissão de Energia Elétrica",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 5.5",
                Descricao = "Atividade de Fornecimento de Refeição Industrial para Município Distinto daquele da Circunscrição do Contribuinte",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 5.6",
                Descricao = "Mudança do Estabelecimento do Contribuinte para Outro Município",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            // Last IP entry. The RS group after it starts under its own line comment with code
            // "01".
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "IPM 5.7",
                Descricao = "Outras Hipóteses em que Haja Necessidade de Atribuição de Valor Adicionado Fiscal (VAF) a mais de um Município",
                Estado = "IP",
                Data = new DateTime(2016, 1, 1).Date
            });
            //RS
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "01",
                Descricao = "Transporte: serviço de transporte por município de origem deste Estado, na hipótese de transportadores e de responsáveis por substituição tributária",
                Estado = "RS",
                Data = new DateTime(2016, 10, 01).Date
            });
            // RS codes are bare two-digit strings. The RS list holds 01, 02, 03, 05, 06 and 09,
            // and the leading zero is part of each Codigo.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "02",
                Descricao = "Energia Elétrica - Distribuição: distribuição de energia elétrica em cada município",
                Estado = "RS",
                Data = new DateTime(2016, 10, 01).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "03",
                Descricao = "Comunicação: prestação de serviços de comunicação em cada município",
                Estado = "RS",
                Data = new DateTime(2016, 10, 01).Date
            });
            // Code "05" also exists in SC. The Estado value keeps the two rows distinct in
            // ValidateDuplicatedFields.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "05",
                Descricao = "Vendas Fora do Estabelecimento: vendas realizadas por contribuinte deste Estado fora do seu estabelecimento",
                Estado = "RS",
                Data = new DateTime(2016, 10, 01).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "06",
                Descricao = "Energia Elétrica - Geração: geração de energia elétrica produzida em município distinto do domicílio fiscal do estabelecimento informante",
                Estado = "RS",
                Data = new DateTime(2016, 10, 01).Date
            });
            // The description refers to other register codes. These are plain text; this class
            // does not look them up or validate them.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "09",
                Descricao = "Regime Especial - ver necessidade de apresentar também registro E115 (código RS160087) para entradas/custos; e registro E115 (código RS160001) para a identificação do Ato Declaratório do regime especial",
                Estado = "RS",
                Data = new DateTime(2016, 10, 01).Date
            });

            //SC
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "01",
                Descricao = "Extração mineral do subsolo realizada em unidades de exploração da própria empresa quando o minério ou a boca da mina se localizarem em município diverso da sede do estabelecimento do contribuinte",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            // SC reuses bare numbers that RS also uses. For example, adding SC "02" while RS "02"
            // is stored: the Codigo filter returns the RS row, its Estado "RS" differs from "SC",
            // Exists is false and no exception is thrown.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "02",
                Descricao = "Transferências recebidas de estabelecimento do mesmo titular a preço de venda a varejo",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            // Pairs in meaning with the previous entry, one for transfers received and one for
            // transfers sent, under consecutive codes.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "03",
                Descricao = "Transferências enviadas a estabelecimento do mesmo titular a preço de venda a varejo",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "04",
                Descricao = "Subsídios concedidos por órgãos dos governos federal, estadual ou municipal, sobre entradas",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "05",
                Descricao = "Saída de mercadoria realizada pelo sistema de marketing direto e que destine mercadorias a revendedores que operem na modalidade de venda porta-a- porta",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            // Letter items inside the text are written without separating spaces. The text is
            // stored exactly as given.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "06",
                Descricao = "Saída de mercadoria realizada por estabelecimento diverso daquele no qual as transações foram efetivadas, desde que:a) ambos estejam localizados no território catarinense, eb) o estabelecimento onde ocorreu a efetiva venda não tenha emitido a NF-e da venda",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "07",
                Descricao = "Saída de mercadorias ao varejo realizada através de entreposto ou posto de abastecimento, situados no Estado (Exige TTD)",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            // The CFOP numbers in this text are descriptive only. No code here checks any
            // operation against them.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "08",
                Descricao = "Saída de partes e peças de um todo realizada por detentor de TTD (Tratamento Tributário Diferenciado código 998) autorizando lançar a operação nos CFOP 5.949 ou 6.949 e desde que a posterior transmissão de propriedade do produto final seja lançada nos CFOP 5.116, 5.117, 6.116 ou 6.117",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "09",
                Descricao = "Saída para informar a transmissão da propriedade de parte ou do todo realizada por detentor de TTD (998) autorizando lançar a operação no CFOP 5.116, 5.117, 6.116 ou6.117, relativo as saídas das partes e peças anteriormente registradas nos CFOP 5.949 ou 6949",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            // Conditions on CFOPs and permits are part of the description and are not enforced by
            // this class.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "10",
                Descricao = "Entrada na Trading de mercadoria importada por conta e ordem de terceiros e registrada nos CFOP 1949, 2949, 3949 edesde que não registrada nos CFOP 1101, 1102, 2101, 2102,3101 ou 3102 e não se trate de simples remessa, devolução, retorno ou anulações. (É Exigido TTD 998)",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "11",
                Descricao = "Saída da Trading de mercadoria importada por conta e ordem de terceiros com destino ao adquirente e registrada nos CFOP 5949 ou 6949 e desde que não registradas nos CFOP 5101, 5102, 6101, 6102 e não se trate de simples remessa, devolução, retorno ou anulações. (É Exigido TTD 998)",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "12",
                Descricao = "Exportação de produtos recebidos em transferência ou para fim específico de exportação a preço inferior ao da efetiva exportação, nos termos do disposto no art. 10-B do RICMS-SC",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            // Refers to a regulation article by number; like other legal references in these
            // texts, it is stored without interpretation.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "13",
                Descricao = "Exportação de produtos através de estabelecimento do mesmo titular localizado em outra UF, desde que o produto tenha sido transferido para a unidade exportadora a preço inferior ao da efetiva exportação, nos termos do disposto no art. 10-C do RICMS-SC",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "14",
                Descricao = "Geração de Energia Elétrica por fonte Hidráulica",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "15",
                Descricao = "Venda de energia elétrica adquirida de terceiros, realizada por estabelecimento gerador de energia elétrica por fonte hidráulica",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "16",
                Descricao = "Entrada da energia elétrica em estabelecimento gerador de energia elétrica por fonte hidráulica adquirida de terceiros, para comercialização",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            // Last SC entry. SC codes run 01 to 17 without gaps.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "17",
                Descricao = "Índice de rateio do Valor Adicionado (VA) decorrente de Convenio ou Acordo entre municípios, mesmo que por ordem judicial",
                Estado = "SC",
                Data = new DateTime(2020, 01, 01).Date
            });

            // First PE entry. PE codes run PEIPMS0 to PEIPMS6 with a single digit, unlike the
            // two-digit TO and AC codes.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "PEIPMS0",
                Descricao = "Prestação de serviço de transporte intermunicipal ou interestadual",
                Estado = "PE",
                Data = new DateTime(2019, 8, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "PEIPMS1",
                Descricao = "Prestação de serviço oneroso de comunicação",
                Estado = "PE",
                Data = new DateTime(2019, 8, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "PEIPMS2",
                Descricao = "Substituição pelas entradas, nas operações não documentadas por nota avulsa",
                Estado = "PE",
                Data = new DateTime(2019, 8, 1).Date
            });

            // The only PE code with the E letter. It is the entradas counterpart of PEIPMS3 below,
            // and the two descriptions differ only in the parenthesised part.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "PEIPME3",
                Descricao = "Substituição pelas saídas, nas operações com não-inscrito (ENTRADAS: ST Saída)",
                Estado = "PE",
                Data = new DateTime(2019, 8, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "PEIPMS3",
                Descricao = "Substituição pelas saídas, nas operações com não-inscrito (SAÍDAS: ST projetada Saídas)",
                Estado = "PE",
                Data = new DateTime(2019, 8, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "PEIPMS4",
                Descricao = "Distribuição de mercadoria de fornecimento continuado",
                Estado = "PE",
                Data = new DateTime(2019, 8, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "PEIPMS5",
                Descricao = "Escrituração centralizada, autorizada por regime especial",
                Estado = "PE",
                Data = new DateTime(2019, 8, 1).Date
            });

            // Last PE entry. The AC group that follows uses two-digit E and S pairs again.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "PEIPMS6",
                Descricao = "Escrituração centralizada, vinculada a estabelecimento sem inscrição",
                Estado = "PE",
                Data = new DateTime(2019, 8, 1).Date
            });

            // First AC entry. AC uses ACIPME and ACIPMS pairs numbered 01 to 10, with wording
            // parallel to TO apart from the municipality adjective and the shifted numbering after
            // 06.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPME01",
                Descricao = "Agricultura - Valor Contábil das Entradas de insumos para produção própria de produtos agrícolas, produzidos em propriedade rural de responsabilidade do contribuinte, ainda que no sistema integrado, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPMS01",
                Descricao = "Agricultura - Valor Contábil das Saídas para comercialização ou industrialização de produção própria de produtos agrícolas, produzidos em propriedade rural de responsabilidade do contribuinte, ainda que no sistema integrado, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });

            // Livestock pair 02, matching TO 02 in number and wording pattern.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPME02",
                Descricao = "Pecuária - Valor Contábil das Entradas de mercadorias e/ou aquisições de serviços para produção pecuária, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPMS02",
                Descricao = "Pecuária - Valor Contábil das Saídas de mercadorias e/ou prestações de serviços de produção pecuária, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPME03",
                Descricao = "Pesca - Valor Contábil das Entradas de mercadorias e/ou aquisições de serviços para produção de pescado, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPMS03",
                Descricao = "Pesca - Valor Contábil das Saídas de mercadorias e/ou prestações de serviços da produção de pescado, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            // Transport pair 04; same number as in TO because the numbering only diverges later.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPME04",
                Descricao = "Transporte - Valor Contábil das Entradas provenientes das aquisições de serviços de Transporte por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPMS04",
                Descricao = "Transporte - Valor Contábil das Saídas referente a prestações de serviços de Transporte por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPME05",
                Descricao = "Produção de Energia Elétrica (Usinas) - Valor Contábil das Entradas de mercadorias e/ou aquisições de serviços utilizados na geração de energia elétrica, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPMS05",
                Descricao = "Produção de Energia Elétrica (Usinas) - Valor Contábil das Saídas de mercadorias e/ou prestações de serviços da geração de energia elétrica, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            // Energy pair 06, the last number at which AC and TO still name the same activity.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPME06",
                Descricao = "Energia Elétrica - Valor Contábil das Entradas de energia elétrica e insumos utilizados na transmissão, distribuição e comercialização de energia elétrica, por município acreano, excluindo-se as operações dedutívei",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPMS06",
                Descricao = "Energia Elétrica - Valor Contábil das Saídas de energia elétrica transmitida, distribuída e comercializada, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            // Communication is number 07 in AC but 08 in TO, so code numbers cannot be mapped
            // between the two Estado values by digits alone.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPME07",
                Descricao = "Comunicação e Telecomunicação - Valor Contábil das Entradas e aquisições de serviços de comunicação e telecomunicação, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPMS07",
                Descricao = "Comunicação e Telecomunicação - Valor Contábil das Saídas e prestações de serviços de comunicação e telecomunicação, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPME08",
                Descricao = "Combustível - Valor Contábil das Entradas de mercadorias para produção e comercialização de combustíveis, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPMS08",
                Descricao = "Combustível - Valor Contábil das Saídas relativas da produção e comercialização de combustíveis, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPME09",
                Descricao = "Comércio - Valor Contábil das Entradas de mercadorias para comercialização, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPMS09",
                Descricao = "Comércio - Valor Contábil das Saídas de mercadorias, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPME10",
                Descricao = "Indústria - Valor Contábil das Entradas mercadorias e insumos utilizadas na produção industrial, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });
            // Last AC entry, the industry saídas row numbered 10. The RJ group follows and shares
            // the AC Data value.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "ACIPMS10",
                Descricao = "Indústria - Valor Contábil das Saídas de mercadorias industrializadas, por município acreano, excluindo-se as operações dedutíveis",
                Estado = "AC",
                Data = new DateTime(2019, 1, 1).Date
            });

            //RJ
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF20001",
                Descricao = "Valor adicionado por operações e prestações não escrituradas, denunciadas espontaneamente ou apuradas em ação fiscal",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            // RJ codes starting RJVAF2000 have no entradas and saídas split; this entry and its
            // neighbours stand alone.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF20002",
                Descricao = "Valor adicionado por aquisições de produtos agrícolas, pastoris, extrativos minerais, pescados ou outros produtos extrativos ou agropecuários sem nota fiscal de produtor",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF20003",
                Descricao = "Valor adicionado pela prestação de serviço de transporte intermunicipal e interestadual",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            // Last of the unpaired RJVAF2000 codes. Paired codes begin with the next entry.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF20004",
                Descricao = "Valor adicionado pelo fornecimento de energia elétrica por geradora hidrelétrica",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            // RJ pairs: after the five-letter prefix, 0 marks the entradas row and 1 the saídas
            // row, and the remaining four digits are shared. For example, 00005 and 10005 here.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00005",
                Descricao = "Prestação de serviço de comunicação ou telecomunicação oneroso para consumidor final - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10005",
                Descricao = "Prestação de serviço de comunicação ou telecomunicação oneroso para consumidor final - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            // Entradas row of pair 0006; its saídas row, 10006, follows with the same text apart
            // from its last words.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00006",
                Descricao = "Inscrição estadual centralizada - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10006",
                Descricao = "Inscrição estadual centralizada - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00007",
                Descricao = "Fornecimento de energia elétrica por distribuidora - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10007",
                Descricao = "Fornecimento de energia elétrica por distribuidora - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00008",
                Descricao = "Fornecimento de água natural canalizada - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10008",
                Descricao = "Fornecimento de água natural canalizada - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00009",
                Descricao = "Fornecimento de gás natural canalizado - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10009",
                Descricao = "Fornecimento de gás natural canalizado - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            // The prefix here differs from the neighbouring codes in one letter. The code is
            // stored exactly as written, and the 0 and 1 pairing still holds after the prefix.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAR00010",
                Descricao = "Fornecimento por geradora de energia elétrica gerada em modalidade distinta da hidrelétrica - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAR10010",
                Descricao = "Fornecimento por geradora de energia elétrica gerada em modalidade distinta da hidrelétrica - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            // Exploration block pair, 00011 for entradas and 10011 for saídas, ahead of the
            // per-field pairs.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00011",
                Descricao = "Atividades de extração e produção de petróleo e gás - BLOCO DE EXPLORAÇÃO - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10011",
                Descricao = "Atividades de extração e produção de petróleo e gás - BLOCO DE EXPLORAÇÃO - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            // Per-field pairs: after the entradas or saídas digit, two digits count the field from
            // 01 to 23 and the last two are 12. For example, RJVAF00112 and RJVAF10112 are the
            // first field's pair, and RJVAF02312 is the entradas row of the twenty-third.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00112",
                Descricao = "Atividades de extração e produção de petróleo e gás - ALBACORA - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10112",
                Descricao = "Atividades de extração e produção de petróleo e gás - ALBACORA - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00212",
                Descricao = "Atividades de extração e produção de petróleo e gás - ALBACORA LESTE - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10212",
                Descricao = "Atividades de extração e produção de petróleo e gás - ALBACORA LESTE - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00312",
                Descricao = "Atividades de extração e produção de petróleo e gás - ANEQUIM - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10312",
                Descricao = "Atividades de extração e produção de petróleo e gás - ANEQUIM - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00412",
                Descricao = "Atividades de extração e produção de petróleo e gás - ATLANTA - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10412",
                Descricao = "Atividades de extração e produção de petróleo e gás - ATLANTA - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00512",
                Descricao = "Atividades de extração e produção de petróleo e gás - BADEJO - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10512",
                Descricao = "Atividades de extração e produção de petróleo e gás - BADEJO - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00612",
                Descricao = "Atividades de extração e produção de petróleo e gás - BAGRE - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10612",
                Descricao = "Atividades de extração e produção de petróleo e gás - BAGRE - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00712",
                Descricao = "Atividades de extração e produção de petróleo e gás - BARRACUDA - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10712",
                Descricao = "Atividades de extração e produção de petróleo e gás - BARRACUDA - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00812",
                Descricao = "Atividades de extração e produção de petróleo e gás - BERBIGÃO - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10812",
                Descricao = "Atividades de extração e produção de petróleo e gás - BERBIGÃO - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00912",
                Descricao = "Atividades de extração e produção de petróleo e gás - BICUDO - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10912",
                Descricao = "Atividades de extração e produção de petróleo e gás - BICUDO - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            // The field counter reaches 10 here, so the code becomes RJVAF01012. A two-digit
            // counter keeps these codes at a fixed length of 10 characters.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF01012",
                Descricao = "Atividades de extração e produção de petróleo e gás - BIJUPIRÁ - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF11012",
                Descricao = "Atividades de extração e produção de petróleo e gás - BIJUPIRÁ - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF01112",
                Descricao = "Atividades de extração e produção de petróleo e gás - BONITO - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF11112",
                Descricao = "Atividades de extração e produção de petróleo e gás - BONITO - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF01212",
                Descricao = "Atividades de extração e produção de petróleo e gás - BÚZIOS - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF11212",
                Descricao = "Atividades de extração e produção de petróleo e gás - BÚZIOS - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF01312",
                Descricao = "Atividades de extração e produção de petróleo e gás - CARAPEBA - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF11312",
                Descricao = "Atividades de extração e produção de petróleo e gás - CARAPEBA - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF01412",
                Descricao = "Atividades de extração e produção de petróleo e gás - CARATINGA - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF11412",
                Descricao = "Atividades de extração e produção de petróleo e gás - CARATINGA - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF01512",
                Descricao = "Atividades de extração e produção de petróleo e gás - CHERNE - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF11512",
                Descricao = "Atividades de extração e produção de petróleo e gás - CHERNE - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF01612",
                Descricao = "Atividades de extração e produção de petróleo e gás - CONGRO - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF11612",
                Descricao = "Atividades de extração e produção de petróleo e gás - CONGRO - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF01712",
                Descricao = "Atividades de extração e produção de petróleo e gás - CORVINA - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF11712",
                Descricao = "Atividades de extração e produção de petróleo e gás - CORVINA - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF01812",
                Descricao = "Atividades de extração e produção de petróleo e gás - ENCHOVA - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF11812",
                Descricao = "Atividades de extração e produção de petróleo e gás - ENCHOVA - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF01912",
                Descricao = "Atividades de extração e produção de petróleo e gás - ENCHOVA OESTE - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF11912",
                Descricao = "Atividades de extração e produção de petróleo e gás - ENCHOVA OESTE - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF02012",
                Descricao = "Atividades de extração e produção de petróleo e gás - ESPADARTE - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF12012",
                Descricao = "Atividades de extração e produção de petróleo e gás - ESPADARTE - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF02112",
                Descricao = "Atividades de extração e produção de petróleo e gás - FRADE - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF12112",
                Descricao = "Atividades de extração e produção de petróleo e gás - FRADE - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF02212",
                Descricao = "Atividades de extração e produção de petróleo e gás - GAROUPA - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF12212",
                Descricao = "Atividades de extração e produção de petróleo e gás - GAROUPA - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF02312",
                Descricao = "Atividades de extração e produção de petróleo e gás - GAROUPINHA - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            // Saídas row of the last field, number 23. The two entries after it return to the
            // four-digit suffix style.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF12312",
                Descricao = "Atividades de extração e produção de petróleo e gás - GAROUPINHA - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2019, 1, 1).Date
            });

            // This pair, 00013 and 10013, carries a later Data than every other RJ row. It is the
            // only place where Data varies within one Estado.
            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF00013",
                Descricao = "Prestação de Serviço de comunicação ou telecomunicação gratuito para consumidor final - Valor das entradas",
                Estado = "RJ",
                Data = new DateTime(2020, 1, 1).Date
            });

            values.Add(new IndiceParticipacaoFiscal()
            {
                Codigo = "RJVAF10013",
                Descricao = "Prestação de Serviço de comunicação ou telecomunicação gratuito para consumidor final - Valor das saídas",
                Estado = "RJ",
                Data = new DateTime(2020, 1, 1).Date
            });

            // Hands the finished list to the base. The entries keep the order in which they were
            // added, grouped by Estado as built above.
            InicialValues = values;
        }

        /// <summary>
        /// Throws when a stored row with a different Id has the same Codigo and Estado as this
        /// instance, and returns quietly otherwise. It reads Codigo, Estado and Id when it is
        /// called, so they must be set before the add or update that raises the event.
        /// </summary>
        private void ValidateDuplicatedFields()
        {
            // The database-side filter is on Codigo only, so rows of every Estado that share the
            // code come back. For example, for "01" the RS and SC rows both do once they are
            // stored, and the Exists test below separates them.
            var nNotas = DBGaldeZa.GetAll<IndiceParticipacaoFiscal>(new KeyValuePair<string, object>(FieldsName.Codigo, Codigo));
            // A different Id rules out the record itself. String == is ordinal and case-sensitive,
            // so "sp" and "SP" count as different here even if the database filter matched both.
            // In the message, a null Codigo or Estado concatenates as empty text.
            if (nNotas.Exists(c => c.Id != Id && c.Codigo == Codigo && c.Estado == Estado))
                throw new Exception("Não pode haver códigos e estados duplicados. Código - [" + Codigo + "] Estado [" + Estado + "].");
        }

        #endregion
    }
}
