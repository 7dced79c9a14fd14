/*
 * Maps one period record per entity to the RESTApuracao table and cascades its header records on
 * save and delete. The constructor wires the adapter's events. Before an add or update,
 * ValidarDados rejects a period that overlaps another record of the same entity, then checks the
 * required fields. After an add or update, the header list is stamped with this record's ID and
 * saved, and after a remove each header in the list is removed.
 * PreencherRegistrosHeaderIdentificacaoPrestadorServicos loads the headers and, through each
 * header, their details, so the list must be filled before a removal can reach stored headers.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using GaldeZa.DI.DeclaracaoREST.Infra;

namespace GaldeZa.DI.DeclaracaoREST.Dominio
{
    public class RESTApuracao : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "RESTApuracao";
        }

        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string ItensDeServicoDemonstradosPorLinha = "ItensDeServicoDemonstradosPorLinha";
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "Código";
            public static readonly string EntidadeId = "Código Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string ItensDeServicoDemonstradosPorLinha = "Demonstrar itens por linha";
        }
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField _DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField _ItensDeServicoDemonstradosPorLinha = new TableAdapterField(FieldsName.ItensDeServicoDemonstradosPorLinha, FieldsDescription.ItensDeServicoDemonstradosPorLinha, DbType.Boolean);

        /// <summary>
        /// Starts empty so the after-save and after-remove handlers can iterate it without a null
        /// check; an empty list saves or removes nothing.
        /// </summary>
        public List<RegistroHeaderIdentificacaoPrestadorServico> RegistrosHeaderIdentificacaoPrestadorServicos{ get; set; } = new List<RegistroHeaderIdentificacaoPrestadorServico>();

        public RESTApuracao() : base(Definition.TableName)
        {
            OnBeforeAdd += ValidarDados; ;
            OnBeforeUpdate += ValidarDados;
            OnAfterAdd += RESTApuracao_OnAfterSave;
            OnAfterUpdate += RESTApuracao_OnAfterSave;
            OnAfterRemove += RESTApuracao_OnAfterRemove;
        }

     
        /// <summary>
        /// Calls this() first so the event handlers are attached before CopyBy fills the fields.
        /// </summary>
        public RESTApuracao(RESTApuracao apuracao) : this()
        {
            CopyBy(apuracao);
        }
        /// <summary>
        /// The overlap query runs before the field checks, so a record with a missing entity or
        /// date still reaches the database query first.
        /// </summary>
        private void ValidarDados(object sender, TableAdapterEventArgs e)
        {
            VerificarSeJaExisteApuracaoNoPeriodo();
            ValidarCampos();
        }

        /// <summary>
        /// Widens both ends to whole months and tests for overlap: a stored record clashes when it
        /// starts on or before the last day of DataFinal's month and ends on or after the first day
        /// of DataInicial's month. For example, a start on the 15th and an end on the 10th of a
        /// 30-day month widen to the 1st and the 30th. DaysInMonth gives 29 for a leap-year
        /// February.
        /// </summary>
        public void VerificarSeJaExisteApuracaoNoPeriodo()
        {
            var apuracao = DBTaxOne.CreateObject<RESTApuracao>();
            var query = new TableQuery(apuracao);
            DateTime firstPeriod = new DateTime(DataInicial.Year, DataInicial.Month, 1);
            DateTime lastDate = new DateTime(DataFinal.Year, DataFinal.Month, DateTime.DaysInMonth(DataFinal.Year, DataFinal.Month));

            // Excluding this record's own ID keeps an update from matching itself.
            query.Where.Add(new QueryParam(_ID, eCondition.Different, ID));
            query.Where.Add(new QueryParam(_EntidadeId, eCondition.Equal, EntidadeId));

            // SqlDateTime bounds serve as the open ends because DateTime.MinValue and MaxValue lie
            // outside the SQL Server datetime range; the two conditions are joined with And.
            var wheres = new WhereCollection()
            {
                 new QueryParam(_DataInicial, eCondition.Between, SqlDateTime.MinValue.Value, lastDate) { Relationship = eRelationship.And},
                 new QueryParam(_DataFinal,   eCondition.Between, firstPeriod, SqlDateTime.MaxValue.Value) { Relationship = eRelationship.And}
            };
            query.Wheres.Add(wheres);
            var apuracaoExistente = apuracao.FillCollection<RESTApuracao>(query);

            if (apuracaoExistente.Count > 0)
                throw new Exception($"Já existe apuração no período informado [{DataInicial:d}] à [{DataFinal:d}]");

        }

        public void ValidarCampos()
        {
            // Zero and DateTime.MinValue count as not filled in, and either date missing fails the
            // check.
            if (EntidadeId == 0)
                throw new ArgumentException("Necessário informar uma [Entidade]");

            if (DataInicial == DateTime.MinValue || DataFinal == DateTime.MinValue)
                throw new ArgumentException("Necessário informar a [Data Inicial] e a [Data Final] da apuração!");

        }

        /// <summary>
        /// Shared by add and update. The parent's ID goes into every header before SaveLines, so
        /// the headers' own after-save handler can copy a valid RESTApuracaoId into their details.
        /// States are reset to Original afterwards.
        /// </summary>
        private void RESTApuracao_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            RegistrosHeaderIdentificacaoPrestadorServicos.ForEach(c => c.RESTApuracaoId = ID);
            SaveLines(RegistrosHeaderIdentificacaoPrestadorServicos);
            RegistrosHeaderIdentificacaoPrestadorServicos.ForEach(c => c.StateRecord = eState.Original);
        }

        /// <summary>
        /// Builds a RESTServico from this record and calls CarregarRegistrosSalvos before removing
        /// each header held in the list.
        /// </summary>
        private void RESTApuracao_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            var rest = new RESTServico(this);
            rest.CarregarRegistrosSalvos();
            RegistrosHeaderIdentificacaoPrestadorServicos.ForEach(c => c.Remove());
        }

        public void PreencherRegistrosHeaderIdentificacaoPrestadorServicos()
        {
            // Replaces the list with headers fetched by this ID against their RESTApuracaoId
            // field, then each header loads its own detail lists.
            RegistrosHeaderIdentificacaoPrestadorServicos = DBTaxOne.GetAll<RegistroHeaderIdentificacaoPrestadorServico>(ID, RegistroHeaderIdentificacaoPrestadorServico.FieldsName.RESTApuracaoId);
            RegistrosHeaderIdentificacaoPrestadorServicos.ForEach(c => c.PreencherRegistrosHeaderIdentificacaoPrestadorServicos());
        }

        public int ID
        {
            get { return _ID.GetInt32(); }
            set { _ID.Value = value; }
        }

        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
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

        public bool ItensDeServicoDemonstradosPorLinha
        {
            get { return _ItensDeServicoDemonstradosPorLinha.GetBoolean(); }
            set { _ItensDeServicoDemonstradosPorLinha.Value = value; }
        }
    }
}
