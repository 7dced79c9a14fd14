/*
 * Maps one row of the PisCofinsI200 table to typed properties and keeps its child PisCofinsI300
 * rows in step with it. Each property reads and writes a TableAdapterField built from the matching
 * FieldsName and FieldsDescription constants, so the column name and its label always travel
 * together. The constructor hooks the base class's events. After a select, the children are loaded
 * by this row's Id. After an add or update, they are stamped with that Id and saved. After a
 * remove, they are reloaded from storage, flagged Removed and saved, so the children go through
 * the same save path as their parent.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Text;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsI200 : TableAdapter
    {
        #region DEFINIÇÃO CONSTANTES E FIELDS

        /// <summary>
        /// Holds the table name handed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsI200";
        }

        /// <summary>
        /// Column names used to build the fields below; the child query filters on the I200Id name
        /// that PisCofinsI300 declares for itself.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataMovimento = "DataMovimento";
            public static readonly string NumeroCampoI100 = "NumeroCampoI100";
            public static readonly string CodDetalhamentoId = "CodDetalhamentoId";
            public static readonly string ValorDetalhado = "ValorDetalhado";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string InformacaoComplementar = "InformacaoComplementar";
            public static readonly string TipoProcessoId = "TipoProcessoId";
            public static readonly string NumeroProcesso = "NumeroProcesso";
            public static readonly string I100Id = "I100Id";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }

        /// <summary>
        /// Display labels paired one to one with FieldsName and passed to each field as its
        /// description.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataMovimento = "Data do Movimento";
            public static readonly string NumeroCampoI100 = "Número do campo do registro “I100”";
            public static readonly string CodDetalhamentoId = "Código detalhamento";
            public static readonly string ValorDetalhado = "Valor detalhado";
            public static readonly string ContaContabil = "Conta Contabil";
            public static readonly string InformacaoComplementar = "Informação Complementar";
            public static readonly string TipoProcessoId = "Processo Referenciado";
            public static readonly string NumeroProcesso = "Número Processo";
            public static readonly string I100Id = "I100Id";
            public static readonly string GeradoAutomatico = "Gerado Automaticamente";
        }

        /// <summary>
        /// The key field is the only one built with the extra numeric and flag arguments. The
        /// others pass either a DbType or, for the columns read back with GetString, a number in
        /// its place.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_DataMovimento = new TableAdapterField(FieldsName.DataMovimento, FieldsDescription.DataMovimento, System.Data.DbType.DateTime);
        private TableAdapterField m_NumeroCampoI100 = new TableAdapterField(FieldsName.NumeroCampoI100, FieldsDescription.NumeroCampoI100, 2);
        private TableAdapterField m_CodDetalhamentoId = new TableAdapterField(FieldsName.CodDetalhamentoId, FieldsDescription.CodDetalhamentoId, 100);
        private TableAdapterField m_ValorDetalhado = new TableAdapterField(FieldsName.ValorDetalhado, FieldsDescription.ValorDetalhado, System.Data.DbType.Decimal);
        private TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 30);
        private TableAdapterField m_InformacaoComplementar = new TableAdapterField(FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar, 250);
        /// <summary>
        /// These two fields don't follow the property names: m_tipoProcesso backs TipoProcessoId
        /// and m_numeroProcesso backs NumeroProcesso.
        /// </summary>
        private TableAdapterField m_tipoProcesso = new TableAdapterField(FieldsName.TipoProcessoId, FieldsDescription.TipoProcessoId, System.Data.DbType.Int32);
        private TableAdapterField m_numeroProcesso = new TableAdapterField(FieldsName.NumeroProcesso, FieldsDescription.NumeroProcesso, 20);
        private TableAdapterField m_I100Id = new TableAdapterField(FieldsName.I100Id, FieldsDescription.I100Id, System.Data.DbType.Int32);
        private TableAdapterField m_GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, System.Data.DbType.Boolean);

        #endregion

        #region CONSTRUTOR

        /// <summary>
        /// I300List starts as an empty list, so the after-save handler can run ForEach on a new
        /// record that has no children yet.
        /// </summary>
        public PisCofinsI200() : base(Definition.TableName, false)
        {
            I300List = new List<PisCofinsI300>();

            // The handlers are attached here once per instance, so every constructor path,
            // including the copy constructor, gets them.
            OnAfterRemove += PisCofinsI200_OnAfterRemove;
            OnAfterSelect += PisCofinsI200_OnAfterSelect;
            OnAfterAdd += PisCofinsI200_OnAfterSave;
            OnAfterUpdate += PisCofinsI200_OnAfterSave;
        }

        /// <summary>
        /// Copies this row's Id into every child's I200Id before saving the list, so children added
        /// in memory point at this parent. Because it runs from the after-add and after-update
        /// hooks, the Id used is whatever the base save has left in the field.
        /// </summary>
        private void PisCofinsI200_OnAfterSave(object sender, TableAdapterEventArgs e)
        { 
            I300List.ForEach(c => c.I200Id = Id);
            SaveLines(I300List);
        }

        /// <summary>
        /// Reloads the children on every select, discarding whatever list this instance held
        /// before.
        /// </summary>
        private void PisCofinsI200_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            LoadI300List();
        }

        /// <summary>
        /// Replaces I300List with a new list of every PisCofinsI300 whose I200Id equals this Id.
        /// Code that kept a reference to the old list still sees the old object, not the reloaded
        /// rows.
        /// </summary>
        public void LoadI300List()
        {
            I300List = DBGaldeZa.GetAll<PisCofinsI300>(
                new KeyValuePair<string, object>(PisCofinsI300.FieldsName.I200Id, Id));
        }

        /// <summary>
        /// Reloads from storage rather than trusting the in-memory list, so every child saved
        /// earlier under this Id is caught and unsaved in-memory children are dropped. Each loaded
        /// child is then flagged Removed and passed through SaveLines.
        /// </summary>
        private void PisCofinsI200_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            LoadI300List();
            I300List.SetState(eState.Removed);
            SaveLines<PisCofinsI300>(I300List);
        }

        /// <summary>
        /// Runs the parameterless constructor first so the list and event hooks exist, then copies
        /// field values from the source through CopyBy.
        /// </summary>
        public PisCofinsI200(PisCofinsI200 pisCofinsI200) : this()
        {
            CopyBy(pisCofinsI200);
        }

        #endregion

        #region PROPRIEDADES

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public DateTime DataMovimento
        {
            get { return m_DataMovimento.GetDateTime(); }
            set { m_DataMovimento.Value = value; }
        }

        public string NumeroCampoI100
        {
            get { return m_NumeroCampoI100.GetString(); }
            set { m_NumeroCampoI100.Value = value; }
        }

        public string CodDetalhamentoId
        {
            get { return m_CodDetalhamentoId.GetString(); }
            set { m_CodDetalhamentoId.Value = value; }
        }

        public decimal ValorDetalhado
        {
            get { return m_ValorDetalhado.GetDecimal(); }
            set { m_ValorDetalhado.Value = value; }
        }

        public string ContaContabil
        {
            get { return m_ContaContabil.GetString(); }
            set { m_ContaContabil.Value = value; }
        }

        public string InformacaoComplementar
        {
            get { return m_InformacaoComplementar.GetString(); }
            set { m_InformacaoComplementar.Value = value; }
        }

        public int TipoProcessoId
        {
            get { return m_tipoProcesso.GetInt32(); }
            set { m_tipoProcesso.Value = value; }
        }

        /// <summary>
        /// Has no field of its own: it casts the stored TipoProcessoId. C# performs that cast even
        /// for a number with no matching enum member, so an unknown stored value comes back as an
        /// unnamed enum value rather than throwing.
        /// </summary>
        public OrigemProcessoReferenciadoEnum ProcessoReferenciadoEnum
        {
            get { return (OrigemProcessoReferenciadoEnum) TipoProcessoId; }
            set { TipoProcessoId = value.To<int>(); }
        }

        public string NumeroProcesso
        {
            get { return m_numeroProcesso.GetString(); }
            set { m_numeroProcesso.Value = value; }
        }

        public int I100Id
        {
            get { return m_I100Id.GetInt32(); }
            set { m_I100Id.Value = value; }
        }

        public bool GeradoAutomatico
        {
            get { return m_GeradoAutomatico.GetBool(); }
            set { m_GeradoAutomatico.Value = value; }
        }

        #endregion

        #region LISTAGENS 

        /// <summary>
        /// Child rows owned by this record. LoadI300List fills it, and the after-save and
        /// after-remove handlers write it out.
        /// </summary>
        public List<PisCofinsI300> I300List { get; set; }

        #endregion
    }
}
