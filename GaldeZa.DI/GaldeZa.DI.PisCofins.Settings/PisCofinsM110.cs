/*
 * Maps one PisCofinsM110 table row onto typed properties and keeps its PisCofinsM115 child rows in
 * step with it. Each property reads or writes a TableAdapterField built from a FieldsName column
 * name and the FieldsDescription label of the same member. After the base class adds or updates
 * the row, a handler stamps the row's Id on every child in RegistrosM115 and saves them. After a
 * remove, the children are reloaded from the database by that Id, marked Removed and saved, so the
 * in-memory list is replaced before the deletion.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM110 : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM110";
        }

        /// <summary>
        /// Column names. Each one is paired with the label of the same member in FieldsDescription
        /// when its TableAdapterField is built.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string PisCofinsM100Id = "PisCofinsM100Id";
            public static readonly string TipoAjusteId = "TipoAjusteId";
            public static readonly string ValorAjuste = "ValorAjuste";
            public static readonly string CodigoAjuste = "CodigoAjuste";
            public static readonly string NumeroDocumento = "NumeroDocumento";
            public static readonly string DescricaoAjuste = "DescricaoAjuste";
            public static readonly string DataReferencia = "DataReferencia";
            public static readonly string TipoCredito = "TipoCredito";
            public static readonly string AliqPisM100 = "AliqPisM100";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string PisCofinsM100Id = "Nº RegistroM100";
            public static readonly string TipoAjusteId = "Tipo Ajuste";
            public static readonly string ValorAjuste = "Valor Ajuste";
            public static readonly string CodigoAjuste = "Código Ajuste";
            public static readonly string NumeroDocumento = "Número Documento";
            public static readonly string DescricaoAjuste = "Descrição Ajuste";
            public static readonly string DataReferencia = "Data Referência";
            public static readonly string TipoCredito = "Tipo Crédito";
            public static readonly string AliqPisM100 = "Aliq. Pis M100";
        }

        /// <summary>
        /// Only Id passes the extra arguments (11, 0, true, true). Every other field gives just a
        /// name, a label and either a DbType or a number.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _PisCofinsM100Id = new TableAdapterField(FieldsName.PisCofinsM100Id, FieldsDescription.PisCofinsM100Id, DbType.Int32);
        private TableAdapterField _TipoAjusteId = new TableAdapterField(FieldsName.TipoAjusteId, FieldsDescription.TipoAjusteId, DbType.Int32);
        private TableAdapterField _ValorAjuste = new TableAdapterField(FieldsName.ValorAjuste, FieldsDescription.ValorAjuste, DbType.Decimal);

        private TableAdapterField _CodigoAjuste = new TableAdapterField(FieldsName.CodigoAjuste, FieldsDescription.CodigoAjuste, DbType.Int32);
        private TableAdapterField _NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, DbType.Int32);
        /// <summary>
        /// Takes the number 200 in place of a DbType. The DescricaoAjuste setter cuts longer text
        /// before storing it here.
        /// </summary>
        private TableAdapterField _DescricaoAjuste = new TableAdapterField(FieldsName.DescricaoAjuste, FieldsDescription.DescricaoAjuste, 200);
        private TableAdapterField _DataReferencia = new TableAdapterField(FieldsName.DataReferencia, FieldsDescription.DataReferencia, DbType.DateTime);

        private TableAdapterField _TipoCredito = new TableAdapterField(FieldsName.TipoCredito, FieldsDescription.TipoCredito, 4);
        private TableAdapterField _AliqPisM100 = new TableAdapterField(FieldsName.AliqPisM100, FieldsDescription.AliqPisM100, DbType.Decimal);

        /// <summary>
        /// Both handlers are attached here, so every instance cascades saves and removals to its
        /// children, including copies made by the other constructor. The list starts empty so the
        /// handlers can iterate it.
        /// </summary>
        public PisCofinsM110() : base(Definition.TableName, false)
        {
            RegistrosM115 = new List<PisCofinsM115>();

            OnAfterAdd += PisCofinsM110_OnAfterAdd;
            OnAfterUpdate += PisCofinsM110_OnAfterAdd;

            OnAfterRemove += PisCofinsM110_OnAfterRemove;
        }

        /// <summary>
        /// this() runs first so the list and the handlers exist before CopyBy fills the fields.
        /// </summary>
        public PisCofinsM110(PisCofinsM110 pisCofinsM110) : this()
        {
            this.CopyBy(pisCofinsM110);
        }

        /// <summary>
        /// Shared by add and update. It sets PisCofinsM110Id on each child to this row's Id as it
        /// stands after the operation, then passes the whole list to one SaveLines call. With an
        /// empty list no child is changed.
        /// </summary>
        void PisCofinsM110_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            RegistrosM115.ForEach(m => { m.PisCofinsM110Id = Id; });
            SaveLines(RegistrosM115);
        }

        /// <summary>
        /// Reloads first so the removal covers the children stored under this Id, not only those
        /// held in memory. Entries in the old list that were never saved are dropped by the reload.
        /// </summary>
        void PisCofinsM110_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            this.CarregarRegistros115();

            RegistrosM115.SetState(eState.Removed);
            SaveLines(RegistrosM115);
        }

        /// <summary>
        /// Replaces RegistrosM115 with every PisCofinsM115 whose PisCofinsM110Id equals the current
        /// Id. Id must therefore be set before this is called.
        /// </summary>
        public void CarregarRegistros115()
        {
            this.RegistrosM115 = DBGaldeZa.GetAll<PisCofinsM115>(new KeyValuePair<string, object>(PisCofinsM115.FieldsName.PisCofinsM110Id, Id));
        }

        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }
        public int PisCofinsM100Id { get { return _PisCofinsM100Id.GetInt32(); } set { _PisCofinsM100Id.Value = value; } }
        public int TipoAjusteId { get { return _TipoAjusteId.GetInt32(); } set { _TipoAjusteId.Value = value; } }
        public decimal ValorAjuste { get { return _ValorAjuste.GetDecimal(); } set { _ValorAjuste.Value = value; } }
        public int CodigoAjuste { get { return _CodigoAjuste.GetInt32(); } set { _CodigoAjuste.Value = value; } }
        public int NumeroDocumento { get { return _NumeroDocumento.GetInt32(); } set { _NumeroDocumento.Value = value; } }
        public string DescricaoAjuste { get
            {
                return _DescricaoAjuste.GetString();
            }
            set
            {
                // Text over 200 characters keeps only its first 199, so a 250-character text is
                // stored as 199 characters, while one of exactly 200 is stored whole. A null value
                // throws at the Length check.
                if (value.Length > 200)
                {
                    _DescricaoAjuste.Value = value.Substring(0, 199);
                }
                else
                {
                    _DescricaoAjuste.Value = value;
                }
            }
        }
        public DateTime DataReferencia { get { return _DataReferencia.GetDateTime(); } set { _DataReferencia.Value = value; } }
        public string TipoCredito { get { return _TipoCredito.GetString(); } set { _TipoCredito.Value = value; } }
        public decimal AliqPisM100 { get { return _AliqPisM100.GetDecimal(); } set { _AliqPisM100.Value = value; } }

        /// <summary>
        /// Children that the after-add/update handler saves and that CarregarRegistros115 replaces.
        /// </summary>
        public List<PisCofinsM115> RegistrosM115 { get; set; }
    }
}
