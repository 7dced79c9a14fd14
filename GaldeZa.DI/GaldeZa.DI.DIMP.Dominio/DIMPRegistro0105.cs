/*
 * Maps one row of the DIMPRegistro0105 table onto typed properties. Each instance holds six
 * TableAdapterField objects built from the name and description constants declared below. Every
 * property reads and writes through its field, so the row's values live in those field objects.
 * The constructor binds the adapter to the table through Definition.TableName. A static method
 * returns a map from field name to description that leaves out the key column.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace GaldeZa.DI.DIMP.Dominio
{
    public class DIMPRegistro0105 : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the two trailing boolean arguments. Its description
        /// ("Código") differs from its name, unlike most other fields.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _DIMPRegistro0100Id = new TableAdapterField(FieldsName.DIMPRegistro0100Id, FieldsDescription.DIMPRegistro0100Id, DbType.Int32);
        private readonly TableAdapterField _CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 14);
        private readonly TableAdapterField _Nome = new TableAdapterField(FieldsName.Nome, FieldsDescription.Nome, 200);
        private readonly TableAdapterField _Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, DbType.Int32);
        private readonly TableAdapterField _Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, DbType.Int64, 18, 0);

        /// <summary>
        /// Passes Definition.TableName to the base constructor, so every instance targets the table
        /// that constant names. Changing the constant moves all instances at once.
        /// </summary>
        public DIMPRegistro0105() : base(Definition.TableName)
        {
        }

        public struct Definition
        {
            public static readonly string TableName = "DIMPRegistro0105";
        }

        /// <summary>
        /// These constants serve as both the field names in the declarations above and the
        /// dictionary keys in ObterColunasExcel. Renaming one changes both uses.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DIMPRegistro0100Id = "DIMPRegistro0100Id";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string Nome = "Nome";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Valor = "Valor";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string DIMPRegistro0100Id = "Código Registro 0100";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string Nome = "Nome";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string Valor = "Valor";
        }
        /// <summary>
        /// Each property reads through its field's typed getter (GetInt32, GetString or GetInt64)
        /// and writes by assigning Value. The property keeps no state of its own.
        /// </summary>
        public int Id
        {
            get
            {
                return _Id.GetInt32();
            }
            set
            {
                _Id.Value = value;
            }
        }
        public int DIMPRegistro0100Id
        {
            get
            {
                return _DIMPRegistro0100Id.GetInt32();
            }
            set
            {
                _DIMPRegistro0100Id.Value = value;
            }
        }
        public string CNPJ
        {
            get
            {
                return _CNPJ.GetString();
            }
            set
            {
                _CNPJ.Value = value;
            }
        }
        public string Nome
        {
            get
            {
                return _Nome.GetString();
            }
            set
            {
                _Nome.Value = value;
            }
        }
        public int Quantidade
        {
            get
            {
                return _Quantidade.GetInt32();
            }
            set
            {
                _Quantidade.Value = value;
            }
        }
        public long Valor
        {
            get
            {
                return _Valor.GetInt64();
            }
            set
            {
                _Valor.Value = value;
            }
        }

        /// <summary>
        /// Builds a new dictionary on every call, keyed by field name with the description as
        /// value. Five of the six fields are included; Id is left out. A caller can change the
        /// returned map without affecting later calls.
        /// </summary>
        public static Dictionary<string, string> ObterColunasExcel()
        {
            var dicionario = new Dictionary<string, string>
            {
                [FieldsName.DIMPRegistro0100Id] = FieldsDescription.DIMPRegistro0100Id,
                [FieldsName.CNPJ] = FieldsDescription.CNPJ,
                [FieldsName.Nome] = FieldsDescription.Nome,
                [FieldsName.Quantidade] = FieldsDescription.Quantidade,
                [FieldsName.Valor] = FieldsDescription.Valor,
            };
            return dicionario;
        }
    }
}
