/*
 * Wraps Sp_PrecoCustomizadoDCRE with five typed fields: company database, document entry, line
 * number, item code and entity. Each is exposed as a read/write property over its
 * TableAdapterField. Nothing here fills defaults or runs the procedure, and the constructor sets
 * the base OnlyCreate flag, so any execution path belongs to the base class.
 */
namespace GaldeZa.DI.Script
{
    using System;
    using System.Data;
    using Obberel.DI;

    public class sp0053_PrecoCustomizadoDCRE: TaxOneStoredProcedure
    {
        /// <summary>
        /// Names each TableAdapterField is built with; FieldsDescription repeats them as labels.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string CompanyDB = "CompanyDB";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string LineNum = "LineNum";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string Entidade = "Entidade";
        }
        public struct FieldsDescription
        {
            public static readonly string CompanyDB = "CompanyDB";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string LineNum = "LineNum";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string Entidade = "Entidade";
        }

        /// <summary>
        /// Sized constructor (200) for the two string fields, CompanyDB and ItemCode; the three
        /// numeric fields use DbType.Int32.
        /// </summary>
        TableAdapterField _CompanyDB = new TableAdapterField(sp0053_PrecoCustomizadoDCRE.FieldsName.CompanyDB, sp0053_PrecoCustomizadoDCRE.FieldsDescription.CompanyDB, 200);
        TableAdapterField _DocEntry = new TableAdapterField(sp0053_PrecoCustomizadoDCRE.FieldsName.DocEntry, sp0053_PrecoCustomizadoDCRE.FieldsDescription.DocEntry, System.Data.DbType.Int32);
        TableAdapterField _Entidade = new TableAdapterField(sp0053_PrecoCustomizadoDCRE.FieldsName.Entidade, sp0053_PrecoCustomizadoDCRE.FieldsDescription.Entidade, System.Data.DbType.Int32);
        TableAdapterField _LineNum = new TableAdapterField(sp0053_PrecoCustomizadoDCRE.FieldsName.LineNum, sp0053_PrecoCustomizadoDCRE.FieldsDescription.LineNum, System.Data.DbType.Int32);
        TableAdapterField _ItemCode = new TableAdapterField(sp0053_PrecoCustomizadoDCRE.FieldsName.ItemCode, sp0053_PrecoCustomizadoDCRE.FieldsDescription.ItemCode, 200);

        public sp0053_PrecoCustomizadoDCRE()
            : base("Sp_PrecoCustomizadoDCRE", new string[] { "sp0053_PrecoCustomizadoDCRE" })
        {
            // Set in the constructor, so every instance carries OnlyCreate from the start; nothing
            // else in this class changes it.
            this.OnlyCreate = true;
        }
        /// <summary>
        /// CompanyDB must be set by the caller; nothing here derives it from the connection.
        /// </summary>
        public string CompanyDB
        {
            get { return this._CompanyDB.GetString(); }
            set { this._CompanyDB.Value = value; }
        }

        public int DocEntry
        {
            get { return this._DocEntry.GetInt32(); }
            set { this._DocEntry.Value = value; }
        }

        public int Entidade
        {
            get { return this._Entidade.GetInt32(); }
            set { this._Entidade.Value = value; }
        }

        public int LineNum
        {
            get { return this._LineNum.GetInt32(); }
            set { this._LineNum.Value = value; }
        }

        public string ItemCode
        {
            get { return this._ItemCode.GetString(); }
            set { this._ItemCode.Value = value; }
        }
    }
}
