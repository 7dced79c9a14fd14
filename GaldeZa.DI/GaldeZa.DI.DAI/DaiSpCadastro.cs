/*
 * Maps one row of the DaiSpCadastro table through TableAdapter fields, and keeps a list of
 * DaiSpDetalhe rows tied to the same EntidadeId. Handlers hooked to the base class events run the
 * steps of a save and a delete. Before add or update, the record is validated and RazaoSocial is
 * refreshed from the Entidade looked up by EntidadeId. After add or update, every detail in
 * DaiSpDetalhes gets this EntidadeId and the list is saved. After remove, the details of the same
 * entity whose DataDaTransacao falls inside the period are loaded and removed one by one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Obberel.DI;
using GaldeZa.DI;
using GaldeZa.DI.Entidades;


namespace GaldeZa.DI.DAI
{
     /// <summary>
     /// Header record that owns a period (DataInicialDoPeriodo to DataFinalDoPeriodo) for one
     /// entity and the detail rows linked to it.
     /// </summary>
     public class DaiSpCadastro : TableAdapter
	{
        
	
        #region DEFINITION
        public struct Definition
        {
            /// <summary>
            /// Table name handed to the base constructor, so every field declared below is read
            /// from and written to this table.
            /// </summary>
            public static readonly string TableName = "DaiSpCadastro";
        }
        #endregion
           


        #region NOMES DOS CAMPOS
        public struct FieldsName
        {
                public static readonly string Id = "Id";
                public static readonly string EntidadeId = "EntidadeId";
                public static readonly string RazaoSocial = "RazaoSocial";
                public static readonly string DataInicialDoPeriodo = "DataInicialDoPeriodo";
                public static readonly string DataFinalDoPeriodo = "DataFinalDoPeriodo";
        }

        #endregion

        #region DESCRICOES DOS CAMPOS
        public struct FieldsDescription
        {
                public static readonly string Id = "Id";
                public static readonly string EntidadeId = "EntidadeId";
                public static readonly string RazaoSocial = "Razão Social";
                public static readonly string DataInicialDoPeriodo = "Data Inicial Do Período";
                public static readonly string DataFinalDoPeriodo = "Data Final Do Período";
        }
        #endregion

        #region DECLARATION FIELDS
		
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_RazaoSocial = new TableAdapterField(FieldsName.RazaoSocial, FieldsDescription.RazaoSocial, 200);
        private readonly TableAdapterField m_DataInicialDoPeriodo = new TableAdapterField(FieldsName.DataInicialDoPeriodo, FieldsDescription.DataInicialDoPeriodo, DbType.DateTime);
        private readonly TableAdapterField m_DataFinalDoPeriodo = new TableAdapterField(FieldsName.DataFinalDoPeriodo, FieldsDescription.DataFinalDoPeriodo, DbType.DateTime);
	    #endregion
        /// <summary>
        /// Handlers are attached here, once per instance, so each save or delete of this object
        /// runs the validation, lookup and detail steps below.
        /// </summary>
        public DaiSpCadastro() : base(Definition.TableName, false)
        {
           
            //Carregando Coleção Interna para Atendimento de Issues
            DaiSpDetalhes = new List<DaiSpDetalhe>();

            //Carrega os eventos de salvar e remover...   
            OnBeforeAdd += DaiSpCadastro_OnBeforeAdd;
            // Update reuses the add handler, so validation and the RazaoSocial refresh also run
            // when an existing record is saved again.
            OnBeforeUpdate += DaiSpCadastro_OnBeforeAdd;
            OnAfterRemove += DaiSpCadastro_OnAfterRemove;
            // Details are saved only after this record itself is saved, on both add and update.
            OnAfterUpdate += SalvarDaiSpDetalhes;
            OnAfterAdd += SalvarDaiSpDetalhes;
        }

        #region EVENTOS

        /// <summary>
        /// Removes linked details by looking them up again (same EntidadeId, DataDaTransacao inside
        /// the period) rather than using the in-memory DaiSpDetalhes list.
        /// </summary>
        private void DaiSpCadastro_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            //Limpado relacionamentos em atendimento de isses...
            CarregarDaiSpDetalhesPeloPeriodo().ForEach(c => c.Remove());
        }
        #region OnBeforeAdd
        /// <summary>
        /// Runs before add and before update: on invalid input it throws, which stops the save;
        /// otherwise it loads Entidade and copies its RazaoSocial.
        /// </summary>
        private void DaiSpCadastro_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            //Validando Dados..
            Excecoes = new Dictionary<string, string>();
            // Validation runs first, so the lookup below only happens once EntidadeId is non-zero
            // and both dates are set.
            Validacoes();

            //Setando Dados...
            Entidade = DBGaldeZa.GetByKey<Entidade>(EntidadeId);
            // Any RazaoSocial the caller set is overwritten by the one stored on the entity.
            RazaoSocial = Entidade.RazaoSocial;

        }

        #endregion

       
        #endregion


        #region PROPRIEDADES

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public string RazaoSocial
        {
            get { return m_RazaoSocial.GetString(); }
            set { m_RazaoSocial.Value = value; }
        }

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public DateTime DataInicialDoPeriodo
        {
            get { return m_DataInicialDoPeriodo.GetDateTime(); }
            set { m_DataInicialDoPeriodo.Value = value; }
        }

        /// <summary>
        /// Propriedade Concreta
        /// </summary>
        public DateTime DataFinalDoPeriodo
        {
            get { return m_DataFinalDoPeriodo.GetDateTime(); }
            set { m_DataFinalDoPeriodo.Value = value; }
        }

        /// <summary>
        /// Starts as an empty list in the constructor; SalvarDaiSpDetalhes calls ForEach on it, so
        /// it must not be set to null before a save.
        /// </summary>
        public List<DaiSpDetalhe> DaiSpDetalhes { get; set; }

        /// <summary>
        /// Filled by the before-add/update handler from EntidadeId.
        /// </summary>
        public Entidade? Entidade { get; set; }

        public void CarregarDaiSpDetalhes()
        {
            // Replaces DaiSpDetalhes with the entity's details whose DataDaTransacao lies inside
            // the period; both ends are inclusive and compared with time of day, so a transaction
            // later on the day of DataFinalDoPeriodo is left out when that value is at midnight.
            DaiSpDetalhes = DBGaldeZa
                            .GetAll<DaiSpDetalhe>(new KeyValuePair<string, object>(DaiSpDetalhe.FieldsName.EntidadeId, EntidadeId))
                            .Where(c => c.DataDaTransacao >= DataInicialDoPeriodo && c.DataDaTransacao <= DataFinalDoPeriodo)
                            .ToList();
        }

        /// <summary>
        /// Same period filter as above, with the nature code added to the query; returns the list
        /// and leaves DaiSpDetalhes unchanged.
        /// </summary>
        public List<DaiSpDetalhe> CarregarDaiSpDetalhes(CodNaturezaEnum natureza)
        {
            return DBGaldeZa
                   .GetAll<DaiSpDetalhe>(new KeyValuePair<string, object>(DaiSpDetalhe.FieldsName.EntidadeId, EntidadeId),
                                         new KeyValuePair<string, object>(DaiSpDetalhe.FieldsName.CodDaNatureza, natureza))
                   .Where(c => c.DataDaTransacao >= DataInicialDoPeriodo && c.DataDaTransacao <= DataFinalDoPeriodo)
                   .ToList();
        }

        /// <summary>
        /// Same query as CarregarDaiSpDetalhes(), but returns the list instead of storing it; used
        /// by the after-remove handler.
        /// </summary>
        public List<DaiSpDetalhe> CarregarDaiSpDetalhesPeloPeriodo()
        {
            return DBGaldeZa
                   .GetAll<DaiSpDetalhe>(new KeyValuePair<string, object>(DaiSpDetalhe.FieldsName.EntidadeId, EntidadeId))
                   .Where(c => c.DataDaTransacao >= DataInicialDoPeriodo && c.DataDaTransacao <= DataFinalDoPeriodo)
                   .ToList();
        }
        #endregion

        #region VALIDAÇÕES

        /// <summary>
        /// Collects validation messages keyed by rule; the before-add/update handler recreates it
        /// on each save, so each key is added at most once per run.
        /// </summary>
        public Dictionary<string, string> Excecoes { get; set; }

        private void Validacoes()
        {
            ValidarEntidade();
            ValidarDatas();

            var mensagem = string.Empty;
            // Joins all messages, each followed by " \n"; with both rules failing the text holds
            // the entity message and then the period message.
            foreach (var excecao in Excecoes)
            {
                mensagem += $"{excecao.Value} \n";
            }

            // Any collected message aborts the save with one Exception carrying all of them.
            if (!string.IsNullOrEmpty(mensagem))
                throw new Exception(mensagem);

        }
        private void ValidarEntidade()
        {
            if (EntidadeId == 0)
                Excecoes.Add("Entidade", "Entidade Não Informada!");
        }

        private void ValidarDatas()
        {
            // DateTime.MinValue is taken as "not informed"; either date left at that value fails
            // the check.
            if (DataInicialDoPeriodo == DateTime.MinValue || DataFinalDoPeriodo == DateTime.MinValue)
                Excecoes.Add("PeriodoInvalido", "O perído informado é inválido!");
        }
        #endregion

        #region CRUD
        private void SalvarDaiSpDetalhes(object sender, TableAdapterEventArgs e)
        {
            // Stamps this record's EntidadeId on every detail before saving, so details added
            // without it are linked to this entity.
            DaiSpDetalhes.ForEach(c => c.EntidadeId = EntidadeId);
            DBGaldeZa.SaveLines(DaiSpDetalhes);
        }

        #endregion

    }
}
