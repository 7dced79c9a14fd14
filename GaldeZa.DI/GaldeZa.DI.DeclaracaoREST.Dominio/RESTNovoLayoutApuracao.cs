/*
 * Maps one apuração record (entity, period, contracted service code) onto its table and ties the
 * lifecycle of its child records to it. Before each add or update, the same handler runs an
 * overlap query and then a required-field check. After a save, the detail lines and the optional
 * header are given the saved ID and written. After a remove, they are removed as well. The
 * Preencher methods load the children by this record's ID, so they should run before the children
 * are read or removed.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using GaldeZa.DI.DeclaracaoREST.Infra;

namespace GaldeZa.DI.DeclaracaoREST.Dominio
{
    public class RESTNovoLayoutApuracao : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "RESTNovoLayoutApuracao";
        }

        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string CodigoServicoContratado = "CodigoServicoContratado";
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "Código";
            public static readonly string EntidadeId = "Código Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string CodigoServicoContratado = "Código Serviço Contratado";
        }

        /// <summary>
        /// Each property below stores its value in one of these fields. Each field pairs a column
        /// name with its display description, and the overlap query uses the fields as columns.
        /// </summary>
        TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        TableAdapterField _DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        TableAdapterField _DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        TableAdapterField _CodigoServicoContratado = new TableAdapterField(FieldsName.CodigoServicoContratado, FieldsDescription.CodigoServicoContratado, 20);

        /// <summary>
        /// Starts as an empty list, so the ForEach calls in the save and remove handlers still work
        /// when no lines were loaded.
        /// </summary>
        public List<RegistroDetalheServicoTomado> RegistrosDetalheServicosTomados { get; set; } = new List<RegistroDetalheServicoTomado>();

        /// <summary>
        /// Validation is wired to both add and update, so an edited record is checked the same way
        /// as a new one.
        /// </summary>
        public RESTNovoLayoutApuracao() : base(Definition.TableName)
        {
            this.OnBeforeAdd += ValidarDados;
            this.OnBeforeUpdate += ValidarDados;
            this.OnAfterAdd += RESTNovoLayoutApuracao_OnAfterSave;
            this.OnAfterUpdate += RESTNovoLayoutApuracao_OnAfterSave;
            this.OnAfterRemove += RESTNovoLayoutApuracao_OnAfterRemove;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the event handlers are wired before
        /// CopyBy copies the values.
        /// </summary>
        public RESTNovoLayoutApuracao(RESTNovoLayoutApuracao apuracao) : this()
        {
            CopyBy(apuracao);
        }

        /// <summary>
        /// The overlap query runs before the field checks, so missing dates reach it as
        /// DateTime.MinValue. Building whole-month bounds from year 1, month 1 still works.
        /// </summary>
        private void ValidarDados(object sender, TableAdapterEventArgs e)
        {
            VerificarSeJaExisteApuracaoNoPeriodo();
            ValidarCampos();
        }

        /// <summary>
        /// Throws when another record for the same entity overlaps this period, after the period is
        /// widened to whole months. For example, day 15 of month 3 to day 10 of month 5 becomes day
        /// 1 of month 3 to day 31 of month 5.
        /// </summary>
        public void VerificarSeJaExisteApuracaoNoPeriodo()
        {
            RESTNovoLayoutApuracao novaApuracao = DBGaldeZa.CreateObject<RESTNovoLayoutApuracao>();
            var query = new TableQuery(novaApuracao);
            DateTime dataInicial = new DateTime(this.DataInicial.Year, this.DataInicial.Month, 1);
            DateTime dataFinal = new DateTime(this.DataFinal.Year, this.DataFinal.Month, DateTime.DaysInMonth(this.DataFinal.Year, this.DataFinal.Month));

            // Excluding this ID keeps an update from matching its own stored row.
            query.Where.Add(new QueryParam(_ID, eCondition.NotEqual, this.ID));
            query.Where.Add(new QueryParam(_EntidadeId, eCondition.Equals, this.EntidadeId));
            // The two ranges together match any stored row that starts no later than the new end
            // and ends no earlier than the new start. The SQL datetime limits stand in for open
            // ends.
            WhereCollection dataWhere = new WhereCollection
            {
                new QueryParam(_DataInicial, eCondition.Between, SqlDateTime.MinValue.Value, dataFinal) { Relationship = eRelationship.And },
                new QueryParam(_DataFinal, eCondition.Between, dataInicial, SqlDateTime.MaxValue.Value) { Relationship = eRelationship.And }
            };

            query.Wheres.Add(dataWhere);

            if (novaApuracao.FillCollection(query).Count > 0)
            {
                throw new Exception($"Já existe apuração no período informado [{this.DataInicial:d}] à [{this.DataFinal:d}]");
            }
        }

        public void ValidarCampos()
        {
            // Zero and DateTime.MinValue are treated as "not filled in".
            if (EntidadeId == 0)
            {
                throw new ArgumentException("Necessário informar uma [Entidade]");
            }

            if(DataInicial == DateTime.MinValue || DataFinal == DateTime.MinValue)
            {
                throw new ArgumentException("Necessário informar a [Data Inicial] e a [Data Final] da apuração!");
            }
        }

        /// <summary>
        /// Runs after the row is written, when ID holds the saved key. Each line is stamped with
        /// that key before SaveLines.
        /// </summary>
        private void RESTNovoLayoutApuracao_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            this.RegistrosDetalheServicosTomados.ForEach(c => c.RESTNovoLayoutApuracaoId = ID);
            base.SaveLines(this.RegistrosDetalheServicosTomados);
            // Marking the lines as Update makes a later save update them rather than insert them
            // again.
            this.RegistrosDetalheServicosTomados.ForEach(c => c.StateRecord = eState.Update);

            // A null header means nothing was loaded or set, so only the lines are saved.
            if (this.RegistrosHeaderIdentificacaoPrestadorServicos == null) { return; }
            this.RegistrosHeaderIdentificacaoPrestadorServicos.RESTApuracaoId = this.ID;
            this.RegistrosHeaderIdentificacaoPrestadorServicos.Add();
            this.RegistrosHeaderIdentificacaoPrestadorServicos.StateRecord = eState.Update;
        }

        /// <summary>
        /// Builds a RESTNovoLayoutServico from this record and calls CarregarRegistrosSalvos. It
        /// then removes every detail line currently in the list, followed by the header.
        /// </summary>
        private void RESTNovoLayoutApuracao_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            var rest = new RESTNovoLayoutServico(this);
            rest.CarregarRegistrosSalvos(null);
            this.RegistrosDetalheServicosTomados.ForEach(c => c.Remove());
            this.RegistrosHeaderIdentificacaoPrestadorServicos.Remove();
        }

        public void PreencherRegistrosDetalheServicosTomados()
        {
            // Replaces the list with the lines whose RESTNovoLayoutApuracaoId equals this ID.
            this.RegistrosDetalheServicosTomados = DBGaldeZa.GetAll<RegistroDetalheServicoTomado>(this.ID, RegistroDetalheServicoTomado.FieldsName.RESTNovoLayoutApuracaoId);
        }

        public void PreencherRegistrosHeaderIdentificacaoPrestadorServicos()
        {
            // Takes the first stored header for this ID, or a new blank one when none exists. The
            // property is therefore non-null afterwards, and the header then loads its own data.
            this.RegistrosHeaderIdentificacaoPrestadorServicos = DBGaldeZa.GetAll<RegistroHeaderIdentificacaoPrestadorServico>(this.ID, RegistroHeaderIdentificacaoPrestadorServico.FieldsName.RESTApuracaoId).ToList().FirstOrDefault() ?? DBGaldeZa.CreateObject<RegistroHeaderIdentificacaoPrestadorServico>();
            this.RegistrosHeaderIdentificacaoPrestadorServicos.PreencherRegistrosHeaderIdentificacaoPrestadorServicos();
        }

        #region -> Propriedades
        public Int32 ID
        {
            get { return _ID.GetInt32(); }
            set { _ID.Value = value; }
        }
        public Int32 EntidadeId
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
        public String CodigoServicoContratado
        {
            get { return _CodigoServicoContratado.GetString(); }
            set { _CodigoServicoContratado.Value = value; }
        }
        public RegistroHeaderIdentificacaoPrestadorServico RegistrosHeaderIdentificacaoPrestadorServicos { get; set; }
        #endregion
    }
}
