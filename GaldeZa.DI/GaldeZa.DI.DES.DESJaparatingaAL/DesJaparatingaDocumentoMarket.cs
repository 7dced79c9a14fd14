/*
 * Maps one service-note row of table DesJaparatingaDocumentoMarket to typed properties and keeps
 * its partner records, TomadoresServico, in step with it. Each property reads and writes a
 * TableAdapterField built from the matching FieldsName and FieldsDescription entries.
 * PreencherLinhas loads the children whose NotaId equals this row's Id. After the row is added or
 * updated, the handlers stamp that Id on every child and save them; after the row is removed, they
 * remove each child. Only the parameterless constructor attaches those handlers.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.DES.DES_Santana_SP.Dominio.Tomador;
using GaldeZa.DI.DES.DESJaparatingaAL.Registro;
using TaxOne.Tipos;

namespace GaldeZa.DI.DES.DESJaparatingaAL
{
    public class DesJaparatingaDocumentoMarket : TableAdapter
    {
        #region 00. Declaração

        public struct Definition
        {
            /// <summary>
            /// Table name handed to the base constructor; every field below is a column of this
            /// table.
            /// </summary>
            public static readonly string TableName = "DesJaparatingaDocumentoMarket";
        }

        /// <summary>
        /// Column keys used to build the fields below; a key that doesn't match the table's column
        /// name breaks reads and writes for that property.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "ID";
            public static readonly string EscrituracaoId = "EscrituracaoId";
            public static readonly string SerieNota = "SerieNota";
            public static readonly string NumeroNotaFiscal = "NumeroNotaFiscal";
            public static readonly string DataEmissao = "DataEmissao";
            public static readonly string ValorTotalServicos = "ValorTotalServicos";
            public static readonly string EstruturaServico = "EstruturaServico";
            public static readonly string EstruturalSecundario1 = "EstruturalSecundario1";
            public static readonly string EstruturalSecundario2 = "EstruturalSecundario2";
            public static readonly string AliquotaIss = "AliquotaIss";
            public static readonly string ValorTotalDescontos = "ValorTotalDescontos";
            public static readonly string ValorTotalRetencoes = "ValorTotalRetencoes";
            public static readonly string ValorTotalDeducoes = "ValorTotalDeducoes";
            public static readonly string DocEntry = "DocEntry";
        }

        /// <summary>
        /// Labels paired one-to-one with FieldsName by member name; each field takes the FieldsName
        /// entry and the FieldsDescription entry with the same member name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "ID";
            public static readonly string EscrituracaoId = "Id do Escrituracao";
            public static readonly string SerieNota = "Serie Nota";
            public static readonly string NumeroNotaFiscal = "Numero Nota Fiscal";
            public static readonly string DataEmissao = "Data Emissão";
            public static readonly string ValorTotalServicos = "Valor Total Serviços";
            public static readonly string EstruturaServico = "Estrutura Servico";
            public static readonly string EstruturalSecundario1 = "Estrutura Secundaria 1";
            public static readonly string EstruturalSecundario2 = "Estrutura Secundaria 2";
            public static readonly string AliquotaIss = "Aliquota Iss";
            public static readonly string ValorTotalDescontos = "Valor Total Descontos";
            public static readonly string ValorTotalRetencoes = "Valor Total Retenções";
            public static readonly string ValorTotalDeducoes = "Valor Total Deduções";
            public static readonly string DocEntry = "DocEntry";
        }

        /// <summary>
        /// Partner rows owned by this note and linked by their NotaId. The list starts empty, is
        /// replaced by PreencherLinhas, and is read by the save and remove handlers, so only
        /// entries present in it at that moment are cascaded.
        /// </summary>
        public List<DesJaparatingaRegistroCadastroPN> TomadoresServico = new List<DesJaparatingaRegistroCadastroPN>();

        /// <summary>
        /// Id is the only field built with the extra 11, 0, true, true arguments; its value is what
        /// each child receives as NotaId on save.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _EscrituracaoId = new TableAdapterField(FieldsName.EscrituracaoId, FieldsDescription.EscrituracaoId, DbType.Int32);
        /// <summary>
        /// String columns use the overload that takes a single number: 6 here, 255 for
        /// EstruturaServico and 40 for the two secondary ones. Values are not shortened to these
        /// figures anywhere in this class.
        /// </summary>
        private readonly TableAdapterField _SerieNota = new TableAdapterField(FieldsName.SerieNota, FieldsDescription.SerieNota, 6);
        private readonly TableAdapterField _NumeroNotaFiscal = new TableAdapterField(FieldsName.NumeroNotaFiscal, FieldsDescription.NumeroNotaFiscal, DbType.Int32);
        private readonly TableAdapterField _DataEmissao = new TableAdapterField(FieldsName.DataEmissao, FieldsDescription.DataEmissao, DbType.DateTime);
        /// <summary>
        /// Every decimal column in this class passes DbType.Decimal with 18 and 2.
        /// </summary>
        private readonly TableAdapterField _ValorTotalServicos = new TableAdapterField(FieldsName.ValorTotalServicos, FieldsDescription.ValorTotalServicos, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _EstruturaServico = new TableAdapterField(FieldsName.EstruturaServico, FieldsDescription.EstruturaServico, 255);
        private readonly TableAdapterField _EstruturalSecundario1 = new TableAdapterField(FieldsName.EstruturalSecundario1, FieldsDescription.EstruturalSecundario1, 40);
        private readonly TableAdapterField _EstruturalSecundario2 = new TableAdapterField(FieldsName.EstruturalSecundario2, FieldsDescription.EstruturalSecundario2, 40);
        private readonly TableAdapterField _AliquotaIss = new TableAdapterField(FieldsName.AliquotaIss, FieldsDescription.AliquotaIss, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _ValorTotalDescontos = new TableAdapterField(FieldsName.ValorTotalDescontos, FieldsDescription.ValorTotalDescontos, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _ValorTotalRetencoes = new TableAdapterField(FieldsName.ValorTotalRetencoes, FieldsDescription.ValorTotalRetencoes, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _ValorTotalDeducoes = new TableAdapterField(FieldsName.ValorTotalDeducoes, FieldsDescription.ValorTotalDeducoes, DbType.Decimal, 18, 2);
        private readonly TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);

        #endregion

        #region 01. Construtores

        /// <summary>
        /// OnAfterAdd and OnAfterUpdate share one handler, so inserts and updates cascade to the
        /// children the same way.
        /// </summary>
        public DesJaparatingaDocumentoMarket() : base(Definition.TableName, false)
        {
            OnAfterAdd += DesSantanaSpItemTomador_Apuracao_OnAfterSave;
            OnAfterUpdate += DesSantanaSpItemTomador_Apuracao_OnAfterSave;
            OnAfterRemove += DesSantanaSpItemTomador_Apuracao_OnAfterRemove;
        }

        /// <summary>
        /// Fills the fields from a RegistroNF through CopyBy. Unlike the parameterless constructor,
        /// it subscribes no add, update or remove handlers, so saving or removing such an instance
        /// does not touch TomadoresServico.
        /// </summary>
        public DesJaparatingaDocumentoMarket(DesSantanaRegistroTomadorNf RegistroNF)
        {
            CopyBy(RegistroNF);
        }

        #endregion

        #region 03. Eventos
        /// <summary>
        /// Runs after the parent row is removed and calls Remove on each child currently in the
        /// list. Children stored in the table but never loaded with PreencherLinhas or added are
        /// left in place.
        /// </summary>
        private void DesSantanaSpItemTomador_Apuracao_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            TomadoresServico.ForEach(c => c.Remove());
        }

        /// <summary>
        /// Runs after the parent is added or updated, so Id already holds the parent's key when it
        /// is copied to the children.
        /// </summary>
        private void DesSantanaSpItemTomador_Apuracao_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // Each child's NotaId is stamped before SaveLines; without this, the children would be
            // saved without a link back to this note.
            TomadoresServico.ForEach(c => { c.NotaId = Id; });
            SaveLines(TomadoresServico);
            // After SaveLines, the children are marked Unchanged so their state no longer shows a
            // pending change.
            TomadoresServico.ForEach(c => c.StateRecord = eState.Unchanged);
        }
        #endregion

        #region 04. Propriedades

        /// <summary>
        /// All properties follow this pattern: the getter converts the stored value with the typed
        /// Get method, and the setter stores the raw value on the field.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int EscrituracaoId
        {
            get { return _EscrituracaoId.GetInt32(); }
            set { _EscrituracaoId.Value = value; }
        }

        public string SerieNota
        {
            get { return _SerieNota.GetString(); }
            set { _SerieNota.Value = value; }
        }

        public int NumeroNotaFiscal
        {
            get { return _NumeroNotaFiscal.GetInt32(); }
            set { _NumeroNotaFiscal.Value = value; }
        }

        public DateTime DataEmissao
        {
            get { return _DataEmissao.GetDateTime(); }
            set { _DataEmissao.Value = value; }
        }

        public decimal ValorTotalServicos
        {
            get { return _ValorTotalServicos.GetDecimal(); }
            set { _ValorTotalServicos.Value = value; }
        }

        public string EstruturaServico
        {
            get { return _EstruturaServico.GetString(); }
            set { _EstruturaServico.Value = value; }
        }

        public string EstruturalSecundario1
        {
            get { return _EstruturalSecundario1.GetString(); }
            set { _EstruturalSecundario1.Value = value; }
        }

        public string EstruturalSecundario2
        {
            get { return _EstruturalSecundario2.GetString(); }
            set { _EstruturalSecundario2.Value = value; }
        }

        public decimal AliquotaIss
        {
            get { return _AliquotaIss.GetDecimal(); }
            set { _AliquotaIss.Value = value; }
        }

        public decimal ValorTotalDescontos
        {
            get { return _ValorTotalDescontos.GetDecimal(); }
            set { _ValorTotalDescontos.Value = value; }
        }

        public decimal ValorTotalRetencoes
        {
            get { return _ValorTotalRetencoes.GetDecimal(); }
            set { _ValorTotalRetencoes.Value = value; }
        }

        public decimal ValorTotalDeducoes
        {
            get { return _ValorTotalDeducoes.GetDecimal(); }
            set { _ValorTotalDeducoes.Value = value; }
        }

        public int DocEntry
        {
            get { return _DocEntry.GetInt32(); }
            set { _DocEntry.Value = value; }
        }
        #endregion

        #region 05. Métodos

        //Método responsável por preencher os TomadoresServicos baseados no id da nota
        public void PreencherLinhas()
        {
            // The list is replaced rather than merged. Any children added but not yet saved are
            // dropped, and an Id of 0 queries children whose NotaId is 0.
            TomadoresServico = DBTaxOne.GetAll<DesJaparatingaRegistroCadastroPN>(Id, DesJaparatingaRegistroCadastroPN.FieldsName.NotaId).ToList();
        }

        #endregion
    }
}
