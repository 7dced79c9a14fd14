/*
 * Maps the ApuracaoGiaRj table to an adapter class and seeds it with a built-in list of coded
 * entries, each with a description and a DataInicio–DataFinal window. Each column is backed by a
 * private TableAdapterField built from the column-name and label constants, and every public
 * property reads or writes that field. The parameterless constructor points the base at the table,
 * raises InicialValue and attaches a handler to OnBeforeLoadValues. When that event fires, the
 * handler builds a fresh list of row objects of this same class and assigns it to the base
 * InicialValues property. The copy constructor instead fills a new object from an existing one
 * through CopyBy.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.Dominio;
using Obberel.DI;


namespace GaldeZa.DI.ApuracaoAjustes
{
    /// <summary>
    /// Each instance stands for one row: the thirteen TableAdapterField members declared here hold
    /// its column values, and the properties only forward to them. The same type plays two roles:
    /// the instance whose handler seeds the table, and each row object placed in the seed list. Any
    /// change to the parameterless constructor or to the field initializers therefore affects both.
    /// </summary>
    public class ApuracaoGiaRj : TableAdapter
    {
        #region TableDefinition

        /// <summary>
        /// Holds only the table name. The parameterless constructor passes it to the base; the copy
        /// constructor does not refer to it.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Declared static readonly rather than const, so other assemblies read the string from
            /// this type at run time instead of copying the literal in at compile time; changing it
            /// here is enough without rebuilding callers.
            /// </summary>
            public static readonly string TableName = "ApuracaoGiaRj";
        }

        /// <summary>
        /// Column names, one per TableAdapterField below. Each field is built from the entry with
        /// the same key here and in FieldsDescription, so renaming a database column means editing
        /// only its string here, while the property and field names stay as they are.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Id is not set on any row in the seed list; those rows leave it to the field and the
            /// base.
            /// </summary>
            public static readonly string Id = "Id";
            /// <summary>
            /// The column and the property share this spelling, so any text written against the
            /// column has to match it exactly. In the seed list this value is not unique: several
            /// codes appear two to five times, told apart by their DataInicio and DataFinal.
            /// </summary>
            public static readonly string SequencialCorrencia = "SequencialCorrencia";
            /// <summary>
            /// Seeded rows use one of three single letters, 'N', 'O' or 'S'. Together with SubTipo
            /// they place each entry in a group.
            /// </summary>
            public static readonly string Tipo = "Tipo";
            /// <summary>
            /// SubTipo values 2, 3, 7, 8, 14 and 30 occur under both 'N' and 'S', and 35 only under
            /// 'O', so a SubTipo identifies a group only together with its Tipo.
            /// </summary>
            public static readonly string SubTipo = "SubTipo";
            /// <summary>
            /// Numero is text, not a number. Where a group has numbered entries they start at '1',
            /// and most groups also hold a '9999' entry. Being a string, it compares ordinally, so
            /// '10' sorts before '2'.
            /// </summary>
            public static readonly string Numero = "Numero";
            /// <summary>
            /// Descricao holds the text exactly as written in the seed list, trailing spaces
            /// included. The same text appears under different Numero values, so it does not
            /// identify an entry.
            /// </summary>
            public static readonly string Descricao = "Descricao";
            /// <summary>
            /// With DataFinal this gives each entry a window. Where entries share a
            /// SequencialCorrencia and differ at all, these two dates are what differ.
            /// </summary>
            public static readonly string DataInicio = "DataInicio";
            /// <summary>
            /// Most seeded rows share one DataFinal, the latest in the list; the rest close at an
            /// earlier date.
            /// </summary>
            public static readonly string DataFinal = "DataFinal";
            /// <summary>
            /// No seeded row sets Legislacao, so it only holds what callers or the base put there.
            /// </summary>
            public static readonly string Legislacao = "Legislacao";
            /// <summary>
            /// The column names are TipoDado1 to TipoDado3, shorter than the property and field
            /// names TipoDadoComplementar1 to 3, so anything written against the columns must use
            /// the short form. Every seeded row assigns an empty string to all three.
            /// </summary>
            public static readonly string TipoDadoComplementar1 = "TipoDado1";
            public static readonly string TipoDadoComplementar2 = "TipoDado2";
            public static readonly string TipoDadoComplementar3 = "TipoDado3";
            /// <summary>
            /// Seeded rows hold 'A' or 'I' here. Nothing in this class branches on the value; it
            /// only stores it.
            /// </summary>
            public static readonly string Ativo = "Ativo";
        }

        /// <summary>
        /// Display labels paired key for key with FieldsName. They reach only the TableAdapterField
        /// constructors, as the second argument, and are not used as column names.
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// The label differs from the column name, so label text must not be used to look up a
            /// column.
            /// </summary>
            public static readonly string Id = "Nº";
            /// <summary>
            /// Labels may hold spaces and accented letters because they are plain data handed to
            /// the field, unlike the column names above.
            /// </summary>
            public static readonly string SequencialCorrencia = "Sequencial Ocorrência";
            public static readonly string Tipo = "Tipo";
            public static readonly string SubTipo = "Sub Tipo";
            public static readonly string Numero = "Número";
            public static readonly string Descricao = "Descrição";
            public static readonly string DataInicio = "Data início";
            public static readonly string DataFinal = "Data final";
            public static readonly string Legislacao = "Legislaçao";
            /// <summary>
            /// The three TipoDado labels follow the short column names, not the longer property
            /// names.
            /// </summary>
            public static readonly string TipoDadoComplementar1 = "Tipo Dado 1";
            public static readonly string TipoDadoComplementar2 = "Tipo Dado 2";
            public static readonly string TipoDadoComplementar3 = "Tipo Dado 3";
            public static readonly string Ativo = "Ativo";
        }

        #endregion

        #region Attribuites

        /// <summary>
        /// Only Id uses the seven-argument TableAdapterField overload; the trailing 11, 0, true,
        /// true appear nowhere else in this class. These field initializers run for every instance,
        /// each seeded row included, before any constructor body, so every object owns its own
        /// field objects.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// The Int32 columns, this one and SubTipo, use the overload that takes a DbType and
        /// nothing more; their properties read back through GetInt32.
        /// </summary>
        private TableAdapterField m_SequencialCorrencia = new TableAdapterField(FieldsName.SequencialCorrencia, FieldsDescription.SequencialCorrencia, DbType.Int32);
        /// <summary>
        /// String columns use the overload with an integer in place of a DbType. The numbers given
        /// are 1 for Tipo and Ativo, 5 for Numero, 1000 for Descricao, 200 for Legislacao and 100
        /// for each TipoDado column. Seeded Tipo and Ativo values are one character, and Numero
        /// values at most four ('9999').
        /// </summary>
        private TableAdapterField m_Tipo = new TableAdapterField(FieldsName.Tipo, FieldsDescription.Tipo, 1);
        private TableAdapterField m_SubTipo = new TableAdapterField(FieldsName.SubTipo, FieldsDescription.SubTipo, DbType.Int32);
        private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, FieldsDescription.Numero, 5);
        /// <summary>
        /// Descricao gets the largest number of the string fields; its seeded texts, with padding,
        /// run to about two hundred characters.
        /// </summary>
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 1000);
        /// <summary>
        /// Both date columns use DbType.DateTime and surface as non-nullable DateTime properties.
        /// </summary>
        private TableAdapterField m_DataInicio = new TableAdapterField(FieldsName.DataInicio, FieldsDescription.DataInicio, DbType.DateTime);
        private TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField m_Legislacao = new TableAdapterField(FieldsName.Legislacao, FieldsDescription.Legislacao, 200);
        private TableAdapterField m_TipoDadoComplementar1 = new TableAdapterField(FieldsName.TipoDadoComplementar1, FieldsDescription.TipoDadoComplementar1, 100);
        private TableAdapterField m_TipoDadoComplementar2 = new TableAdapterField(FieldsName.TipoDadoComplementar2, FieldsDescription.TipoDadoComplementar2, 100);
        private TableAdapterField m_TipoDadoComplementar3 = new TableAdapterField(FieldsName.TipoDadoComplementar3, FieldsDescription.TipoDadoComplementar3, 100);
        private TableAdapterField m_Ativo = new TableAdapterField(FieldsName.Ativo, FieldsDescription.Ativo, 1);
        #endregion

        #region Construtor/Destrutor

        /// <summary>
        /// Passes the table name and false to the base. Only this constructor sets up seeding: a
        /// copied object goes through the copy constructor and gets none of the steps below.
        /// </summary>
        public ApuracaoGiaRj() : base(Definition.TableName, false)
        {
            // A base member that this class only writes, never reads. It is set before the handler
            // is attached.
            InicialValue = true;

            // Despite its name, the handler is attached to OnBeforeLoadValues and runs whenever
            // the base raises that event, not when the object is created. Each seeded row is also
            // built with this constructor, so each one gets its own InicialValue flag and its own
            // handler.
            this.OnBeforeLoadValues += ApuracaoGiaRj_OnAfterCreate;
        }

        /// <summary>
        /// Ignores sender and e, and on every call rebuilds the whole seed list from scratch. Rows
        /// are built with object initializers: each row's constructor runs first, then its property
        /// setters in the order written, each storing into that row's own TableAdapterField.
        /// </summary>
        private void ApuracaoGiaRj_OnAfterCreate(object sender, TableAdapterEventArgs e)
        {
            // The element type is the base TableAdapter, but every element added below is an
            // ApuracaoGiaRj.
            List<TableAdapter> list = new List<TableAdapter>();

            // The list opens with Tipo 'N', SubTipo 14, from Numero '3' up. That group's '1' and
            // '2' are added at the very end, so group membership comes from the Tipo and SubTipo
            // values, not from position in the list.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 151, Tipo = "N", SubTipo = 14, Numero = "3", Descricao = "Compensação do ICMS da liberação de financiamento do FUNDES. ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2003, 9, 29), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "I" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 152, Tipo = "N", SubTipo = 14, Numero = "4", Descricao = "Saídas internas de ave viva ou abatida                       ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 153, Tipo = "N", SubTipo = 14, Numero = "5", Descricao = "Crédito indevido por documento inidôneo (lançamento conjunto em estorno de crédito e deduções). ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 154, Tipo = "N", SubTipo = 14, Numero = "6", Descricao = "Recolhimento antecipado. ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 155, Tipo = "N", SubTipo = 14, Numero = "7", Descricao = "Entradas de mercadorias importadas (lançamento conjunto em outros débitos e deduções).     ", DataInicio = new DateTime(2001, 1, 17), DataFinal = new DateTime(2001, 5, 27), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 156, Tipo = "N", SubTipo = 14, Numero = "8", Descricao = "Compensação do ICMS da liberação de financiamento do FUNDES. ", DataInicio = new DateTime(2001, 1, 17), DataFinal = new DateTime(2001, 5, 27), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "I" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 157, Tipo = "N", SubTipo = 14, Numero = "9", Descricao = "Compensação do ICMS da liberação de financiamento do FUNDES. ", DataInicio = new DateTime(2000, 1, 26), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            // Code 157 (Numero '9') has four entries, added out of date order. Two of them end at
            // the latest DataFinal, and the later-starting one lies inside the other's window. A
            // date after both starts therefore matches two entries for this code, while a date
            // inside the first entry's window matches that entry alone.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 157, Tipo = "N", SubTipo = 14, Numero = "9", Descricao = "Compensação do ICMS da liberação de financiamento do FUNDES. ", DataInicio = new DateTime(2002, 3, 27), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 157, Tipo = "N", SubTipo = 14, Numero = "9", Descricao = "Compensação do ICMS da liberação de financiamento do FUNDES. ", DataInicio = new DateTime(2001, 5, 28), DataFinal = new DateTime(2002, 3, 26), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 157, Tipo = "N", SubTipo = 14, Numero = "9", Descricao = "Compensação do ICMS da liberação de financiamento do FUNDES. ", DataInicio = new DateTime(2003, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            // SequencialCorrencia jumps here (201, 250, 254) while Numero stays consecutive ('10',
            // '11', '12'), so neither numbering can be worked out from the other.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 201, Tipo = "N", SubTipo = 14, Numero = "10", Descricao = "Adicional relativo ao FECP , Fundo Estadual de Combate à Pobreza e às Desigualdades Sociais ", DataInicio = new DateTime(2004, 6, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 250, Tipo = "N", SubTipo = 14, Numero = "11", Descricao = "Benefício de 95% das saídas de animais vivos ou abatidos de que trata o artigo 6º da Lei nº 4177/03 para produtor rural, agroindústrias e indústrias de prod agropec semiprocessados ", DataInicio = new DateTime(2009, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 254, Tipo = "N", SubTipo = 14, Numero = "12", Descricao = "Escrituração do imposto recolhido do crédito indevido ou a maior pelo adquirente de mercadoria de ME/EPP no Simples Nacional ", DataInicio = new DateTime(1997, 10, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Every Tipo/SubTipo group except 'O'/35 has one '9999' entry described 'Outros '.
            // Here it follows Numero '12' of 'N'/14, although that group's '1' and '2' come later
            // in the list.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 158, Tipo = "N", SubTipo = 14, Numero = "9999", Descricao = "Outros ", DataInicio = new DateTime(2001, 2, 21), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Group 'N'/30 holds Numero '1' to '3' plus '9999'.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 164, Tipo = "N", SubTipo = 30, Numero = "1", Descricao = "Saídas internas de gêneros alimentícios realizadas na Bolsa de Gêneros Alimentícios do Estado do Rio de Janeiro ", DataInicio = new DateTime(2001, 2, 21), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 165, Tipo = "N", SubTipo = 30, Numero = "2", Descricao = "Nas aquisições em operação interna de gêneros alimentícios por intermédio da Bolsa de Gêneros Alimentícios do Estado do RJ na proporção das aquisições no total das entradas ", DataInicio = new DateTime(2000, 9, 21), DataFinal = new DateTime(2002, 12, 31), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 166, Tipo = "N", SubTipo = 30, Numero = "3", Descricao = "Indústrias de moda e confecções, por ocasião de lançamento de novas coleções ", DataInicio = new DateTime(1997, 10, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 167, Tipo = "N", SubTipo = 30, Numero = "9999", Descricao = "Outros ", DataInicio = new DateTime(2002, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // 'O' appears only with SubTipo 35. This group runs from Numero '1' to '13' and has no
            // '9999' entry.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 169, Tipo = "O", SubTipo = 35, Numero = "1", Descricao = "Diferencial de alíquota uso e consumo ", DataInicio = new DateTime(2002, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 170, Tipo = "O", SubTipo = 35, Numero = "2", Descricao = "Diferencial de alíquota ativo fixo    ", DataInicio = new DateTime(2002, 1, 1), DataFinal = new DateTime(2002, 6, 11), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 171, Tipo = "O", SubTipo = 35, Numero = "3", Descricao = "Imposto não retido de mercadoria recebida sujeita à substituição tributária em operação interna       ", DataInicio = new DateTime(2002, 1, 1), DataFinal = new DateTime(2002, 6, 11), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "I" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 172, Tipo = "O", SubTipo = 35, Numero = "4", Descricao = "Imposto não retido de mercadoria recebida sujeita à substituição tributária em operação interestadual ", DataInicio = new DateTime(2002, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "I" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 194, Tipo = "O", SubTipo = 35, Numero = "5", Descricao = "Diferencial de alíquota na utilização de serviço cuja prestação iniciou em outra UF e não vinculada à operação ou prestação subseqüente alcançada pela incidência do imposto ", DataInicio = new DateTime(2002, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 206, Tipo = "O", SubTipo = 35, Numero = "6", Descricao = "Imposto não retido de mercadoria recebida sujeita à substituição tributária sem que a retenção ou pagamento do ICMS tenha sido efetuado pelo remetente ou transportador              ", DataInicio = new DateTime(2004, 8, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 207, Tipo = "O", SubTipo = 35, Numero = "7", Descricao = "ICMS pela importação ", DataInicio = new DateTime(2004, 8, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 208, Tipo = "O", SubTipo = 35, Numero = "8", Descricao = "FECP referente às operações e prestações internas ", DataInicio = new DateTime(2004, 8, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 209, Tipo = "O", SubTipo = 35, Numero = "9", Descricao = "FECP referente à importação                       ", DataInicio = new DateTime(2004, 8, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 210, Tipo = "O", SubTipo = 35, Numero = "10", Descricao = "FECP referente ao diferencial de alíquotas        ", DataInicio = new DateTime(2004, 8, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 211, Tipo = "O", SubTipo = 35, Numero = "11", Descricao = "FECP em razão da substituição tributária em operações internas      ", DataInicio = new DateTime(2003, 1, 1), DataFinal = new DateTime(2008, 12, 31), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            // Entries marked 'I' still carry date windows, and some marked 'A' have windows that
            // already closed. The flag and the dates are separate values, and this class derives
            // neither from the other.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 255, Tipo = "O", SubTipo = 35, Numero = "12", Descricao = "Débito pagamento à vista referente à anistia do Decreto 42.316/2010 ", DataInicio = new DateTime(2003, 1, 1), DataFinal = new DateTime(2011, 11, 30), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "I" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 256, Tipo = "O", SubTipo = 35, Numero = "13", Descricao = "Débito referente à anistia da lei 6.136/2011 ", DataInicio = new DateTime(2002, 11, 7), DataFinal = new DateTime(2004, 3, 12), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // The 'S' groups start here. SubTipo 2, 7 and 8 share one shape: Numero '1', then
            // Numero '2' twice, then '9999'.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 197, Tipo = "S", SubTipo = 2, Numero = "1", Descricao = "Imposto devido por substituição tributária por responsável que receber, de dentro ou de fora do Estado, mercadoria constante nos Anexos I ou II, do Livro II, do RICMS/00            ", DataInicio = new DateTime(2004, 8, 9), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            // The two entries for code 213 differ only in their windows, and the second window
            // contains the first. A date inside the narrower range matches both entries; a date
            // outside it matches only the wider one.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 213, Tipo = "S", SubTipo = 2, Numero = "2", Descricao = "Imposto não retido de mercadoria recebida sujeita à substituição tributária sem retenção ou pagamento antecipado do ICMS com apuração mensal com a Substituição Tributária Interna   ", DataInicio = new DateTime(2004, 3, 13), DataFinal = new DateTime(2004, 8, 8), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 213, Tipo = "S", SubTipo = 2, Numero = "2", Descricao = "Imposto não retido de mercadoria recebida sujeita à substituição tributária sem retenção ou pagamento antecipado do ICMS com apuração mensal com a Substituição Tributária Interna   ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 159, Tipo = "S", SubTipo = 2, Numero = "9999", Descricao = "Outros ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Group 'S'/3 holds only its '9999' entry.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 160, Tipo = "S", SubTipo = 3, Numero = "9999", Descricao = "Outros ", DataInicio = new DateTime(2002, 11, 7), DataFinal = new DateTime(2004, 3, 12), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Same shape as 'S'/2, with codes 198 for Numero '1', 214 twice for '2', and 161 for
            // '9999'.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 198, Tipo = "S", SubTipo = 7, Numero = "1", Descricao = "Crédito do ICMS anteriormente retido por responsável, relativo à devolução de mercadoria sujeita à substituição tributária constante nos Anexos I ou II do Livro II do RICMS/00      ", DataInicio = new DateTime(2004, 8, 9), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 214, Tipo = "S", SubTipo = 7, Numero = "2", Descricao = "Crédito do ICMS anteriormente retido por responsável, relativo à devolução de mercadoria sujeita à substituição tributária ", DataInicio = new DateTime(2004, 3, 13), DataFinal = new DateTime(2004, 8, 8), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 214, Tipo = "S", SubTipo = 7, Numero = "2", Descricao = "Crédito do ICMS anteriormente retido por responsável, relativo à devolução de mercadoria sujeita à substituição tributária ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 161, Tipo = "S", SubTipo = 7, Numero = "9999", Descricao = "Outros ", DataInicio = new DateTime(2002, 11, 7), DataFinal = new DateTime(2004, 3, 12), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // 'S'/8 repeats the shape with codes 200, 215 and 162. Its two Numero '2' entries have
            // the same text and nested windows, as in the two groups above.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 200, Tipo = "S", SubTipo = 8, Numero = "1", Descricao = "Anulação correspondente à remessa para outro estado de mercadoria sujeita à substituição tributária, cujo ICMS foi retido por responsável  ", DataInicio = new DateTime(2004, 8, 9), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 215, Tipo = "S", SubTipo = 8, Numero = "2", Descricao = "Anulação correspondente à remessa para outro estado de mercadoria sujeitas à substituição tributária, cujo ICMS foi retido por responsável ", DataInicio = new DateTime(2004, 3, 13), DataFinal = new DateTime(2004, 8, 8), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 215, Tipo = "S", SubTipo = 8, Numero = "2", Descricao = "Anulação correspondente à remessa para outro estado de mercadoria sujeitas à substituição tributária, cujo ICMS foi retido por responsável ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 162, Tipo = "S", SubTipo = 8, Numero = "9999", Descricao = "Outros                                                                                    ", DataInicio = new DateTime(2003, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Group 'S'/14 holds only Numero '1' and '9999'.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 202, Tipo = "S", SubTipo = 14, Numero = "1", Descricao = "Adicional relativo ao FECP Fundo Estadual de Combate à Pobreza e às Desigualdades Sociais ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 163, Tipo = "S", SubTipo = 14, Numero = "9999", Descricao = "Outros ", DataInicio = new DateTime(1997, 10, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Group 'S'/30, like 'S'/3, holds only a '9999' entry.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 168, Tipo = "S", SubTipo = 30, Numero = "9999", Descricao = "Outros ", DataInicio = new DateTime(1997, 10, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // The list returns to Tipo 'N' with code 80, lower than every code before it, so the
            // list is not ordered by SequencialCorrencia; any order by code has to come from
            // sorting.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 80, Tipo = "N", SubTipo = 2, Numero = "1", Descricao = "Compensação de saldos credores acumulados exportação com o ICMS devido em operações de importação.  ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "I" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 81, Tipo = "N", SubTipo = 2, Numero = "2", Descricao = "Destaque incorreto do ICMS no documento fiscal.  ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 82, Tipo = "N", SubTipo = 2, Numero = "3", Descricao = "Ao final do prazo da operação amparada por suspensão ou não configurada a condição que a autorize (pelo remetente). ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 83, Tipo = "N", SubTipo = 2, Numero = "4", Descricao = "Estorno de crédito na restituição de bem arrendado. ", DataInicio = new DateTime(2000, 5, 30), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 84, Tipo = "N", SubTipo = 2, Numero = "5", Descricao = "Lançamento do imposto devido pelo contribuinte que calcula o valor do imposto devido com base na receita bruta na atividade de fornecimento de alimentação. ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "I" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 85, Tipo = "N", SubTipo = 2, Numero = "6", Descricao = "Imposto diferido ou suspenso exigido por ocasião da saída quando ocorrer entrada de mercadoria com diferimento ou suspensão do tributo e sem direito a crédito equivalente. ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 86, Tipo = "N", SubTipo = 2, Numero = "7", Descricao = "Operação com sucata e com lingotes e tarugos de metais não,ferrosos e couro curtido pelo estabelecimento industrial em relação à mercadoria entrada para industrialização ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 87, Tipo = "N", SubTipo = 2, Numero = "8", Descricao = "Entradas de mercadorias importadas (lançamento conjunto em outros débitos e deduções). ", DataInicio = new DateTime(2001, 1, 17), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 88, Tipo = "N", SubTipo = 2, Numero = "9", Descricao = "Lançamento do imposto devido pelo contribuinte que calcula o valor do imposto devido com base na receita bruta na atividade de fornecimento de alimentação. ", DataInicio = new DateTime(2001, 5, 28), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "I" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 89, Tipo = "N", SubTipo = 2, Numero = "10", Descricao = "Lançamento do imposto devido pelo contribuinte que calcula o valor do imposto devido com base na receita bruta na atividade de fornecimento de alimentação. ", DataInicio = new DateTime(2002, 3, 27), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "I" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 90, Tipo = "N", SubTipo = 2, Numero = "11", Descricao = "Lançamento do imposto devido pelo contribuinte que calcula o valor do imposto devido com base na receita bruta na atividade de indústria de sal para alimentação. ", DataInicio = new DateTime(2001, 5, 28), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Code 90 (Numero '11') appears twice, with different DataInicio and the same
            // DataFinal.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 90, Tipo = "N", SubTipo = 2, Numero = "11", Descricao = "Lançamento do imposto devido pelo contribuinte que calcula o valor do imposto devido com base na receita bruta na atividade de indústria de sal para alimentação. ", DataInicio = new DateTime(2001, 12, 3), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Code 91 (Numero '12') has five entries, the most of any code in the list. One of
            // them ends at the latest DataFinal; the other four share one earlier DataFinal.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 91, Tipo = "N", SubTipo = 2, Numero = "12", Descricao = "Lançamento do imposto devido pelo contribuinte que calcula o valor do imposto devido com base na receita bruta na atividade de fornecimento de alimentação. ", DataInicio = new DateTime(2001, 1, 17), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 91, Tipo = "N", SubTipo = 2, Numero = "12", Descricao = "Lançamento do imposto devido pelo contribuinte que calcula o valor do imposto devido com base na receita bruta na atividade de fornecimento de alimentação. ", DataInicio = new DateTime(2002, 3, 27), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 91, Tipo = "N", SubTipo = 2, Numero = "12", Descricao = "Lançamento do imposto devido pelo contribuinte que calcula o valor do imposto devido com base na receita bruta na atividade de fornecimento de alimentação. ", DataInicio = new DateTime(2001, 5, 28), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 91, Tipo = "N", SubTipo = 2, Numero = "12", Descricao = "Lançamento do imposto devido pelo contribuinte que calcula o valor do imposto devido com base na receita bruta na atividade de fornecimento de alimentação. ", DataInicio = new DateTime(2000, 5, 30), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 91, Tipo = "N", SubTipo = 2, Numero = "12", Descricao = "Lançamento do imposto devido pelo contribuinte que calcula o valor do imposto devido com base na receita bruta na atividade de fornecimento de alimentação. ", DataInicio = new DateTime(2001, 12, 3), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Both entries for code 92 end at the latest DataFinal and differ only by DataInicio,
            // so a date after the later start matches both.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 92, Tipo = "N", SubTipo = 2, Numero = "13", Descricao = "Lançamento do imposto devido pelo contribuinte que calcula o valor do imposto devido com base na receita bruta na atividade de transporte aquaviário no Estado. ", DataInicio = new DateTime(2002, 3, 27), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 92, Tipo = "N", SubTipo = 2, Numero = "13", Descricao = "Lançamento do imposto devido pelo contribuinte que calcula o valor do imposto devido com base na receita bruta na atividade de transporte aquaviário no Estado. ", DataInicio = new DateTime(2008, 12, 4), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Code 93 appears twice. One of its entries starts earlier than any other entry in
            // 'N'/2 and runs to the latest DataFinal.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 93, Tipo = "N", SubTipo = 2, Numero = "14", Descricao = "Compensações, utilizações e transferências de saldos credores acumulados ", DataInicio = new DateTime(2002, 3, 27), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 93, Tipo = "N", SubTipo = 2, Numero = "14", Descricao = "Compensações, utilizações e transferências de saldos credores acumulados ", DataInicio = new DateTime(1997, 10, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // The '9999' entry of 'N'/2 follows Numero '14' and closes earlier than most of its
            // group.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 94, Tipo = "N", SubTipo = 2, Numero = "9999", Descricao = "Outros ", DataInicio = new DateTime(1999, 1, 31), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Group 'N'/3 runs from Numero '1' to '19' plus '9999'. Codes 99 and 111 repeat inside
            // it.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 95, Tipo = "N", SubTipo = 3, Numero = "1", Descricao = "Estorno complementar da saída tributada de bem com valor do estorno calculado no CIAP superior ao imposto destacado na NF para os bens cuja entrada ocorreu de ", DataInicio = new DateTime(1996, 11, 1), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 96, Tipo = "N", SubTipo = 3, Numero = "2", Descricao = "Estorno do crédito do ativo permanente por saídas isentas ou não tributadas e por saída ou perda para os bens cuja entrada tenha ocorrido de ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 97, Tipo = "N", SubTipo = 3, Numero = "3", Descricao = "Estorno do crédito por integração no ativo permanente de mercadoria adquirida para industrialização ou comercialização. ", DataInicio = new DateTime(1996, 11, 1), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 98, Tipo = "N", SubTipo = 3, Numero = "4", Descricao = "Transferência de crédito de ativo permanente entre estabelecimentos da mesma empresa no Estado (pelo remetente) para os bens cuja entrada tenha ocorrido de ", DataInicio = new DateTime(2002, 11, 12), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            // The two entries for code 99 share a DataFinal but start on different days, and the
            // later start falls inside the earlier entry's window.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 99, Tipo = "N", SubTipo = 3, Numero = "5", Descricao = "Estorno do imposto creditado sempre que forem objeto de saída isenta as mercadorias que compõem a cesta básica. ", DataInicio = new DateTime(1999, 3, 25), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 99, Tipo = "N", SubTipo = 3, Numero = "5", Descricao = "Estorno do imposto creditado sempre que forem objeto de saída isenta as mercadorias que compõem a cesta básica. ", DataInicio = new DateTime(2000, 2, 11), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 100, Tipo = "N", SubTipo = 3, Numero = "6", Descricao = "Estorno dos créditos associados às operações internas e de importação de insumos, materiais e equipamentos destinados à indústria de construção e reparação naval. ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "I" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 101, Tipo = "N", SubTipo = 3, Numero = "7", Descricao = "Mercadoria alienada por preço inferior a aquisição. ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 102, Tipo = "N", SubTipo = 3, Numero = "8", Descricao = "Serviço ou mercadoria entrada no estabelecimento e for integrada ou consumida na industrialização, quando a saída do produto resultante não for tributada ou estiver isenta ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 103, Tipo = "N", SubTipo = 3, Numero = "9", Descricao = "Serviço ou mercadoria entrada no estabelecimento e for objeto de saída ou prestação de serviço não tributada ou isenta. ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 104, Tipo = "N", SubTipo = 3, Numero = "10", Descricao = "Serviço ou mercadoria entrada no estabelecimento e gozar de redução da base de cálculo na operação ou prestação subseqüente. ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 105, Tipo = "N", SubTipo = 3, Numero = "11", Descricao = "Serviço ou mercadoria entrada no estabelecimento e vier a perecer, deteriorar,se ou extraviar,se. ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 106, Tipo = "N", SubTipo = 3, Numero = "12", Descricao = "Serviço ou mercadoria entrada no estabelecimento vier a ser utilizada em fim alheio à atividade do estabelecimento. ", DataInicio = new DateTime(2000, 5, 30), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 107, Tipo = "N", SubTipo = 3, Numero = "13", Descricao = "Estorno do saldo credor dos contribuintes enquadrados no regime da Resolução 4055/00 (fornecimento alimentação). ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "I" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 108, Tipo = "N", SubTipo = 3, Numero = "14", Descricao = "Crédito indevido por documento inidôneo (lançamento conjunto em estorno de crédito e deduções). ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 109, Tipo = "N", SubTipo = 3, Numero = "15", Descricao = "Estorno da restituição do imposto retido pago por substituição tributária correspondente ao fato gerador que não se realizar sobrevindo decisão contrária irrecorrível ao pedido ", DataInicio = new DateTime(2001, 1, 17), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 110, Tipo = "N", SubTipo = 3, Numero = "16", Descricao = "Estorno do saldo credor dos contribuintes enquadrados no regime da Resolução 4055/00 (fornecimento alimentação). ", DataInicio = new DateTime(2001, 1, 17), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "I" });
            // Code 111 has four entries in two pairs: two end at the latest DataFinal and two at
            // one shared earlier date, each pair with different starts.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 111, Tipo = "N", SubTipo = 3, Numero = "17", Descricao = "Estorno do saldo credor dos contribuintes enquadrados no regime apuração do ICMS com base receita bruta (fornecimento alimentação, indústria sal e transporte aquaviário). ", DataInicio = new DateTime(2002, 3, 27), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 111, Tipo = "N", SubTipo = 3, Numero = "17", Descricao = "Estorno do saldo credor dos contribuintes enquadrados no regime apuração do ICMS com base receita bruta (fornecimento alimentação, indústria sal e transporte aquaviário). ", DataInicio = new DateTime(2001, 5, 28), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 111, Tipo = "N", SubTipo = 3, Numero = "17", Descricao = "Estorno do saldo credor dos contribuintes enquadrados no regime apuração do ICMS com base receita bruta (fornecimento alimentação, indústria sal e transporte aquaviário). ", DataInicio = new DateTime(2000, 5, 30), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 111, Tipo = "N", SubTipo = 3, Numero = "17", Descricao = "Estorno do saldo credor dos contribuintes enquadrados no regime apuração do ICMS com base receita bruta (fornecimento alimentação, indústria sal e transporte aquaviário). ", DataInicio = new DateTime(2009, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Numero '18' and '19' carry codes 252 and 253, higher than the code 112 that the
            // group's '9999' entry carries below.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 252, Tipo = "N", SubTipo = 3, Numero = "18", Descricao = "Estorno do crédito pelo adquirente de mercadoria de ME/EPP no Simples Nacional pela soma do imposto creditado no mês (lançamento conjunto em outros créditos e estornos de créditos) ", DataInicio = new DateTime(2009, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 253, Tipo = "N", SubTipo = 3, Numero = "19", Descricao = "Estorno do crédito indevido ou a maior pelo adquirente de mercadoria de ME/EPP no Simples Nacional ", DataInicio = new DateTime(1997, 10, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 112, Tipo = "N", SubTipo = 3, Numero = "9999", Descricao = "Outros ", DataInicio = new DateTime(1999, 2, 1), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // 'N'/7 is the largest group, Numero '1' to '69' plus '9999'. Numero '1' to '32' carry
            // codes 113 to 144, '33' and '34' carry 195 and 196, '35' to '68' carry 216 to 249,
            // and '69' carries 251. For example, '40' carries 216 + (40 − 35) = 221.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 113, Tipo = "N", SubTipo = 7, Numero = "1", Descricao = "Credito de ativo permanente e diferencial de alíquota do ativo permanente em parcelas para os bens cuja entrada tenha ocorrido de ", DataInicio = new DateTime(2000, 8, 1), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 114, Tipo = "N", SubTipo = 7, Numero = "2", Descricao = "Credito de ativo permanente e diferencial de alíquota do ativo permanente em parcelas para os bens cuja entrada tenha ocorrido a partir de ", DataInicio = new DateTime(1996, 11, 1), DataFinal = new DateTime(2001, 1, 16), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 115, Tipo = "N", SubTipo = 7, Numero = "3", Descricao = "Transferência de crédito de ativo permanente entre estabelecimentos da mesma empresa no Estado (pelo destinatário) para bens cuja entrada tenha ocorrido de ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 116, Tipo = "N", SubTipo = 7, Numero = "4", Descricao = "Compensação de saldos credores e devedores entre estabelecimentos do mesmo sujeito passivo localizados no Estado(pelo destinatário). ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "I" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 117, Tipo = "N", SubTipo = 7, Numero = "5", Descricao = "Recebimento de transferência de saldo credor de estabelecimento industrial. ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "I" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 118, Tipo = "N", SubTipo = 7, Numero = "6", Descricao = "Recebimento de transferência de saldos credores acumulados em decorrência de operações ou prestações destinadas ao exterior. ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "I" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 119, Tipo = "N", SubTipo = 7, Numero = "7", Descricao = "Destaque incorreto do ICMS no documento fiscal. ", DataInicio = new DateTime(2000, 7, 26), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 120, Tipo = "N", SubTipo = 7, Numero = "8", Descricao = "Crédito do ICMS oriundo da execução de projetos do Programa Luz no Campo para concessionárias de energia. ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 121, Tipo = "N", SubTipo = 7, Numero = "9", Descricao = "Crédito do imposto do valor dos direitos autorais pagos a autores e artistas nacionais ou a empresas. ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 122, Tipo = "N", SubTipo = 7, Numero = "10", Descricao = "Crédito em operação interna tributada antecedente à exportação com metais e pedras preciosas e semipreciosas. ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 123, Tipo = "N", SubTipo = 7, Numero = "11", Descricao = "Crédito presumido aos estabelecimentos de serviço de transporte. ", DataInicio = new DateTime(1999, 7, 5), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 124, Tipo = "N", SubTipo = 7, Numero = "12", Descricao = "Crédito presumido do ICMS correspondente a 13% (treze por cento) do valor da operação, nas saídas internas promovidas pelo fabricante produtos cerâmicos para construção. ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            // Codes 125, 126 and 127 each appear twice, with the same latest DataFinal and
            // different DataInicio. For a date after both starts, each of these codes matches two
            // entries.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 125, Tipo = "N", SubTipo = 7, Numero = "13", Descricao = "Crédito presumido do ICMS, vinculado à realização de projeto cultural. ", DataInicio = new DateTime(2001, 5, 31), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 125, Tipo = "N", SubTipo = 7, Numero = "13", Descricao = "Crédito presumido do ICMS, vinculado à realização de projeto cultural. ", DataInicio = new DateTime(2002, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 126, Tipo = "N", SubTipo = 7, Numero = "14", Descricao = "Crédito presumido leite adquirido no Estado do Rio de Janeiro, diretamente do produtor ou através de usinas de laticínios legalmente estabelecidas no Estado. ", DataInicio = new DateTime(2000, 4, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 126, Tipo = "N", SubTipo = 7, Numero = "14", Descricao = "Crédito presumido leite adquirido no Estado do Rio de Janeiro, diretamente do produtor ou através de usinas de laticínios legalmente estabelecidas no Estado. ", DataInicio = new DateTime(2002, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 127, Tipo = "N", SubTipo = 7, Numero = "15", Descricao = "Crédito presumido leite adquirido no Estado do RJ, do produtor ou através de usinas de laticínios legalmente estabelecidas no Estado p/utilização no PROGRAMA DE SAUDE ANIMAL ", DataInicio = new DateTime(2000, 4, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 127, Tipo = "N", SubTipo = 7, Numero = "15", Descricao = "Crédito presumido leite adquirido no Estado do RJ, do produtor ou através de usinas de laticínios legalmente estabelecidas no Estado p/utilização no PROGRAMA DE SAUDE ANIMAL ", DataInicio = new DateTime(1999, 10, 28), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 128, Tipo = "N", SubTipo = 7, Numero = "16", Descricao = "Crédito presumido para contribuintes c/CAE principal de extração de minerais não metálicos não preciosos, trabalhos em mármore e outras pedras; aparelhamento de pedras p/construção ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 129, Tipo = "N", SubTipo = 7, Numero = "17", Descricao = "Crédito presumido serviço transporte aéreo operação interna. ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 130, Tipo = "N", SubTipo = 7, Numero = "18", Descricao = "Ao final do prazo da operação amparada por suspensão ou não configurada a condição que a autorize (pelo destinatário). ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 131, Tipo = "N", SubTipo = 7, Numero = "19", Descricao = "Correção monetária do recolhimento feito espontaneamente a maior que o valor do imposto devido. ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 132, Tipo = "N", SubTipo = 7, Numero = "20", Descricao = "Recolhimento feito espontaneamente a maior que o valor do imposto devido. ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 133, Tipo = "N", SubTipo = 7, Numero = "21", Descricao = "Operações ou prestações submetidas ao regime de diferimento em decorrência de decisão exarada em processo. ", DataInicio = new DateTime(1999, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 134, Tipo = "N", SubTipo = 7, Numero = "22", Descricao = "Credito do frete pago pelo remetente/destinatário contrib do ICMS quando realizado por empresa de transporte de fora do estado e não inscrita no CADERJ ou autônomo. ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 134, Tipo = "N", SubTipo = 7, Numero = "22", Descricao = "Credito do frete pago pelo remetente/destinatário contrib do ICMS quando realizado por empresa de transporte de fora do estado e não inscrita no CADERJ ou autônomo. ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 135, Tipo = "N", SubTipo = 7, Numero = "23", Descricao = "Operação com sucata e com lingotes e tarugos de metais não,ferrosos e couro curtido pelo estabelecimento industrial em relação à mercadoria entrada p/utilização em industrialização ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 136, Tipo = "N", SubTipo = 7, Numero = "24", Descricao = "Operação com sucata, fragmento, retalho ou resíduo de materiais, lingotes e tarugos de metais não,ferrosos, couro, pele, sebo, osso, chifre e casco na saída do Estado pelo remet    ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 137, Tipo = "N", SubTipo = 7, Numero = "25", Descricao = "Operação com sucata, lingotes e tarugos de metais não,ferrosos, couro, pele, sebo, osso, chifre e casco na entrada no RJ com regime especial p/ Nota Fiscal sem guia de recolhimento ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 138, Tipo = "N", SubTipo = 7, Numero = "26", Descricao = "Crédito da estimativa recolhida pelo contribuinte no período que esteve indevidamente enquadrado no regime simplificado.                                                             ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 139, Tipo = "N", SubTipo = 7, Numero = "27", Descricao = "Crédito do estoque de mercadorias no desenquadramento do regime simplificado. ", DataInicio = new DateTime(2004, 2, 3), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 140, Tipo = "N", SubTipo = 7, Numero = "28", Descricao = "Na saída de mercadoria para utilização em processo industrial, realizada por distribuidor ou atacadista que a tenha recebido com imposto retido.", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Code 140 appears twice; both entries end at the latest DataFinal, and the second
            // starts later.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 140, Tipo = "N", SubTipo = 7, Numero = "28", Descricao = "Na saída de mercadoria para utilização em processo industrial, realizada por distribuidor ou atacadista que a tenha recebido com imposto retido.", DataInicio = new DateTime(2008, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 141, Tipo = "N", SubTipo = 7, Numero = "29", Descricao = "Nas saídas internas de óleo diesel, destinado a estabelecimento fabricante para utilização em processo industrial, promovida por distribuidor.  ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 141, Tipo = "N", SubTipo = 7, Numero = "29", Descricao = "Nas saídas internas de óleo diesel, destinado a estabelecimento fabricante para utilização em processo industrial, promovida por distribuidor.  ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 142, Tipo = "N", SubTipo = 7, Numero = "30", Descricao = "Restituição do imposto retido pago por força da substituição tributária correspondente ao fato gerador que não se realizar. ", DataInicio = new DateTime(2000, 11, 8), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 143, Tipo = "N", SubTipo = 7, Numero = "31", Descricao = "Crédito presumido após o lançamento de novas coleções das indústrias de fiação e tecelagem e do setor de moda e confecções  ", DataInicio = new DateTime(2008, 12, 4), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 144, Tipo = "N", SubTipo = 7, Numero = "32", Descricao = "Recebimento de saldos credores acumulados em decorrência de operações ou prestações destinadas ao exterior. ", DataInicio = new DateTime(2002, 3, 27), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 144, Tipo = "N", SubTipo = 7, Numero = "32", Descricao = "Recebimento de saldos credores acumulados em decorrência de operações ou prestações destinadas ao exterior. ", DataInicio = new DateTime(2002, 3, 27), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // From here Numero keeps counting up by one while SequencialCorrencia jumps from 144
            // to 195, then from 196 to 216.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 195, Tipo = "N", SubTipo = 7, Numero = "33", Descricao = "Crédito do ICMS materializado na Guia de Controle Fiscal (GCF), vinculado à aquisição de gado por estabelecimento com atividade industrial ou comercial ", DataInicio = new DateTime(2002, 8, 21), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 196, Tipo = "N", SubTipo = 7, Numero = "34", Descricao = "Crédito relativo ao imposto diferido ou amparado com dilação de prazo para empresa do Polo Gás Químico ou com projeto independente de termogeração de energia elétrica a gás ", DataInicio = new DateTime(2004, 8, 9), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 216, Tipo = "N", SubTipo = 7, Numero = "35", Descricao = "Crédito na devolução ou remessa interestadual de mercadoria sujeita à subst. tributária nas operações internas, cujo imposto st foi pago antecip. ou retido e pago pelo adquirente   ", DataInicio = new DateTime(2001, 1, 18), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 217, Tipo = "N", SubTipo = 7, Numero = "36", Descricao = "Crédito do destinatário de nota fiscal de ressarcimento do imposto retido do fornecedor do óleo diesel destinados a embarcações pesqueiras nacionais                                 ", DataInicio = new DateTime(2001, 9, 28), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 218, Tipo = "N", SubTipo = 7, Numero = "37", Descricao = "Crédito do imposto relativo à entrada de remessa, em operação interestadual, de mercadoria cujo imposto já tenha sido objeto de retenção anterior ", DataInicio = new DateTime(2003, 9, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 219, Tipo = "N", SubTipo = 7, Numero = "38", Descricao = "Crédito presumido equivalente a carga tributária efetiva de 3% nas saídas pela empresa comercial atacadista estab RJ de produtos a que se referem o artigo 1º do Decreto 33981/03    ", DataInicio = new DateTime(2003, 9, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 220, Tipo = "N", SubTipo = 7, Numero = "39", Descricao = "Crédito presumido equivalente a carga tributária efetiva de 0% nas saídas pela empresa industrial estabelecida RJ de produtos a que se referem o artigo 1º do Decreto 33981/03       ", DataInicio = new DateTime(2003, 9, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 221, Tipo = "N", SubTipo = 7, Numero = "40", Descricao = "Crédito presumido conf art. 8º do Dec 33976/03 nas saídas pela indústria estabelecida RJ de derivados prod químicos e petroquím básicos e intermed produzidos em Território Nacional ", DataInicio = new DateTime(2003, 9, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 222, Tipo = "N", SubTipo = 7, Numero = "41", Descricao = "Crédito presumido de 2% das vendas pela Central de Distribuição nas saídas interestaduais pelas empresas enquadradas no RIOLOG                                                       ", DataInicio = new DateTime(2003, 9, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 223, Tipo = "N", SubTipo = 7, Numero = "42", Descricao = "Crédito presumido de 2% das compras de mercadorias comercializadas pela Central de Distribuição nas entradas interestaduais pelas empresas enquadradas no RIOLOG ", DataInicio = new DateTime(2003, 9, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 224, Tipo = "N", SubTipo = 7, Numero = "43", Descricao = "Crédito presumido de 2% das transferências nas entradas por transferência de estabelecimento indutrial de outra UF pelas empresas enquadradas no RIOLOG ", DataInicio = new DateTime(2003, 9, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 225, Tipo = "N", SubTipo = 7, Numero = "44", Descricao = "Crédito presumido de 2% das compras nas operações internas de entrada dos produtos relacionados no Art. 3º, inciso IV da Lei 4173/03 pelas empresas enquadradas no RIOLOG ", DataInicio = new DateTime(2003, 9, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 226, Tipo = "N", SubTipo = 7, Numero = "45", Descricao = "Crédito presumido de 6% das compras internas de prod agropec RJ, de produtores rurais, pessoa física, para processam agro,industrial pelas empresas com investim >= 20000 UFIRs,RJ   ", DataInicio = new DateTime(2003, 9, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 227, Tipo = "N", SubTipo = 7, Numero = "46", Descricao = "Crédito presumido de 4% das compras interestaduais de prod agropecuários, produzidos em outros Estados, para processam agro,industrial pelas empresas com investim >= 20000 UFIRs,RJ ", DataInicio = new DateTime(2003, 9, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 228, Tipo = "N", SubTipo = 7, Numero = "47", Descricao = "Crédito presumido do ICMS equivalente ao valor da alíoquota nas saídas interestaduais e internas dos produtos reciclados por estab industrial das empresas destinadas à reciclagem   ", DataInicio = new DateTime(2004, 3, 16), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 229, Tipo = "N", SubTipo = 7, Numero = "48", Descricao = "Crédito presumido de empresa fluminense que realizar operações de saída a que se referem os artigos 1º e 2º da Res. SER 82/04 ", DataInicio = new DateTime(2004, 9, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 230, Tipo = "N", SubTipo = 7, Numero = "49", Descricao = "Crédito presumido de 7% nas saídas internas industrializadas no RJ pelo fabricante localizado RJ de aguardente de cana e de melaço ", DataInicio = new DateTime(2004, 9, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 231, Tipo = "N", SubTipo = 7, Numero = "50", Descricao = "Crédito presumido de 14% nas saídas internas industrializadas no RJ pelo fabricante localizado RJ de bebidas alcoólicas da posição 2204 a 2208 da NBM/SH exceto cerveja e chope ", DataInicio = new DateTime(2004, 10, 19), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 232, Tipo = "N", SubTipo = 7, Numero = "51", Descricao = "Crédito presumido de 12% das saídas internas ou interestad para não contribuinte à empresa industrial com sede RJ com as mercadorias do Anexo ao Decreto 36376/04 ", DataInicio = new DateTime(2004, 10, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 233, Tipo = "N", SubTipo = 7, Numero = "52", Descricao = "Crédito presumido equiv a carga tribut efetiva de 12% nas oper interestad de saída para não contrib pela empresa industrial estab RJ de prod identif no artigo 1º do Dec 36451/04    ", DataInicio = new DateTime(2004, 10, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 234, Tipo = "N", SubTipo = 7, Numero = "53", Descricao = "Crédito presumido de 4% da Nota Fiscal ao industrial da cadeia farmacêutica na saída interna entre contrib de mercad com destino a atacadista, central de distribuição e varejista   ", DataInicio = new DateTime(2004, 10, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 235, Tipo = "N", SubTipo = 7, Numero = "54", Descricao = "Crédito presumido de 2% da venda da mercad comercializada nessa modalidade ao estab comercial atacadista e à central de distribuição da cadeia farmacêutica na saída interestadual   ", DataInicio = new DateTime(2004, 10, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 236, Tipo = "N", SubTipo = 7, Numero = "55", Descricao = "Crédito presumido de 2% da compra da mercad comercializada nessa modalidade ao estab comercial atacadista e à central de distribuição da cadeia farmacêutica na entrada interestad   ", DataInicio = new DateTime(2004, 10, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 237, Tipo = "N", SubTipo = 7, Numero = "56", Descricao = "Crédito presumido de 2% da transf ao estab comercial atacad e à centr de distrib da cad farmacêutica na entrada por transf de estab industrial ou de centr de distrib em outra UF    ", DataInicio = new DateTime(2004, 10, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 238, Tipo = "N", SubTipo = 7, Numero = "57", Descricao = "Crédito presumido de 2% da compra nessa modalidade ao estab comercial atacadista e à central de distribuição da cadeia farmacêutica na operação interna de entrada de mercadoria     ", DataInicio = new DateTime(2004, 10, 30), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 239, Tipo = "N", SubTipo = 7, Numero = "58", Descricao = "Crédito presumido de 6% da N Fiscal ao estab industr, central de distrib ou atacadista, com sede RJ, na saída interestad para consumid final de vendas por Internet e telemarketing  ", DataInicio = new DateTime(2004, 11, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 240, Tipo = "N", SubTipo = 7, Numero = "59", Descricao = "Crédito presumido equiv a carga tribut efetiva de 7% nas oper internas de saída pela empresa industrial estab RJ de produtos a que se referem os artigos 1º e 3º do Decreto 36452/04 ", DataInicio = new DateTime(2004, 11, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 241, Tipo = "N", SubTipo = 7, Numero = "60", Descricao = "Crédito presumido equiv a carga tribut efetiva de 12% nas oper interestad de saída para não contrib pela empresa industrial estab RJ de prod identif nos art 1º e 3º do Dec 36452/04 ", DataInicio = new DateTime(2005, 5, 16), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 242, Tipo = "N", SubTipo = 7, Numero = "61", Descricao = "Crédito presumido equivalente ao débito de operações interestaduais com os produtos referidos no Decreto 36279/04 ", DataInicio = new DateTime(2005, 3, 29), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 242, Tipo = "N", SubTipo = 7, Numero = "61", Descricao = "Crédito presumido equivalente ao débito de operações interestaduais com os produtos referidos no Decreto 36279/04 ", DataInicio = new DateTime(2005, 4, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 243, Tipo = "N", SubTipo = 7, Numero = "62", Descricao = "Crédito presumido de 7% nas oper interestad de saída destinad a não contribuintes do imposto pelas empresas enquadradas de produtos a que se referem o artigo 1º do Decreto 37255/05 ", DataInicio = new DateTime(2005, 4, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 244, Tipo = "N", SubTipo = 7, Numero = "63", Descricao = "Crédito presumido equivalente ao débito decorrente das operações interestaduais de saída pelas empresas enquadradas de produtos a que se referem o artigo 1º do Decreto 37188/05     ", DataInicio = new DateTime(2005, 4, 4), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 245, Tipo = "N", SubTipo = 7, Numero = "64", Descricao = "Crédito presumido de 7% nas operações internas de saída pelas empresas enquadradas de bens a que se referem o artigo 1º do Decreto 37270/05 ", DataInicio = new DateTime(2006, 3, 8), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 246, Tipo = "N", SubTipo = 7, Numero = "65", Descricao = "Crédito presumido nas operações interestaduais de forma que a incidência do imposto resulte no percentual de 7% sobre o valor das operações a que se referem o Decreto 38938/06 ", DataInicio = new DateTime(2006, 6, 29), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 247, Tipo = "N", SubTipo = 7, Numero = "66", Descricao = "Crédito de substituto do imposto destac no doc fiscal rel à aquis de mercadoria de empr comercial atacadista que realizar oper suj subst tributária relac no art. 1º do Dec.40016/06 ", DataInicio = new DateTime(2006, 8, 25), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 248, Tipo = "N", SubTipo = 7, Numero = "67", Descricao = "Crédito presumido de ICMS sobre o valor do faturamento incremental ", DataInicio = new DateTime(2006, 12, 29), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 249, Tipo = "N", SubTipo = 7, Numero = "68", Descricao = "Crédito presumido de ICMS equivalente ao débito das operações sobre o faturamento incremental na produção de risers até 2020 para as linhas de fabricação e produção de risers       ", DataInicio = new DateTime(2009, 1, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 251, Tipo = "N", SubTipo = 7, Numero = "69", Descricao = "Crédito pelo adquirente de mercadoria de ME/EPP no Simples Nacional pelo somatório do imposto creditado no mês (lançamento conjunto em outros créditos e estornos de créditos) ", DataInicio = new DateTime(1997, 10, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // The '9999' entry of 'N'/7 carries code 145, next after Numero '32' (144), not after
            // the group's highest code, 251.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 145, Tipo = "N", SubTipo = 7, Numero = "9999", Descricao = "Outros ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Group 'N'/8 holds Numero '1', '2' and '9999'.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 146, Tipo = "N", SubTipo = 8, Numero = "1", Descricao = "Débito do imposto com valor superior ao correto feito nos livros fiscais pelo valor do destaque e o pagamento do respectivo período de apuração ainda não houver sido realizado      ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 147, Tipo = "N", SubTipo = 8, Numero = "2", Descricao = "Mercadoria inutilizada ou perdida após sua saída do estabelecimento e sendo o caso de estorno de crédito ", DataInicio = new DateTime(1997, 10, 1), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 148, Tipo = "N", SubTipo = 8, Numero = "9999", Descricao = "Outros ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Numero '1' and '2' of 'N'/14 are added last, after every other group; together with
            // the entries at the top of the list they complete that group.
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 149, Tipo = "N", SubTipo = 14, Numero = "1", Descricao = "Destaque incorreto do ICMS no documento fiscal.              ", DataInicio = new DateTime(2000, 11, 22), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });
            list.Add(new ApuracaoGiaRj() { SequencialCorrencia = 150, Tipo = "N", SubTipo = 14, Numero = "2", Descricao = "Nota fiscal avulsa com operação tributável.     ", DataInicio = new DateTime(2000, 1, 26), DataFinal = new DateTime(2100, 1, 1), TipoDadoComplementar1 = "", TipoDadoComplementar2 = "", TipoDadoComplementar3 = "", Ativo = "A" });

            // Each run assigns a brand-new list built from brand-new row objects, so whatever the
            // base holds afterwards is the list from the latest run.
            base.InicialValues = list;
        }

        /// <summary>
        /// Builds a row from another instance through CopyBy. No base constructor is named, so C#
        /// calls the base's parameterless one. InicialValue is not set and no handler is attached,
        /// so a copy never seeds anything.
        /// </summary>
        public ApuracaoGiaRj(ApuracaoGiaRj giaRj)
        {
            // By the time this runs, the field initializers have already created this object's own
            // TableAdapterField instances, separate from those of giaRj.
            CopyBy(giaRj);
        }

        #endregion Construtor/Destrutor

        #region Propriedades

        /// <summary>
        /// Typed Int32 and read through GetInt32, so the property cannot report a missing value as
        /// null; callers see whatever GetInt32 returns for that field.
        /// </summary>
        public Int32 Id
        {
            get
            {
                return m_Id.GetInt32();
            }
            // Writes go into the field's Value; the TableAdapterField, not the property, holds the
            // state.
            set
            {
                m_Id.Value = value;
            }
        }

        /// <summary>
        /// Same pattern as Id. Seeded values lie between 80 and 256, and one value can belong to
        /// several rows.
        /// </summary>
        public Int32 SequencialCorrencia
        {
            get
            {
                return m_SequencialCorrencia.GetInt32();
            }
            set
            {
                m_SequencialCorrencia.Value = value;
            }
        }

        /// <summary>
        /// Seeded values are 'N', 'O' or 'S'; the setter stores whatever string it receives.
        /// </summary>
        public String Tipo
        {
            get
            {
                return m_Tipo.GetString();
            }
            set
            {
                m_Tipo.Value = value;
            }
        }

        /// <summary>
        /// Int32 like SequencialCorrencia. Seeded values are 2, 3, 7, 8, 14, 30 and 35.
        /// </summary>
        public Int32 SubTipo
        {
            get
            {
                return m_SubTipo.GetInt32();
            }
            set
            {
                m_SubTipo.Value = value;
            }
        }

        /// <summary>
        /// Returned as text, so numeric order needs an explicit parse. Parsed, '9999' is the
        /// highest Numero in every group that has one.
        /// </summary>
        public String Numero
        {
            get
            {
                return m_Numero.GetString();
            }
            set
            {
                m_Numero.Value = value;
            }
        }

        /// <summary>
        /// Returns the text with any trailing spaces it was stored with, so an exact comparison
        /// against the seeded descriptions has to include that padding.
        /// </summary>
        public String Descricao
        {
            get
            {
                return m_Descricao.GetString();
            }
            set
            {
                m_Descricao.Value = value;
            }
        }

        /// <summary>
        /// DateTime is a value type, so this property cannot return null. DataInicio and DataFinal
        /// are independent fields, and this class relates them in no way.
        /// </summary>
        public DateTime DataInicio
        {
            get
            {
                return m_DataInicio.GetDateTime();
            }
            set
            {
                m_DataInicio.Value = value;
            }
        }

        /// <summary>
        /// Read through GetDateTime, the same accessor DataInicio uses.
        /// </summary>
        public DateTime DataFinal
        {
            get
            {
                return m_DataFinal.GetDateTime();
            }
            set
            {
                m_DataFinal.Value = value;
            }
        }

        /// <summary>
        /// Has a property and a column but no seeded value; only callers or the base fill it.
        /// </summary>
        public String Legislacao
        {
            get
            {
                return m_Legislacao.GetString();
            }
            set
            {
                m_Legislacao.Value = value;
            }
        }

        /// <summary>
        /// Backed by the column TipoDado1, while the property keeps the longer name.
        /// </summary>
        public String TipoDadoComplementar1
        {
            get
            {
                return m_TipoDadoComplementar1.GetString();
            }
            set
            {
                m_TipoDadoComplementar1.Value = value;
            }
        }

        /// <summary>
        /// Backed by the column TipoDado2; every seeded row sets it to an empty string.
        /// </summary>
        public String TipoDadoComplementar2
        {
            get
            {
                return m_TipoDadoComplementar2.GetString();
            }
            set
            {
                m_TipoDadoComplementar2.Value = value;
            }
        }

        /// <summary>
        /// Backed by the column TipoDado3, set the same way as the other two.
        /// </summary>
        public String TipoDadoComplementar3
        {
            get
            {
                return m_TipoDadoComplementar3.GetString();
            }
            set
            {
                m_TipoDadoComplementar3.Value = value;
            }
        }

        /// <summary>
        /// Text property; seeded values are 'A' or 'I', and nothing in this class tests which one.
        /// </summary>
        public String Ativo
        {
            get
            {
                return m_Ativo.GetString();
            }
            set
            {
                m_Ativo.Value = value;
            }
        }
        #endregion Propriedades
    }
}
