/*
 * Maps one Santana DES bookkeeping row in the DesSantanaSpEscrituracao table and owns its taken
 * and provided service note lines. After the row is added or updated, a handler copies its Id into
 * each line's EscrituracaoId, saves both lists and marks them Edit. After the row is removed, each
 * line is removed too. PreencherLinhas reloads both lists from the database by this row's Id and
 * then fills each line's own lines, so Id must be set before it is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.DES.DES_Santana_SP.Dominio.Prestador;
using GaldeZa.DI.DES.DES_Santana_SP.Dominio.Tomador;
using Obberel.DI;

namespace GaldeZa.DI.Des_Santana_SP.Dominio
{
    public class DesSantanaSpEscrituracao : TableAdapter
    {
        #region Fields

        public struct Definition
        {
            public static readonly string TableName = "DesSantanaSpEscrituracao";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string TipoRegistro = "TipoRegistro";
            public static readonly string Versao = "Versao";
            public static readonly string CodServico = "CodServico";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string TipoRegistro = "Tipo Registro";
            public static readonly string Versao = "Versao";
            public static readonly string CodServico = "Codigo Servico";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "DataFinal";
        }

        // Informações das linhas
        public List<DesSantanaRegistroTomadorNf> NotasDeServicoTomados = new List<DesSantanaRegistroTomadorNf>();
        /// <summary>
        /// Public lists that PreencherLinhas replaces with new instances, so a reference taken
        /// earlier keeps the old contents.
        /// </summary>
        public List<DesSantanaRegistroPrestadorNf> NotasDeServicoPrestados = new List<DesSantanaRegistroPrestadorNf>();

        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// The 255 here matches the limit the CodServico setter cuts to; the TipoRegistro and
        /// Versao setters store the value as given.
        /// </summary>
        private readonly TableAdapterField _TipoRegistro = new TableAdapterField(FieldsName.TipoRegistro, FieldsDescription.TipoRegistro, 255);
        private readonly TableAdapterField _Versao = new TableAdapterField(FieldsName.Versao, FieldsDescription.Versao, 255);
        private readonly TableAdapterField _CodServico = new TableAdapterField(FieldsName.CodServico, FieldsDescription.CodServico, 255);
        private readonly TableAdapterField _DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField _DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);

        #endregion

        #region Construtores

        public DesSantanaSpEscrituracao()
            : base("DesSantanaSpEscrituracao", false)
        {
            // Add and update share one handler, so the lines are saved both on the first insert
            // and on every later save of this row.
            OnAfterAdd += DesSantanaSp_Apuracao_OnAfterSave;
            OnAfterUpdate += DesSantanaSp_Apuracao_OnAfterSave;
            OnAfterRemove += DesSantanaSp_Apuracao_OnAfterRemove;
        }

        /// <summary>
        /// Calls Remove on each line in both lists; the lists themselves keep their items.
        /// </summary>
        private void DesSantanaSp_Apuracao_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            NotasDeServicoTomados.ForEach(c => { c.Remove(); });
            NotasDeServicoPrestados.ForEach(c => { c.Remove(); });
        }

        /// <summary>
        /// EscrituracaoId is copied from Id before SaveLines so that each saved line points at this
        /// row. The state change comes after the save, so the save still sees each line's earlier
        /// state.
        /// </summary>
        private void DesSantanaSp_Apuracao_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            NotasDeServicoTomados.ForEach(c => c.EscrituracaoId = Id);
            NotasDeServicoPrestados.ForEach(c => c.EscrituracaoId = Id);
            SaveLines<DesSantanaRegistroTomadorNf>(NotasDeServicoTomados);
            SaveLines<DesSantanaRegistroPrestadorNf>(NotasDeServicoPrestados);
            // Alterando estado para edição
            NotasDeServicoTomados.ForEach(c => c.StateRecord = eState.Edit);
            NotasDeServicoPrestados.ForEach(c => c.StateRecord = eState.Edit);
        }

        #endregion

        #region Propriedades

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

        public string TipoRegistro
        {
            get { return _TipoRegistro.GetString(); }
            set { _TipoRegistro.Value = value; }
        }

        public string Versao
        {
            get { return _Versao.GetString(); }
            set { _Versao.Value = value; }
        }

        public string CodServico
        {
            get { return _CodServico.GetString(); }
            set
            {
                // Longer values keep their first 255 characters, so a 300-character code is stored
                // as its first 255. A null value fails here on Length.
                if (value.Length > 255)
                    _CodServico.Value = value.Substring(0, 255);
                else
                    _CodServico.Value = value;
            }
        }

        public DateTime DataInicial
        {
            get { return _DataInicial.GetDateTime(); }
            set { _DataInicial.Value = value; }
        }

        public DateTime DataFinal
        {
            get { return _DataFinal.GetDateTime(); }
            set { _DataFinal.Value = value; }
        }

        #endregion

        /// <summary>
        /// Fetches every taker note row whose EscrituracaoId equals this row's Id; the next method
        /// does the same for provider notes.
        /// </summary>
        private List<DesSantanaRegistroTomadorNf> ObterServicosRegistroTomadorNF()
        {
            return DBTaxOne.GetAll<DesSantanaRegistroTomadorNf>(new KeyValuePair<string, object>(DesSantanaRegistroTomadorNf.FieldsName.EscrituracaoId, Id));
        }

        private List<DesSantanaRegistroPrestadorNf> ObterServicosRegistroPrestadorNF()
        {
            return DBTaxOne.GetAll<DesSantanaRegistroPrestadorNf>(new KeyValuePair<string, object>(DesSantanaRegistroPrestadorNf.FieldsName.EscrituracaoId, Id));
        }

        #region Preencher

        /// <summary>
        /// Replaces both lists with the stored rows before asking each line to fill its own lines,
        /// so any unsaved lines held in the old lists are dropped.
        /// </summary>
        public void PreencherLinhas()
        {

            NotasDeServicoTomados = ObterServicosRegistroTomadorNF();
            NotasDeServicoPrestados = ObterServicosRegistroPrestadorNF();

            NotasDeServicoTomados.ForEach(c => c.PreencherLinhas());
            NotasDeServicoPrestados.ForEach(c => c.PreencherLinhas());
        }

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Marks this row and every line in both lists as Edit, so all of them share the same
        /// state.
        /// </summary>
        public void SetDataBaseMode()
        {
            StateRecord = eState.Edit;
            NotasDeServicoTomados.ForEach(c => c.StateRecord = eState.Edit);
            NotasDeServicoPrestados.ForEach(c => c.StateRecord = eState.Edit);
        }

        #endregion
    }
}
