/*
 * Derives from TaxOneStoredProcedure, taking the base constructor arguments from the nested
 * Definition constants, and exposes four typed properties that each read and write one private
 * TableAdapterField. Getters convert through GetString or GetInt32, and setters assign the value
 * to Value. Nothing here presets any field, so each keeps whatever its TableAdapterField
 * constructor leaves until a setter runs.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Reflection.Emit;

namespace GaldeZa.DI.Script
{
    public class sp0057_NF22 : TaxOneStoredProcedure
    {
        /// <summary>
        /// DtBase is the only field built with a number, 128, in place of a DbType, and it backs
        /// the one string-typed property.
        /// </summary>
        private readonly TableAdapterField m_DtBase = new TableAdapterField(FieldsName.DtBase, FieldsName.DtBase, 128);
        private readonly TableAdapterField m_GerarNF = new TableAdapterField(FieldsName.GerarNF, FieldsName.DtBase, DbType.Int32);
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsName.DocEntry, DbType.Int32);
        private readonly TableAdapterField m_ObjectType = new TableAdapterField(FieldsName.ObjectType, FieldsName.ObjectType, DbType.Int32);

        public struct Definition {
            public const string Name = "SP_NF22";
            public const string File = "sp0057_NF22";
        }

        /// <summary>
        /// These are const, unlike the static readonly FieldsName members in the other classes, so
        /// their values are fixed at compile time into any code that reads them.
        /// </summary>
        public struct FieldsName
        {
            public const string DtBase = "DtBase";
            public const string DocEntry = "DocEntry";
            public const string GerarNF = "GerarNF";
            public const string ObjectType = "ObjectType";
        }
        public sp0057_NF22()
            : base(Definition.Name, new string[] { Definition.File })
        {
        }
        public string DtBase
        {
            get { return m_DtBase.GetString(); }
            set { m_DtBase.Value = value; }
        }
        public int GerarNF
        {
            get { return m_GerarNF.GetInt32(); }
            set { m_GerarNF.Value = value; }
        }
        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }
        public int ObjectType
        {
            get { return m_ObjectType.GetInt32(); }
            set { m_ObjectType.Value = value; }
        }
    }
}
