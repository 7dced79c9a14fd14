/*
 * Defines a table-backed record of adjustment codes, each made of a Tipo, a Codigo and a Descricao
 * plus an Id, on top of the TableAdapter base from the imported namespace. The constructor names
 * the table and hooks three base events. After create, one handler builds a fixed seed of records
 * in a local list, saves that list in one call, and then copies it into DCIPCodigosAjustes. After
 * add or update, the other two handlers save whatever DCIPCodigosAjustes holds at that moment.
 * That list is the only state the handlers share, so its contents before an add or update decide
 * what gets written, and the four properties read and write through private TableAdapterField
 * objects rather than plain backing fields.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.DCIP.Dominio
{
    /// <summary>
    /// Each instance plays two roles: it is one row through its four properties, and it holds a
    /// list of other instances of the same type through DCIPCodigosAjustes. The base constructor,
    /// the three events and the list overload of SaveLines all come from TableAdapter. When those
    /// events fire, and in what order, is decided there; this class only reacts to them.
    /// </summary>
    public class DCIPCodigoAjuste : TableAdapter
    {
        #region Campos Definição
        /// <summary>
        /// Holds the table name that the constructor passes to the base. Because TableName is a
        /// static readonly string inside a struct, it is reached as Definition.TableName with no
        /// instance, and nothing here ever creates the struct itself.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Every construction passes this value to the base, including the construction of each
            /// seeded record, since those are instances of this same class. Changing it therefore
            /// moves the main record and all its seeded siblings to the new name together.
            /// </summary>
            public static readonly string TableName = "DCIPCodigoAjuste";
        }

        /// <summary>
        /// Column names, each used as the first argument of one TableAdapterField below. They match
        /// the property names one for one: Id, Tipo, Codigo and Descricao.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Tipo = "Tipo";
            public static readonly string Codigo = "Codigo";
            public static readonly string Descricao = "Descricao";
        }

        /// <summary>
        /// Captions paired with the column names and passed as the second argument of each field.
        /// They differ from FieldsName only in accents and in Id, whose caption is the label "Nº".
        /// Editing a caption does not touch the matching FieldsName entry.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string Tipo = "Tipo";
            public static readonly string Codigo = "Código";
            public static readonly string Descricao = "Descrição";
        }
        #endregion Campos Definição

        #region Fields
        /// <summary>
        /// Id is the only field built with the longer constructor, which passes an explicit
        /// DbType.Int32 followed by further arguments whose meaning lives in TableAdapterField. The
        /// Id property reads this field back with GetInt32, so the declared type and the getter
        /// agree. The create handler never assigns Id, so this class gives the seeded records no Id
        /// of its own.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Tipo, Codigo and Descricao use the shorter constructor, with a single number after the
        /// caption: 4, 5 and 400. The seed stays within these numbers. Tipo is always one
        /// character, either "2" or "3", and Codigo is never longer than three characters, ranging
        /// from "01" to "184".
        /// </summary>
        private readonly TableAdapterField _Tipo = new TableAdapterField(FieldsName.Tipo, FieldsDescription.Tipo, 4);
        private readonly TableAdapterField _Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, 5);
        /// <summary>
        /// The longest seeded descriptions, such as the texts for codes 153 and 126, are far
        /// shorter than 400 characters. They are copied into Descricao whole, with no trimming or
        /// cutting anywhere in this class.
        /// </summary>
        private readonly TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 400);

        #endregion Fields
        /// <summary>
        /// Starts as a new empty list for every instance, so it is not null unless a caller assigns
        /// null through the public setter. Add and update each pass its full contents to SaveLines,
        /// so entries left in it from an earlier call are passed again on the next add or update.
        /// Each seeded record is also an instance of this class, and so carries its own list, which
        /// stays empty.
        /// </summary>
        public List<DCIPCodigoAjuste> DCIPCodigosAjustes { get; set; } = new List<DCIPCodigoAjuste>();

        /// <summary>
        /// Passes the table name and the literal false to the base; what that flag controls is
        /// defined in TableAdapter. Each instance subscribes its own three handlers here, so the
        /// records built in the create handler also get handlers and an empty list of their own.
        /// </summary>
        public DCIPCodigoAjuste() : base(Definition.TableName, false)
        {
            // Subscribed with +=, so any other handler attached to the same event elsewhere runs
            // as well. The seed handler is attached exactly once per instance, at construction.
            OnAfterCreate += DCIPCodigoAjuste_OnAfterCreate;
            // Add and update share one reaction. Both call the parameterless SaveLines, so an add
            // made while DCIPCodigosAjustes is empty passes an empty list on.
            OnAfterAdd += DCIPCodigoAjuste_OnAfterAdd;
            OnAfterUpdate += DCIPCodigoAjuste_OnAfterUpdate;
        }

        /// <summary>
        /// Ignores both the sender and the event arguments. What gets saved depends only on what
        /// DCIPCodigosAjustes holds when the update completes, not on which row was updated.
        /// </summary>
        private void DCIPCodigoAjuste_OnAfterUpdate(object Sender, TableAdapterEventArgs e)
        {
            SaveLines();
        }

        /// <summary>
        /// Like the update handler, it lets the list decide what SaveLines receives, not the row
        /// that was added. For example, if a caller puts two records into DCIPCodigosAjustes and
        /// then triggers an add, both records are passed to SaveLines once the add completes.
        /// </summary>
        private void DCIPCodigoAjuste_OnAfterAdd(object Sender, TableAdapterEventArgs e)
        {
            SaveLines();
        }

        /// <summary>
        /// Builds the seed of adjustment codes. Records are first collected in a local list, not in
        /// DCIPCodigosAjustes, then saved as one batch, and only after that copied into the
        /// property. Because of this order, if the save throws, the property keeps its earlier
        /// contents. Every run of this handler builds and saves a new set of objects, since nothing
        /// here checks what is already stored.
        /// </summary>
        private void DCIPCodigoAjuste_OnAfterCreate(object Sender, TableAdapterEventArgs e)
        {
            // Local accumulator whose order is the order the blocks appear in below. All Tipo "2"
            // entries come first, then all Tipo "3" entries, each group in ascending numeric order
            // of Codigo. When complete it holds 146 records: 36 with Tipo "2" and 110 with Tipo
            // "3".
            List<DCIPCodigoAjuste> lstRegistros = new List<DCIPCodigoAjuste>();
            // One variable is reused for every entry. Each assignment from CreateObject points it
            // at a new object, so the list ends up holding 146 distinct records even though the
            // name never changes.
            DCIPCodigoAjuste Registro;

            // Records come from the generic CreateObject factory rather than from new. Whatever
            // setup that factory applies is therefore done for each entry before its properties
            // are set here.
            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            // Tipo groups the codes. This entry and every block up to code "92" use "2", and the
            // later blocks switch to "3". Tipo is a string, so the value stored is the text "2",
            // not the number 2.
            Registro.Tipo = "2";
            // Codigo is a string, so the leading zero in "01" is kept exactly as written. "01" and
            // "1" would be two different codes.
            Registro.Codigo = "01";
            // Descricao receives the full human-readable text. Nothing here looks it up or formats
            // it; the property setter passes it straight to the field.
            Registro.Descricao = "Aquisição de Energia Elétrica por Prestador de Serviço de Telecomunicações";
            // Add appends at the end, so the save and the later copy into DCIPCodigosAjustes both
            // see the entries in the order they are written here.
            lstRegistros.Add(Registro);

            // Every block follows the same four steps: create a record, set Tipo, set Codigo, set
            // Descricao, then add it. Swapping two blocks changes only the position of their
            // records in the list, not the values that are saved.
            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "02";
            Registro.Descricao = "Crédito do imposto Pago Indevidamente por Erro de Fato na Escrituração dos Livros ou Preenchimento do DARE";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "03";
            Registro.Descricao = "Crédito extemporâneo decorrente do não registro ou de erro na escrita fiscal";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "04";
            Registro.Descricao = "Na Transferência de Propriedade de Estabelecimento Prevista no Art 6º, VI do RICMS";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "05";
            Registro.Descricao = "Nas Operações com Produtos Agropecuários a que se Refere o Art 41 - RICMS";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "06";
            Registro.Descricao = "Transferência de Bens do Ativo Permanente Para Outro Estabelecimento do Mesmo Titular";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "07";
            Registro.Descricao = "Saída do Regime de Estimativa Fiscal";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "08";
            Registro.Descricao = "Venda de Mercadoria Sujeita a Substituição Tributária Para Órgão Público com Isenção";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "09";
            Registro.Descricao = "Venda à Deficiente Físico com Isenção de Veículo com ICMS Retido por Substituição Tributária";
            lstRegistros.Add(Registro);

            // From "10" onward the two-digit codes need no padding. Below 10 the zero is written
            // into the literal by hand, so a new single-digit code has to follow the "0N" form to
            // match its neighbours.
            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "10";
            Registro.Descricao = "Crédito do Estoque pelo Substituído na Exclusão de Mercadoria do Regime de Substituição Tributária";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "11";
            Registro.Descricao = "Crédito do Estoque no Desenquadramento do Simples Nacional";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "12";
            Registro.Descricao = "Recuperação de Crédito por Decisão Judicial";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "13";
            Registro.Descricao = "Utilização de Saldo de AUC de Integralização de Capital";
            lstRegistros.Add(Registro);

            // The "3%" inside this text is plain content. Descricao is never passed through a
            // format call here, so the percent sign needs no escaping.
            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "14";
            Registro.Descricao = "Na Saída Posterior à Importação, Para que a Alíquota Resulte em 3% -Exigido Reg. Especial - Pró-emprego";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "15";
            Registro.Descricao = "Saída Tributada De Mercadoria Recebida Para Uso Ou Consumo";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "16";
            Registro.Descricao = "Crédito Autorizado Em Decisão Do Conselho Estadual De Contribuintes";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "17";
            Registro.Descricao = "Crédito proporcional de ICMS próprio ou retido da Energia Elétrica com Base em Laudo Técnico";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "18";
            Registro.Descricao = "Crédito do Serviço de Comunicação Proporcional à exportação";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "19";
            Registro.Descricao = "Crédito decorrente de COMPEX";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "20";
            Registro.Descricao = "Saída Tributada, exceto Devolução, de Mercadoria Recebida para Ativo Permanente";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "21";
            Registro.Descricao = "Crédito proporcional à saída tributada, exceto Devolução, de mercadoria cuja entrada se destinava à atividades sujeitas ao ISS";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "22";
            Registro.Descricao = "Crédito conforme Demonstrativo de Descontos Incondicionais - Regime Especial de Obrigações Acessórias";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "23";
            Registro.Descricao = "Crédito não Apropriado na Entrada Conforme Reg. Especial Obrig. Acessória";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "24";
            Registro.Descricao = "Utilização de Saldo de AUC Conforme Decreto nº 4.994/06, art. 2º";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "25";
            Registro.Descricao = "Crédito Proporcional a Mercadoria Recebida com Subst. Trib, quando Efetuada Nova Retenção";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "26";
            Registro.Descricao = "Crédito autorizado em processo administrativo regular da SEF, exceto de restituição de ICMS e de regime especial (TTD)";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "27";
            Registro.Descricao = "Crédito proporcional à saída tributada, exceto Devolução,  de mercadoria inicialmente prevista para ocorrer sem débito, inclusive redução base cálculo";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "28";
            Registro.Descricao = "Crédito Proporcional à Mercadoria Devolvida, cujo ICMS Substituição Tributária foi recolhido no ingresso da mesma no regime";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "29";
            Registro.Descricao = "Crédito Centralização da Apuração ST Conforme Regime. Especial";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "30";
            Registro.Descricao = "Crédito pelo Pagamento de Defesa Prévia e Notificação Fiscal de ICMS Devido na Importação e de Mercadoria Recebida ou em Estoque Desacobertada de Nota Fiscal";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "31";
            Registro.Descricao = "Crédito do ICMS Recolhido por Ocasião da Importação com Emissão de DI - Declaração de Importação";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "32";
            Registro.Descricao = "Crédito do ICMS Recolhido por Ocasião da Importação com Emissão de DSI - Declaração Simplificada Importação";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "33";
            Registro.Descricao = "Crédito do Imposto Recolhido por Ocasião da Importação Através de RTS - Regime de Tributação Simplificada";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "34";
            Registro.Descricao = "Crédito Relativo ao Pagamento do ICMS Antecipado (Código de Receita 1759) Relativo à Saída Subsequente à Importação";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "35";
            Registro.Descricao = "Crédito do Imposto Devido na Importação Compensado com Saldo Credor Acumulado Decorrente de Importação";
            lstRegistros.Add(Registro);

            // Tipo "2" jumps from "35" to "92", so the codes in this group are not one unbroken
            // run. A loop over a numeric range would not reproduce this list.
            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "2";
            Registro.Codigo = "92";
            Registro.Descricao = "Crédito por Aquisição de Empresa do Simples Nacional - LC 123/06, art. 23";
            lstRegistros.Add(Registro);

            // The remaining 110 blocks use Tipo "3". Codigo values repeat across the two groups;
            // for example "03" and "04" appear under both Tipo "2" and Tipo "3". Only the pair of
            // Tipo and Codigo tells these entries apart, never Codigo alone.
            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "03";
            // Descriptions mix plain hyphens with en dashes, and many contain accented letters.
            // All of these are passed through unchanged as ordinary string content.
            Registro.Descricao = "Saída de Obra de Arte Recebida com a Isenção – Anexo 2, Art. 15, III";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "04";
            Registro.Descricao = "Fabricante de Bolachas e Biscoitos – Anexo 2, Art. 15, IV";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "06";
            Registro.Descricao = "Saída de Adesivo Hidroxilado Resultante de Garrafa PET – Anexo 2, Art. 15, VI";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "10";
            Registro.Descricao = "Saída Tributada do Fabricante de Produtos Derivados de Leite – Anexo 2, Art. 15, X";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "13";
            Registro.Descricao = "Fabricante na Saída para SP de Farinha de Trigo e Mistura para a Preparação de Pães – Anexo 2, Art. 15, XIII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "14";
            Registro.Descricao = "Fabricante nas saídas internas de leite esterilizado longa vida - Anexo 2, Art. 15, XIV, a";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "19";
            Registro.Descricao = "Fabricante nas Saídas Café Torrado em grão ou moído e Açúcar - Anexo 2, Art. 15, XIX";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "21";
            Registro.Descricao = "Fabricante nas Saídas, de Artigos de Cristal de Chumbo - Anexo 2, Art. 15, XXI";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "24";
            Registro.Descricao = "Fabricante nas Saídas de Produtos Derivados de Aves Domésticas – Exige Regime Especial e PRÓ-EMPREGO - Anexo 2, Art. 15, XXIV";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "26";
            Registro.Descricao = "Comercialização de carne fresca, resfriada ou congelada de gado bovino ou bubalino pelo abatedor credenciado no Programa de Apoio à Criação de Gado para o Abate Precoce - Anexo 2, Art. 16, I";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "27";
            Registro.Descricao = "Fabricante nas Saídas Internas de Produtos do Abate de Aves Domésticas – Exige Regime Especial - Anexo 2, Art. 17, I";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "28";
            Registro.Descricao = "Fabricante nas Saídas Internas de Produtos do Abate de suínos – Exige Regime Especial - Anexo 2, Art. 17, II";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "34";
            Registro.Descricao = "Bares, Restaurantes e Estabelecimentos Similares - Anexo 2, Art. 21, IV";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "35";
            Registro.Descricao = "Distribuidoras de Filmes, nas Saídas de Filmes Gravados - Anexo 2, Art. 21, V";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "37";
            Registro.Descricao = "Fabricante nas Saídas para SP de Massas Alimentícias, Biscoitos e Bolachas - Anexo 2, Art. 21, VII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "38";
            Registro.Descricao = "Saídas de Feijão - Anexo 2, Art. 21, VIII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "40";
            Registro.Descricao = "Prestadores de Serviço de Transporte de Cargas - Anexo 2, Art. 25";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "41";
            Registro.Descricao = "Prestação Interna de Serviço de Transporte Aéreo - Anexo 2, Art. 52";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "45";
            Registro.Descricao = "Indústria Produtora de Bens e Serviços de Informática, que atendam à Lei Federal nº 8248/91 - Exige Regime Especial - Anexo 2, Art. 144";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "49";
            Registro.Descricao = "Estabelecimento Industrial nas Saídas de Câmaras Frigoríficas para Caminhões – Anexo 6, Art. 269";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "50";
            Registro.Descricao = "Empresa que Produzir Produto sem Similar Catarinense – Exige Regime Especial - Pró-emprego";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "53";
            Registro.Descricao = "Saída de Vinho, Exceto Composto, promovida por Estabelecimento Industrial - Exige Comunicação - Anexo 2, Art. 21, X";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "55";
            Registro.Descricao = "Crédito Presumido ao Estabelecimento Industrial nas Saídas de Embarcações Náuticas – Exige Regime Especial - Pró-Náutica - Anexo 2, Art. 176";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "56";
            Registro.Descricao = "Estabelecimento Abatedor nas Entradas de Suínos e Aves Produzidos no Estado - Anexo 2, Art. 17, III";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "57";
            Registro.Descricao = "Fabricante nas Saídas Interestaduais de Produtos Resultantes da Industrialização de Leite - Anexo 2, Art. 15, XXVIII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "58";
            Registro.Descricao = "Fabricante nas Saídas Internas de Produtos Resultantes da Industrialização de Leite - An2, Art. 15, XXIX";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "61";
            Registro.Descricao = "Fabricante na Saída de Produtos Classificados na Posição 8517.18.91 da NCM - Exige Comunicação - Anexo 2, Art. 15, XXXI";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "62";
            // This text refers to code "53", and code "53" is seeded earlier in this same Tipo "3"
            // group. The link exists only inside the text; nothing in the code ties the two
            // records together.
            Registro.Descricao = "Saída Interna de Vinho, exceto os do Subtipo 53, Promovida por Estabelecimento Industrial - Anexo 2, Art. 21, XIII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "64";
            Registro.Descricao = "Saída de Cerveja e Chope Artesanais Produzidos pela Própria Microcervejaria - Exige Comunicação - Anexo 2, Art. 15, XXXII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "66";
            Registro.Descricao = "Saída do importador de medicamentos, suas matérias-primas e equipamento médico-hospitalar - exige regime especial - Anexo 2, Art. 196";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "69";
            Registro.Descricao = "Fabricante de Leite em Pó Sujeitas à Alíquota de 12% - Exige Comunicação - Anexo 2, Art 15, XVII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "70";
            Registro.Descricao = "Beneficiador na Saída de Arroz com Beneficiamento Próprio - Exige Comunicação - Anexo 2, Art. 15, XX";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "72";
            Registro.Descricao = "Fabricante na Saída Interestadual de Suplementos Alimentares (NCM 2106.90.90) - Exige Comunicação - Anexo 2, Art. 15, XL";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "74";
            Registro.Descricao = "Industrial nas Saídas de Artigos Têxteis, de Vestuário e de Couro, alternativo ao subtipo 51 – Exige Comunicação - Anexo 2, Art. 15, XXXIX";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "78";
            Registro.Descricao = "Saída de produtos acabados de informática, importados do exterior - Exigido Regime Especial - Anexo 2, Art. 146";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "79";
            Registro.Descricao = "Indústria Produtora de Bens e Serviços de Informática que não atendam à Lei Federal nº 8248/91 - Exigido Regime Especial - Anexo 2, Art. 145";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "80";
            Registro.Descricao = "Fabricante na Saída Interestadual de Erva-mate Beneficiada em Embalagem de 1kg - Anexo 2, Art. 15, XLII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "81";
            Registro.Descricao = "Saídas interestaduais de madeira em bruto NCM 4403, ou beneficiada NCM 4407 ou 4409, oriundas de reflorestamento - Anexo 2, Art. 15, XLIII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "82";
            Registro.Descricao = "Crédito Presumido nas Saídas de Mercadorias de Produção Própria - Concedido com Base no Art. 43 da Lei nº 10.297/1996 - Exige TTD Benefício 384";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "83";
            Registro.Descricao = "Crédito Presumido na prestação de serviços de telecomunicações cujo documento fiscal seja emitido em via única - Anexo 2, art. 25-A";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "89";
            Registro.Descricao = "Concedido com Base no Art. 43 da Lei nº 10.297/1996, proporcional à saída de mercadoria - Exige TTD Benefício 422";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "99";
            Registro.Descricao = "Crédito Presumido na Exclusão do Regime de Apuração do Simples Nacional – Anexo 4, art. 14-B";
            lstRegistros.Add(Registro);

            // This is the first code with three characters. Because Codigo is a string, "104"
            // sorts before "11" in both ordinal and culture-aware string comparison, since the
            // second character '0' comes before '1'. Any ordering by Codigo therefore differs from
            // numeric order from this point on.
            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "104";
            Registro.Descricao = "Operações Interestaduais de Venda Direta a Consumidor Realizada por Distribuidoras nas Saídas de Filmes Gravados - Exige Comunicação – Anexo 2. Art. 21, XVI";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "109";
            Registro.Descricao = "Indústria Farmacoquímica – Exige Regime Especial - Anexo 2, Art. 149";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "110";
            Registro.Descricao = "Saída promovida pelo industrial de óleo vegetal bruto degomado, óleo vegetal refinado, margarina, creme e gordura vegetal – exige regime especial - Anexo 2, Art. 15, XXXVII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "111";
            Registro.Descricao = "Saída promovida pelo industrial de maionese (NCM 21.03.90.11) - exige regime especial - Anexo 2, Art. 15, XXXVIII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "112";
            Registro.Descricao = "Crédito Presumido na operação própria com produto de plástico para utilidades domésticas alcançadas pelo TTD do benefício 1002";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "113";
            Registro.Descricao = "Crédito Presumido na operação própria com materiais para uso medicinal, cirúrgico, dentário ou veterinário alcançadas pelo TTD do benefício 1003";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "114";
            Registro.Descricao = "Saída interestadual promovida pelo próprio fabricante de produtos têxteis e artigos de vestuários - Exige Regime Especial - Anexo 2, art. 247, I";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "115";
            Registro.Descricao = "Saída interestadual promovida pelo próprio fabricante de estruturas para uso na construção civil - Exige Regime Especial - Anexo 2, art. 248, II";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "116";
            Registro.Descricao = "Crédito presumido concedido ao fabricante de mercadorias especificadas para uso na construção situado no Estado - Exige Regime Especial - Anexo 2, art. 249, II";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "117";
            Registro.Descricao = "Saída interestadual promovida pelo próprio fabricante de produtos alimentícios especificados - exige regime especial - Anexo 2, art. 252, II";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "118";
            Registro.Descricao = "Fabricante nas Operações Próprias com Sacos de Papel – Exigido Regime Especial - Anexo 2, Art. 251";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "119";
            // The texts for codes "119" and "131" cite the same article and describe closely
            // related cases. They remain separate records because each has its own Codigo.
            Registro.Descricao = "Crédito presumido concedido ao fabricante de mercadorias relacionadas nas seções LXI a LXVI do Anexo 01, sem similar produzido neste Estado - Exige Regime Especial - Anexo 2, art. 254";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "120";
            Registro.Descricao = "Crédito presumido na saída interestadual com produtos alimentícios especificados - Exige Regime Especial - Anexo 2, art. 253, II";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "121";
            Registro.Descricao = "Saída interestadual promovida pelo próprio fabricante de refrigeradores e congeladores especificados - exige regime especial - Anexo 2, art. 255";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "122";
            Registro.Descricao = "Saída de materiais uso medicinal, cirúrgico, dentário ou veterinário, sem similar no estado, adquiridos de outra UF - exige regime especial - Anexo 2, art. 245, III";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "124";
            Registro.Descricao = "Crédito presumido na saída de produtos fabricados pela indústria de embalagem - Exige Regime Especial - Anexo 2, art. 262, II";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "125";
            Registro.Descricao = "Crédito presumido na saída de tratores agrícolas produzidos pelo próprio estabelecimento beneficiário - Exige Regime Especial - Anexo 2, art. 257";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "126";
            Registro.Descricao = "Crédito presumido concedido ao fabricante de lâminas de madeira composta na saída dos produtos acabados relacionados na seção LXVII do Anexo 01 - Exige Regime Especial - Anexo 2, art. 258, II";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "127";
            Registro.Descricao = "Crédito presumido na saída de biodiesel produzido pelo próprio estabelecimento beneficiário - Exige Regime Especial - Anexo 2, art. 259, II";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "128";
            Registro.Descricao = "Crédito presumido na saída com as mercadorias constantes da Seção LXVIII do Anexo 1, produzidos pelo próprio estabelecimento beneficiário - Exige Regime Especial - Anexo 2, art. 263";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "129";
            Registro.Descricao = "Crédito presumido na importação de matéria-prima e material secundário e de embalagem por indústria, utilizadas no próprio processo produtivo - Exige Regime Especial - Anexo 2, art. 264";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "130";
            Registro.Descricao = "Crédito presumido na saída interestadual de café torrado em grão, moído ou descafeinado, classificado na subposição 0901.2 da NCM, produzidos pelo próprio estabelecimento beneficiário - Exige Regime Especial - Anexo 2, art. 265";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "131";
            Registro.Descricao = "Crédito presumido na saída de mercadorias constantes das Seções LXI a LXVI do Anexo 1, fabricado pelo próprio estabelecimento beneficiário, sem similar produzido neste Estado - Exige Regime Especial - Anexo 2, art. 254";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "132";
            Registro.Descricao = "Crédito presumido na saída interna de telhas onduladas de fibrocimento, NCM 6811.82.00, sem utilização de amianto, produzido pelo próprio estabelecimento beneficiário - Exige Regime Especial - Anexo 2, art. 250";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "133";
            Registro.Descricao = "Crédito presumido na saída de biodiesel, produzido pelo próprio estabelecimento beneficiário, realizadas com diferimento – Exige Regime Especial – Anexo 2, art. 259 e Anexo 6, art. 415";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "134";
            Registro.Descricao = "Crédito presumido na importação de insumos com diferimento previsto no art.266, I, f – Exige Regime Especial – Anexo 2, art. 266, § 5º, II";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "135";
            Registro.Descricao = "Saída de materiais uso medicinal, cirúrgico, dentário ou veterinário, sem similar no estado, recebido de outro integrante do grupo econômico - exige regime especial - Anexo 2, art. 245, II";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "139";
            Registro.Descricao = "Crédito Presumido por Aquisição em Operação Interna de Empresa do Simples Nacional - An.2, art. 15, XXVI";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "140";
            // Codes "140", "141" and "142" share the same opening words. In Descricao they differ
            // only in the paragraph they cite at the end, so code is the reliable way to tell them
            // apart.
            Registro.Descricao = "Estabelecimento Industrial na Entrada de Chapas Finas a Frio, Zincadas e Aço Inox - Anexo 2, Art. 18, §§ 5º e 6º - Exige Regime Especial";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "141";
            Registro.Descricao = "Estabelecimento Industrial na Entrada de Chapas Finas a Frio, Zincadas e Aço Inox - Anexo 2, Art. 18, §§ 8º a 12 - Exige Regime Especial";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "142";
            Registro.Descricao = "Estabelecimento Industrial na Entrada de Chapas Finas a Frio, Zincadas e Aço Inox - Anexo 2, Art. 18, § 2º - Exige Regime Especial";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "143";
            Registro.Descricao = "Saídas de hadoque, bacalhau, congro, merluza, pirarucu e salmão - Anexo 2, art. 21, § 4º, I - Exige Regime Especial";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "144";
            Registro.Descricao = "Exclusivo da CELESC - Aplicação em Programas e Projetos de Ampliação Acesso Energia Elétrica Anexo 2, Art. 15, XV";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "145";
            Registro.Descricao = "Saídas de Peixes, Crustáceos ou Moluscos, Exceto Saídas Referidas no Inciso I, § 4º com regime especial - Anexo 2, Art. 21, VI";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "147";
            Registro.Descricao = "Crédito Presumido pelo Investimentos Relacionados ao Fomento à Internet Rural por Empresas Prestadoras de Serviço de Comunicação - Exige Regime Especial - Anexo 2, art. 267";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "148";
            Registro.Descricao = "Fornecimento de Alimentação em Bares, Restaurantes e Estabelecimentos Similares - Anexo 2, Art. 266-A - Exige Comunicação";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "149";
            // Codes "149" and "150" differ only in the destination regions named in the text. The
            // same pattern holds for "152" and "179" further down.
            Registro.Descricao = "Fabricante nas saídas de leite fluído em embalagem com apresentação pronta para consumo humano e destinada aos demais Estados da região Sul e da região Sudeste, exceto Espírito Santo - Anexo 2, Art. 15, XIV, b";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "150";
            Registro.Descricao = "Fabricante nas saídas de leite fluído em embalagem com apresentação pronta para consumo humano e destinada aos Estados da região Norte, Nordeste e Centro-Oeste e Espírito Santo - Anexo 2, Art. 15, XIV, c";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "151";
            Registro.Descricao = "Fabricante nas saídas internas de queijo prato e mozarela - Anexo 2, Art. 15, XIV, d";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "152";
            Registro.Descricao = "Fabricante nas saídas de queijo prato e mozarela destinada aos demais Estados da região Sul e da região Sudeste, exceto Espírito Santo - Anexo 2, Art. 15, XIV, e";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "153";
            Registro.Descricao = "Saídas internas de carnes e miudezas comestíveis frescas, resfriadas ou congeladas de bovino ou bubalino adquiridos de produtores catarinenses pelo abatedor credenciado no Programa de Apoio à Criação de Gado para o Abate Precoce - Anexo 2, Art. 16, II";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "154";
            Registro.Descricao = "Saídas interestaduais de carnes e miudezas comestíveis frescas, resfriadas ou congeladas de bovino ou bubalino adquiridos de produtores catarinenses pelo estabelecimento abatedor - Anexo 2, Art. 16, II, § 5º";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "155";
            Registro.Descricao = "Saídas internas de carnes e miudezas comestíveis frescas, resfriadas ou congeladas de bovino ou bubalino adquiridos de produtores catarinenses pelo estabelecimento abatedor - Anexo 2, Art. 16, II, § 12";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "157";
            Registro.Descricao = "Fornecimento de Energia Elétrica às Entidades Hospitalares Classificadas como Entidade Beneficente de Assistência Social - Anexo 2, Art. 233-A, II";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "158";
            Registro.Descricao = "Estabelecimento Industrial nas Saídas de Artigos Têxteis, de Vestuário e de Couro, incluindo da filial varejista - Exige Comunicação - Anexo 2, Art. 21, IX e § 10, VI";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "159";
            Registro.Descricao = "Crédito presumido na saída subsequente de mercadorias em operações alcançadas pelos TTDs dos benefícios 409, 410 ou 411";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "160";
            Registro.Descricao = "Operações Interestaduais de Venda Direta a Consumidor Realizada por Internet ou Telemarketing - Exige Comunicação - Anexo 2. Art. 21, XV";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "161";
            Registro.Descricao = "Crédito presumido na saída subsequente de mercadorias em operações alcançadas pelo TTD do benefício 425";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "162";
            Registro.Descricao = "Estabelecimento Industrial na Saída de Produto em que o Material Reciclado Corresponda a 50% da Composição da Matéria-prima - Exige Comunicação - Anexo 2, Art. 21, XII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "163";
            // The "41,66%" inside this text uses a comma as the decimal mark. It is stored as
            // written and never parsed as a number.
            Registro.Descricao = "Crédito presumido concedido ao produtor de biodiesel equivalente a 41,66% do imposto devido ao Estado – Anexo 2, art. 284";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "164";
            Registro.Descricao = "Crédito presumido nas operações com óleo diesel destinado ao transporte coletivo";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "165";
            Registro.Descricao = "Crédito presumido nas operações com óleo diesel destinado a embarcações pesqueiras";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "166";
            Registro.Descricao = "Crédito Presumido Limitado até o Percentual de 3,5% ao Estabelecimento Industrial nas Saídas de Embarcações Náuticas - Exige Regime Especial - Pró-Náutica - Anexo 2, Art. 176, § 5º";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "167";
            Registro.Descricao = "Estabelecimento Abatedor na Entrada de Ovino Produzido neste Estado e se Destine ao Abate - Anexo 2, Art. 15, XLV, a";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "168";
            Registro.Descricao = "Estabelecimento Abatedor na Saída Interna de Produtos Resultantes do Abate de Ovino - Anexo 2, Art. 15, XLV, b";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "169";
            Registro.Descricao = "Estabelecimento na Saída de Alho Beneficiado Recebido de Produtor Situado no Estado - Anexo 2, art. 21, XVIII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "170";
            Registro.Descricao = "Companhia de Gás de Santa Catarina (SCGÁS) nas aquisições internas de biogás e biometano - Anexo 2, Art. 21, XVII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "171";
            Registro.Descricao = "Primeiro estabelecimento varejista adquirente das mercadorias de que trata o inciso XXXV do art. 1º do Anexo 2";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "172";
            Registro.Descricao = "Cooperativa e Concessionária na Aplicação em Programas e Projetos de Ampliação Acesso à Energia Elétrica - Anexo 2, Art. 15, XLVI";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "173";
            Registro.Descricao = "Estabelecimento fabricante de sucos de frutas classificados na posição 20.09 da NCM, relativo à operação própria nas saídas sujeitas à alíquota de 12% - An2, Art. 21, XIX";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "176";
            Registro.Descricao = "Estabelecimento Industrializador na Saída para MG e RJ de Farinha de Trigo e Mistura para a Preparação de Pães - An. 2, Art. 15, XLVII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "178";
            Registro.Descricao = "Estabelecimento fabricante na saída interna e interestadual de torre para linhas de transmissão de energia para subestações NCM7308.20.00 - Exige regime especial - An2, art. 21, XX";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "179";
            Registro.Descricao = "Fabricante nas saídas de queijo prato e mozarela destinada aos Estados da região Norte, Nordeste e Centro-Oeste e Espírito Santo - Anexo 2, Art. 15, XIV, f";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "180";
            Registro.Descricao = "Fabricante na saída interestadual de produção própria de pasta de farinha de trigo para preparação de produto de padaria classificada nas NCM especificadas - Exige regime especial - Anexo 2, Art. 15, LI";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "181";
            Registro.Descricao = "Crédito presumido na operação interestadual própria com as mercadorias relacionadas produzidas pelo próprio estabelecimento beneficiário - Exige regime especial - An. 2, art. 15, LII";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "182";
            Registro.Descricao = "Estabelecimento gráfico fabricante nas operações com os produtos relacionados no dispositivo - Exige regime especial - An2, art. 266-B";
            lstRegistros.Add(Registro);

            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "183";
            Registro.Descricao = "Estabelecimento beneficiário na saída tributada de automóveis e partes e peças importados pelo próprio estabelecimento - Exige Regime especial - An. 2, Art. 260, II, a";
            lstRegistros.Add(Registro);

            // This is the last block. After its Add, the local list holds all 146 records, ending
            // with Tipo "3", Codigo "184".
            Registro = DBTaxOne.CreateObject<DCIPCodigoAjuste>();
            Registro.Tipo = "3";
            Registro.Codigo = "184";
            Registro.Descricao = "Estabelecimento beneficiário na saída tributada de automóveis e partes e peças fabricados pelo próprio estabelecimento neste Estado - Exige Regime especial - An. 2, Art. 260, II, b";
            lstRegistros.Add(Registro);

            // Saves the whole seed in one call to the overload of SaveLines that takes a list;
            // that overload is not defined in this class. The save runs before the property is
            // touched, so a failure here leaves DCIPCodigosAjustes as it was.
            SaveLines(lstRegistros);
            // Clearing first makes the property end up holding exactly the seed, rather than the
            // seed appended to whatever was there. Without this step, a second run would leave two
            // copies of every code in memory, and the next add or update would pass both copies to
            // SaveLines.
            DCIPCodigosAjustes.Clear();
            // AddRange copies references, not records. The property and the local list therefore
            // share the same 146 objects, and a change made through DCIPCodigosAjustes alters the
            // very objects that were just saved.
            DCIPCodigosAjustes.AddRange(lstRegistros);
        }

        /// <summary>
        /// Public way to write the current list. Add and update reach it through their handlers,
        /// and a caller can also call it directly after filling DCIPCodigosAjustes. Its result
        /// depends entirely on that list: an empty list yields an empty save.
        /// </summary>
        public void SaveLines()
        {
            // Passes the property itself, not a copy, so the overload sees every entry in the list
            // at the moment of the call. If a caller has set the property to null, that null is
            // what is passed on.
            SaveLines(DCIPCodigosAjustes);
        }

        #region Properties
        /// <summary>
        /// Reads go through GetInt32 on the Id field, which is declared with DbType.Int32. Writes
        /// put the int straight into the field's Value.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        /// <summary>
        /// Stored and returned as a string, so "2" and "02" are different values. The seed only
        /// ever uses the single characters "2" and "3".
        /// </summary>
        public string Tipo
        {
            // The getter uses GetString on the field rather than reading Value directly, so
            // whatever conversion that method applies is what callers see.
            get { return _Tipo.GetString(); }
            set { _Tipo.Value = value; }
        }

        /// <summary>
        /// Codes are compared as text, not as numbers. A lookup for "1" will not match the seeded
        /// "01", and one for "004" will not match "04". Callers have to supply the exact
        /// zero-padded form used in the seed.
        /// </summary>
        public string Codigo
        {
            get { return _Codigo.GetString(); }
            set { _Codigo.Value = value; }
        }

        /// <summary>
        /// Holds the long text for each code. Like the other properties, the setter hands the value
        /// to the field unchanged, and the getter reads it back through GetString.
        /// </summary>
        public string Descricao
        {
            get { return _Descricao.GetString(); }
            set { _Descricao.Value = value; }
        }

        #endregion Properties
    }
}
