/*
 * Models an AtividadeDime table row that holds an activity code and its description, backed by two
 * TableAdapterField objects that the string properties read and write. The default constructor
 * passes the table name to the TableAdapter base, sets InicialValue and subscribes a handler to
 * OnBeforeLoadValues. When that event fires, the handler assigns a fixed list of eleven
 * code/description rows to InicialValues. The copy constructor runs the default constructor first
 * and then calls CopyBy with the source instance.
 */
using Obberel.DI;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace GaldeZa.DI.DIME.Settings.Dominio
{
    public class AtividadeDime : TableAdapter
    {
        #region Definition
        /// <summary>
        /// The table name given to the base constructor, which is the same text as the class name.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "AtividadeDime";
        }

        /// <summary>
        /// The names here and in FieldsDescription hold the same text, so each field's column name
        /// and description are identical.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string CodAtividade = "CodAtividade";
            public static readonly string Descricao = "Descricao";
        }

        public struct FieldsDescription
        {
            public static readonly string CodAtividade = "CodAtividade";
            public static readonly string Descricao = "Descricao";
        }
        #endregion

        #region Fields
        /// <summary>
        /// The code column is declared with DbType.String and the argument 20. The stored codes are
        /// zero-padded strings such as "001".
        /// </summary>
        private readonly TableAdapterField _CodAtividade = new TableAdapterField(FieldsName.CodAtividade, FieldsDescription.CodAtividade, DbType.String, 20, "", true, false);
        /// <summary>
        /// Uses the shorter overload, which takes only a name, a description and 300, unlike the
        /// code field, which also passes a type and flags.
        /// </summary>
        private readonly TableAdapterField _Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 300);
        #endregion

        #region Contructors
        public AtividadeDime()
            : base(Definition.TableName, false)
        {
            InicialValue = true;
            OnBeforeLoadValues += AtividadeDime_OnBeforeLoadValues;
        }

        /// <summary>
        /// Chaining to this() sets InicialValue and subscribes the handler before CopyBy takes the
        /// values of the given instance.
        /// </summary>
        public AtividadeDime(AtividadeDime atividadeDime)
            : this()
        {
            CopyBy(atividadeDime);
        }
        #endregion

        #region Propertys
        public string CodAtividade
        {
            // Reads the field through GetString; the setter stores the string directly in Value.
            get { return _CodAtividade.GetString(); }
            set { _CodAtividade.Value = value; }
        }

        public string Descricao
        {
            get { return _Descricao.GetString(); }
            set { _Descricao.Value = value; }
        }
        #endregion

        #region Events
        /// <summary>
        /// Builds a new list each time it runs, replacing any earlier InicialValues; each row is a
        /// fresh AtividadeDime filled through its properties.
        /// </summary>
        private void AtividadeDime_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            InicialValues = new List<TableAdapter>()
            {
                new AtividadeDime()
                {
                    // Codes run from 001 to 008, then 501, 502 and 901; because they are strings,
                    // they keep their leading zeros.
                    CodAtividade = "001",
                    Descricao = "Declarante prestador de serviços de transportes"
                },
                new AtividadeDime()
                {
                    CodAtividade = "002",
                    Descricao = "Declarante prestador de serviços de telecomunicações"
                },
                new AtividadeDime()
                {
                    CodAtividade = "003",
                    Descricao = "Declarante fornecedor de energia elétrica por demanda contratada"
                },
                new AtividadeDime()
                {
                    CodAtividade = "004",
                    Descricao = "Declarante distribuidor de energia elétrica a consumidor pessoa física ou jurídica"
                },
                new AtividadeDime()
                {
                    CodAtividade = "005",
                    Descricao = "Declarante for fornecedor de gás natural"
                },
                new AtividadeDime()
                {
                    CodAtividade = "006",
                    Descricao = "Declarante for empresa que opere com o marketing direto"
                },
                new AtividadeDime()
                {
                    CodAtividade = "007",
                    Descricao = "Declarante for depósito ou centro de distribuição ou efetuar a entrega de mercadoria vendida por outro estabelecimento do mesmo titular"
                },
                new AtividadeDime()
                {
                    CodAtividade = "008",
                    Descricao = "declarante for fornecedor de alimentos preparados"
                },
                new AtividadeDime()
                {
                    CodAtividade = "501",
                    Descricao = "Declarante for detentor de TTD de obrigação acessória autorizando a remessa de mercadorias ao varejo ou pronta entrega através de Central Integrada de Distribuição"
                },
                new AtividadeDime()
                {
                    CodAtividade = "502",
                    Descricao = "Declarante for detentor de TTD de obrigação acessória autorizando que nas operações de venda utilize demonstrativo auxiliar especifico para escrituração do Livro de Saídas" },
                new AtividadeDime()
                {
                    CodAtividade = "901",
                    Descricao = "Declarante tiver que informar o percentual do valor adicionado atribuído a cada município",
                }
            };
        }
        #endregion
    }
}
