/*
 * Holds one master row of the Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros table and
 * keeps its list of item rows in step with it. Each column lives in a private TableAdapterField,
 * and a typed property reads or writes it by passing straight through to that field.
 * PreencherLinhas loads the item rows for the current Id. After the master row is added or
 * updated, a handler on the base class's events stamps that Id on every listed item and saves the
 * items. After the master row is removed, another handler removes every item still in the list.
 * Column names and display labels come from the nested FieldsName and FieldsDescription structs.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System;
using Obberel.DI;
using GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais
{
    /// <summary>
    /// Row storage, persistence and the OnAfterAdd, OnAfterUpdate and OnAfterRemove events come
    /// from TableAdapter; this class adds the column definitions and the link from the master row
    /// to its items.
    /// </summary>
    public class Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros : TableAdapter
    {
        /// <summary>
        /// Replaces the item list with the rows that DBTaxOne.GetAll returns for this record's Id
        /// and the item type's parent-Id column name. Id must already hold the stored key, for
        /// instance after loading or saving the master. Anything in the list before, including
        /// items not yet saved, is dropped. The remove handler only acts on the list, so calling
        /// this first is what lets a later removal reach items already stored.
        /// </summary>
        public void PreencherLinhas()
        {
            // ToList builds a new List, so after this call the property no longer refers to any
            // list a caller was holding onto.
            this.Arquivos_4_3_4_ItensMercadoriasServicosEntradasTerceiros = DBTaxOne.GetAll<Arquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros>(this.Id, Arquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros.FieldsName.Arquivo_4_3_3_ArquivoMestreMercServEntradasTerceirosId).ToList();
        }

        /// <summary>
        /// The key column and the only field built with the 11, 0, true, true arguments. The Id
        /// property reads and writes it, and the after-add handler copies its value into every
        /// item.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Backs IN86ApuracaoId. Nothing in this class assigns it, so it keeps whatever a caller or
        /// CopyBy puts there.
        /// </summary>
        private TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, DbType.Int32);
        private TableAdapterField _DocEntry = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.DocEntry, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// String-valued columns such as this one are built with a single number after the label
        /// instead of a DbType. The same form recurs for the other string fields with 5, 14, 1, 45
        /// and 50.
        /// </summary>
        private TableAdapterField _ModeloDocumento = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.ModeloDocumento, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.ModeloDocumento, 2);
        private TableAdapterField _SerieSubserie = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.SerieSubserie, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.SerieSubserie, 5);
        /// <summary>
        /// Int32 column read back by NumeroDocumento through GetInt32.
        /// </summary>
        private TableAdapterField _NumeroDocumento = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.NumeroDocumento, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.NumeroDocumento, DbType.Int32);
        /// <summary>
        /// DateTime column read back by DataEmissaoDocumento through GetDateTime; DataEntrada and
        /// DataEmissaoDocReferenciado are built the same way.
        /// </summary>
        private TableAdapterField _DataEmissaoDocumento = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.DataEmissaoDocumento, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.DataEmissaoDocumento, DbType.DateTime);
        /// <summary>
        /// Fourteen-wide string column, the same number used for IESubstitutoTributario and
        /// CodParticipanteDocReferenciado.
        /// </summary>
        private TableAdapterField _CodParticipante = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.CodParticipante, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.CodParticipante, 14);
        private TableAdapterField _DataEntrada = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.DataEntrada, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.DataEntrada, DbType.DateTime);
        /// <summary>
        /// ValorMercadoriasTotal, ValorDescontoTotal and ValorICMSSTTotal use the DbType.Decimal
        /// form with no further numbers.
        /// </summary>
        private TableAdapterField _ValorMercadoriasTotal = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.ValorMercadoriasTotal, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.ValorMercadoriasTotal, DbType.Decimal);
        private TableAdapterField _ValorDescontoTotal = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.ValorDescontoTotal, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.ValorDescontoTotal, DbType.Decimal);
        /// <summary>
        /// Passes 17 and 2 after DbType.Decimal, as do ValorSeguro, ValorOutrasDespesas,
        /// ValorTotalIPI and ValorTotalNotaFiscal.
        /// </summary>
        private TableAdapterField _ValorFrete = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.ValorFrete, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.ValorFrete, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorSeguro = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.ValorSeguro, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.ValorSeguro, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorOutrasDespesas = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.ValorOutrasDespesas, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.ValorOutrasDespesas, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorTotalIPI = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.ValorTotalIPI, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.ValorTotalIPI, DbType.Decimal, 17, 2);
        private TableAdapterField _ValorICMSSTTotal = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.ValorICMSSTTotal, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.ValorICMSSTTotal, DbType.Decimal);
        private TableAdapterField _ValorTotalNotaFiscal = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.ValorTotalNotaFiscal, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.ValorTotalNotaFiscal, DbType.Decimal, 17, 2);
        private TableAdapterField _IESubstitutoTributario = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.IESubstitutoTributario, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.IESubstitutoTributario, 14);
        /// <summary>
        /// One-wide string column exposed through TipoFatura.
        /// </summary>
        private TableAdapterField _TipoFatura = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.TipoFatura, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.TipoFatura, 1);
        /// <summary>
        /// Widths here and on the next line are 45 and 50, the largest of the string fields.
        /// </summary>
        private TableAdapterField _Observacao = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.Observacao, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.Observacao, 45);
        private TableAdapterField _ADE = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.ADE, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.ADE, 50);
        /// <summary>
        /// Fields from here to CodParticipanteDocReferenciado repeat the model, series, number,
        /// date and participant columns of the main document, with matching types and widths.
        /// </summary>
        private TableAdapterField _ModeloDocReferenciado = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.ModeloDocReferenciado, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.ModeloDocReferenciado, 2);
        private TableAdapterField _SerieSubserieDocReferenciado = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.SerieSubserieDocReferenciado, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.SerieSubserieDocReferenciado, 5);
        private TableAdapterField _NumeroDocReferenciado = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.NumeroDocReferenciado, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.NumeroDocReferenciado, DbType.Int32);
        private TableAdapterField _DataEmissaoDocReferenciado = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.DataEmissaoDocReferenciado, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.DataEmissaoDocReferenciado, DbType.DateTime);
        private TableAdapterField _CodParticipanteDocReferenciado = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.CodParticipanteDocReferenciado, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.CodParticipanteDocReferenciado, 14);
        /// <summary>
        /// Int32 column exposed through ObjType and labelled Tipo Objeto in FieldsDescription.
        /// </summary>
        private TableAdapterField _ObjType = new TableAdapterField(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.ObjType, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsDescription.ObjType, DbType.Int32);
        
        /// <summary>
        /// The item rows owned by this record. Because it starts as an empty list, the event
        /// handlers can call ForEach even when PreencherLinhas was never run, and then they do
        /// nothing. If the property is set to null, those handlers throw when they reach ForEach.
        /// </summary>
        public List<Arquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros> Arquivos_4_3_4_ItensMercadoriasServicosEntradasTerceiros {get; set;} = new List<Arquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros>();

        /// <summary>
        /// Passes Definition.TableName to the base, so every instance targets the same table.
        /// </summary>
        public Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros() 
            : base(Definition.TableName, false)
        {
            // The same handler serves add and update, so items are stamped and saved the same way
            // whether the master row was inserted or changed.
            this.OnAfterAdd += Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros_OnAfterAdd;
            this.OnAfterUpdate += Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros_OnAfterAdd;
            // Removal goes to a separate handler that removes the listed items instead of saving
            // them.
            this.OnAfterRemove += Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros_OnAfterRemove;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the three event handlers are wired
        /// before any data is copied. This constructor does not copy the other instance's item list
        /// itself.
        /// </summary>
        public Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros(Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros) 
            : this()
        {
            // CopyBy comes from TableAdapter and runs after this(), so it works on the fields this
            // instance's initializers already created.
            base.CopyBy(arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros);
        }

        /// <summary>
        /// Runs after the master row has been removed. Items that were never loaded into the list
        /// are left alone.
        /// </summary>
        private void Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Calls Remove on each item in turn. The list itself is not cleared, so the removed
            // items stay referenced by this object.
            Arquivos_4_3_4_ItensMercadoriasServicosEntradasTerceiros.ForEach(x => x.Remove());
        }

        /// <summary>
        /// Runs after an add or update of the master row and persists the item list in three steps
        /// that must keep their order. Items need the parent Id before SaveLines writes them, and
        /// their state is reset only once the write has happened.
        /// </summary>
        private void Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // Writes the master's Id into each item's parent-Id property, the same column
            // PreencherLinhas filters on, so saved items can be loaded again for this master. For
            // example, a master with Id 42 and three items gives all three the value 42 before
            // they are written.
            Arquivos_4_3_4_ItensMercadoriasServicosEntradasTerceiros.ForEach(x => x.Arquivo_4_3_3_ArquivoMestreMercServEntradasTerceirosId = this.Id);
            // Writes the items through the base class's SaveLines, using the parent Id set on the
            // previous line.
            base.SaveLines(Arquivos_4_3_4_ItensMercadoriasServicosEntradasTerceiros);
            // After the write, every item is set to eState.Original. A later update of the master
            // runs this handler again over the same list, and the items then start from that state
            // rather than the one they had before the save.
            Arquivos_4_3_4_ItensMercadoriasServicosEntradasTerceiros.ForEach(x => x.StateRecord = eState.Original);
        }

        /// <summary>
        /// The primary key value, read through GetInt32. The after-add handler writes it into the
        /// items, and PreencherLinhas uses it to select them.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        /// <summary>
        /// Passes straight through to _IN86ApuracaoId, which has no width or scale arguments.
        /// </summary>
        public int IN86ApuracaoId 
        {
            get { return _IN86ApuracaoId.GetInt32(); }
            set { _IN86ApuracaoId.Value = value; }
        }

        /// <summary>
        /// Read through GetDecimal and written as a decimal into _DocEntry's Value.
        /// </summary>
        public decimal DocEntry
        {
            get { return _DocEntry.GetDecimal(); }
            set { _DocEntry.Value = value; }
        }

        /// <summary>
        /// String pass-through over a two-wide field; the same shape is used by
        /// ModeloDocReferenciado.
        /// </summary>
        public string ModeloDocumento
        {
            get { return _ModeloDocumento.GetString(); }
            set { _ModeloDocumento.Value = value; }
        }

        public string SerieSubserie
        {
            get { return _SerieSubserie.GetString(); }
            set { _SerieSubserie.Value = value; }
        }

        /// <summary>
        /// Int32 pass-through; the setter stores the value in the field, and the getter converts it
        /// back through GetInt32.
        /// </summary>
        public int NumeroDocumento
        {
            get { return _NumeroDocumento.GetInt32(); }
            set { _NumeroDocumento.Value = value; }
        }

        /// <summary>
        /// Date of the main document, read through GetDateTime; unlike DataEmissaoDocReferenciado,
        /// this property's type is not nullable.
        /// </summary>
        public DateTime DataEmissaoDocumento
        {
            get { return _DataEmissaoDocumento.GetDateTime(); }
            set { _DataEmissaoDocumento.Value = value; }
        }

        public string CodParticipante
        {
            get { return _CodParticipante.GetString(); }
            set { _CodParticipante.Value = value; }
        }

        public DateTime DataEntrada
        {
            get { return _DataEntrada.GetDateTime(); }
            set { _DataEntrada.Value = value; }
        }

        /// <summary>
        /// Amount properties from here through ValorTotalNotaFiscal all read through GetDecimal and
        /// store the assigned decimal as the field's Value.
        /// </summary>
        public decimal ValorMercadoriasTotal
        {
            get { return _ValorMercadoriasTotal.GetDecimal(); }
            set { _ValorMercadoriasTotal.Value = value; }
        }

        public decimal ValorDescontoTotal
        {
            get { return _ValorDescontoTotal.GetDecimal(); }
            set { _ValorDescontoTotal.Value = value; }
        }

        public decimal ValorFrete
        {
            get { return _ValorFrete.GetDecimal(); }
            set { _ValorFrete.Value = value; }
        }

        public decimal ValorSeguro
        {
            get { return _ValorSeguro.GetDecimal(); }
            set { _ValorSeguro.Value = value; }
        }

        public decimal ValorOutrasDespesas
        {
            get { return _ValorOutrasDespesas.GetDecimal(); }
            set { _ValorOutrasDespesas.Value = value; }
        }

        public decimal ValorTotalIPI
        {
            get { return _ValorTotalIPI.GetDecimal(); }
            set { _ValorTotalIPI.Value = value; }
        }

        public decimal ValorICMSSTTotal
        {
            get { return _ValorICMSSTTotal.GetDecimal(); }
            set { _ValorICMSSTTotal.Value = value; }
        }

        public decimal ValorTotalNotaFiscal
        {
            get { return _ValorTotalNotaFiscal.GetDecimal(); }
            set { _ValorTotalNotaFiscal.Value = value; }
        }

        /// <summary>
        /// String pass-through over the fourteen-wide _IESubstitutoTributario field.
        /// </summary>
        public string IESubstitutoTributario
        {
            get { return _IESubstitutoTributario.GetString(); }
            set { _IESubstitutoTributario.Value = value; }
        }

        public string TipoFatura
        {
            get { return _TipoFatura.GetString(); }
            set { _TipoFatura.Value = value; }
        }

        /// <summary>
        /// String pass-through over the forty-five-wide _Observacao field.
        /// </summary>
        public string Observacao
        {
            get { return _Observacao.GetString(); }
            set { _Observacao.Value = value; }
        }

        public string ADE
        {
            get { return _ADE.GetString(); }
            set { _ADE.Value = value; }
        }

        public string ModeloDocReferenciado
        {
            get { return _ModeloDocReferenciado.GetString(); }
            set { _ModeloDocReferenciado.Value = value; }
        }

        public string SerieSubserieDocReferenciado
        {
            get { return _SerieSubserieDocReferenciado.GetString(); }
            set { _SerieSubserieDocReferenciado.Value = value; }
        }

        /// <summary>
        /// Int32 pass-through mirroring NumeroDocumento for the referenced document.
        /// </summary>
        public int NumeroDocReferenciado
        {
            get { return _NumeroDocReferenciado.GetInt32(); }
            set { _NumeroDocReferenciado.Value = value; }
        }

        /// <summary>
        /// The property's type is nullable, so a caller may assign null, and the setter hands
        /// whatever it gets to the field's Value.
        /// </summary>
        public DateTime? DataEmissaoDocReferenciado
        {
            get { return _DataEmissaoDocReferenciado.GetDateTime(); }
            set { _DataEmissaoDocReferenciado.Value = value; }
        }

        public string CodParticipanteDocReferenciado
        {
            get { return _CodParticipanteDocReferenciado.GetString(); }
            set { _CodParticipanteDocReferenciado.Value = value; }
        }

        /// <summary>
        /// Int32 pass-through over _ObjType.
        /// </summary>
        public int ObjType
        {
            get { return _ObjType.GetInt32(); }
            set { _ObjType.Value = value; }
        }

        /// <summary>
        /// Holds the table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros
            /// </summary>
            public static readonly string TableName = "Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros";
        }

        /// <summary>
        /// Column names used to build the fields above. The item class's own FieldsName supplies
        /// the parent-Id column that PreencherLinhas queries by.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Id
            /// </summary>
            public static readonly string Id = "Id";
            /// <summary>
            /// Column name for the IN86ApuracaoId field.
            /// </summary>
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            /// <summary>
            /// DocEntry
            /// </summary>
            public static readonly string DocEntry = "DocEntry";
            /// <summary>
            /// ModeloDocumento
            /// </summary>
            public static readonly string ModeloDocumento = "ModeloDocumento";
            /// <summary>
            /// SerieSubserie
            /// </summary>
            public static readonly string SerieSubserie = "SerieSubserie";
            /// <summary>
            /// NumeroDocumento
            /// </summary>
            public static readonly string NumeroDocumento = "NumeroDocumento";
            /// <summary>
            /// DataEmissaoDocumento
            /// </summary>
            public static readonly string DataEmissaoDocumento = "DataEmissaoDocumento";
            /// <summary>
            /// CodParticipante
            /// </summary>
            public static readonly string CodParticipante = "CodParticipante";
            /// <summary>
            /// DataEntrada
            /// </summary>
            public static readonly string DataEntrada = "DataEntrada";
            /// <summary>
            /// ValorMercadoriasTotal
            /// </summary>
            public static readonly string ValorMercadoriasTotal = "ValorMercadoriasTotal";
            /// <summary>
            /// ValorDescontoTotal
            /// </summary>
            public static readonly string ValorDescontoTotal = "ValorDescontoTotal";
            /// <summary>
            /// ValorFrete
            /// </summary>
            public static readonly string ValorFrete = "ValorFrete";
            /// <summary>
            /// ValorSeguro
            /// </summary>
            public static readonly string ValorSeguro = "ValorSeguro";
            /// <summary>
            /// ValorOutrasDespesas
            /// </summary>
            public static readonly string ValorOutrasDespesas = "ValorOutrasDespesas";
            /// <summary>
            /// ValorTotalIPI
            /// </summary>
            public static readonly string ValorTotalIPI = "ValorTotalIPI";
            /// <summary>
            /// ValorICMSSTTotal
            /// </summary>
            public static readonly string ValorICMSSTTotal = "ValorICMSSTTotal";
            /// <summary>
            /// ValorTotalNotaFiscal
            /// </summary>
            public static readonly string ValorTotalNotaFiscal = "ValorTotalNotaFiscal";
            /// <summary>
            /// IESubstitutoTributario
            /// </summary>
            public static readonly string IESubstitutoTributario = "IESubstitutoTributario";
            /// <summary>
            /// TipoFatura
            /// </summary>
            public static readonly string TipoFatura = "TipoFatura";
            /// <summary>
            /// Observacao
            /// </summary>
            public static readonly string Observacao = "Observacao";
            /// <summary>
            /// ADE
            /// </summary>
            public static readonly string ADE = "ADE";
            /// <summary>
            /// ModeloDocReferenciado 
            /// </summary>
            public static readonly string ModeloDocReferenciado = "ModeloDocReferenciado";
            /// <summary>
            /// SerieSubserieDocReferenciado
            /// </summary>
            public static readonly string SerieSubserieDocReferenciado = "SerieSubserieDocReferenciado";
            /// <summary>
            /// NumeroDocReferenciado
            /// </summary>
            public static readonly string NumeroDocReferenciado = "NumeroDocReferenciado";
            /// <summary>
            /// DataEmissaoDocReferenciado
            /// </summary>
            public static readonly string DataEmissaoDocReferenciado = "DataEmissaoDocReferenciado";
            /// <summary>
            /// CodParticipanteDocReferenciado
            /// </summary>
            public static readonly string CodParticipanteDocReferenciado = "CodParticipanteDocReferenciado";
            /// <summary>
            /// ObjType
            /// </summary>
            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// Display labels passed as the second argument to each TableAdapterField. Several differ
        /// from their column names; for example, DocEntry is shown as N° Interno.
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// Id
            /// </summary>
            public static readonly string Id = "Id";
            /// <summary>
            /// Label for IN86ApuracaoId, which is the same text as its column name.
            /// </summary>
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            /// <summary>
            /// DocEntry
            /// </summary>
            public static readonly string DocEntry = "N° Interno";
            /// <summary>
            /// ModeloDocumento
            /// </summary>
            public static readonly string ModeloDocumento = "Modelo Documento";
            /// <summary>
            /// SerieSubserie
            /// </summary>
            public static readonly string SerieSubserie = "Série Subserie";
            /// <summary>
            /// NumeroDocumento
            /// </summary>
            public static readonly string NumeroDocumento = "Número Documento";
            /// <summary>
            /// DataEmissaoDocumento
            /// </summary>
            public static readonly string DataEmissaoDocumento = "Data Emissão Documento";
            /// <summary>
            /// CodParticipante
            /// </summary>
            public static readonly string CodParticipante = "Código Participante";
            /// <summary>
            /// DataEntrada
            /// </summary>
            public static readonly string DataEntrada = "Data Entrada";
            /// <summary>
            /// ValorMercadoriasTotal
            /// </summary>
            public static readonly string ValorMercadoriasTotal = "Valor Total das Mercadorias";
            /// <summary>
            /// ValorDescontoTotal
            /// </summary>
            public static readonly string ValorDescontoTotal = "Valor Total Desconto";
            /// <summary>
            /// ValorFrete
            /// </summary>
            public static readonly string ValorFrete = "Valor Frete";
            /// <summary>
            /// ValorSeguro
            /// </summary>
            public static readonly string ValorSeguro = "Valor Seguro";
            /// <summary>
            /// ValorOutrasDespesas
            /// </summary>
            public static readonly string ValorOutrasDespesas = "Valor Outras Despesas";
            /// <summary>
            /// ValorTotalIPI
            /// </summary>
            public static readonly string ValorTotalIPI = "Valor Total IPI";
            /// <summary>
            /// ValorICMSSTTotal
            /// </summary>
            public static readonly string ValorICMSSTTotal = "Valor Total ICMSST";
            /// <summary>
            /// ValorTotalNotaFiscal
            /// </summary>
            public static readonly string ValorTotalNotaFiscal = "Valor Total NotaFiscal";
            /// <summary>
            /// IESubstitutoTributario
            /// </summary>
            public static readonly string IESubstitutoTributario = "IE Substituto Tributario";
            /// <summary>
            /// TipoFatura
            /// </summary>
            public static readonly string TipoFatura = "Tipo Fatura";
            /// <summary>
            /// Observacao
            /// </summary>
            public static readonly string Observacao = "Observacão";
            /// <summary>
            /// ADE
            /// </summary>
            public static readonly string ADE = "ADE";
            /// <summary>
            /// ModeloDocReferenciado 
            /// </summary>
            public static readonly string ModeloDocReferenciado = "Modelo Doc Referenciado";
            /// <summary>
            /// SerieSubserieDocReferenciado
            /// </summary>
            public static readonly string SerieSubserieDocReferenciado = "Série Subserie Doc Referenciado";
            /// <summary>
            /// NumeroDocReferenciado
            /// </summary>
            public static readonly string NumeroDocReferenciado = "Número Doc Referenciado";
            /// <summary>
            /// DataEmissaoDocReferenciado
            /// </summary>
            public static readonly string DataEmissaoDocReferenciado = "Data Emissão Doc Referenciado";
            /// <summary>
            /// CodParticipanteDocReferenciado
            /// </summary>
            public static readonly string CodParticipanteDocReferenciado = "Cód.Participante Doc Referenciado";
            /// <summary>
            /// ObjType
            /// </summary>
            public static readonly string ObjType = "Tipo Objeto";
        }
    }
}
