/*
 * Maps rows of the DesIfCodigosdeTributacao table to typed properties through TableAdapter fields.
 * For each row it also keeps a list of DesIfAliquotaIss child rows, tied to the parent by the
 * Codigo string rather than by Id. All behaviour beyond plain property access runs from
 * TableAdapter events wired in the parameterless constructor: before values load, an empty table
 * is given a built-in list of service codes; before add and before update, a Codigo already held
 * by another Id is rejected. After select the children are read; after add or update they are
 * stamped with Codigo, length-checked and saved; after remove they are marked deleted and saved.
 * The desIfAliquotaIss list is the state these handlers share, so whatever it holds when an event
 * fires is what gets saved or deleted.
 */
using Obberel.DI;
using Obberel.Framework;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.DES_IF
{
    /// <summary>
    /// Classe criada para Codigos de Tributacao
    /// </summary>
    public class DesIfCodigosdeTributacao : TableAdapter
    {
        /// <summary>
        /// Groups the storage table name, which the parameterless constructor hands to TableAdapter
        /// as the table this adapter reads and writes.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Static readonly rather than const, so code outside the class reads the value at run
            /// time through the type without needing an instance.
            /// </summary>
            public static readonly string TableName = "DesIfCodigosdeTributacao";
        }

        /// <summary>
        /// Column names as stored. These are the keys given to each TableAdapterField and used in
        /// GetAll filters, such as the Codigo filter in ValidateDuplicatedFields and the child
        /// filter on CodigoDesIfID.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Codigo = "Codigo";
            public static readonly string Descricao = "Descricao";
            /// <summary>
            /// The column is spelled "Subitem" while the property is SubItem, so filters and field
            /// lookups should use this constant rather than the property name, since the two differ
            /// in case.
            /// </summary>
            public static readonly string SubItem = "Subitem";
            /// <summary>
            /// Shares its column name with the child rows' field of the same name, whose length the
            /// after-add handler checks.
            /// </summary>
            public static readonly string CodigoTarifaBancaria = "CodigoTarifaBancaria";
        }

        /// <summary>
        /// Display labels paired with each column name when the fields are built. Unlike FieldsName
        /// they carry accents and spaces, so they differ from the column keys and serve here only
        /// as the second constructor argument.
        /// </summary>
        public struct FieldsDefinition
        {
            public static readonly string Id = "Id";
            /// <summary>
            /// Same column as FieldsName.Codigo; only the label differs, gaining an accent.
            /// </summary>
            public static readonly string Codigo = "Código";
            public static readonly string Descricao = "Descrição";
            public static readonly string SubItem = "Subitem";
            /// <summary>
            /// Label for the parent's own tariff code column, which the built-in rows leave unset.
            /// </summary>
            public static readonly string CodigoTarifaBancaria = "Código Tarifa Bancaria";
        }

        /// <summary>
        /// Id is the only field built with an explicit DbType.Int32 and extra numeric and boolean
        /// arguments; the other fields use the overload taking a name, a label and one number.
        /// ValidateDuplicatedFields relies on Id to tell the current row apart from another row
        /// holding the same Codigo.
        /// </summary>
        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDefinition.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Codigo is both the business key checked for duplicates and the value copied into each
        /// child's CodigoDesIfID, so children are found again by this string. The built-in codes
        /// follow the pattern "01.01.01-000", twelve characters, against the 20 passed here.
        /// </summary>
        readonly TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDefinition.Codigo, 20);
        /// <summary>
        /// The longest built-in descriptions run to a couple of hundred characters, well under the
        /// 4000 given here.
        /// </summary>
        readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDefinition.Descricao, 4000);
        /// <summary>
        /// The built-in entries give SubItem four digits, such as "0101", matching the 4 passed
        /// here.
        /// </summary>
        readonly TableAdapterField m_SubItem = new TableAdapterField(FieldsName.SubItem, FieldsDefinition.SubItem, 4);
        /// <summary>
        /// The 4 given here equals the limit the after-add handler enforces on each child's
        /// CodigoTarifaBancaria, so parent and child agree on four characters. The built-in entries
        /// leave this field unset.
        /// </summary>
        readonly TableAdapterField m_CodigoTarifaBancaria = new TableAdapterField(FieldsName.CodigoTarifaBancaria, FieldsDefinition.CodigoTarifaBancaria, 4);

        /// <summary>
        /// Used both for normal records and for each built-in seed row. It wires every event
        /// handler, so each instance created this way carries its own duplicate check, seeding
        /// logic and child-row handling.
        /// </summary>
        public DesIfCodigosdeTributacao()
            : base(Definition.TableName, false)
        {
            // InicialValue is switched on here, while InicialValues, the seed rows themselves, is
            // filled later by the before-load handler and only when the table holds no rows.
            InicialValue = true;

            // Starting with an empty list lets the after-add and remove handlers iterate it even
            // when no select has run. A brand-new record therefore saves no children unless the
            // caller fills this list before adding.
            desIfAliquotaIss = new List<DesIfAliquotaIss>();

            // The handler named DesIfCodigosdeTributacao_OnAfterCreate is attached to
            // OnBeforeLoadValues: it runs before values load and decides whether to seed the
            // table.
            OnBeforeLoadValues += DesIfCodigosdeTributacao_OnAfterCreate;
            // Add and update share the same duplicate check, so a Codigo can neither be inserted
            // nor changed to one already stored under another Id.
            OnBeforeAdd += DesIfCodigosdeTributacao_OnBeforeAdd;
            OnBeforeUpdate += DesIfCodigosdeTributacao_OnBeforeUpdate;
            // Removal of the parent is followed by deletion of its children through the same save
            // call used for inserts.
            OnAfterRemove += DesIfPeriodo_OnAfterRemove;
            // Reading a row pulls in its children, so the list is populated for a later update or
            // remove on the same instance.
            OnAfterSelect += DesIfPeriodo_OnAfterSelect;
            OnAfterAdd += DesIfPeriodo_OnAfterAdd;
            // OnAfterUpdate reuses the after-add handler, so children are re-stamped and saved on
            // every update, not only on first insert. Changing Codigo and updating moves the
            // loaded children to the new code.
            OnAfterUpdate += DesIfPeriodo_OnAfterAdd;
        }
        /// <summary>
        /// Calls the base parameterless constructor, then CopyBy with the source. None of the
        /// handlers wired by the other constructor are attached here, and this body sets no child
        /// list of its own.
        /// </summary>
        public DesIfCodigosdeTributacao(DesIfCodigosdeTributacao fiscal)
            : base()
        {
            base.CopyBy(fiscal);
        }

        /// <summary>
        /// The properties read and write the backing TableAdapterField: getters convert through
        /// GetInt32 or GetString, and setters store the raw value on the field.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }

            set { m_Id.Value = value; }
        }
        /// <summary>
        /// Codigo links the children: changing it on a loaded record and then updating re-stamps
        /// the in-memory children with the new value before they are saved.
        /// </summary>
        public string Codigo
        {
            get { return m_Codigo.GetString(); }

            set { m_Codigo.Value = value; }
        }
        public string Descricao
        {
            get { return m_Descricao.GetString(); }

            set { m_Descricao.Value = value; }
        }
        /// <summary>
        /// Holds the four-digit group seen in the seed data, for example "1502" for codes beginning
        /// "15.02".
        /// </summary>
        public string SubItem
        {
            get { return m_SubItem.GetString(); }

            set { m_SubItem.Value = value; }
        }

        /// <summary>
        /// The four-character check in the after-add handler reads the child rows' field of the
        /// same name, not this one.
        /// </summary>
        public string CodigoTarifaBancaria
        {
            get
            {
                return m_CodigoTarifaBancaria.GetString();
            }

            set { m_CodigoTarifaBancaria.Value = value; }
        }

        #region Metodos de Eventos
        /// <summary>
        /// Runs after both add and update. Every child is given the parent's current Codigo as
        /// CodigoDesIfID and then checked. If one check fails, the exception leaves the loop before
        /// SaveLines, so this call saves nothing in the list, although the children already visited
        /// keep the new CodigoDesIfID in memory.
        /// </summary>
        private void DesIfPeriodo_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // The list is publicly settable, so a caller may have set it to null; replacing null
            // with an empty list gives the loop and SaveLines an empty list instead.
            if (desIfAliquotaIss == null) { desIfAliquotaIss = new List<DesIfAliquotaIss>(); }

            desIfAliquotaIss.ForEach(c =>
            {
                // Linking is by code string: a child saved here is found later by
                // LoadDmedMovimento, which filters on this same value.
                c.CodigoDesIfID = this.Codigo;
                // The null-conditional makes a null tariff code pass, since comparing a null
                // length with 4 is false. Example: "1234" passes, and "12345", five characters,
                // throws ArgumentOutOfRangeException.
                if (c.CodigoTarifaBancaria?.Length > 4)
                    throw new ArgumentOutOfRangeException("Código Tarifa Bancária [" + c.CodigoTarifaBancaria + "] não deve exceder 4 caracteres.");
            });
            // Reached only after every child has passed the check, so a single bad tariff code
            // keeps the whole list from being saved by this call.
            SaveLines(desIfAliquotaIss);
        }

        /// <summary>
        /// After a row is read, its children are fetched by Codigo so later update or remove events
        /// work on the stored lines.
        /// </summary>
        private void DesIfPeriodo_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            // Replaces any list the instance held before, including one a caller filled but did
            // not yet save.
            LoadDmedMovimento();
        }

        /// <summary>
        /// Deleting the parent carries over to its children: they are put in the deleted state and
        /// passed to SaveLines.
        /// </summary>
        private void DesIfPeriodo_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // If the list is empty, for example when the record is removed without a prior select,
            // the children are read from storage by Codigo first so they can be deleted too. This
            // relies on Codigo still holding the removed row's value.
            if (desIfAliquotaIss.IsEmpty()) { LoadDmedMovimento(); }
            // Sets the dbsDeleted state on the list before handing it to SaveLines, the same save
            // call used after add and update; the state is what sets this save apart from those.
            desIfAliquotaIss.SetState(eState.dbsDeleted);
            SaveLines(desIfAliquotaIss);
        }

        /// <summary>
        /// Replaces desIfAliquotaIss with the child rows whose CodigoDesIfID equals the current
        /// Codigo. Because it assigns a new list, unsaved changes in the previous list are dropped.
        /// It is public, so callers can refresh the children on demand.
        /// </summary>
        public void LoadDmedMovimento()
        {
            // The filter key is the child's CodigoDesIfID column and the value is this row's
            // Codigo, the same pairing the after-add handler writes.
            desIfAliquotaIss = DBTaxOne.GetAll<DesIfAliquotaIss>(new KeyValuePair<string, object>(DesIfAliquotaIss.FieldsName.CodigoDesIfID, Codigo));
        }

        /// <summary>
        /// Before update, rejects a Codigo already owned by a different row.
        /// </summary>
        void DesIfCodigosdeTributacao_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            ValidateDuplicatedFields();
        }

        /// <summary>
        /// Before add, runs the same check; a new row's Id is compared against stored Ids, so any
        /// stored row with this Codigo counts as a conflict unless it shares the Id.
        /// </summary>
        void DesIfCodigosdeTributacao_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            ValidateDuplicatedFields();
        }

        /// <summary>
        /// Seeds the table. It reads all rows and, only when none exist, builds the built-in
        /// service-code list and hands it to InicialValues. On any later load the early return
        /// leaves the stored data untouched, so edits made to seeded rows are kept.
        /// </summary>
        void DesIfCodigosdeTributacao_OnAfterCreate(object sender, TableAdapterEventArgs e)
        {
            // Loads every row only to test whether the table has any.
            var icms = DBTaxOne.GetAll<DesIfCodigosdeTributacao>();
            // A single stored row is enough to skip seeding; a table emptied by deleting every row
            // is given the full list again on the next load.
            if (icms.Count > 0) return;
            icms.ForEach(c => c.Remove());

            // Each entry is built with the parameterless constructor and sets only Codigo,
            // Descricao and SubItem; Id and CodigoTarifaBancaria stay at their field defaults.
            // SubItem repeats the first two groups of Codigo without the dot: Codigo
            // "10.04.02-000" gives "1004". The Codigo values listed are distinct, in line with the
            // rule ValidateDuplicatedFields applies to stored rows.
            List<TableAdapter> codigosDeTributacaoInss = new List<TableAdapter>() {
                new DesIfCodigosdeTributacao{ Codigo = "01.01.01-000", Descricao = "Análise e desenvolvimento de sistemas", SubItem="0101" },
                new DesIfCodigosdeTributacao{ Codigo = "01.02.01-000", Descricao = "Programação", SubItem="0102" },
                new DesIfCodigosdeTributacao{ Codigo = "01.03.01-000", Descricao = "Processamento de dados", SubItem="0103" },
                new DesIfCodigosdeTributacao{ Codigo = "01.05.01-000", Descricao = "Licenciamento ou cessão de direito de uso de programas de computação", SubItem="0105" },
                new DesIfCodigosdeTributacao{ Codigo = "01.06.01-000", Descricao = "Assessoria e consultoria em informática", SubItem="0106" },
                new DesIfCodigosdeTributacao{ Codigo = "01.07.01-000", Descricao = "Suporte Técnico em Informática, inclusive instalação, configuração e manutenção de programas de computação e banco de dados", SubItem="0107" },
                new DesIfCodigosdeTributacao{ Codigo = "03.02.01-000", Descricao = "Cessão de direito de uso de marcas e de sinais de propaganda", SubItem="0302" },
                new DesIfCodigosdeTributacao{ Codigo = "07.19.01-000", Descricao = "Acompanhamento e fiscalização da execução de obras de engenharia, arquitetura e urbanismo (não vinculado a liberação de crédito próprio)" , SubItem="0719"},
                new DesIfCodigosdeTributacao{ Codigo = "08.02.01-000", Descricao = "Instrução, treinamento, avaliação de conhecimentos de qualquer natureza", SubItem="0802" },
                new DesIfCodigosdeTributacao{ Codigo = "10.01.01-000", Descricao = "Agenciamento de câmbio", SubItem="1001" },
                new DesIfCodigosdeTributacao{ Codigo = "10.01.02-000", Descricao = "Corretagem de câmbio", SubItem="1001" },
                new DesIfCodigosdeTributacao{ Codigo = "10.01.03-000", Descricao = "Intermediação de câmbio", SubItem="1001" },
                new DesIfCodigosdeTributacao{ Codigo = "10.01.04-000", Descricao = "Agenciamento de seguros", SubItem="1001" },
                new DesIfCodigosdeTributacao{ Codigo = "10.01.05-000", Descricao = "Corretagem de seguros", SubItem="1001" },
                new DesIfCodigosdeTributacao{ Codigo = "10.01.06-000", Descricao = "Intermediação de seguros", SubItem="1001" },
                new DesIfCodigosdeTributacao{ Codigo = "10.01.07-000", Descricao = "Agenciamento de cartões de crédito", SubItem="1001" },
                new DesIfCodigosdeTributacao{ Codigo = "10.01.08-000", Descricao = "Corretagem de cartões de crédito", SubItem="1001" },
                new DesIfCodigosdeTributacao{ Codigo = "10.01.09-000", Descricao = "Intermediação de cartões de crédito", SubItem="1001" },
                new DesIfCodigosdeTributacao{ Codigo = "10.01.10-000", Descricao = "Agenciamento de planos de previdência privada", SubItem="1001" },
                new DesIfCodigosdeTributacao{ Codigo = "10.01.11-000", Descricao = "Corretagem de planos de previdência privada", SubItem="1001" },
                new DesIfCodigosdeTributacao{ Codigo = "10.01.12-000", Descricao = "Intermediação de planos de previdência privada", SubItem="1001" },
                new DesIfCodigosdeTributacao{ Codigo = "10.02.01-000", Descricao = "Agenciamento de títulos em geral", SubItem="1002" },
                new DesIfCodigosdeTributacao{ Codigo = "10.02.02-000", Descricao = "Corretagem de títulos em geral", SubItem="1002" },
                new DesIfCodigosdeTributacao{ Codigo = "10.02.03-000", Descricao = "Intermediação de títulos em geral", SubItem="1002" },
                new DesIfCodigosdeTributacao{ Codigo = "10.02.04-000", Descricao = "Agenciamento de valores mobiliários", SubItem="1002" },
                new DesIfCodigosdeTributacao{ Codigo = "10.02.05-000", Descricao = "Corretagem de valores mobiliários", SubItem="1002" },
                new DesIfCodigosdeTributacao{ Codigo = "10.02.06-000", Descricao = "Intermediação de valores mobiliários", SubItem="1002" },
                new DesIfCodigosdeTributacao{ Codigo = "10.02.07-000", Descricao = "Agenciamento de contratos quaisquer", SubItem="1002" },
                new DesIfCodigosdeTributacao{ Codigo = "10.02.08-000", Descricao = "Corretagem de contratos quaisquer", SubItem="1002" },
                new DesIfCodigosdeTributacao{ Codigo = "10.02.09-000", Descricao = "Intermediação de contratos quaisquer", SubItem="1002" },
                new DesIfCodigosdeTributacao{ Codigo = "10.04.01-000", Descricao = "Agenciamento de contratos de arrendamento mercantil (leasing)", SubItem="1004" },
                new DesIfCodigosdeTributacao{ Codigo = "10.04.02-000", Descricao = "Corretagem de contratos de arrendamento mercantil (leasing)", SubItem="1004" },
                new DesIfCodigosdeTributacao{ Codigo = "10.04.03-000", Descricao = "Intermediação de contratos de arrendamento mercantil (leasing)", SubItem="1004" },
                new DesIfCodigosdeTributacao{ Codigo = "10.04.04-000", Descricao = "Agenciamento de contratos de “faturização” (factoring)", SubItem="1004" },
                new DesIfCodigosdeTributacao{ Codigo = "10.04.05-000", Descricao = "Corretagem de contratos de “faturização” (factoring)", SubItem="1004" },
                new DesIfCodigosdeTributacao{ Codigo = "10.04.06-000", Descricao = "Intermediação de contratos de “faturização” (factoring)", SubItem="1004" },
                new DesIfCodigosdeTributacao{ Codigo = "10.05.01-000", Descricao = "Agenciamento de bens móveis não abrangidos em outros itens / subitens.", SubItem="1005" },
                new DesIfCodigosdeTributacao{ Codigo = "10.05.02-000", Descricao = "Corretagem de bens móveis não abrangidos em outros itens / subitens.", SubItem="1005" },
                new DesIfCodigosdeTributacao{ Codigo = "10.05.03-000", Descricao = "Intermediação de bens móveis não abrangidos em outros itens / subitens.", SubItem="1005" },
                new DesIfCodigosdeTributacao{ Codigo = "10.05.04-000", Descricao = "Agenciamento de bens imóveis não abrangidos em outros itens / subitens.", SubItem="1005" },
                new DesIfCodigosdeTributacao{ Codigo = "10.05.05-000", Descricao = "Corretagem de bens imóveis não abrangidos em outros itens / subitens.", SubItem="1005" },
                new DesIfCodigosdeTributacao{ Codigo = "10.05.06-000", Descricao = "Intermediação de bens imóveis não abrangidos em outros itens / subitens.", SubItem="1005" },
                new DesIfCodigosdeTributacao{ Codigo = "10.05.07-000", Descricao = "Agenciamento no âmbito de Bolsas de Mercadorias e Futuros.", SubItem="1005" },
                new DesIfCodigosdeTributacao{ Codigo = "10.05.08-000", Descricao = "Corretagem no âmbito de Bolsas de Mercadorias e Futuros.", SubItem="1005" },
                new DesIfCodigosdeTributacao{ Codigo = "10.05.09-000", Descricao = "Intermediação no âmbito de Bolsas de Mercadorias e Futuros.", SubItem="1005" },
                new DesIfCodigosdeTributacao{ Codigo = "10.09.01-000", Descricao = "Representação de qualquer natureza, inclusive comercial", SubItem="1009" },
                new DesIfCodigosdeTributacao{ Codigo = "10.10.01-000", Descricao = "Distribuição de bens de terceiros", SubItem="1010" },
                new DesIfCodigosdeTributacao{ Codigo = "11.01.01-000", Descricao = "Guarda e estacionamento de veículos terrestres automotores", SubItem="1101" },
                new DesIfCodigosdeTributacao{ Codigo = "11.01.02-000", Descricao = "Guarda e estacionamento de aeronaves e de embarcações", SubItem="1101" },
                new DesIfCodigosdeTributacao{ Codigo = "13.03.01-000", Descricao = "Fotografia e cinematografia, inclusive revelação, ampliação, cópia, reprodução, trucagem", SubItem="1303" },
                new DesIfCodigosdeTributacao{ Codigo = "13.04.01-000", Descricao = "Serviços de reprografia", SubItem="1304" },
                new DesIfCodigosdeTributacao{ Codigo = "13.04.02-000", Descricao = "Serviços de microfilmagem", SubItem="1304" },
                new DesIfCodigosdeTributacao{ Codigo = "13.04.03-000", Descricao = "Serviços de digitalização", SubItem="1304" },
                new DesIfCodigosdeTributacao{ Codigo = "15.01.01-000", Descricao = "Administração de fundos quaisquer", SubItem="1501" },
                new DesIfCodigosdeTributacao{ Codigo = "15.01.02-000", Descricao = "Administração de consórcio", SubItem="1501" },
                new DesIfCodigosdeTributacao{ Codigo = "15.01.03-000", Descricao = "Administração de cartão de crédito ou débito e congêneres", SubItem="1501" },
                new DesIfCodigosdeTributacao{ Codigo = "15.01.04-000", Descricao = "Administração de carteira de clientes", SubItem="1501" },
                new DesIfCodigosdeTributacao{ Codigo = "15.01.05-000", Descricao = "Administração de cheques pré-datados e congêneres", SubItem="1501" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.01-000", Descricao = "Abertura de conta-corrente no país", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.02-000", Descricao = "Abertura de contas de investimentos e aplicação no país", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.03-000", Descricao = "Abertura de conta de poupança no país", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.04-000", Descricao = "Abertura de contas em geral no país não abrangidas em outros itens/subitens.", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.05-000", Descricao = "Abertura de conta-corrente no exterior", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.06-000", Descricao = "Abertura de contas de investimentos e aplicação no exterior", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.07-000", Descricao = "Abertura de conta de poupança no exterior", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.08-000", Descricao = "Abertura de contas em geral no exterior não abrangidas em outros itens / subitens.", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.09-000", Descricao = "Manutenção de conta-corrente no país", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.10-000", Descricao = "Manutenção de contas de investimentos e aplicação no país", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.11-000", Descricao = "Manutenção de conta de poupança no país", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.12-000", Descricao = "Manutenção de contas em geral no país não abrangidas em outros itens / subitens.", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.13-000", Descricao = "Manutenção de conta-corrente no exterior", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.14-000", Descricao = "Manutenção de contas de investimentos e aplicação no exterior", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.15-000", Descricao = "Manutenção de conta de poupança no exterior", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.02.16-000", Descricao = "Manutenção de contas em geral no exterior não abrangidas em outros itens / subitens.", SubItem="1502" },
                new DesIfCodigosdeTributacao{ Codigo = "15.03.01-000", Descricao = "Locação de cofres particulares", SubItem="1503" },
                new DesIfCodigosdeTributacao{ Codigo = "15.03.02-000", Descricao = "Manutenção de cofres particulares", SubItem="1503" },
                new DesIfCodigosdeTributacao{ Codigo = "15.03.03-000", Descricao = "Locação de terminais eletrônicos", SubItem="1503" },
                new DesIfCodigosdeTributacao{ Codigo = "15.03.04-000", Descricao = "Manutenção de terminais eletrônicos", SubItem="1503" },
                new DesIfCodigosdeTributacao{ Codigo = "15.03.05-000", Descricao = "Locação de terminais de atendimento", SubItem="1503" },
                new DesIfCodigosdeTributacao{ Codigo = "15.03.06-000", Descricao = "Manutenção de terminais de atendimento", SubItem="1503" },
                new DesIfCodigosdeTributacao{ Codigo = "15.03.07-000", Descricao = "Locação de bens e equipamentos em geral", SubItem="1503" },
                new DesIfCodigosdeTributacao{ Codigo = "15.03.08-000", Descricao = "Manutenção de bens e equipamentos em geral", SubItem="1503" },
                new DesIfCodigosdeTributacao{ Codigo = "15.04.01-000", Descricao = "Fornecimento e emissão de atestado de idoneidade", SubItem="1504" },
                new DesIfCodigosdeTributacao{ Codigo = "15.04.02-000", Descricao = "Fornecimento e emissão de atestado de capacidade financeira e congêneres", SubItem="1504" },
                new DesIfCodigosdeTributacao{ Codigo = "15.04.03-000", Descricao = "Fornecimento e emissão de atestados em geral não abrangidas em outros itens/subitens.", SubItem="1504" },
                new DesIfCodigosdeTributacao{ Codigo = "15.05.01-000", Descricao = "Cadastro, elaboração e Renovação de ficha cadastral e congêneres", SubItem="1505" },
                new DesIfCodigosdeTributacao{ Codigo = "15.05.02-000", Descricao = "Inclusão no cadastro de emitentes de cheques sem fundos-CCF", SubItem="1505" },
                new DesIfCodigosdeTributacao{ Codigo = "15.05.03-000", Descricao = "Exclusão do cadastro de emitentes de cheques sem fundos-CCF", SubItem="1505" },
                new DesIfCodigosdeTributacao{ Codigo = "15.05.04-000", Descricao = "Inclusão no cadastro de outros bancos cadastrais quaisquer", SubItem="1505" },
                new DesIfCodigosdeTributacao{ Codigo = "15.05.05-000", Descricao = "Exclusão do cadastro de outros bancos cadastrais quaisquer", SubItem="1505" },
                new DesIfCodigosdeTributacao{ Codigo = "15.06.01-000", Descricao = "Emissão, reemissão e fornecimento de avisos.", SubItem="1506" },
                new DesIfCodigosdeTributacao{ Codigo = "15.06.02-000", Descricao = "Emissão, reemissão e fornecimento de comprovantes", SubItem="1506" },
                new DesIfCodigosdeTributacao{ Codigo = "15.06.03-000", Descricao = "Emissão, reemissão e fornecimento de documentos em geral", SubItem="1506" },
                new DesIfCodigosdeTributacao{ Codigo = "15.06.04-000", Descricao = "Abono de firmas", SubItem="1506" },
                new DesIfCodigosdeTributacao{ Codigo = "15.06.05-000", Descricao = "Coleta de documentos, bens e valores", SubItem="1506" },
                new DesIfCodigosdeTributacao{ Codigo = "15.06.06-000", Descricao = "Entrega de documentos, bens e valores", SubItem="1506" },
                new DesIfCodigosdeTributacao{ Codigo = "15.06.07-000", Descricao = "Comunicação com outra agência", SubItem="1506" },
                new DesIfCodigosdeTributacao{ Codigo = "15.06.08-000", Descricao = "Comunicação com a administração central", SubItem="1506" },
                new DesIfCodigosdeTributacao{ Codigo = "15.06.09-000", Descricao = "Licenciamento eletrônico de veículos", SubItem="1506" },
                new DesIfCodigosdeTributacao{ Codigo = "15.06.10-000", Descricao = "Transferência de veículos", SubItem="1506" },
                new DesIfCodigosdeTributacao{ Codigo = "15.06.11-000", Descricao = "Agenciamento fiduciário", SubItem="1506" },
                new DesIfCodigosdeTributacao{ Codigo = "15.06.12-000", Descricao = "Agenciamento depositário", SubItem="1506" },
                new DesIfCodigosdeTributacao{ Codigo = "15.06.13-000", Descricao = "Devolução de bens em custódia", SubItem="1506" },
                new DesIfCodigosdeTributacao{ Codigo = "15.06.14-000", Descricao = "Baixa eletrônica de gravame para veículos", SubItem="1506" },
                new DesIfCodigosdeTributacao{ Codigo = "15.07.01-000", Descricao = "Acesso, movimentação, atendimento e consulta a contas em geral por telefone", SubItem="1507" },
                new DesIfCodigosdeTributacao{ Codigo = "15.07.02-000", Descricao = "Acesso, movimentação, atendimento e consulta a contas em geral por fac-símile", SubItem="1507" },
                new DesIfCodigosdeTributacao{ Codigo = "15.07.03-000", Descricao = "Acesso, movimentação, atendimento e consulta a contas em geral via internet", SubItem="1507" },
                new DesIfCodigosdeTributacao{ Codigo = "15.07.04-000", Descricao = "Acesso, movimentação, atendimento e consulta a contas por telex", SubItem="1507" },
                new DesIfCodigosdeTributacao{ Codigo = "15.07.05-000", Descricao = "Acesso, movimentação, atendimento e consulta a contas em geral, por qualquer meio ou processo não abrangidas em outros itens / subitens.", SubItem="1507" },
                new DesIfCodigosdeTributacao{ Codigo = "15.07.06-000", Descricao = "Acesso a terminais de atendimento, inclusive 24 horas", SubItem="1507" },
                new DesIfCodigosdeTributacao{ Codigo = "15.07.07-000", Descricao = "Acesso a outro banco", SubItem="1507" },
                new DesIfCodigosdeTributacao{ Codigo = "15.07.08-000", Descricao = "Acesso à rede compartilhada", SubItem="1507" },
                new DesIfCodigosdeTributacao{ Codigo = "15.07.09-000", Descricao = "Fornecimento de saldo, extrato e demais informações relativas a contas em geral, por qualquer meio ou processo.", SubItem="1507" },
                new DesIfCodigosdeTributacao{ Codigo = "15.07.10-000", Descricao = "Pacote / cesta de serviços bancários", SubItem="1507" },
                new DesIfCodigosdeTributacao{ Codigo = "15.08.01-000", Descricao = "Emissão e reemissão de contrato de crédito", SubItem="1508" },
                new DesIfCodigosdeTributacao{ Codigo = "15.08.02-000", Descricao = "Alteração de contrato de crédito", SubItem="1508" },
                new DesIfCodigosdeTributacao{ Codigo = "15.08.03-000", Descricao = "Cessão de contrato de crédito", SubItem="1508" },
                new DesIfCodigosdeTributacao{ Codigo = "15.08.04-000", Descricao = "Substituição de contrato de crédito", SubItem="1508" },
                new DesIfCodigosdeTributacao{ Codigo = "15.08.05-000", Descricao = "Cancelamento de contrato de crédito", SubItem="1508" },
                new DesIfCodigosdeTributacao{ Codigo = "15.08.06-000", Descricao = "Registro de contrato de crédito", SubItem="1508" },
                new DesIfCodigosdeTributacao{ Codigo = "15.08.07-000", Descricao = "Estudo, análise e avaliação de operações de crédito", SubItem="1508" },
                new DesIfCodigosdeTributacao{ Codigo = "15.08.08-000", Descricao = "Emissão de aval, fiança, anuência e congêneres", SubItem="1508" },
                new DesIfCodigosdeTributacao{ Codigo = "15.08.09-000", Descricao = "Concessão de aval, fiança, anuência e congêneres", SubItem="1508" },
                new DesIfCodigosdeTributacao{ Codigo = "15.08.10-000", Descricao = "Alteração de aval, fiança, anuência e congêneres", SubItem="1508" },
                new DesIfCodigosdeTributacao{ Codigo = "15.08.11-000", Descricao = "Contratação de aval, fiança, anuência e congêneres", SubItem="1508" },
                new DesIfCodigosdeTributacao{ Codigo = "15.08.12-000", Descricao = "Serviços relativos a abertura de crédito não abrangidas em outros itens/subitens, para quaisquer fins.", SubItem="1508" },
                new DesIfCodigosdeTributacao{ Codigo = "15.09.01-000", Descricao = "Arrendamento mercantil (leasing) de quaisquer bens, inclusive cessão de direitos e obrigações", SubItem="1509" },
                new DesIfCodigosdeTributacao{ Codigo = "15.09.02-000", Descricao = "Substituição de garantia", SubItem="1509" },
                new DesIfCodigosdeTributacao{ Codigo = "15.09.03-000", Descricao = "Alteração de contrato de leasing", SubItem="1509" },
                new DesIfCodigosdeTributacao{ Codigo = "15.09.04-000", Descricao = "Cancelamento de contrato de leasing", SubItem="1509" },
                new DesIfCodigosdeTributacao{ Codigo = "15.09.05-000", Descricao = "Registro de contrato de leasing", SubItem="1509" },
                new DesIfCodigosdeTributacao{ Codigo = "15.09.06-000", Descricao = "Demais serviços relacionados ao arrendamento mercantil (leasing)", SubItem="1509" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.01-000", Descricao = "Serviços relacionados a cobranças e recebimentos em geral de títulos quaisquer efetuados por qualquer meio", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.02-000", Descricao = "Serviços relacionados a cobranças e recebimentos de contas em geral efetuados por qualquer meio", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.03-000", Descricao = "Serviços relacionados a cobranças e recebimentos de carnês em geral efetuados por qualquer meio", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.04-000", Descricao = "Serviços relacionados a cobranças e recebimentos de câmbio em geral efetuados por qualquer meio", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.05-000", Descricao = "Serviços relacionados a recebimentos de tributos em geral efetuados por qualquer meio", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.06-000", Descricao = "Serviços relacionados a cobranças e recebimentos por conta de terceiros em geral efetuados por qualquer meio", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.07-000", Descricao = "Serviços relacionados a pagamentos em geral de títulos quaisquer efetuados por qualquer meio", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.08-000", Descricao = "Serviços relacionados a pagamentos de contas em geral efetuados por qualquer meio", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.09-000", Descricao = "Serviços relacionados a pagamentos de carnês em geral efetuados por qualquer meio", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.10-000", Descricao = "Serviços relacionados a pagamentos de câmbio em geral efetuados por qualquer meio", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.11-000", Descricao = "Serviços relacionados a pagamentos de tributos em geral efetuados por qualquer meio", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.12-000", Descricao = "Serviços relacionados a pagamentos por conta de terceiros em geral efetuados por qualquer meio", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.13-000", Descricao = "Fornecimento de posição de cobrança", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.14-000", Descricao = "Fornecimento de posição de recebimento", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.15-000", Descricao = "Fornecimento de posição de pagamento", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.16-000", Descricao = "Emissão de carnês", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.17-000", Descricao = "Emissão de fichas de compensação", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.10.18-000", Descricao = "Emissão de impressos e documentos em geral", SubItem="1510" },
                new DesIfCodigosdeTributacao{ Codigo = "15.11.01-000", Descricao = "Devolução de títulos", SubItem="1511" },
                new DesIfCodigosdeTributacao{ Codigo = "15.11.02-000", Descricao = "Protesto de títulos", SubItem="1511" },
                new DesIfCodigosdeTributacao{ Codigo = "15.11.03-000", Descricao = "Sustação de protesto", SubItem="1511" },
                new DesIfCodigosdeTributacao{ Codigo = "15.11.04-000", Descricao = "Manutenção de títulos", SubItem="1511" },
                new DesIfCodigosdeTributacao{ Codigo = "15.11.05-000", Descricao = "Reapresentação de títulos", SubItem="1511" },
                new DesIfCodigosdeTributacao{ Codigo = "15.11.06-000", Descricao = "Demais serviços relacionados a títulos em cobrança", SubItem="1511" },
                new DesIfCodigosdeTributacao{ Codigo = "15.12.01-000", Descricao = "Custódia em geral, inclusive de títulos e valores mobiliários", SubItem="1512" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.01-000", Descricao = "Edição de contrato de câmbio", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.02-000", Descricao = "Alteração de contrato de câmbio", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.03-000", Descricao = "Prorrogação de contrato de câmbio", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.04-000", Descricao = "Cancelamento de contrato de câmbio", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.05-000", Descricao = "Baixa de contrato de câmbio", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.06-000", Descricao = "Emissão de registro de exportação", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.07-000", Descricao = "Emissão de registro de crédito", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.08-000", Descricao = "Cobrança no exterior", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.09-000", Descricao = "Depósito no exterior", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.10-000", Descricao = "Emissão e fornecimento de cheques de viagem", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.11-000", Descricao = "Cancelamento de cheques de viagem", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.12-000", Descricao = "Fornecimento de carta de crédito de importação", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.13-000", Descricao = "Transferência de carta de crédito de importação", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.14-000", Descricao = "Cancelamento de carta de crédito de importação", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.15-000", Descricao = "Demais serviços relativos à carta de crédito de importação", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.16-000", Descricao = "Fornecimento de carta de crédito de exportação", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.17-000", Descricao = "Transferência de carta de crédito de exportação", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.18-000", Descricao = "Cancelamento de carta de crédito de exportação", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.19-000", Descricao = "Demais serviços relativos à carta de crédito de exportação", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.20-000", Descricao = "Serviços relativos a garantias recebidas", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.21-000", Descricao = "Envio de mensagens em geral relacionadas a operações de câmbio", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.22-000", Descricao = "Recebimento de mensagens em geral relacionadas a operações de câmbio", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.13.23-000", Descricao = "Demais serviços relacionados à operação de câmbio", SubItem="1513" },
                new DesIfCodigosdeTributacao{ Codigo = "15.14.01-000", Descricao = "Fornecimento, emissão e reemissão de cartão magnético", SubItem="1514" },
                new DesIfCodigosdeTributacao{ Codigo = "15.14.02-000", Descricao = "Renovação de cartão magnético", SubItem="1514" },
                new DesIfCodigosdeTributacao{ Codigo = "15.14.03-000", Descricao = "Manutenção de cartão magnético", SubItem="1514" },
                new DesIfCodigosdeTributacao{ Codigo = "15.14.04-000", Descricao = "Fornecimento, emissão e reemissão de cartão de crédito", SubItem="1514" },
                new DesIfCodigosdeTributacao{ Codigo = "15.14.05-000", Descricao = "Renovação de cartão de crédito", SubItem="1514" },
                new DesIfCodigosdeTributacao{ Codigo = "15.14.06-000", Descricao = "Manutenção de cartão de crédito", SubItem="1514" },
                new DesIfCodigosdeTributacao{ Codigo = "15.14.07-000", Descricao = "Fornecimento, emissão e reemissão de cartão de débito", SubItem="1514" },
                new DesIfCodigosdeTributacao{ Codigo = "15.14.08-000", Descricao = "Renovação de cartão de débito", SubItem="1514" },
                new DesIfCodigosdeTributacao{ Codigo = "15.14.09-000", Descricao = "Manutenção de cartão de débito", SubItem="1514" },
                new DesIfCodigosdeTributacao{ Codigo = "15.14.10-000", Descricao = "Fornecimento, emissão e reemissão de cartão salário", SubItem="1514" },
                new DesIfCodigosdeTributacao{ Codigo = "15.14.11-000", Descricao = "Renovação de cartão salário", SubItem="1514" },
                new DesIfCodigosdeTributacao{ Codigo = "15.14.12-000", Descricao = "Manutenção de cartão salário", SubItem="1514" },
                new DesIfCodigosdeTributacao{ Codigo = "15.14.13-000", Descricao = "Fornecimento, emissão e reemissão de cartões congêneres", SubItem="1514" },
                new DesIfCodigosdeTributacao{ Codigo = "15.14.14-000", Descricao = "Renovação de cartões congêneres", SubItem="1514" },
                new DesIfCodigosdeTributacao{ Codigo = "15.14.15-000", Descricao = "Manutenção de cartões congêneres", SubItem="1514" },
                new DesIfCodigosdeTributacao{ Codigo = "15.15.01-000", Descricao = "Compensação de cheques", SubItem="1515" },
                new DesIfCodigosdeTributacao{ Codigo = "15.15.02-000", Descricao = "Compensação de títulos quaisquer", SubItem="1515" },
                new DesIfCodigosdeTributacao{ Codigo = "15.15.03-000", Descricao = "Serviços relacionados a depósito, inclusive depósito identificado", SubItem="1515" },
                new DesIfCodigosdeTributacao{ Codigo = "15.15.04-000", Descricao = "Serviços relacionados a saque de contas quaisquer, por qualquer meio ou processo.", SubItem="1515" },
                new DesIfCodigosdeTributacao{ Codigo = "15.16.01-000", Descricao = "Emissão / reemissão de ordens de pagamento, ordens de crédito e similares, por qualquer meio ou processo", SubItem="1516" },
                new DesIfCodigosdeTributacao{ Codigo = "15.16.02-000", Descricao = "Liquidação de ordens de pagamento, ordens de crédito e similares, por qualquer meio ou processo", SubItem="1516" },
                new DesIfCodigosdeTributacao{ Codigo = "15.16.03-000", Descricao = "Alteração de ordens de pagamento, ordens de crédito e similares, por qualquer meio ou processo", SubItem="1516" },
                new DesIfCodigosdeTributacao{ Codigo = "15.16.04-000", Descricao = "Cancelamento de ordens de pagamento, ordens de crédito e similares, por qualquer meio ou processo", SubItem="1516" },
                new DesIfCodigosdeTributacao{ Codigo = "15.16.05-000", Descricao = "Baixa de ordens de pagamento, ordens de crédito e similares, por qualquer meio ou processo", SubItem="1516" },
                new DesIfCodigosdeTributacao{ Codigo = "15.16.06-000", Descricao = "Serviços relacionados à transferência de valores, dados, fundos, pagamentos e similares, inclusive entre contas em geral", SubItem="1516" },
                new DesIfCodigosdeTributacao{ Codigo = "15.17.01-000", Descricao = "Emissão de cheques quaisquer, avulso ou por talão", SubItem="1517" },
                new DesIfCodigosdeTributacao{ Codigo = "15.17.02-000", Descricao = "Fornecimento de cheques quaisquer, avulso ou por talão", SubItem="1517" },
                new DesIfCodigosdeTributacao{ Codigo = "15.17.03-000", Descricao = "Devolução de cheques quaisquer, avulso ou por talão", SubItem="1517" },
                new DesIfCodigosdeTributacao{ Codigo = "15.17.04-000", Descricao = "Sustação de cheques quaisquer, avulso ou por talão", SubItem="1517" },
                new DesIfCodigosdeTributacao{ Codigo = "15.17.05-000", Descricao = "Cancelamento de cheques quaisquer, avulso ou por talão", SubItem="1517" },
                new DesIfCodigosdeTributacao{ Codigo = "15.17.06-000", Descricao = "Oposição de cheques quaisquer, avulso ou por talão", SubItem="1517" },
                new DesIfCodigosdeTributacao{ Codigo = "15.18.01-000", Descricao = "Avaliação de imóvel", SubItem="1518" },
                new DesIfCodigosdeTributacao{ Codigo = "15.18.02-000", Descricao = "Avaliação de obra", SubItem="1518" },
                new DesIfCodigosdeTributacao{ Codigo = "15.18.03-000", Descricao = "Vistoria de imóvel", SubItem="1518" },
                new DesIfCodigosdeTributacao{ Codigo = "15.18.04-000", Descricao = "Vistoria de obra", SubItem="1518" },
                new DesIfCodigosdeTributacao{ Codigo = "15.18.05-000", Descricao = "Análise técnica relacionada ao crédito imobiliário", SubItem="1518" },
                new DesIfCodigosdeTributacao{ Codigo = "15.18.06-000", Descricao = "Análise jurídica relacionada ao crédito imobiliário", SubItem="1518" },
                new DesIfCodigosdeTributacao{ Codigo = "15.18.07-000", Descricao = "Emissão / reemissão de contrato de crédito imobiliário", SubItem="1518" },
                new DesIfCodigosdeTributacao{ Codigo = "15.18.08-000", Descricao = "Alteração de contrato de crédito imobiliário", SubItem="1518" },
                new DesIfCodigosdeTributacao{ Codigo = "15.18.09-000", Descricao = "Transferência de contrato de crédito imobiliário", SubItem="1518" },
                new DesIfCodigosdeTributacao{ Codigo = "15.18.10-000", Descricao = "Renegociação de contrato de crédito imobiliário", SubItem="1518" },
                new DesIfCodigosdeTributacao{ Codigo = "15.18.11-000", Descricao = "Emissão / reemissão de termo de quitação", SubItem="1518" },
                new DesIfCodigosdeTributacao{ Codigo = "15.18.12-000", Descricao = "Outros serviços relacionados ao crédito imobiliário", SubItem="1518" },
                new DesIfCodigosdeTributacao{ Codigo = "17.01.01-000", Descricao = "Assessoria de qualquer natureza", SubItem="1701" },
                new DesIfCodigosdeTributacao{ Codigo = "17.01.02-000", Descricao = "Consultoria de qualquer natureza", SubItem="1701" },
                new DesIfCodigosdeTributacao{ Codigo = "17.01.03-000", Descricao = "Análise, exame, fornecimento de dados e informações de qualquer natureza", SubItem="1701" },
                new DesIfCodigosdeTributacao{ Codigo = "17.02.01-000", Descricao = "Serviços de expediente", SubItem="1702" },
                new DesIfCodigosdeTributacao{ Codigo = "17.02.02-000", Descricao = "Serviços de apoio e infra-estrutura administrativa e congêneres", SubItem="1702" },
                new DesIfCodigosdeTributacao{ Codigo = "17.03.01-000", Descricao = "Serviços de planejamento, coordenação, programação ou organização técnica", SubItem="1703" },
                new DesIfCodigosdeTributacao{ Codigo = "17.03.02-000", Descricao = "Serviços de planejamento, coordenação, programação ou organização financeira", SubItem="1703" },
                new DesIfCodigosdeTributacao{ Codigo = "17.03.03-000", Descricao = "Serviços de planejamento, coordenação, programação ou organização administrativa", SubItem="1703" },
                new DesIfCodigosdeTributacao{ Codigo = "17.05.01-000", Descricao = "Fornecimento de mão-de-obra, em caráter temporário ou permanente", SubItem="1705" },
                new DesIfCodigosdeTributacao{ Codigo = "17.06.01-000", Descricao = "Propaganda e publicidade, inclusive promoção de vendas, planejamento de campanhas ou sistemas de publicidade, elaboração de desenhos, textos e demais materiais publicitários.", SubItem="1706" },
                new DesIfCodigosdeTributacao{ Codigo = "17.09.01-000", Descricao = "Serviços de perícias", SubItem="1709" },
                new DesIfCodigosdeTributacao{ Codigo = "17.09.02-000", Descricao = "Serviços de laudos", SubItem="1709" },
                new DesIfCodigosdeTributacao{ Codigo = "17.09.03-000", Descricao = "Serviços de exames técnicos", SubItem="1709" },
                new DesIfCodigosdeTributacao{ Codigo = "17.09.04-000", Descricao = "Serviços de análises técnicas", SubItem="1709" },
                new DesIfCodigosdeTributacao{ Codigo = "17.12.01-000", Descricao = "Administração em geral de bens e negócios de terceiros", SubItem="1712" },
                new DesIfCodigosdeTributacao{ Codigo = "17.13.01-000", Descricao = "Leilão e congêneres", SubItem="1713" },
                new DesIfCodigosdeTributacao{ Codigo = "17.16.01-000", Descricao = "Auditoria", SubItem="1716" },
                new DesIfCodigosdeTributacao{ Codigo = "17.19.01-000", Descricao = "Contabilidade, inclusive serviços técnicos e auxiliares", SubItem="1719" },
                new DesIfCodigosdeTributacao{ Codigo = "17.20.01-000", Descricao = "Consultoria econômica", SubItem="1720" },
                new DesIfCodigosdeTributacao{ Codigo = "17.20.02-000", Descricao = "Assessoria econômica", SubItem="1720" },
                new DesIfCodigosdeTributacao{ Codigo = "17.20.03-000", Descricao = "Consultoria financeira", SubItem="1720" },
                new DesIfCodigosdeTributacao{ Codigo = "17.20.04-000", Descricao = "Assessoria financeira", SubItem="1720" },
                new DesIfCodigosdeTributacao{ Codigo = "18.01.01-000", Descricao = "Serviços de regulação de sinistros vinculados a contratos de seguros", SubItem="1801" },
                new DesIfCodigosdeTributacao{ Codigo = "18.01.02-000", Descricao = "Serviços de inspeção e avaliação de riscos para cobertura de contratos de seguros", SubItem="1801" },
                new DesIfCodigosdeTributacao{ Codigo = "18.01.03-000", Descricao = "Serviços de prevenção e gerência de riscos seguráveis e congêneres.", SubItem="1801" },
                new DesIfCodigosdeTributacao{ Codigo = "19.01.01-000", Descricao = "Serviços de distribuição de bilhetes e demais produtos de loteria, cartões, pules ou cupons de apostas, sorteios, prêmios, inclusive os decorrentes de títulos de capitalização e congêneres", SubItem="1901" },
                new DesIfCodigosdeTributacao{ Codigo = "19.01.02-000", Descricao = "Serviços de vendas de bilhetes e demais produtos de loteria, cartões, pules ou cupons de apostas, sorteios, prêmios, inclusive os decorrentes de títulos de capitalização e congêneres", SubItem="1901" },
                new DesIfCodigosdeTributacao{ Codigo = "19.01.03-000", Descricao = "Serviços de distribuição de bilhetes e demais produtos de bingos.", SubItem="1901" },
                new DesIfCodigosdeTributacao{ Codigo = "19.01.04-000", Descricao = "Serviços de vendas de bilhetes e demais produtos de bingos.", SubItem="1901" },
                new DesIfCodigosdeTributacao{ Codigo = "26.01.01-000", Descricao = "Serviços de coleta de bens ou valores", SubItem="2601" },
                new DesIfCodigosdeTributacao{ Codigo = "26.01.02-000", Descricao = "Serviços de remessa de bens ou valores", SubItem="2601" },
                new DesIfCodigosdeTributacao{ Codigo = "26.01.03-000", Descricao = "Serviços de entrega de bens ou valores", SubItem="2601" },
                new DesIfCodigosdeTributacao{ Codigo = "26.01.04-000", Descricao = "Serviços de courrier e congêneres", SubItem="2601" },
                new DesIfCodigosdeTributacao{ Codigo = "28.01.01-000", Descricao = "Serviços de avaliação de bens e serviços de qualquer natureza", SubItem="2801" }
            };
            // The list is typed as TableAdapter so it can be assigned to the base InicialValues,
            // from which the base class does the seeding.
            InicialValues = codigosDeTributacaoInss;
        }
        #endregion
        /// <summary>
        /// Queries rows whose Codigo column matches the current Codigo and throws if any of them
        /// has a different Id. Example: updating row Id 7 to "15.01.01-000" passes when only row 7
        /// holds that code, and throws when row 12 also holds it.
        /// </summary>
        private void ValidateDuplicatedFields()
        {
            // The in-memory test repeats the code comparison using C#'s ordinal, case-sensitive
            // string equality, so only rows whose code matches character for character count as
            // duplicates.
            var existsCodigo = DBTaxOne.GetAll<DesIfCodigosdeTributacao>(
                   new KeyValuePair<string, object>(DesIfCodigosdeTributacao.FieldsName.Codigo, Codigo)).Exists(c => (c.Id != Id && c.Codigo == Codigo));

            if (existsCodigo)
            {
                // A plain Exception carrying the conflicting code in its message; callers cannot
                // tell it apart by type from other failures raised during add or update.
                throw new Exception($"Não pode haver códigos duplicados. Código - [{Codigo}].");
            }

        }
        /// <summary>
        /// Child rows shared by the event handlers: filled by LoadDmedMovimento, stamped and saved
        /// after add or update, marked deleted on remove. It is publicly settable, so callers can
        /// supply the lines to save with a new or updated record; the after-add handler turns a
        /// null here into an empty list.
        /// </summary>
        public List<DesIfAliquotaIss> desIfAliquotaIss { get; set; }
    }
}
