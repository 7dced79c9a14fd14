/*
 * Maps one PisCofinsM800 table row to typed properties and keeps its PisCofinsM810 child rows in
 * step with it. Each property reads and writes a TableAdapterField, whose column name and display
 * label come from FieldsName and FieldsDescription. The constructor hooks the base class's
 * after-add, after-update and after-remove events. Saving the header then cascades to
 * RegistrosM810, and removing it reloads the children from the database and removes them. Children
 * link to the header only through PisCofinsM810.PisCofinsM800Id, which the add/update handler sets
 * from this.Id.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM800 : TableAdapter
    {
        /// <summary>
        /// Holds the table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM800";
        }

        /// <summary>
        /// Column names handed to each TableAdapterField; FieldsDescription pairs each one with a
        /// display label under the same member name.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string CodigoCST = "CodigoCST";
            public static readonly string TotalReceitaBruta = "TotalReceitaBruta";
            public static readonly string CodigoContaAnalitica = "CodigoContaAnalitica";
            public static readonly string DescricaoComplNaturezaReceita = "DescricaoComplNaturezaReceita";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string PisCofinsSettingId = "Nº Configuração Contribuições";
            public static readonly string CodigoCST = "Código CST";
            public static readonly string TotalReceitaBruta = "Total Receita Bruta";
            public static readonly string CodigoContaAnalitica = "Código Conta Analítica";
            public static readonly string DescricaoComplNaturezaReceita = "Descrição Compl. Natureza Receita";
            public static readonly string GeradoAutomatico = "Gerado Automatico";
        }
        
        /// <summary>
        /// Only Id passes the extra arguments (11, 0, true, true). The text fields use the overload
        /// that takes a number in place of a DbType, and their properties read through GetString.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);
        private TableAdapterField _CodigoCST = new TableAdapterField(FieldsName.CodigoCST, FieldsDescription.CodigoCST, 4);
        private TableAdapterField _TotalReceitaBruta = new TableAdapterField(FieldsName.TotalReceitaBruta, FieldsDescription.TotalReceitaBruta, DbType.Decimal);
        private TableAdapterField _CodigoContaAnalitica = new TableAdapterField(FieldsName.CodigoContaAnalitica, FieldsDescription.CodigoContaAnalitica, 60);
        private TableAdapterField _DescricaoComplNaturezaReceita = new TableAdapterField(FieldsName.DescricaoComplNaturezaReceita, FieldsDescription.DescricaoComplNaturezaReceita, 300);
        private TableAdapterField _GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);

        /// <summary>
        /// Starts as an empty list, not null, so the save handler's ForEach works on a header with
        /// no children. CarregarRegistrosM810 replaces this list object rather than filling it.
        /// </summary>
        public List<PisCofinsM810> RegistrosM810 { get; set; } = new List<PisCofinsM810>();

        /// <summary>
        /// Events are wired here, so every constructor that chains through this() gets the cascade.
        /// Update reuses the add handler.
        /// </summary>
        public PisCofinsM800() : base(Definition.TableName, false)
        {
            this.OnAfterAdd += PisCofinsM800_DepoisDeAdicionar;
            this.OnAfterUpdate += PisCofinsM800_DepoisDeAdicionar;
            this.OnAfterRemove += PisCofinsM800_OnAfterRemove;
        }

        /// <summary>
        /// Runs after both add and update. It writes this.Id into each child's PisCofinsM800Id and
        /// then saves the whole list in one SaveLines call; with an empty list nothing is stamped.
        /// </summary>
        private void PisCofinsM800_DepoisDeAdicionar(object sender, TableAdapterEventArgs e)
        {
            this.RegistrosM810.ForEach(m => m.PisCofinsM800Id = this.Id);
            this.SaveLines(this.RegistrosM810);
        }

        /// <summary>
        /// Reloads the children from the database before marking them Removed. The deletion then
        /// targets the stored rows for this Id, and in-memory children that were never saved are
        /// dropped rather than written.
        /// </summary>
        private void PisCofinsM800_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            this.CarregarRegistrosM810();
            this.RegistrosM810.SetState(eState.Removed);
            this.SaveLines(this.RegistrosM810);
        }

        /// <summary>
        /// Queries the PisCofinsM810 rows whose PisCofinsM800Id equals this.Id and swaps the result
        /// in as RegistrosM810, discarding the previous list.
        /// </summary>
        public void CarregarRegistrosM810()
        {
            RegistrosM810 = DBGaldeZa.GetAll<PisCofinsM810>(new KeyValuePair<string, object>(PisCofinsM810.FieldsName.PisCofinsM800Id, this.Id));
        }

        /// <summary>
        /// Calls this() first so the event hooks exist, then copies values from the given header
        /// through CopyBy.
        /// </summary>
        public PisCofinsM800(PisCofinsM800 pisCofinsM800): this()
        {
            this.CopyBy(pisCofinsM800);
        }

        /// <summary>
        /// Each property is a typed view over its field, converted on read by GetInt32, GetString,
        /// GetDecimal or GetBool.
        /// </summary>
        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }

        public int EntidadeId { get { return _EntidadeId.GetInt32(); } set { _EntidadeId.Value = value; } }

        public int PisCofinsSettingId { get { return _PisCofinsSettingId.GetInt32(); } set { _PisCofinsSettingId.Value = value; } }

        public string CodigoCST { get { return _CodigoCST.GetString(); } set { _CodigoCST.Value = value; } }

        public decimal TotalReceitaBruta { get { return _TotalReceitaBruta.GetDecimal(); } set { _TotalReceitaBruta.Value = value; } }

        public string CodigoContaAnalitica { get { return _CodigoContaAnalitica.GetString(); } set { _CodigoContaAnalitica.Value = value; } }

        public string DescricaoComplNaturezaReceita { get { return _DescricaoComplNaturezaReceita.GetString(); } set { _DescricaoComplNaturezaReceita.Value = value; } }

        public bool GeradoAutomatico { get { return _GeradoAutomatico.GetBool(); } set { _GeradoAutomatico.Value = value; } }

    }
}
