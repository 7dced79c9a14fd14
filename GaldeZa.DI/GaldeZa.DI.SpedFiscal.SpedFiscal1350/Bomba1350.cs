/*
 * Maps a row of the Bomba1350 table and keeps its LacreDaBomba1360 and BicoDaBomba1370 children in
 * two in-memory lists. The constructor hooks base events to cascade saves and removals. After the
 * pump row is added or updated, each child gets the pump's Id and is saved. Before the pump row is
 * removed, the children are reloaded from the database and removed. LoadFilhos fills both lists
 * with query results filtered on Registro1350Id. Salvar picks insert or update from Id and passes
 * the object to DBTaxOne.Save.
 */
using System.Collections.Generic;

using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.SpedFiscal1350
{
    public class Bomba1350 : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "Bomba1350";
        }


        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Serie = "Serie";
            public static readonly string Fabricante = "Fabricante";
            public static readonly string Modelo = "Modelo";
            public static readonly string TipoMedicao = "TipoMedicao";
        }
        
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Serie = "Série";
            public static readonly string Fabricante = "Fabricante";
            public static readonly string Modelo = "Modelo";
            public static readonly string TipoMedicao = "Tipo Medição";
        }

        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);

        readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        
        readonly TableAdapterField m_Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 200);

        readonly TableAdapterField m_Fabricante = new TableAdapterField(FieldsName.Fabricante, FieldsDescription.Fabricante, 60);

        readonly TableAdapterField m_Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 200);

        readonly TableAdapterField m_TipoMedicao = new TableAdapterField(FieldsName.TipoMedicao, FieldsDescription.TipoMedicao, System.Data.DbType.Int32);

        /// <exclude/>
        public List<LacreDaBomba1360> LacreDaBomba1360S { get; set; } = new List<LacreDaBomba1360>();

        /// <exclude/>
        public List<BicoDaBomba1370> BicoDaBomba1370S { get; set; } = new List<BicoDaBomba1370>();


        /// <summary>
        /// AoSalvar is attached to both the add and the update event, so children are saved whether
        /// the pump row was new or already stored.
        /// </summary>
        public Bomba1350() : base(Definition.TableName)
        {
            base.OnAfterAdd += new TableAdapterEventHandler(AoSalvar);
            base.OnAfterUpdate += new TableAdapterEventHandler(AoSalvar);
            base.OnBeforeRemove += AoRemover;
        }

        /// <summary>
        /// Sets Registro1350Id on every child of a list before saving any of them. Each child then
        /// picks insert or update from its own Id in Salvar. A child with Id 0 is inserted, and one
        /// with Id 7 is updated.
        /// </summary>
        void AoSalvar(object sender, TableAdapterEventArgs e)
        {
            #region LacreDaBomba1360

            // Reads Id after the pump row has been added or updated, so the children receive the
            // Id the pump holds at that point.
            LacreDaBomba1360S.ForEach(c => { c.Registro1350Id = Id; });

            LacreDaBomba1360S.ForEach(c => { c.Salvar(); });

            #endregion

            #region BicoDaBomba1370

            BicoDaBomba1370S.ForEach(c => { c.Registro1350Id = Id; });

            BicoDaBomba1370S.ForEach(c => { c.Salvar(); });

            #endregion
        }

        /// <summary>
        /// Runs before the pump row is removed and reloads the children first. The rows removed are
        /// therefore the ones stored under this Id, not whatever the lists held in memory. An
        /// unsaved child that was only added to a list is dropped by the reload and never removed.
        /// </summary>
        void AoRemover(object sender, TableAdapterEventArgs e)
        {
            LoadFilhos();

            #region LacreDaBomba1360

            LacreDaBomba1360S.ForEach(c => { c.Remove(); });

            #endregion

            #region BicoDaBomba1370

            BicoDaBomba1370S.ForEach(c => { c.Remove(); });

            #endregion
        }

        /// <summary>
        /// Loads LacreDaBomba1360 rows first, then BicoDaBomba1370 rows, each filtered on
        /// Registro1350Id equal to this pump's Id. With an Id of 0 it queries for rows whose
        /// Registro1350Id is 0.
        /// </summary>
        public void LoadFilhos()
        {
            LoadLacreDaBomba1360S();

            LoadBicoDaBomba1370S();
        }

        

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

        public string Serie
        {
            get { return m_Serie.GetString(); }
            set { m_Serie.Value = value; }
        }

        public string Fabricante
        {
            get { return m_Fabricante.GetString(); }
            set { m_Fabricante.Value = value; }
        }

        public string Modelo
        {
            get { return m_Modelo.GetString(); }
            set { m_Modelo.Value = value; }
        }

        public int TipoMedicao
        {
            get { return m_TipoMedicao.GetInt32(); }
            set { m_TipoMedicao.Value = value; }
        }

        /// <summary>
        /// Casts the stored int straight to the enum. A TipoMedicao value with no matching member
        /// comes back as an undefined enum value rather than raising an error.
        /// </summary>
        public TipoDeMedicaoEnum TipoDeMedicaoEnum {

            get { return (TipoDeMedicaoEnum)TipoMedicao; }

            set { TipoMedicao = value.To<int>(); }
        }

        void LoadLacreDaBomba1360S()
        {
            // Assigns the list returned by GetAll instead of adding to the existing one.
            LacreDaBomba1360S = DBTaxOne.GetAll<LacreDaBomba1360>(new KeyValuePair<string, object>(LacreDaBomba1360.FieldsName.Registro1350Id, Id));
        }

        void LoadBicoDaBomba1370S()
        {
            BicoDaBomba1370S = DBTaxOne.GetAll<BicoDaBomba1370>(new KeyValuePair<string, object>(BicoDaBomba1370.FieldsName.Registro1350Id, Id));
        }

        /// <summary>
        /// Uses the same choice as the child classes: Id above 0 gives Retrieved, otherwise
        /// Inserted, and NoState after a successful save.
        /// </summary>
        public void Salvar()
        {
            if (Id > 0) StateRecord = eState.Retrieved;

            else StateRecord = eState.Inserted;

            DBTaxOne.Save(this);

            StateRecord = eState.NoState;
        }
    }
}
