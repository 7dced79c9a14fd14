/*
 * Maps one DES Vitória bookkeeping header row to typed properties, each backed by a
 * TableAdapterField that carries the column name, display label and type. The header also holds
 * two in-memory lists of provided and taken service lines. PreencherLinhas fills both lists from
 * the database by the header's current Id. After the header is added or updated, one shared
 * handler stamps that Id on every listed line and saves both lists. After the header is removed,
 * each listed line is removed as well. Lines only follow the header if they sit in these lists
 * when the header is saved or removed.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace GaldeZa.DI.DES.DESVitoria.Dominio
{
    public class DESVitoriaEscrituracao : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "DESVitoriaEscrituracao";
        }

        /// <summary>
        /// Column names, each equal to its property name; the private fields below pass them as
        /// their first argument.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string IM = "IM";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string QuantidadeItensTomados = "QuantidadeItensTomados";
            public static readonly string QuantidadeItensPrestados = "QuantidadeItensPrestados";
            public static readonly string ValorDeclaracaoServicosTomados = "ValorDeclaracaoServicosTomados";
            public static readonly string ValorDeclaracaoServicosPrestados = "ValorDeclaracaoServicosPrestados";
            public static readonly string ValorBaseCalculoServicosTomados = "ValorBaseCalculoServicosTomados";
            public static readonly string ValorBaseCalculoServicosPrestados = "ValorBaseCalculoServicosPrestados";
            public static readonly string ValorISSRetidoServicosTomados = "ValorISSRetidoServicosTomados";
            public static readonly string ValorISSRetidoServicosPrestados = "ValorISSRetidoServicosPrestados";
            public static readonly string CodigoMunicipio = "CodigoMunicipio";
        }

        /// <summary>
        /// Display labels, paired by member name with the column names above; each one is the
        /// second argument of its TableAdapterField.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string IM = "IM";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string QuantidadeItensTomados = "Quantidade Itens Tomados";
            public static readonly string QuantidadeItensPrestados = "Quantidade Itens Prestados";
            public static readonly string ValorDeclaracaoServicosTomados = "Valor Declaração Serviços Tomados";
            public static readonly string ValorDeclaracaoServicosPrestados = "Valor Declaração Serviços Prestados";
            public static readonly string ValorBaseCalculoServicosTomados = "Valor Base Cálculo Serviços Tomados";
            public static readonly string ValorBaseCalculoServicosPrestados = "Valor Base Cálculo Serviços Prestados";
            public static readonly string ValorISSRetidoServicosTomados = "Valor ISS Retido Serviços Tomados";
            public static readonly string ValorISSRetidoServicosPrestados = "Valor ISS Retido Serviços Prestados";
            public static readonly string CodigoMunicipio = "Código Município";
        }

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        /// <summary>
        /// Id is the only field built with the extra arguments 11, 0, true, true. Every other field
        /// passes a name, a label and either one DbType or one number.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(
            DESVitoriaEscrituracao.FieldsName.Id,
            DESVitoriaEscrituracao.FieldsDescription.Id,
            DbType.Int32, 11, 0, true, true);


        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }

        private readonly TableAdapterField _EntidadeId = new TableAdapterField(
            DESVitoriaEscrituracao.FieldsName.EntidadeId,
            DESVitoriaEscrituracao.FieldsDescription.EntidadeId,
            DbType.Int32);


        public string IM
        {
            get { return _IM.GetString(); }
            set { _IM.Value = value; }
        }

        /// <summary>
        /// Text columns here (IM and CodigoMunicipio) pass a number in place of a DbType: 50 for IM
        /// and 10 for CodigoMunicipio.
        /// </summary>
        private readonly TableAdapterField _IM = new TableAdapterField(
            DESVitoriaEscrituracao.FieldsName.IM,
            DESVitoriaEscrituracao.FieldsDescription.IM, 50);


        public DateTime DataInicial
        {
            get { return _DataInicial.GetDateTime(); }
            set { _DataInicial.Value = value; }
        }

        private readonly TableAdapterField _DataInicial = new TableAdapterField(
            DESVitoriaEscrituracao.FieldsName.DataInicial,
            DESVitoriaEscrituracao.FieldsDescription.DataInicial,
            DbType.DateTime);


        public DateTime DataFinal
        {
            get { return _DataFinal.GetDateTime(); }
            set { _DataFinal.Value = value; }
        }

        private readonly TableAdapterField _DataFinal = new TableAdapterField(
            DESVitoriaEscrituracao.FieldsName.DataFinal,
            DESVitoriaEscrituracao.FieldsDescription.DataFinal,
            DbType.DateTime);


        public int QuantidadeItensTomados
        {
            get { return _QuantidadeItensTomados.GetInt32(); }
            set { _QuantidadeItensTomados.Value = value; }
        }

        private readonly TableAdapterField _QuantidadeItensTomados = new TableAdapterField(
            DESVitoriaEscrituracao.FieldsName.QuantidadeItensTomados,
            DESVitoriaEscrituracao.FieldsDescription.QuantidadeItensTomados,
            DbType.Int32);


        public int QuantidadeItensPrestados
        {
            get { return _QuantidadeItensPrestados.GetInt32(); }
            set { _QuantidadeItensPrestados.Value = value; }
        }

        private readonly TableAdapterField _QuantidadeItensPrestados = new TableAdapterField(
            DESVitoriaEscrituracao.FieldsName.QuantidadeItensPrestados,
            DESVitoriaEscrituracao.FieldsDescription.QuantidadeItensPrestados,
            DbType.Int32);


        /// <summary>
        /// Money amounts are written as decimal and read back through GetDecimal, with
        /// DbType.Decimal on each field.
        /// </summary>
        public decimal ValorDeclaracaoServicosTomados
        {
            get { return _ValorDeclaracaoServicosTomados.GetDecimal(); }
            set { _ValorDeclaracaoServicosTomados.Value = value; }
        }

        private readonly TableAdapterField _ValorDeclaracaoServicosTomados = new TableAdapterField(
            DESVitoriaEscrituracao.FieldsName.ValorDeclaracaoServicosTomados,
            DESVitoriaEscrituracao.FieldsDescription.ValorDeclaracaoServicosTomados,
            DbType.Decimal);


        public decimal ValorDeclaracaoServicosPrestados
        {
            get { return _ValorDeclaracaoServicosPrestados.GetDecimal(); }
            set { _ValorDeclaracaoServicosPrestados.Value = value; }
        }

        private readonly TableAdapterField _ValorDeclaracaoServicosPrestados = new TableAdapterField(
            DESVitoriaEscrituracao.FieldsName.ValorDeclaracaoServicosPrestados,
            DESVitoriaEscrituracao.FieldsDescription.ValorDeclaracaoServicosPrestados,
            DbType.Decimal);


        public decimal ValorBaseCalculoServicosPrestados
        {
            get { return _ValorBaseCalculoServicosPrestados.GetDecimal(); }
            set { _ValorBaseCalculoServicosPrestados.Value = value; }
        }

        private readonly TableAdapterField _ValorBaseCalculoServicosPrestados = new TableAdapterField(
            DESVitoriaEscrituracao.FieldsName.ValorBaseCalculoServicosPrestados,
            DESVitoriaEscrituracao.FieldsDescription.ValorBaseCalculoServicosPrestados,
            DbType.Decimal);


        public decimal ValorISSRetidoServicosTomados
        {
            get { return _ValorISSRetidoServicosTomados.GetDecimal(); }
            set { _ValorISSRetidoServicosTomados.Value = value; }
        }

        private readonly TableAdapterField _ValorISSRetidoServicosTomados = new TableAdapterField(
            DESVitoriaEscrituracao.FieldsName.ValorISSRetidoServicosTomados,
            DESVitoriaEscrituracao.FieldsDescription.ValorISSRetidoServicosTomados,
            DbType.Decimal);


        public decimal ValorISSRetidoServicosPrestados
        {
            get { return _ValorISSRetidoServicosPrestados.GetDecimal(); }
            set { _ValorISSRetidoServicosPrestados.Value = value; }
        }

        private readonly TableAdapterField _ValorISSRetidoServicosPrestados = new TableAdapterField(
            DESVitoriaEscrituracao.FieldsName.ValorISSRetidoServicosPrestados,
            DESVitoriaEscrituracao.FieldsDescription.ValorISSRetidoServicosPrestados,
            DbType.Decimal);


        public string CodigoMunicipio
        {
            get { return _CodigoMunicipio.GetString(); }
            set { _CodigoMunicipio.Value = value; }
        }

        private readonly TableAdapterField _CodigoMunicipio = new TableAdapterField(
            DESVitoriaEscrituracao.FieldsName.CodigoMunicipio,
            DESVitoriaEscrituracao.FieldsDescription.CodigoMunicipio, 10);

        /// <summary>
        /// Both lists start empty on a new instance. PreencherLinhas assigns new list objects, so a
        /// reference taken to an old list no longer follows the header after that call.
        /// </summary>
        public List<DESVitoriaServicoPrestado> DESVitoriaServicosPrestados = new List<DESVitoriaServicoPrestado>();
        public List<DESVitoriaServicoTomado> DESVitoriaServicosTomados = new List<DESVitoriaServicoTomado>();

        /// <summary>
        /// Add and update share one handler, so every save of the header also writes its lines.
        /// Removal has a separate handler that removes them.
        /// </summary>
        public DESVitoriaEscrituracao() : base(DESVitoriaEscrituracao.Definition.TableName, false)
        {
            OnAfterAdd += DESVitoriaEscrituracao_Apuracao_OnAfterSave;
            OnAfterUpdate += DESVitoriaEscrituracao_Apuracao_OnAfterSave;
            OnAfterRemove += DESVitoriaEscrituracao_Apuracao_OnAfterRemove;
        }

        /// <summary>
        /// The line key is copied from Id only here, after the header event fires, so any line in
        /// the lists ends up with the current header Id whatever it held before. For example, with
        /// header Id 7, every provided and taken line gets DESVitoriaEscrituracaoId 7 before
        /// SaveLines runs. Both lists are saved before any StateRecord is reset to eState.Normal.
        /// If either SaveLines call throws, no line in either list is reset.
        /// </summary>
        private void DESVitoriaEscrituracao_Apuracao_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            DESVitoriaServicosPrestados.ForEach(c => c.DESVitoriaEscrituracaoId = Id);
            DESVitoriaServicosTomados.ForEach(c => c.DESVitoriaEscrituracaoId = Id);
            base.SaveLines<DESVitoriaServicoPrestado>(DESVitoriaServicosPrestados);
            base.SaveLines<DESVitoriaServicoTomado>(DESVitoriaServicosTomados);
            DESVitoriaServicosPrestados.ForEach(c => c.StateRecord = eState.Normal);
            DESVitoriaServicosTomados.ForEach(c => c.StateRecord = eState.Normal);
        }

        /// <summary>
        /// Calls Remove on each line held in the two lists. Table rows for this header that were
        /// never loaded into the lists, for example because PreencherLinhas was not called on this
        /// instance, are not touched by this handler.
        /// </summary>
        private void DESVitoriaEscrituracao_Apuracao_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            DESVitoriaServicosPrestados.ForEach(c => c.Remove());
            DESVitoriaServicosTomados.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Queries with whatever Id the header holds, so the Id must already be set, for example
        /// after a load or a save. Both lookups match that Id against the DESVitoriaEscrituracaoId
        /// column name. Lines that were added to the lists but not yet saved are dropped, because
        /// both lists are replaced. An Id with no matching rows leaves both lists empty only if
        /// GetAll returns an empty sequence for it.
        /// </summary>
        public void PreencherLinhas()
        {
            DESVitoriaServicosPrestados = DBTaxOne.GetAll<DESVitoriaServicoPrestado>(Id, DESVitoriaServicoPrestado.FieldsName.DESVitoriaEscrituracaoId).ToList();
            DESVitoriaServicosTomados = DBTaxOne.GetAll<DESVitoriaServicoTomado>(Id, DESVitoriaServicoPrestado.FieldsName.DESVitoriaEscrituracaoId).ToList();
        }

    }

}
