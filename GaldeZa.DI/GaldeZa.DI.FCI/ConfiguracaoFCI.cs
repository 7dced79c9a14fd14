/*
 * Maps one row of the ConfiguracaoFCI table to typed properties and keeps seven child lists in
 * step with that row: CFOPs for sales, outgoing returns, entries and incoming returns, plus
 * sources, expenses and material types. Each column is a private TableAdapterField, and its
 * property reads and writes that field's Value. The constructor hooks handlers onto the base
 * adapter's events. After a select, the child lists are fetched again by ConfiguracaoFCIId. After
 * an add or update, each child is stamped with the parent Id and saved through DBTaxOne.SaveLines.
 * After a remove, each child is marked eState.Deleted and then saved.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.FCI
{
    /// <summary>
    ///Objetivo: Configuração da FCI
    ///</summary>
    public class ConfiguracaoFCI : TableAdapter
    {
        /// <summary>
        /// Definition.TableName tells the base adapter which table this object reads and writes.
        /// The child row class passes false as the second argument where this one passes true.
        /// </summary>
        public ConfiguracaoFCI() : base(Definition.TableName, true)
        {
            // These null checks make sure every list exists before any event handler runs. The
            // save and remove handlers call ForEach on all seven lists without checking for null,
            // so a new configuration that is saved before any select needs empty lists rather than
            // null ones.
            if (ConfiguracaoFCICfopVendaLista == null)
                ConfiguracaoFCICfopVendaLista = new List<ConfiguracaoFCICfopVenda>();

            if (ConfiguracaoFCICfopDevolucaoSaidaLista == null)
                ConfiguracaoFCICfopDevolucaoSaidaLista = new List<ConfiguracaoFCICfopDevolucao>();

            if (ConfiguracaoFCICfopEntradaLista == null)
                ConfiguracaoFCICfopEntradaLista = new List<ConfiguracaoFCICfopEntrada>();

            if (ConfiguracaoFCICfopDevolucaoEntradaLista == null)
                ConfiguracaoFCICfopDevolucaoEntradaLista = new List<ConfiguracaoFCICfopDevEntrada>();

            if (ConfiguracaoFCIFonteLista == null)
                ConfiguracaoFCIFonteLista = new List<ConfiguracaoFCIFonte>();

            if (ConfiguracaoFCIDespesaLista == null)
                ConfiguracaoFCIDespesaLista = new List<ConfiguracaoFCIDespesa>();

            if (ConfiguracaoFCITipoMaterialLista == null)
                ConfiguracaoFCITipoMaterialLista = new List<ConfiguracaoFCITipoMaterial>();        

            // Add and update share one handler. It runs after the parent row has been written, so
            // it stamps the children with whatever Id the parent holds at that point.
            OnAfterAdd += ConfiguracaoFCI_OnAfterSave;
            OnAfterUpdate += ConfiguracaoFCI_OnAfterSave;
            // Removing the parent cascades only to the children held in the lists at that moment.
            // A configuration that was never selected or loaded still has the empty lists from the
            // constructor, so no child rows are marked for deletion.
            OnAfterRemove += ConfiguracaoFCI_OnAfterRemove;
            // Subscribing here means every select of the parent refreshes the seven lists. Callers
            // do not need to call LoadLines themselves after a select.
            OnAfterSelect += ConfiguracaoFCI_OnAfterSelect;
        }
        /// <summary>
        /// Id is the only column built with the longer overload that takes the extra numeric and
        /// boolean arguments. Every other column passes just a name, a description and either a
        /// DbType or a number.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 10, 0, true, true);
        private readonly TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField _ConsiderarValoresUnitarios = new TableAdapterField(FieldsName.ConsiderarValoresUnitarios, FieldsDescription.ConsiderarValoresUnitarios, DbType.Boolean);
        private readonly TableAdapterField _SalvarHistoricoItems = new TableAdapterField(FieldsName.SalvarHistoricoItems, FieldsDescription.SalvarHistoricoItems, DbType.Boolean);
        private readonly TableAdapterField _CarregarItens = new TableAdapterField(FieldsName.CarregarItens, FieldsDescription.CarregarItens, DbType.Boolean);
        private readonly TableAdapterField _ConsiderarQuantidadeDIValorAduaneiro = new TableAdapterField(FieldsName.ConsiderarQuantidadeDIValorAduaneiro, FieldsDescription.ConsiderarQuantidadeDIValorAduaneiro, DbType.Boolean);
        private readonly TableAdapterField _EstruturaCustomizada = new TableAdapterField(FieldsName.EstruturaCustomizada, FieldsDescription.EstruturaCustomizada, DbType.Boolean);
        /// <summary>
        /// The integer stored here is exposed as the ItemCarregadoOpcaoEnum property by a plain
        /// cast.
        /// </summary>
        private readonly TableAdapterField _ItemCarregadoOpcao = new TableAdapterField(FieldsName.ItemCarregadoOpcao, FieldsDescription.ItemCarregadoOpcao, DbType.Int32);
        private readonly TableAdapterField _ConsiderarUltimoMesDeVendas = new TableAdapterField(FieldsName.ConsiderarUltimoMesDeVendas, FieldsDescription.ConsiderarUltimoMesDeVendas, DbType.Boolean);
        private readonly TableAdapterField _ConsiderarVendasInternas = new TableAdapterField(FieldsName.ConsiderarVendasInternas, FieldsDescription.ConsiderarVendasInternas, DbType.Boolean);
        private readonly TableAdapterField _ConsiderarListaPreco = new TableAdapterField(FieldsName.ConsiderarListaPreco, FieldsDescription.ConsiderarListaPreco, DbType.Boolean);
        /// <summary>
        /// ListNum is stored next to the ConsiderarListaPreco flag but is a separate column.
        /// Nothing in this class makes one depend on the other.
        /// </summary>
        private readonly TableAdapterField _ListNum = new TableAdapterField(FieldsName.ListNum, FieldsDescription.ListNum, DbType.Int32);
        private readonly TableAdapterField _ConsiderarCustoDoItemDoDepositoPadraoDoItem = new TableAdapterField(FieldsName.ConsiderarCustoDoItemDoDepositoPadraoDoItem, FieldsDescription.ConsiderarCustoDoItemDoDepositoPadraoDoItem, DbType.Boolean);
        private readonly TableAdapterField _ConsiderarCustoMedioDoItem = new TableAdapterField(FieldsName.ConsiderarCustoMedioDoItem, FieldsDescription.ConsiderarCustoMedioDoItem, DbType.Boolean);
        private readonly TableAdapterField _ConsiderarCustoMedioDasEntradasProdutoAcabado = new TableAdapterField(FieldsName.ConsiderarCustoMedioDasEntradasProdutoAcabado, FieldsDescription.ConsiderarCustoMedioDasEntradasProdutoAcabado, DbType.Boolean);
        private readonly TableAdapterField _ConsiderarCustoDaVenda = new TableAdapterField(FieldsName.ConsiderarCustoDaVenda, FieldsDescription.ConsiderarCustoDaVenda, DbType.Boolean);
        private readonly TableAdapterField _ConsiderarCustoDepositoItemEstrutura = new TableAdapterField(FieldsName.ConsiderarCustoDepositoItemEstrutura, FieldsDescription.ConsiderarCustoDepositoItemEstrutura, DbType.Boolean);
        /// <summary>
        /// The integer stored here is exposed as DepositoItemEstruturaEnum by a plain cast.
        /// </summary>
        private readonly TableAdapterField _DepositoItemEstrutura = new TableAdapterField(FieldsName.DepositoItemEstrutura, FieldsDescription.DepositoItemEstrutura, DbType.Int32);
        /// <summary>
        /// The string columns CaminhoDiretorio, Email and EmailCopia use the overload that takes a
        /// number in place of a DbType, each passing 1000.
        /// </summary>
        private readonly TableAdapterField _CaminhoDiretorio = new TableAdapterField(FieldsName.CaminhoDiretorio, FieldsDescription.CaminhoDiretorio, 1000);
        private readonly TableAdapterField _Email = new TableAdapterField(FieldsName.Email, FieldsDescription.Email, 1000);
        private readonly TableAdapterField _EmailCopia = new TableAdapterField(FieldsName.EmailCopia, FieldsDescription.EmailCopia, 1000);
        /// <summary>
        /// Runs after the base adapter finishes a select and delegates to LoadLines, so the child
        /// lists match the Id that was just read.
        /// </summary>
        private void ConfiguracaoFCI_OnAfterSelect(object pSender, TableAdapterEventArgs pE)
        {
            LoadLines();
        }
        /// <summary>
        /// Replaces all seven lists with fresh query results. Any unsaved additions or edits in the
        /// previous lists are lost, because the properties end up pointing at the new lists. Id
        /// must already hold the parent key, since it is the value each query filters on.
        /// </summary>
        public void LoadLines()
        {
            // Each GetAll call filters on the child type's ConfiguracaoFCIId column, matched
            // against the parent Id. For example, a parent with Id 7 gets only the child rows
            // whose ConfiguracaoFCIId is 7.
            ConfiguracaoFCICfopVendaLista = DBTaxOne.GetAll<ConfiguracaoFCICfopVenda>(new KeyValuePair<string, object>(ConfiguracaoFCICfopVenda.FieldsName.ConfiguracaoFCIId, Id));
            ConfiguracaoFCICfopDevolucaoSaidaLista = DBTaxOne.GetAll<ConfiguracaoFCICfopDevolucao>(new KeyValuePair<string, object>(ConfiguracaoFCICfopDevolucao.FieldsName.ConfiguracaoFCIId, Id));
            ConfiguracaoFCICfopEntradaLista = DBTaxOne.GetAll<ConfiguracaoFCICfopEntrada>(new KeyValuePair<string, object>(ConfiguracaoFCICfopEntrada.FieldsName.ConfiguracaoFCIId, Id));
            ConfiguracaoFCICfopDevolucaoEntradaLista = DBTaxOne.GetAll<ConfiguracaoFCICfopDevEntrada>(new KeyValuePair<string, object>(ConfiguracaoFCICfopDevEntrada.FieldsName.ConfiguracaoFCIId, Id));
            ConfiguracaoFCIFonteLista = DBTaxOne.GetAll<ConfiguracaoFCIFonte>(new KeyValuePair<string, object>(ConfiguracaoFCIFonte.FieldsName.ConfiguracaoFCIId, Id));
            ConfiguracaoFCIDespesaLista = DBTaxOne.GetAll<ConfiguracaoFCIDespesa>(new KeyValuePair<string, object>(ConfiguracaoFCIDespesa.FieldsName.ConfiguracaoFCIId, Id));
            ConfiguracaoFCITipoMaterialLista = DBTaxOne.GetAll<ConfiguracaoFCITipoMaterial>(new KeyValuePair<string, object>(ConfiguracaoFCITipoMaterial.FieldsName.ConfiguracaoFCIId, Id));
        }
        /// <summary>
        /// Runs after the parent row is removed. Children are deleted by marking their state and
        /// saving, not by separate delete calls.
        /// </summary>
        private void ConfiguracaoFCI_OnAfterRemove(object pSender, TableAdapterEventArgs pE)
        {
            // Every child in every list is marked eState.Deleted first, so the SaveLines calls
            // below receive lists in which each entry is flagged for deletion.
            ConfiguracaoFCICfopVendaLista.ForEach(c => c.StateRecord = eState.Deleted);
            ConfiguracaoFCICfopDevolucaoSaidaLista.ForEach(c => c.StateRecord = eState.Deleted);
            ConfiguracaoFCICfopEntradaLista.ForEach(c => c.StateRecord = eState.Deleted);
            ConfiguracaoFCICfopDevolucaoEntradaLista.ForEach(c => c.StateRecord = eState.Deleted);            
            ConfiguracaoFCIFonteLista.ForEach(c => c.StateRecord = eState.Deleted);
            ConfiguracaoFCIDespesaLista.ForEach(c => c.StateRecord = eState.Deleted);
            ConfiguracaoFCITipoMaterialLista.ForEach(c => c.StateRecord = eState.Deleted);

            // Each list is passed to DBTaxOne.SaveLines on its own, in the same order as the
            // marking above. What each call writes depends on the StateRecord just set.
            DBTaxOne.SaveLines(ConfiguracaoFCICfopVendaLista);
            DBTaxOne.SaveLines(ConfiguracaoFCICfopDevolucaoSaidaLista);
            DBTaxOne.SaveLines(ConfiguracaoFCICfopEntradaLista);
            DBTaxOne.SaveLines(ConfiguracaoFCICfopDevolucaoEntradaLista);            
            DBTaxOne.SaveLines(ConfiguracaoFCIFonteLista);
            DBTaxOne.SaveLines(ConfiguracaoFCIDespesaLista);
            DBTaxOne.SaveLines(ConfiguracaoFCITipoMaterialLista);
        }

        /// <summary>
        /// Shared by OnAfterAdd and OnAfterUpdate. It writes all seven child lists every time the
        /// parent is saved, even when only parent columns changed.
        /// </summary>
        private void ConfiguracaoFCI_OnAfterSave(object pSender, TableAdapterEventArgs pE)
        {
            // Stamping runs before any SaveLines call, so each child row carries the current
            // parent Id when it is written. This includes children added to the lists since the
            // last load.
            ConfiguracaoFCICfopVendaLista.ForEach(c => c.ConfiguracaoFCIId = Id);
            ConfiguracaoFCICfopDevolucaoSaidaLista.ForEach(c => c.ConfiguracaoFCIId = Id);
            ConfiguracaoFCICfopEntradaLista.ForEach(c => c.ConfiguracaoFCIId = Id);
            ConfiguracaoFCICfopDevolucaoEntradaLista.ForEach(c => c.ConfiguracaoFCIId = Id);
            ConfiguracaoFCIFonteLista.ForEach(c => c.ConfiguracaoFCIId = Id);
            ConfiguracaoFCIDespesaLista.ForEach(c => c.ConfiguracaoFCIId = Id);
            ConfiguracaoFCITipoMaterialLista.ForEach(c => c.ConfiguracaoFCIId = Id);

            // This uses the same list order and save call as the remove handler. Here, though,
            // each child keeps whatever StateRecord it already had instead of being forced to
            // deleted.
            DBTaxOne.SaveLines(ConfiguracaoFCICfopVendaLista);
            DBTaxOne.SaveLines(ConfiguracaoFCICfopDevolucaoSaidaLista);
            DBTaxOne.SaveLines(ConfiguracaoFCICfopEntradaLista);
            DBTaxOne.SaveLines(ConfiguracaoFCICfopDevolucaoEntradaLista);            
            DBTaxOne.SaveLines(ConfiguracaoFCIFonteLista);
            DBTaxOne.SaveLines(ConfiguracaoFCIDespesaLista);
            DBTaxOne.SaveLines(ConfiguracaoFCITipoMaterialLista);
        }

        /// <summary>
        /// Calls this() first so the lists are created and the four event handlers are subscribed
        /// before CopyBy runs. The copy then gets the same save, remove and select behaviour as a
        /// new instance.
        /// </summary>
        public ConfiguracaoFCI(ConfiguracaoFCI configuracaoFCI) : this()
        {
            CopyBy(configuracaoFCI);
        }
        #region Propriedades
        /// <summary>
        /// Every property in this region reads through the matching TableAdapterField getter
        /// (GetInt32, GetBool or GetString) and writes by assigning the field's Value.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }
        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }
        public bool ConsiderarValoresUnitarios
        {
            get { return _ConsiderarValoresUnitarios.GetBool(); }
            set { _ConsiderarValoresUnitarios.Value = value; }
        }
        public bool CarregarItens
        {
            get { return _CarregarItens.GetBool(); }
            set { _CarregarItens.Value = value; }
        }
        public bool ConsiderarQuantidadeDIValorAduaneiro
        {
            get { return _ConsiderarQuantidadeDIValorAduaneiro.GetBool(); }
            set { _ConsiderarQuantidadeDIValorAduaneiro.Value = value; }
        }
        public bool EstruturaCustomizada
        {
            get { return _EstruturaCustomizada.GetBool(); }
            set { _EstruturaCustomizada.Value = value; }
        }
        public int ItemCarregadoOpcao
        {
            get { return _ItemCarregadoOpcao.GetInt32(); }
            set { _ItemCarregadoOpcao.Value = value; }
        }
        /// <summary>
        /// A read-only cast of the stored integer with no range check. A stored number that matches
        /// no ItemCarregadoOpcaoEnum member still casts without an exception and yields an unnamed
        /// enum value.
        /// </summary>
        public ItemCarregadoOpcaoEnum ItemCarregadoOpcaoEnum
        {
            get { return (ItemCarregadoOpcaoEnum)ItemCarregadoOpcao; }
        }
        public bool SalvarHistoricoItems
        {
            get { return _SalvarHistoricoItems.GetBool(); }
            set { _SalvarHistoricoItems.Value = value; }
        }
        public bool ConsiderarUltimoMesDeVendas
        {
            get { return _ConsiderarUltimoMesDeVendas.GetBool(); }
            set { _ConsiderarUltimoMesDeVendas.Value = value; }
        }
        public bool ConsiderarVendasInternas
        {
            get { return _ConsiderarVendasInternas.GetBool(); }
            set { _ConsiderarVendasInternas.Value = value; }
        }
        public bool ConsiderarListaPreco
        {
            get { return _ConsiderarListaPreco.GetBool(); }
            set { _ConsiderarListaPreco.Value = value; }
        }
        public int ListNum
        {
            get { return _ListNum.GetInt32(); }
            set { _ListNum.Value = value; }
        }
        public bool ConsiderarCustoDoItemDoDepositoPadraoDoItem
        {
            get { return _ConsiderarCustoDoItemDoDepositoPadraoDoItem.GetBool(); }
            set { _ConsiderarCustoDoItemDoDepositoPadraoDoItem.Value = value; }
        }
        /// <summary>
        /// The property name differs from its backing field. It reads and writes
        /// _ConsiderarCustoMedioDoItem, whose column is ConsiderarCustoMedioDoItem, so renaming the
        /// property does not change the column.
        /// </summary>
        public bool ConsiderarCustoMedioDasEntradasDoItem
        {
            get { return _ConsiderarCustoMedioDoItem.GetBool(); }
            set { _ConsiderarCustoMedioDoItem.Value = value; }
        }
        public bool ConsiderarCustoMedioDasEntradasProdutoAcabado
        {
            get { return _ConsiderarCustoMedioDasEntradasProdutoAcabado.GetBool(); }
            set { _ConsiderarCustoMedioDasEntradasProdutoAcabado.Value = value; }
        }
        public bool ConsiderarCustoDaVenda
        {
            get { return _ConsiderarCustoDaVenda.GetBool(); }
            set { _ConsiderarCustoDaVenda.Value = value; }
        }
        public bool ConsiderarCustoDepositoItemEstrutura
        {
            get { return _ConsiderarCustoDepositoItemEstrutura.GetBool(); }
            set { _ConsiderarCustoDepositoItemEstrutura.Value = value; }
        }
        public int DepositoItemEstrutura
        {
            get { return _DepositoItemEstrutura.GetInt32(); }
            set { _DepositoItemEstrutura.Value = value; }
        }
        public string CaminhoDiretorio
        {
            get { return _CaminhoDiretorio.GetString(); }
            set { _CaminhoDiretorio.Value = value; }
        }
        public string Email
        {
            get { return _Email.GetString(); }
            set { _Email.Value = value; }
        }
        public string EmailCopia
        {
            get { return _EmailCopia.GetString(); }
            set { _EmailCopia.Value = value; }
        }
        /// <summary>
        /// Like ItemCarregadoOpcaoEnum, this is an unchecked cast of DepositoItemEstrutura, and it
        /// has no setter. To change it, set the integer property.
        /// </summary>
        public DepositoItemEstruturaEnum DepositoItemEstruturaEnum
        {
            get { return (DepositoItemEstruturaEnum)DepositoItemEstrutura; }
        }

        /// <summary>
        /// Plain auto-properties that the handlers above share as state. LoadLines replaces them,
        /// the save and remove handlers iterate them, and callers can assign a whole new list at
        /// any time.
        /// </summary>
        public List<ConfiguracaoFCICfopVenda> ConfiguracaoFCICfopVendaLista { get; set; }
        public List<ConfiguracaoFCICfopDevolucao> ConfiguracaoFCICfopDevolucaoSaidaLista { get; set; }
        public List<ConfiguracaoFCICfopEntrada> ConfiguracaoFCICfopEntradaLista { get; set; }
        public List<ConfiguracaoFCICfopDevEntrada> ConfiguracaoFCICfopDevolucaoEntradaLista { get; set; }        
        public List<ConfiguracaoFCIFonte> ConfiguracaoFCIFonteLista { get; set; }
        public List<ConfiguracaoFCIDespesa> ConfiguracaoFCIDespesaLista { get; set; }
        public List<ConfiguracaoFCITipoMaterial> ConfiguracaoFCITipoMaterialLista { get; set; }
        #endregion
        #region Enumeradores
        /// <summary>
        /// TableName is read in the constructor's base call, so changing it moves every read and
        /// write to another table.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "ConfiguracaoFCI";
        }
        /// <summary>
        /// These strings are the column names used by the TableAdapterField declarations. A field's
        /// property maps to whatever column string is given here, not to the member's name.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string ConsiderarValoresUnitarios = "ConsiderarValoresUnitarios";
            public static readonly string SalvarHistoricoItems = "SalvarHistoricoItems";
            public static readonly string CarregarItens = "CarregarItens";
            public static readonly string ConsiderarQuantidadeDIValorAduaneiro = "ConsiderarQuantidadeDIValorAduaneiro";
            public static readonly string EstruturaCustomizada = "EstruturaCustomizada";
            public static readonly string ItemCarregadoOpcao = "ItemCarregadoOpcao";
            public static readonly string ConsiderarUltimoMesDeVendas = "ConsiderarUltimoMesDeVendas";
            public static readonly string ConsiderarVendasInternas = "ConsiderarVendasInternas";
            public static readonly string ConsiderarListaPreco = "ConsiderarListaPreco";
            public static readonly string ListNum = "ListNum";
            /// <summary>
            /// The member ends in DoItem but the column string ends in NoItem. The column string is
            /// what the adapter uses.
            /// </summary>
            public static readonly string ConsiderarCustoDoItemDoDepositoPadraoDoItem = "ConsiderarCustoDoItemDoDepositoPadraoNoItem";
            /// <summary>
            /// This column backs the property ConsiderarCustoMedioDasEntradasDoItem, through the
            /// field _ConsiderarCustoMedioDoItem.
            /// </summary>
            public static readonly string ConsiderarCustoMedioDoItem = "ConsiderarCustoMedioDoItem";
            public static readonly string ConsiderarCustoMedioDasEntradasProdutoAcabado = "ConsiderarCustoMedioDasEntradasProdutoAcabado";
            public static readonly string ConsiderarCustoDaVenda = "ConsiderarCustoDaVenda";
            public static readonly string ConsiderarCustoDepositoItemEstrutura = "ConsiderarCustoDepositoItemEstrutura";
            public static readonly string DepositoItemEstrutura = "DepositoItemEstrutura";
            public static readonly string CaminhoDiretorio = "CaminhoDiretorio";
            public static readonly string Email = "Email";
            public static readonly string EmailCopia = "EmailCopia";
        }
        /// <summary>
        /// These are the display labels passed as the second argument to each TableAdapterField,
        /// kept apart from the column names in FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string ConsiderarValoresUnitarios = "Considerar Valores Unitários";
            public static readonly string SalvarHistoricoItems = "Salvar Histórico de Movimentação dos Itens";
            public static readonly string CarregarItens = "Carregar itens automaticamente ao criar nova FCI";
            public static readonly string ConsiderarQuantidadeDIValorAduaneiro = "Considerar Quantidade da DI/Valor Aduaneiro";
            public static readonly string EstruturaCustomizada = "Estrutura de produtos customizada";
            public static readonly string ItemCarregadoOpcao = "Item Carregado Opcao";
            public static readonly string ConsiderarUltimoMesDeVendas = "Considerar último Mês de vendas";
            public static readonly string ConsiderarVendasInternas = "Considerar Vendas Internas";
            public static readonly string ConsiderarListaPreco = "Considerar Lista Preço";
            public static readonly string ListNum = "Número Da Lista";
            public static readonly string ConsiderarCustoDoItemDoDepositoPadraoDoItem = "Considerar Custo Do Item Do Depósito Padrão No Item";
            public static readonly string ConsiderarCustoMedioDoItem = "Considerar Custo Médio Do Item";
            public static readonly string ConsiderarCustoMedioDasEntradasProdutoAcabado = "ConsiderarCustoMedioDasEntradasProdutoAcabado";
            public static readonly string ConsiderarCustoDaVenda = "Considerar Custo Da Venda";
            public static readonly string ConsiderarCustoDepositoItemEstrutura = "Considerar Custo Deposito Item Estrutura";
            public static readonly string DepositoItemEstrutura = "Deposito Item Estrutura";
            public static readonly string CaminhoDiretorio = "Caminho do diretório";
            public static readonly string Email = "E-mail";
            public static readonly string EmailCopia = "E-mail cópia";

        }        
        #endregion
    }
}
