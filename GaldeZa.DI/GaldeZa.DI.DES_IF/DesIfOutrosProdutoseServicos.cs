/*
 * Keeps a catalogue of other products and services in the DesIfOutrosProdutoseServicos table,
 * mapping each row's code, service name, description and complementary-description flag to typed
 * properties. The constructor wires the base class's events. Before values load, it seeds a fixed
 * catalogue if the table is empty. Before an add or update, it rejects a code already used by
 * another row. After a select, it loads every row sharing the current Codigo into the
 * desIfOutrosProdutoseServicos list. After an add or update that list is given the current Codigo
 * and saved, and after a remove it is marked simRemove and saved, so the list is the state all the
 * handlers share.
 */
using Obberel.Framework;
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.Dominio.DB;
using Obberel.DI;

namespace GaldeZa.DI.DES_IF
{
    public class DesIfOutrosProdutoseServicos : TableAdapter
    {
        /// <summary>
        /// Rows that share this record's Codigo, as read by LoadDmedMovimento; the after-add,
        /// after-update and after-remove handlers all write this list back through SaveLines, so
        /// whatever it holds at that moment is what gets saved.
        /// </summary>
        public List<DesIfOutrosProdutoseServicos> desIfOutrosProdutoseServicos { get; set; }

        public struct Definition
        {
            public static readonly string TableName = "DesIfOutrosProdutoseServicos";
        }

        /// <summary>
        /// Column names as stored in the table, used both to build the fields and as the filter key
        /// in the Codigo queries.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Codigo = "Codigo";
            public static readonly string Servico = "Servico";
            public static readonly string Descricao = "Descricao";
            public static readonly string DescricaoComplementar = "DescricaoComplementar";
        }

        /// <summary>
        /// Display captions for the columns; the caption for DescricaoComplementar marks it as the
        /// flag for whether a complementary description is mandatory.
        /// </summary>
        public struct FieldsDefinition
        {
            public static readonly string Id = "Id";
            public static readonly string Codigo = "Código";
            public static readonly string Servico = "Serviço";
            public static readonly string Descricao = "Descrição";
            public static readonly string DescricaoComplementar = "Obrigatoriedade Desc. Complementar";
        }

        /// <summary>
        /// Id is the only field built with the longer argument list; the three text columns pass a
        /// number instead of a DbType, and DescricaoComplementar holds the one-character values "0"
        /// or "1" used in the seed list.
        /// </summary>
        private readonly TableAdapterField
              m_Id = new TableAdapterField(FieldsName.Id, FieldsDefinition.Id, DbType.Int32, 11, 0, true, true)
            , m_Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDefinition.Codigo, 20)
            , m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDefinition.Descricao, 4000)
            , m_Servico = new TableAdapterField(FieldsName.Servico, FieldsDefinition.Servico, 4000)
            , m_DescricaoComplementar = new TableAdapterField(FieldsName.DescricaoComplementar, FieldsDefinition.DescricaoComplementar, 1);

        public DesIfOutrosProdutoseServicos() : base(Definition.TableName, false)
        {
            // Set together with the OnBeforeLoadValues subscription below, whose handler provides
            // the InicialValues list that seeds the table.
            InicialValue = true;
            // Starts the child list empty, so the after-remove handler's IsEmpty check has a list
            // to test even before any select has run.
            desIfOutrosProdutoseServicos = new List<DesIfOutrosProdutoseServicos>();
            // The handler named with OnAfterCreate is attached to OnBeforeLoadValues; it is the
            // one that seeds the catalogue, and it runs before values load.
            OnBeforeLoadValues += DesIfOutrosProdutoseServicos_OnAfterCreate;
            // Add and update both run ValidateDuplicatedFields, so a duplicate Codigo throws from
            // inside the before-add or before-update event.
            OnBeforeAdd += DesIfOutrosProdutoseServicos_OnBeforeAdd;
            OnBeforeUpdate += DesIfOutrosProdutoseServicos_OnBeforeUpdate;
			// After a delete, the rows sharing this Codigo are loaded if the list is empty, then
			// saved with the simRemove state.
			OnAfterRemove += DesIfPeriodo_OnAfterRemove;
            OnAfterSelect += DesIfPeriodo_OnAfterSelect;
            OnAfterAdd += DesIfPeriodo_OnAfterAdd;
            // Update reuses the after-add handler, so the child list is resynchronised to the
            // current Codigo after either kind of save.
            OnAfterUpdate += DesIfPeriodo_OnAfterAdd;
        }

        /// <summary>
        /// Runs after both add and update. It recreates a null list and drops any entry whose Id
        /// matches this record, which a Codigo query would also return. It then stamps the current
        /// Codigo on every remaining entry and saves them. Example: with entries of Id 3 and 7 and
        /// this record at Id 7, only Id 3 remains; it takes this record's Codigo, and SaveLines
        /// receives that one entry.
        /// </summary>
        private void DesIfPeriodo_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            if (desIfOutrosProdutoseServicos == null)
                desIfOutrosProdutoseServicos = new List<DesIfOutrosProdutoseServicos>();

            desIfOutrosProdutoseServicos.RemoveAll(c => c.Id == Id);

            desIfOutrosProdutoseServicos.ForEach(c =>
            {
                // Assigned after the RemoveAll, so a Codigo changed on this record in this save
                // carries over to rows that were loaded under the old code.
                c.Codigo = Codigo;
            });

            SaveLines(desIfOutrosProdutoseServicos);
        }

        /// <summary>
        /// Refreshes the child list whenever a record is selected, so it reflects the rows stored
        /// under the Codigo just read.
        /// </summary>
        private void DesIfPeriodo_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            LoadDmedMovimento();
        }

        /// <summary>
        /// Loads the rows for this Codigo only when the list is empty, so a list already filled by
        /// a select is reused as is; every entry is then marked simRemove and handed to SaveLines.
        /// </summary>
        private void DesIfPeriodo_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            if (desIfOutrosProdutoseServicos.IsEmpty())
                LoadDmedMovimento();

			desIfOutrosProdutoseServicos.SetState(Obberel.DI.eState.simRemove);
			SaveLines(desIfOutrosProdutoseServicos);
		}

		/// <summary>
		/// Replaces the child list with every stored row whose Codigo equals this record's, using
		/// the Codigo column name as the filter key. The result includes this record itself when it
		/// is stored, which is why the after-add handler removes it by Id before saving.
		/// </summary>
		public void LoadDmedMovimento()
        {
            desIfOutrosProdutoseServicos = DBTaxOne.GetAll<DesIfOutrosProdutoseServicos>(new KeyValuePair<string, object>(FieldsName.Codigo, Codigo));         
        }

        /// <summary>
        /// Same check as before add, so editing a row cannot move it onto a code held by another
        /// row.
        /// </summary>
        private void DesIfOutrosProdutoseServicos_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            ValidateDuplicatedFields();
        }

        private void DesIfOutrosProdutoseServicos_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            ValidateDuplicatedFields();
        }

        /// <summary>
        /// Seeds the catalogue before values load. It reads all stored rows and returns at once if
        /// there is at least one, so the seed list is supplied only while the table has no rows and
        /// existing rows are not touched here.
        /// </summary>
        private void DesIfOutrosProdutoseServicos_OnAfterCreate(object sender, TableAdapterEventArgs e)
        {
            var registros = DBTaxOne.GetAll<DesIfOutrosProdutoseServicos>();
            if (registros.Count > 0)
                return;

            registros.ForEach(c => c.Remove());

            // Fixed catalogue grouped by leading digits (51xx, 52xx, 53xx, 54xx, 55xx, 56xx, then
            // the single codes 5701, 5801, 5901, 6001, 6101 and 9001). Each entry carries its
            // code, service name, description and a DescricaoComplementar flag, which is "1" only
            // for 5110, 5206, 5515, 5605, 6101 and 9001 and "0" elsewhere. No entry sets Id, and
            // each Codigo appears once, as the duplicate check requires for rows added through
            // this class.
            InicialValues = new List<TableAdapter>
            {
                new DesIfOutrosProdutoseServicos() { Codigo = "5101" , Servico = "Agenciamento / intermediação em operações de crédito", Descricao = @"Prestação de serviços de agenciamento / intermediação nas operações de repasse de linhas de crédito com recursos internos ou externos", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5102" , Servico = "Agenciamento / intermediação em operações de câmbio", Descricao = "Prestação de serviços de agenciamento / intermediação nas operações de câmbio", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5103" , Servico = "Agenciamento / intermediação na venda de seguros", Descricao = "Prestação de serviços de agenciamento / intermediação na venda de seguros para terceiros (empresas ligadas ou não)", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5104" , Servico = "Agenciamento / intermediação na venda de serviços de turismo", Descricao = "Prestação de serviços de agenciamento / intermediação na venda de turismo para terceiros (empresas ligadas ou não)", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5105" , Servico = "Agenciamento / intermediação na venda de cartões de crédito", Descricao = "Prestação de serviços de agenciamento / intermediação na venda de cartões de crédito para terceiros (empresas ligadas ou não)", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5106" , Servico = "Agenciamento / intermediação na venda de títulos de capitalização", Descricao = "Prestação de serviços de agenciamento na venda de títulos de capitalização para terceiros (empresas ligadas ou não)", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5107" , Servico = "Agenciamento / intermediação na venda de planos de saúde", Descricao = "Prestação de serviços de agenciamento / intermediação na venda de planos de saúde para terceiros (empresas ligadas ou não)", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5108" , Servico = "Agenciamento / intermediação na venda de arrendamento mercantil -leasing", Descricao = "Prestação de serviços de agenciamento / intermediação na venda de arrendamento mercantil - “leasing” para terceiros (empresas ligadas ou não)", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5109" , Servico = "Agenciamento / intermediação na venda de planos de previdência privada", Descricao = "Prestação de serviços de agenciamento / intermediação na venda de planos de previdência privada para terceiros (empresas ligadas ou não)", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5110" , Servico = "Agenciamento / intermediação de programas", Descricao = "Prestação de serviços de agenciamento / intermediação de programas diversos promovidos por terceiros (empresas ligadas ou não), tais como programas de milhagem de cartões", DescricaoComplementar = "1"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5111" , Servico = "Agenciamento / intermediação em geral", Descricao = "Prestação de serviços de agenciamento / intermediação para terceiros não especificados nos itens anteriores", DescricaoComplementar = "0"},

                new DesIfOutrosProdutoseServicos() { Codigo = "5201" , Servico = "Intermediação de contratos na BM&F", Descricao = "Prestação de serviços de intermediação de contratos na Bolsa de Mercadorias e Futuros", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5202" , Servico = "Intermediação de títulos", Descricao = "Prestação de serviços de intermediação de títulos", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5203" , Servico = "Intermediação na venda de cotas de fundos e clubes de investimento", Descricao = "Prestação de serviços de intermediação na venda de cotas de fundos e clubes de investimento", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5204" , Servico = "Intermediação na compra e venda de ações", Descricao = "Prestação de serviços de intermediação na compra e venda de ações", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5205" , Servico = "Intermediação de bens imóveis", Descricao = "Prestação de serviços de intermediação na venda de bens imóveis", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5206" , Servico = "Intermediação de bens", Descricao = "Prestação de serviços de Intermediação de bens não especificados nos itens anteriores", DescricaoComplementar = "1"},

                new DesIfOutrosProdutoseServicos() { Codigo = "5301" , Servico = "Colocação de títulos e valores mobiliários", Descricao = "Prestação de serviços de colocação de títulos e valores mobiliários no mercado para companhias abertas", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5302" , Servico = "Colocação de cotas de fundos e clubes de investimento", Descricao = "Prestação de serviços de colocação no mercado de cotas de fundos e clubes de investimento", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5303" , Servico = "Distribuição de títulos e valores mobiliários", Descricao = "Prestação de serviços de distribuição de títulos e valores mobiliários no mercado para companhias abertas", DescricaoComplementar = "0"},

                new DesIfOutrosProdutoseServicos() { Codigo = "5401" , Servico = "Corretagem de câmbio", Descricao = "Prestação de serviços de corretagem de câmbio", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5402" , Servico = "Corretagem de operações em Bolsas", Descricao = "Prestação de serviços de corretagem de operações em Bolsas", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5403" , Servico = "Corretagem de bens", Descricao = "Prestação de serviços de corretagem no mercado de capitais", DescricaoComplementar = "0"},

                new DesIfOutrosProdutoseServicos() { Codigo = "5501" , Servico = "Administração de programas oficiais (PROAGRO, p.ex.)", Descricao = "Prestação de serviços de administração de Programas voltados para a constituição de fundos para o financiamento de setores e atividades específicas.", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5502" , Servico = "Administração de loterias", Descricao = "Prestação de serviços de administração de loterias", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5503" , Servico = "Administração de Sociedades de Investimento", Descricao = "Prestação de serviços de administração de Sociedades de Investimento", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5504" , Servico = "Administração de consórcios", Descricao = "Prestação de serviços de administração de Consórcios", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5505" , Servico = "Administração de dívidas do setor público", Descricao = "Prestação de serviços de administração de dívidas das várias esferas de Governo e de órgãos governamentais", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5506" , Servico = "Administração de fundos e programas – Setor Público", Descricao = "Prestação de serviços de administração de fundos e programas do Setor Público, cujos recursos são oriundos de fundos públicos.", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5507" , Servico = "Administração de fundos e programas – Setor Privado", Descricao = "Prestação de serviços de administração de fundos e programas do Setor Privado, cujos recursos são oriundos de fundos privados", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5508" , Servico = "Administração de sistemas de negociação de ativos", Descricao = "Prestação de serviços de administração de sistema de negociação de ativos", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5509" , Servico = "Administração da custódia de títulos", Descricao = "Prestação de serviços de administração da custódia de títulos", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5510" , Servico = "Administração de carteiras de clientes", Descricao = "Prestação de serviços de administração de carteiras de clientes", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5511" , Servico = "Administração de fundos de desenvolvimento", Descricao = "Prestação de serviços de administração de fundos de desenvolvimento", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5512" , Servico = "Administração de repasses", Descricao = "Prestação de serviços de administração de repasses de recursos, tais como: FINAME, BNDES etc.", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5513" , Servico = "Representação de investidor não residente", Descricao = "Prestação de serviços de administração de negócios de investidores não residentes no país, atuando em seu nome em diversos atos negociais", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5514" , Servico = "Serviços de tesouraria para terceiros", Descricao = "Prestação de serviços de gestão de negócios de terceiros (fluxo de caixa, recebimentos, pagamentos, etc.)", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5515" , Servico = "Administração de bens e negócios de terceiros", Descricao = "Prestação de serviços de administração de bens e negócios de terceiros não especificados nos itens anteriores", DescricaoComplementar = "1"},

                new DesIfOutrosProdutoseServicos() { Codigo = "5601" , Servico = "Serviços de assessoria e consultoria em Comércio Exterior", Descricao = "Prestação de serviços de assessoria e consultoria em Comércio Exterior", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5602" , Servico = "Serviços de assessoria e consultoria em carteiras de investimento", Descricao = "Prestação de serviços de assessoria e consultoria em carteiras de investimento", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5603" , Servico = "Serviços de consultoria na utilização de softwares", Descricao = "Prestação de serviços de consultoria a clientes, na utilização de softwares específicos, tais como de conciliação bancária, gerenciamento de contas, rotinas de pagamentos etc.", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5604" , Servico = "Serviços de assessoria financeira", Descricao = "Prestação de serviços de assessoria financeira em operações de fusão, incorporação, reestruturação financeira, aquisições e afins", DescricaoComplementar = "0"},
                new DesIfOutrosProdutoseServicos() { Codigo = "5605" , Servico = "Serviços de assessoria e consultoria", Descricao = "Prestação de serviços de assessoria e consultoria não especificados nos itens anteriores", DescricaoComplementar = "1"},

                new DesIfOutrosProdutoseServicos() { Codigo = "5701" , Servico = "Processamento de dados", Descricao = "Prestação de serviços de processamento de dados para terceiros (empresas ligadas ou não)", DescricaoComplementar = "0"},

                new DesIfOutrosProdutoseServicos() { Codigo = "5801" , Servico = "Comissões de compras com cartões no exterior", Descricao = "Prestação de serviços nas compras no exterior efetuadas com a utilização de cartões", DescricaoComplementar = "0"},

                new DesIfOutrosProdutoseServicos() { Codigo = "5901" , Servico = "Captação / repasse de recursos", Descricao = "Prestação de serviços de captação / repasse de recursos para terceiros (empresas ligadas ou não)", DescricaoComplementar = "0"},

                new DesIfOutrosProdutoseServicos() { Codigo = "6001" , Servico = "Comissões em leilões eletrônicos", Descricao = "Comissão sobre o valor do negócio leiloado, credenciamento", DescricaoComplementar = "0"},

                new DesIfOutrosProdutoseServicos() { Codigo = "6101" , Servico = "Serviços relacionados a transferências", Descricao = "Serviços relacionados à transferência de valores, dados, pagamentos e similares tais como recarga de créditos de celulares, cartão refeição, cartão de transporte, outros", DescricaoComplementar = "1"},

                new DesIfOutrosProdutoseServicos() { Codigo = "9001" , Servico = "Outros", Descricao = "Outros serviços prestados não codificados nesta tabela", DescricaoComplementar = "1"},
            };
        }

        /// <summary>
        /// Codigo is the key the class queries, validates and copies into child rows; Id is what
        /// tells one row from another in those checks.
        /// </summary>
        public string Codigo { get { return m_Codigo.GetString(); } set { m_Codigo.Value = value; } }

        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }

        public string Descricao { get { return m_Descricao.GetString(); } set { m_Descricao.Value = value; } }
        public string Servico { get { return m_Servico.GetString(); } set { m_Servico.Value = value; } }
        /// <summary>
        /// Holds "0" or "1" in the seed rows; the property is a plain string, so nothing here
        /// restricts it to those values.
        /// </summary>
        public string DescricaoComplementar { get { return m_DescricaoComplementar.GetString(); } set { m_DescricaoComplementar.Value = value; } }

        /// <summary>
        /// Chains to the base constructor directly, so the setup in the parameterless constructor
        /// (InicialValue, the empty child list and the event subscriptions) does not run for
        /// instances built here; CopyBy then fills the field values from fiscal.
        /// </summary>
        public DesIfOutrosProdutoseServicos(DesIfOutrosProdutoseServicos fiscal) : base()
        {
            CopyBy(fiscal);
        }

        /// <summary>
        /// Queries the rows stored under the current Codigo and throws if any has a different Id,
        /// so the record's own stored row never counts against it. Example: a stored row with Id 4
        /// and Codigo 5101 makes saving Id 9 with Codigo 5101 throw, while updating Id 4 itself
        /// with 5101 passes.
        /// </summary>
        private void ValidateDuplicatedFields()
        {
            var registros = DBTaxOne.GetAll<DesIfOutrosProdutoseServicos>(new KeyValuePair<string, object>(FieldsName.Codigo, Codigo));

            // The message names the conflicting code; the exception propagates out of the
            // before-add or before-update handler that called this method.
            if (registros.Exists(c => c.Id != Id && c.Codigo == Codigo))
                throw new Exception(string.Format("Não pode haver códigos duplicados. Código - [{0}].", Codigo));
        }
    }
}
